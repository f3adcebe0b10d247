/*
 * Device info type for the offline device, with no added members.
 */
namespace Torlafen.ASDevices
{
	public class EOffDevInfo : DevInfo
	{
		public EOffDevInfo()
		{
		}
	}
}
