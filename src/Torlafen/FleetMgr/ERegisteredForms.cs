/*
 * Form identifiers as ushort values, numbered upward by one from 3001.
 */
namespace Torlafen.FleetMgr
{
    public enum ERegisteredForms : ushort
    {
        FVehicleFleet = 3001,
        FAddRefuel,
        FSyncCounter,
        FWizImport,
        FCarProtCfg
    }
}
