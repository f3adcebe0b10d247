namespace Torlafen.CommonComp
{
    /// <summary>
    /// One worker found by FWorkersFilter: the cache object (WorkerCacheObj) in Obj, the name shown
    /// on the first line and the second line (job or e-mail); DefaultDesc is true when the worker
    /// has no value of its own there and the second line holds the default text.
    /// </summary>
    public class WorkerSearchObj
    {
        public object Obj;
        public string Name;
        public string Desc;
        public bool DefaultDesc;
    }
}
