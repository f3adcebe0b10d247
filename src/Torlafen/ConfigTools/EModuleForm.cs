namespace Torlafen.ConfigTools
{
    /// <summary>
    /// Ids of the module's forms, the same numbers as ERegisteredForms.
    /// </summary>
    public enum EModuleForm : ushort
    {
        ModList = ERegisteredForms.ModList,
        FReportHdrCfg = ERegisteredForms.ReportHeaderCfg,
        FormDbLogs = ERegisteredForms.FormDbLogs,
        FormUserLog = ERegisteredForms.FormUserLog,
        FConfirmCrashLogs = ERegisteredForms.FConfirmCrashLogs
    }
}
