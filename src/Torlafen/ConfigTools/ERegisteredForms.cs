/*
 * Gives registered forms ushort identifiers counting up by one from 2501.
 */
namespace Torlafen.ConfigTools
{
    public enum ERegisteredForms : ushort
    {
        ModList = 2501,
        ReportHeaderCfg,
        FormDbLogs,
        FormUserLog,
        FConfirmCrashLogs,
        /// <summary>
        /// Implicitly 2506.
        /// </summary>
        FormAreasImport
    }
}
