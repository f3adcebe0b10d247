/*
 * Per-connection state for a GosafeTK tracker: adds a frame manager, which Copy takes from the
 * source along with the TCP connection state.
 */
using Torlafen.DataTypes;
using Torlafen.SharedObj;
using Torlafen.SharedObj.GosafeTK;

namespace Torlafen.ASDevices
{
	public class GosafeTKDevInfo : TcpDevInfo
	{
		public GosafeTKFrameMgr GosafeTKMgr;

		public GosafeTKDevInfo()
		{
			GosafeTKMgr = new GosafeTKFrameMgr();
			DevType = DeviceType.TCP_GosafeTK;
		}

		public override void Copy(DevInfo fromObj)
		{
			base.Copy(fromObj);

			GosafeTKMgr = ((GosafeTKDevInfo)fromObj).GosafeTKMgr;
		}
	}
}
