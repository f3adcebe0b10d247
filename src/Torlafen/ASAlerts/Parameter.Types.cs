using Torlafen.DataTypes;
using Torlafen.SrvTools;


namespace Torlafen.ASAlerts
{
    /// <summary>
    /// New alerts get vehicle data from MeasureObject.SetData.
    /// </summary>
    enum AlertFlag
    {
        New = 0,
        End = 1
    }

    enum EAnalogValueControl
    {
        Max = 0,
        Min = 1,
        Both = 2
    }
}
