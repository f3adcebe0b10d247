namespace Torlafen.Kernel
{
    /// <summary>
    /// idConfigType of the GlobalConfig rows (BaseGlobalConfig.Read).
    /// </summary>
    public enum GlobalConfigTypes
    {
        GlobalConfiguration = 1,
        ContactsInfo = 2,
        Tacho = 3,
        TachoCfg = 4,
        USER_REPORTS = 5,
        GarbageConfig = 6,
        DRLCardSettings = 7,
        ClientGlobalVariables = 8,
        ORG_UNIT_CONFIG = 10,
    }
}
