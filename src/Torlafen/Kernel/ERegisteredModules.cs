namespace Torlafen.Kernel
{
    /// <summary>
    /// Modules the client registers in AGS.Glob.ModuleList. A module's value is the module id its
    /// forms carry (FormInfo.IdModule), so (ERegisteredModules)formInfo.IdModule finds the module
    /// that opens the form. Modules whose forms show no id here have small numbers of their own.
    /// </summary>
    public enum ERegisteredModules
    {
        modBaseForms = 1,
        // The module the card files' messages go to (FormMessageArgs.GetId(1500, form)).
        modCardFiles = 1500,
        SpecCardsMod = 3,
        modConfigTool = 4,
        modTacho = 5,
        Tacho = modTacho,
        modTrackAreas = 6,
        modReports = 7,
        FormsCounter = 8,
        ExecutionTime = 9,
        ecoMode = 10,
        modVehicleEquipment = 3000,
        modDevicesMgr = 0xDAC,
        modGPSReports = 4500,
        modMaps = 5000,
        MapModule = modMaps,
        modOrganizer = 5500,
        modStatus = 6000,
        modService = 6500,
        modServiceAdmin = 6600,
        modUserReports = 8000,
        modUserReports2 = 8100,
        modRoutePlanning = 8500,
        modPetrolzTriAppl = 8700,
        modLorranexZTriAppl = 8800,
        modAlarms = 9000,
        modAnalisys = 9500,
        modTimeseries = 9600,
        modStats = 9700,
    }
}
