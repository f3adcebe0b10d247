namespace Torlafen.Reports
{
    /// <summary>
    /// Module ids of the form messages of ROK_OO (high word of FormMessageArgs.GetId).
    /// </summary>
    public enum IdMessages : ushort
    {
        /// <summary>Module of FormClientAreasMap, as EMessages.FormWithParam.</summary>
        IDM_CLIENTAREASMAP = EMessages.FormWithParam,
    }
}
