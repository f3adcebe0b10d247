/*
 * Device-info type for the UDP module; it adds nothing to DevInfo.
 */
using Torlafen.SrvTools;

namespace Torlafen.ASDevices
{
public class InventiaDevInfo : DevInfo
{
    public InventiaDevInfo()
    {

    }
}
}
