namespace Torlafen.Plugins
{
    /// <summary>
    /// How a window opened by a FormMessageArgs is to be initialised (passed as its Index):
    /// FormReport opens it as a report for the parameters given.
    /// </summary>
    public enum FormInitializeType : int
    {
        FormReport = 0,
    }
}
