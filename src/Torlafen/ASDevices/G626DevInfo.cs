/*
 * Per-connection state for G626 devices: holds the frame manager that parses the byte stream and
 * sets the device type; Copy carries the manager over together with the base state.
 */
using Torlafen.SharedObj.G626;

namespace Torlafen.ASDevices
{
    public class G626DevInfo : TcpDevInfo
    {
        public G626FrameMgr G626Mgr;

        public G626DevInfo()
        {
            G626Mgr = new G626FrameMgr();
            DevType = Torlafen.DataTypes.DeviceType.G626;
        }

        public override void Copy(DevInfo fromObj)
        {
            base.Copy(fromObj);
            G626Mgr = ((G626DevInfo)fromObj).G626Mgr;
        }
    }
}
