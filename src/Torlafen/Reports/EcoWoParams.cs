namespace Torlafen.Reports
{
    /// <summary>
    /// Parameter panel of the eco-driving report of workers (ECO_WO).
    /// </summary>
    public class EcoWoParams : WorkersRepParams<EcoWoParamsObj>
    {
        public EcoWoParams()
            : base("ECO_WO")
        {
        }
    }
}
