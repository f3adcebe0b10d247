/*
 * Wraps a cached object and its card-file kind as a tree-node tag, and reads Name and IsArchived
 * the same way for the different cache types.
 */
using FentaTo;
using Torlafen.Kernel;

namespace Torlafen.CommonComp
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>Tag of an object-tree node: the cached object (vehicle, worker, unit) and its kind.</summary>
    public class TreeObjectItem
    {
        public TreeObjectItem(BaseCacheObj item, CardFiles type)
        {
            Item = item;
            Type = type;
        }

        public BaseCacheObj Item { get; private set; }

        public CardFiles Type { get; private set; }

        /// <summary>
        /// A null Item makes this and Name throw NullReferenceException.
        /// </summary>
        public int Index { get { return Item.Index; } }

        public string Name
        {
            get
            {
                if (Item is MeasureObjectObj) return ((MeasureObjectObj)Item).Name;
                if (Item is OrgUnitObj) return ((OrgUnitObj)Item).Name;
                // Types not tested above, workers among them, fall back to ToString.
                return Item.ToString();
            }
        }

        public bool IsArchived
        {
            get
            {
                if (Item is MeasureObjectObj) return ((MeasureObjectObj)Item).IsArchived;
                if (Item is OrgUnitObj) return ((OrgUnitObj)Item).IsArchived;
                if (Item is WorkerCacheObj) return ((WorkerCacheObj)Item).IsArchived;
                // Types other than these three are always reported as not archived.
                return false;
            }
        }
    }
}
