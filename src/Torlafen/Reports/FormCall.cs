namespace Torlafen.Reports
{
    /// <summary>
    /// Index of the form message a report window sends (FormMessageArgs index; ROK_SO sends 1 the same way).
    /// </summary>
    public enum FormCall : ushort
    {
        Message = 1,
    }
}
