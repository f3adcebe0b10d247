/*
 * Keeps lists of org unit, vehicle and worker tree objects in step with server change notices. The
 * factory wraps cache records into tree objects, each exposing an Id taken from the record's Index
 * plus a parent id, a display name and an archived flag, and builds a collection with icons for
 * active and archived objects. A refresher bound to one collection turns a record id and
 * modification type into RemoveObject, AddObject or UpdateObject, using its subclass's GetObject
 * to read the current record from a cache. Update and remove raise their events only when the list
 * actually changed, while add always raises one; each event carries only the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.CommonComp.Properties;
using static Torlafen.Kernel.AGS;
using Torlafen.DataTypes;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using Shared.Communication3;

namespace Torlafen.CommonComp.TreeControls
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Turns a server change notice into an add, update or remove on a collection.
    /// </summary>
    abstract class TreeCollectionRefresher
    {
        /// <summary>
        /// Every change this refresher resolves goes to this collection, which is fixed at
        /// construction.
        /// </summary>
        TreeObjectsCollection Collection;

        public TreeCollectionRefresher(TreeObjectsCollection collection)
        {
            Collection = collection;
        }

        /// <summary>
        /// For example, an Add for id 7 that is found in the cache calls GetObject twice and adds
        /// the second result, while an Update for id 7 that is not in the list is dropped by
        /// UpdateObject.
        /// </summary>
        public void Refresh(int id, ModTypes modType)
        {
            // Deletes skip the lookup, since the record may already be gone from the cache.
            if (modType == ModTypes.Delete)
            {
                Collection.RemoveObject(id);
                return;
            }

            var obj = GetObject(id);

            // Unknown or, for org units, inaccessible records are ignored.
            if (obj == null)
                return;

            // The object is fetched again here, so the added instance is not the one checked
            // above.
            if (modType == ModTypes.Add)
                Collection.AddObject(GetObject(id));
            else
                Collection.UpdateObject(obj);
        }

        /// <summary>
        /// Returns a new tree object wrapping the current cache record, or null when the record
        /// cannot be used.
        /// </summary>
        protected abstract ITreeObject GetObject(int id);
    }

    class VehiclesTreeCollectionRefresher : TreeCollectionRefresher
    {
        public VehiclesTreeCollectionRefresher(TreeObjectsCollection collection) : base(collection) { }

        protected override ITreeObject GetObject(int id)
        {
            var car = CacheMgr.GetCache(CardFiles.Car) as MeasureObjectsCache;

            // TryGetItem returns null for an id the car cache does not hold, and that null stops
            // the refresh.
            var tmp = car.TryGetItem(id);
            if (tmp == null)
                return null;

            // Each call builds a new wrapper, so repeated lookups never return the same instance.
            return new VehicleTreeObject(tmp);
        }
    }

    class OrgUnitsTreeCollectionRefresher : TreeCollectionRefresher
    {
        public OrgUnitsTreeCollectionRefresher(TreeObjectsCollection collection) : base(collection) { }

        protected override ITreeObject GetObject(int id)
        {
            // Units the user may not access are never added or updated, though deletes still pass.
            if (!Glob.User.HasAccestToOwner(id))
                return null;

            var cache = CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;

            // A null from the org unit cache means the id is unknown there.
            var tmp = cache.TryGetItem(id);
            if (tmp == null)
                return null;

            return new OrgUnitTreeObject(tmp);
        }
    }

    class WorkersTreeCollectionRefresher : TreeCollectionRefresher
    {
        public WorkersTreeCollectionRefresher(TreeObjectsCollection collection) : base(collection) { }

        protected override ITreeObject GetObject(int id)
        {
            var workerCache = CacheMgr.GetCache(CardFiles.Worker) as WorkersCache;

            // A null from the worker cache means the id is unknown there.
            var tmp = workerCache.TryGetItem(id);
            if (tmp == null)
                return null;

            return new WorkerTreeObject(tmp);
        }
    }

    /// <summary>
    /// Lock guards only the list; events are raised outside it so handlers can read the collection
    /// without deadlock.
    /// </summary>
    class TreeObjectsCollection : ITreeObjectsCollection
    {
        /// <summary>
        /// Holds the current objects and is read or written only inside a lock on Locker.
        /// </summary>
        List<ITreeObject> ObjectsList = new List<ITreeObject>();
        Object Locker = new Object();

        /// <summary>
        /// The sequence is enumerated once here, so the lazy Select results from the factory become
        /// fixed instances at construction.
        /// </summary>
        public TreeObjectsCollection(IEnumerable<ITreeObject> objects, Image activeStateImage, Image archivedStateImage)
        {
            ObjectsList.AddRange(objects);

            ActiveObjectIcon = activeStateImage;
            ArchivedObjectIcon = archivedStateImage;
        }

        /// <summary>
        /// The factory's Empty collection passes null for both icons.
        /// </summary>
        public Image ActiveObjectIcon { get; private set; }
        public Image ArchivedObjectIcon { get; private set; }

        /// <summary>
        /// Returns a snapshot of the list taken under the lock.
        /// </summary>
        public IEnumerable<ITreeObject> Objects { get { lock (Locker) return ObjectsList.ToArray(); } }

        /// <summary>
        /// The event args carry only the id, so handlers read Objects to get the data.
        /// </summary>
        public event EventHandler<TreeObjectCollectionEventArgs> ObjectAdded;
        public event EventHandler<TreeObjectCollectionEventArgs> ObjectUpdated;
        public event EventHandler<TreeObjectCollectionEventArgs> ObjectRemoved;

        /// <summary>
        /// An id that is already present is added again, and the list then holds two entries with
        /// that id.
        /// </summary>
        public void AddObject(ITreeObject obj)
        {
            lock (Locker)
                ObjectsList.Add(obj);

            // The delegate is copied to a local before the null check, so a concurrent unsubscribe
            // cannot empty it between the check and the call.
            var handler = ObjectAdded;
            if (handler != null)
                handler(this, new TreeObjectCollectionEventArgs(obj.Id));
        }

        public void UpdateObject(ITreeObject obj)
        {
            var updated = false;
            lock (Locker)
            {
                // Only the first entry with a matching Id is replaced.
                var index = ObjectsList.FindIndex(x => x.Id == obj.Id);
                // Updates for ids not already present are dropped, not added.
                if (index >= 0)
                {
                    ObjectsList[index] = obj;
                    updated = true;
                }
            }

            if (updated)
            {
                var handler = ObjectUpdated;
                if (handler != null)
                    handler(this, new TreeObjectCollectionEventArgs(obj.Id));
            }
        }

        public void RemoveObject(int id)
        {
            var removed = false;

            lock (Locker)
            {
                // Only the first object with the id is removed; any duplicate stays in the list.
                var obj = ObjectsList.FirstOrDefault(x => x.Id == id);
                if (obj != null)
                {
                    ObjectsList.Remove(obj);
                    removed = true;
                }
            }

            if (removed)
            {
                var handler = ObjectRemoved;
                if (handler != null)
                    handler(this, new TreeObjectCollectionEventArgs(id));
            }
        }
    }

    /// <summary>
    /// Id is the cache record's Index.
    /// </summary>
    class TreeObject<T> where T : BaseCacheObj
    {
        public T ObjectData{ get; private set; }
        /// <summary>
        /// Index is read from the wrapped record on each access.
        /// </summary>
        public int Id { get { return ObjectData.Index; } }

        public TreeObject(T objectData)
        {
            ObjectData = objectData;
        }
    }

    class VehicleTreeObject : TreeObject<MeasureObjectObj>, ITreeObject
    {
        /// <summary>
        /// Zero or negative owner ids mean no parent group.
        /// </summary>
        public int? PatentId { get { return ObjectData.IdOwner > 0 ? (int?)ObjectData.IdOwner : null; } }
        public string DisplayName { get { return ObjectData.Name; } }
        public bool Archived { get { return ObjectData.IsArchived; } }


        public VehicleTreeObject(MeasureObjectObj objectData)
            : base(objectData) { }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    class OrgUnitTreeObject : TreeObject<OrgUnitObj>, ITreeObject
    {
        /// <summary>
        /// Unlike vehicles and workers, the record's Parent is passed through as it is, with no
        /// check for zero.
        /// </summary>
        public int? PatentId { get { return ObjectData.Parent; } }
        public string DisplayName { get { return ObjectData.Name; } }
        public bool Archived { get { return ObjectData.IsArchived; } }

        public OrgUnitTreeObject(OrgUnitObj objectData) 
            : base(objectData) { }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    class WorkerTreeObject : TreeObject<WorkerCacheObj>, ITreeObject
    {
        public int? PatentId { get { return ObjectData.IdOwner > 0 ? (int?)ObjectData.IdOwner : null; } }
        /// <summary>
        /// The worker's display name is whatever the cache record's ToString returns.
        /// </summary>
        public string DisplayName { get { return ObjectData.ToString(); } }
        public bool Archived { get { return ObjectData.IsArchived; } }

        public WorkerTreeObject(WorkerCacheObj objectData) : base(objectData) { }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>
    /// Builds the three collections from the user's data and caches.
    /// </summary>
    static class TreeObjectsCollectionFactory
    {
        public static TreeObjectsCollection GetOrgUnitsCollection()
        {
            // Org units come from the user's list rather than the cache, so only the units
            // GetOrgUnits returns appear.
            return new TreeObjectsCollection(ToTreeObjects(Glob.User.GetOrgUnits()), Resources.Home16, Resources.HomeGray16);
        }

        public static TreeObjectsCollection GetVehiclesCollection(bool monitoredOnly)
        {
            var car = CacheMgr.GetCache(CardFiles.Car) as MeasureObjectsCache;
            IEnumerable<MeasureObjectObj> vehicles = null;
            
            // When monitoredOnly is set, only vehicles whose VehicleGPS flag is set are kept.
            if (monitoredOnly)
                vehicles = car.Items.Where(x => x.VehicleGPS);
            else
		        vehicles	= car.Items;

            return new TreeObjectsCollection(ToTreeObjects(vehicles), Resources.Car16, Resources.CarGray16);
        }

        public static TreeObjectsCollection GetWorkersCollection()
        {
            var workers = CacheMgr.GetCache(CardFiles.Worker) as WorkersCache;

            return new TreeObjectsCollection(ToTreeObjects(workers.Items), ResData.Properties.Resources.Workers16, ResData.Properties.Resources.WorkersGray16); 
        }

        /// <summary>
        /// The three overloads are chosen by element type, and each returns a lazy Select that the
        /// collection constructor materializes.
        /// </summary>
        private static IEnumerable<ITreeObject> ToTreeObjects(IEnumerable<WorkerCacheObj> workers)
        {
            return workers.Select(x => new WorkerTreeObject(x));
        }

        private static IEnumerable<ITreeObject> ToTreeObjects(IEnumerable<OrgUnitObj> userOrgUnits)
        {
            return userOrgUnits.Select(x => new OrgUnitTreeObject(x));
        }

        private static IEnumerable<ITreeObject> ToTreeObjects(IEnumerable<MeasureObjectObj> vehicles)
        {
            return vehicles.Select(x => new VehicleTreeObject(x));
        }

        public static TreeObjectsCollection Empty
        {
            // Returns a new empty instance with no icons on each read.
            get { return new TreeObjectsCollection(Enumerable.Empty<ITreeObject>(), null, null); }
        }
    }
}
