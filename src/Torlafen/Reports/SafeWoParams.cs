namespace Torlafen.Reports
{
    /// <summary>
    /// Parameter panel of the safe-driving report of workers (SAFE_WO).
    /// </summary>
    public class SafeWoParams : WorkersRepParams<SafeWoParamsObj>
    {
        public SafeWoParams()
            : base("SAFE_WO")
        {
        }
    }
}
