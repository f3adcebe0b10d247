/*
 * Keeps an in-memory model of organisational owners, their vehicles, each vehicle's routes and
 * refuelling amounts, and turns it into route, time and fuel statistics for a chosen time range,
 * owner set and vehicle set. Refresh first rebuilds the owner and vehicle structure from the
 * caches. It then loads only events and fuel changes newer than the last ids seen, so repeated
 * calls grow the same model. The Set, Clear and Back filter methods share three pieces of state: a
 * history of time ranges, the current owner id list and the current vehicle id list. Each of them
 * builds a fresh FilteredData, creating time buckets first and then passing their outer bounds to
 * FilterData as the range to sum over. One shared instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DBTools;
using System.Data;
using FentaTo.Log;
using Torlafen.DataTypes;

namespace Torlafen.Analisys
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class AgCvDataSet
    {
        /// <summary>
        /// One organisational unit with the vehicles currently assigned to it. RefreshStructure
        /// creates one for each non-archived unit not already present and never removes one.
        /// </summary>
        private class OwnerData
        {
            public int IDOwner;
            public int IDParent;
            /// <summary>
            /// Vehicles move between owners on every RefreshStructure: GetMeasureObject takes a
            /// vehicle out of this list, and AddToOwner puts it into the list of its current owner.
            /// </summary>
            public readonly List<MOData> Vehicles;

            public OwnerData()
            {
                Vehicles = new List<MOData>();
            }
        }

        /// <summary>
        /// One vehicle. Its Routes stay ordered by start time because AddRoute inserts in order. Tanks
        /// is appended in load order and has to be sorted by SortData.
        /// </summary>
        private class MOData
        {
            public int IDMeasureObject;
            public int IDOwner;
            public readonly List<MORoute> Routes;
            public readonly List<MOTank> Tanks;

            public MOData()
            {
                Routes = new List<MORoute>();
                Tanks = new List<MOTank>();
            }

            /// <summary>
            /// Inserts the route at its start-time position and drops it only when it overlaps a
            /// kept route. GetMinDate and the edge scaling in the filters both rely on this order.
            /// </summary>
            public void AddRoute(MORoute r)
            {
                // Walks back from the end past every route that starts later than r, so i becomes
                // the slot that keeps Routes sorted by Start.
                int i = Routes.Count;
                while (i > 0 && Routes[i - 1].Start > r.Start)
                    i--;
                // The route is kept only if it starts no earlier than the previous route's Stop
                // and ends no later than the next route's Start, so touching ends do not count as
                // overlap. Example: with 08:00–10:00 kept, 10:00–11:00 is inserted but 09:30–11:00
                // is silently dropped.
                if ((i == 0 || r.Start >= Routes[i - 1].Stop) && (i == Routes.Count || r.Stop <= Routes[i].Start))
                    Routes.Insert(i, r);
            }
        }

        /// <summary>
        /// Compared by Start only, which lets List.Sort order routes; AddRoute already keeps them
        /// ordered without it.
        /// </summary>
        private class MORoute : IComparable
        {
            public DateTime Start;
            public DateTime Stop;
            /// <summary>
            /// Event distance, summed whole for routes inside a range and scaled by the share of
            /// time for partial overlaps.
            /// </summary>
            public float Length;

            #region IComparable Members
            public int CompareTo(object obj)
            {
                MORoute r2 = (MORoute)obj;
                return Start.CompareTo(r2.Start);
            }
            #endregion
        }
        /// <summary>
        /// One accepted, positive fuel change. CompareTo orders by Date, which SortData relies on
        /// through List.Sort.
        /// </summary>
        private class MOTank : IComparable
        {
            public DateTime Date;
            public float Value;

            #region IComparable Members

            public int CompareTo(object obj)
            {
                MOTank t2 = (MOTank)obj;
                return Date.CompareTo(t2.Date);
            }

            #endregion

            public override string ToString()
            {
                // Date followed by the value with one decimal, e.g. 45.27 shows as 45.3.
                return string.Format("{0} - {1}", Date.ToString(), Value.ToString("F1"));
            }

        }
        /// <summary>
        /// One entry of the time-filter history, holding the range exactly as passed to
        /// SetTimeFilter.
        /// </summary>
        private class FTimeRange
        {
            public DateTime From;
            public DateTime To;

            public FTimeRange(DateTime from, DateTime to)
            {
                From = from;
                To = to;
            }
        }
        /// <summary>
        /// Created lazily by Instance; FreeInstance sets it back to null.
        /// </summary>
        private static AgCvDataSet mSingleInstance;

        /// <summary>
        /// Protected so that callers go through Instance instead of building separate models.
        /// </summary>
        protected AgCvDataSet()
        {
        }

        /// <summary>
        /// Highest event id loaded so far. While it is 0, LoadEvents reads all events; afterwards
        /// it reads only newer ids, which makes Refresh incremental.
        /// </summary>
        private int mLastEvent;
        /// <summary>
        /// Same high-water mark for fuel changes, used by LoadTansk.
        /// </summary>
        private int mLastTank;
        /// <summary>
        /// Root of the model; RefreshStructure appends owners and nothing in this class removes
        /// them.
        /// </summary>
        private List<OwnerData> mOwners = new List<OwnerData>();
        /// <summary>
        /// Stays DateTime.MinValue, and is retried on each Refresh, until some vehicle has a route;
        /// after that it does not change.
        /// </summary>
        private DateTime mStart = DateTime.MinValue; //początek danych
        /// <summary>
        /// Only grows: LoadEvents raises it to the latest route Stop it reads, including routes of
        /// vehicles not in the structure.
        /// </summary>
        private DateTime mStop = DateTime.MinValue; //koniec danych
        /// <summary>
        /// The last entry is the active time range used by SetOwnerFilter and SetVehicleFilter;
        /// ClearTimeFilter starts the history with the full data range.
        /// </summary>
        private List<FTimeRange> mTimeFilters = new List<FTimeRange>(); //hisoria filtrów czasowych
        /// <summary>
        /// Owner ids stored by SetOwnerFilter. An empty list means every owner the current user may
        /// access.
        /// </summary>
        private List<int> mOwnerFilter = new List<int>();
        /// <summary>
        /// Vehicle ids stored by SetVehicleFilter. An empty list means no vehicle restriction.
        /// </summary>
        private List<int> mVehicleFilter = new List<int> ();

        /// <summary>
        /// Odświeżanie danych
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            // The structure comes first so that loaded rows find their vehicles through
            // GetMeasureObject. Rows for vehicles not yet in the structure are skipped but still
            // advance the last-id marks, so they are not read again.
            if (!RefreshStructure())
                return false;
            if (!LoadData())
                return false;
            // Fuel changes are appended in read order, so each vehicle's Tanks list is re-sorted
            // by Date after every load.
            SortData();
            if (mStart == DateTime.MinValue)
                mStart = GetMinDate();
            return true;
        }

        private bool LoadData()
        {
            // If events fail, fuel changes are not read in this call. The high-water marks keep
            // whatever was already read, so later refreshes resume from there.
            if (!LoadEvents())
                return false;
            if (!LoadTansk())
                return false;
            return true;
        }

        /// <summary>
        /// Reads route events whose condition has idAggregateValue 1, for non-archived vehicles,
        /// and adds them to each vehicle's Routes through AddRoute.
        /// </summary>
        private bool LoadEvents()
        {
            bool ret = true;
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT e.idEvent, e.idMeasureObject, e.start, e.stop, distance ");
                stmt.Append("  FROM Events e ");
                stmt.Append("  JOIN EventConditions ec ");
                stmt.Append("    ON (ec.idEventCondition = e.idEventCondition AND ec.idAggregateValue = @idAgg) ");
                stmt.Append("  JOIN MeasureObjects mo ");
                stmt.Append("    ON (mo.idMeasureObject = e.idMeasureObject AND (mo.archived = 0 OR mo.archived IS NULL)) ");
                // On the first load mLastEvent is 0 and there is no WHERE clause, so every
                // matching event is read.
                if (mLastEvent != 0)
                {
                    stmt.Append(" WHERE e.idEvent > @idLastEvent ");
                    stmt.AddParameter("@idLastEvent", SqlDbType.Int, mLastEvent);
                }
                stmt.AddParameter("@idAgg", SqlDbType.Int, 1);
                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    int idEvent = stmt.GetInt32(0);
                    int idMO = stmt.GetInt32(1);
                    MORoute route = new MORoute();
                    route.Start = stmt.GetDateTime(2);
                    route.Stop = stmt.GetDateTime(3);
                    route.Length = stmt.GetFloat(4, 0);
                    // Lookup by id across all owners. Events of vehicles missing from the
                    // structure are dropped, but they still move mStop and mLastEvent below.
                    MOData mo = GetMeasureObject(idMO);
                    if (mo != null)
                        mo.AddRoute(route);
                    if (route.Stop > mStop)
                        mStop = route.Stop;
                    if (idEvent > mLastEvent)
                        mLastEvent = idEvent; //ostatnie wyliczenie zdarzenia z bazy
                }
                // Nulled after closing so that the finally block does not close it again.
                stmt.Close();
                stmt = null;
            }
            catch (Exception ex)
            {
                // If the SqlStmt constructor throws, stmt is still null here, so Close is skipped.
                if (stmt != null) stmt.Close(); //jak są jakieś błędy jednak zamykanie obowiązkowe
                // Errors are logged and reported as false, and Refresh then stops before SortData.
                Logs.Log(Logs.LogLevel.Error, ex);
                ret = false;
            }
            finally
            { if (stmt != null) stmt.Close(); } 
            return ret;
        }
        /// <summary>
        /// Reads accepted fuel changes with a positive best value for non-archived vehicles, newer
        /// than mLastTank when it is set, and appends them unsorted to each vehicle's Tanks.
        /// </summary>
        private bool LoadTansk()
        {
            bool ret = true;
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append(" SELECT fc.idFuelChange, fc.idMeasureObject, fcd.start, fcd.changeVal ");
                stmt.Append("   FROM FuelChanges fc ");
                stmt.Append("   JOIN FuelChangeDesc fcd ON (fcd.idFuelChange = fc.idFuelChange AND fcd.best = 1) ");
                stmt.Append("   JOIN MeasureObjects mo ON (mo.idMeasureObject = fc.idMeasureObject AND (mo.archived = 0 OR mo.archived IS NULL)) ");
                stmt.Append("  WHERE fc.accepted > 0 ");
                stmt.Append("    AND fcd.changeVal > 0 ");
                if (mLastTank != 0)
                {
                    // Appended to the existing WHERE, so it needs AND rather than a WHERE of its
                    // own as in LoadEvents.
                    stmt.Append(" AND fc.idFuelChange > @idLastChange ");
                    stmt.AddParameter("@idLastChange", SqlDbType.Int, mLastTank);
                }
                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    int id = stmt.GetInt32(0);
                    int idMo = stmt.GetInt32(1);
                    MOTank t = new MOTank();
                    t.Date = stmt.GetDateTime(2);
                    t.Value = stmt.GetFloat(3);
                    // Rows for unknown vehicles are skipped but still advance mLastTank below.
                    MOData mo = GetMeasureObject(idMo);
                    if (mo != null)
                        mo.Tanks.Add(t);
                    if (id > mLastTank)
                        mLastTank = id;
                }
                stmt.Close();
                stmt = null;
            }
            catch (Exception ex)
            {
                if (stmt != null) stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                ret = false;
            }
            finally
            { if (stmt!=null) stmt.Close(); } 
            return ret;
        }

        /// <summary>
        /// Sortowanie tankowań dla każdego pojazdu
        /// </summary>
        private void SortData()
        {
            foreach (OwnerData od in mOwners)
            {
                foreach (MOData mo in od.Vehicles)
                {
                    // Needed because LoadTansk only appends; MOTank.CompareTo orders by Date.
                    mo.Tanks.Sort();
                }
            }
        }

        /// <summary>
        /// Syncs owners and vehicle assignments from the org and measure-object caches. Returns
        /// false when either cache is unavailable, possibly after owners have already been added.
        /// </summary>
        private bool RefreshStructure()
        {
            OrgUnitCache ouc = AGS.CacheMgr.GetCache(CardFiles.Orgs) as OrgUnitCache;
            if (ouc == null)
                return false;
            foreach (OrgUnitObj ou in ouc.Items)
            {
                // Archived units are not added; a unit added on an earlier refresh stays even if
                // it is archived now.
                if (ou.Archived != null && ou.Archived.Value == 1)
                    continue;
                // InList keeps a unit from being added twice across refreshes.
                if (!InList(ou.Index))
                {
                    OwnerData od = new OwnerData();
                    od.IDOwner = ou.Index;
                    if (ou.Parent != null)
                        od.IDParent = ou.Parent.Value;
                    else
                        od.IDParent = 0;
                    mOwners.Add(od);
                }
            }
            MeasureObjectsCache moc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (moc == null)
                return false;
            // Each cached vehicle is taken out of whichever owner holds it and re-added under its
            // current owner. This moves vehicles whose owner changed and keeps their loaded routes
            // and tanks.
            foreach (MeasureObjectObj mo in moc.Items)
            {
                MOData md = GetMeasureObject(mo);
                // If no owner in mOwners has the vehicle's owner id, the vehicle is added nowhere
                // and its loaded data is no longer reachable.
                AddToOwner(md);
            }
            return true;
        }

        /// <summary>
        /// Detaches an existing vehicle from its owner's list, or creates a new empty one; the
        /// caller must add it back with AddToOwner.
        /// </summary>
        private MOData GetMeasureObject(MeasureObjectObj mo)
        {
            foreach (OwnerData od in mOwners)
            {
                for (int i = 0; i < od.Vehicles.Count; i++)
                {
                    MOData md = od.Vehicles[i];
                    if (md.IDMeasureObject == mo.Index)
                    {
                        // Removed here so that AddToOwner can insert it again without creating a
                        // duplicate.
                        od.Vehicles.RemoveAt(i);
                        md.IDOwner = mo.IdOwner;
                        return md;
                    }
                }
            }
            // A new object carries the owner from the cache. An existing one has its IDOwner
            // updated from the cache above.
            return new MOData() { IDMeasureObject = mo.Index, IDOwner = mo.IdOwner };
        }
        /// <summary>
        /// Linear search over every owner's vehicles; returns null when the id is not in the
        /// structure.
        /// </summary>
        private MOData GetMeasureObject(int idMo)
        {
            foreach (OwnerData od in mOwners)
            {
                foreach (MOData md in od.Vehicles)
                {
                    if (md.IDMeasureObject == idMo)
                    {
                        return md;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the vehicle to each owner with a matching id. InList keeps owner ids unique, so
        /// that is at most one owner.
        /// </summary>
        private void AddToOwner(MOData md)
        {
            foreach (OwnerData od in mOwners)
            {
                if (od.IDOwner == md.IDOwner)
                {
                    od.Vehicles.Add(md);
                }
            }
        }

        private bool InList(int idOwner)
        {
            foreach (OwnerData od in mOwners)
                if (od.IDOwner == idOwner)
                    return true;
            return false;
        }

        /// <summary>
        ///dzień zawierajacy najwcześniejszy przebieg
        /// </summary>
        /// <returns></returns>
        private DateTime GetMinDate()
        {
            DateTime ret = DateTime.MaxValue; //najmłodsza data uniwersalnego czasu system
            foreach (OwnerData od in mOwners)
            {
                foreach (MOData mo in od.Vehicles)
                {
                    // AddRoute keeps Routes sorted, so index 0 holds the vehicle's earliest start.
                    if (mo.Routes.Count > 0 && mo.Routes[0].Start < ret) // bierzemy tylko pierwszy
                        ret = mo.Routes[0].Start;
                }
            }
            // With no routes at all the result is DateTime.MinValue, which leaves mStart unset in
            // Refresh.
            if (ret == DateTime.MaxValue)
                ret = DateTime.MinValue;
            return ret;
        }

        /// <summary>
        /// Builds statistics for the range using the current owner and vehicle filters, and records
        /// the range as the current time filter.
        /// </summary>
        public FilteredData SetTimeFilter(DateTime from, DateTime to)
        {
            FilteredData res = new FilteredData();
            List<OwnerData> owners = GetOwners(mOwnerFilter); 
            List<MOData> mos = GetMeasureObjects(owners, mVehicleFilter);
            // Buckets are built on local times and stored as UTC, and their outer edges become the
            // range that FilterData sums over. Example: from 14:00 on one day to 09:00 ten days
            // later gives ceil(249 / 24) = 11 day buckets, so FilterData covers midnight of the
            // first day through 23:59:59 of the last.
            res.TimeStatistics.AddRange(CreateTimeStats(from.ToLocalTime(), to.ToLocalTime()));
            FilterData(mos, res.Start, res.Stop, res);
            // A repeat of the last range is skipped only when the history holds more than one
            // entry; with a single entry the range is always appended.
            if (mTimeFilters.Count > 1)
            {
                FTimeRange tr = mTimeFilters[mTimeFilters.Count - 1];
                if (tr.From == from && tr.To == to)
                {
                    //ten sam filtr - nie powtarzam
                    return res;
                }
            }
            mTimeFilters.Add(new FTimeRange(from, to));
            return res;
        }
        /// <summary>
        /// Ustawienie filtra właściciela
        /// </summary>
        /// <param name="owners"></param>
        /// <returns></returns>
        public FilteredData SetOwnerFilter(List<int> owners)
        {
            FilteredData res = new FilteredData();
            DateTime start = mStart;
            DateTime stop = mStop;
            // The active time range is the last history entry, or the full data range when no time
            // filter exists.
            if (mTimeFilters.Count > 0)
            {
                FTimeRange tr = mTimeFilters[mTimeFilters.Count - 1]; //ostatnio ustawiony zakres czasowy
                start = tr.From;
                stop = tr.To;
            }
            // Statistics use the new owner list, which is stored in mOwnerFilter only after they
            // are built.
            List<OwnerData> ownerData = GetOwners(owners);
            List<MOData> mos = GetMeasureObjects(ownerData, mVehicleFilter);
            res.TimeStatistics.AddRange(CreateTimeStats(start.ToLocalTime(), stop.ToLocalTime()));
            FilterData(mos, res.Start, res.Stop, res);
            // Copied rather than kept, so later changes to the caller's list do not affect the
            // filter.
            mOwnerFilter.Clear();
            mOwnerFilter.AddRange(owners);
            return res;
        }
        /// <summary>
        /// Ustawionie filtra dla pojazdu
        /// </summary>
        /// <param name="vehicles"></param>
        /// <returns></returns>
        public FilteredData SetVehicleFilter(List<int> vehicles)
        {
            FilteredData res = new FilteredData();
            DateTime start = mStart;
            DateTime stop = mStop;
            if (mTimeFilters.Count > 0)
            {
                FTimeRange tr = mTimeFilters[mTimeFilters.Count - 1];
                start = tr.From;
                stop = tr.To;
            }
            // Same flow as SetOwnerFilter with the roles swapped: the stored owner filter is
            // combined with the new vehicle list.
            List<OwnerData> ownerData = GetOwners(mOwnerFilter);
            List<MOData> mos = GetMeasureObjects(ownerData, vehicles);
            res.TimeStatistics.AddRange(CreateTimeStats(start.ToLocalTime(), stop.ToLocalTime()));
            FilterData(mos, res.Start, res.Stop, res);
            mVehicleFilter.Clear();
            mVehicleFilter.AddRange(vehicles);
            return res;
        }

        /// <summary>
        /// Usuwanie filtra czasowego
        /// </summary>
        public FilteredData ClearTimeFilter()
        {
            // Emptied first so that the full range becomes the first history entry.
            mTimeFilters.Clear();
            return SetTimeFilter(mStart, mStop);
        }

        /// <summary>
        /// Usuwanie filtra właściciela
        /// </summary>
        public FilteredData ClearOwnerFilter()
        {
            // An empty list means all accessible owners, because GetOwners treats it that way.
            return SetOwnerFilter(new List<int>());
        }

        /// <summary>
        /// usuwanie filtra pojazdu
        /// </summary>
        /// <returns></returns>
        public FilteredData ClearVehicleFilter()
        {
            // An empty list removes the vehicle restriction in GetMeasureObjects.
            return SetVehicleFilter(new List<int>());
        }

        /// <summary>
        /// Odłożenie filtra czasowego
        /// </summary>
        /// <returns></returns>
        public FilteredData BackTimeFilter()
        {
            if (mTimeFilters.Count > 1) //pierwszy jest sztuczny
            {//przejście na poprzedni
                // The entry before the current one becomes active again. Both entries are removed
                // because SetTimeFilter appends ft again. Example: history [full, A, B] becomes
                // [full] and then [full, A].
                FTimeRange ft = mTimeFilters[mTimeFilters.Count - 2];
                mTimeFilters.RemoveAt(mTimeFilters.Count - 1);
                mTimeFilters.RemoveAt(mTimeFilters.Count - 1);
                return SetTimeFilter(ft.From, ft.To);
            }
            return ClearTimeFilter(); //ustawienie na pełny zakres
        }
        /// <summary>
        /// Filtrowanie danych
        /// </summary>
        /// <param name="moList"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="f"></param>
        private void FilterData(List<MOData> moList, DateTime from, DateTime to, FilteredData f)
        {
            // Caches are refreshed here because GetVehicleNames and GetOwnerName read them with
            // CacheRefreshType.None.
            AGS.CacheMgr.RefreshCache(CardFiles.MeasureObjects);
            AGS.CacheMgr.RefreshCache(CardFiles.Orgs);
            foreach (MOData mo in moList)
            {
                FilteredData.VehicleStatObject vso = new FilteredData.VehicleStatObject();
                vso.IDVehicle = mo.IDMeasureObject;
                GetVehicleNames(mo.IDMeasureObject, out vso.Name, out vso.ShortName);
                foreach (MORoute r in mo.Routes)
                {
                    // Overlap test: the route ends after from and starts before to.
                    if (r.Start < to && r.Stop > from)
                    { //jeżeli jest w zakresie od lub do
                        // Only a route strictly inside the range counts whole; a route touching or
                        // crossing either edge takes the edge branch.
                        if (r.Start > from && r.Stop < to)
                        { //w przedziale całkowicie
                            vso.RouteLength += r.Length;
                            vso.RouteTime += (float)(r.Stop - r.Start).TotalHours;
                        }
                        else
                        { //sama krawędź
                            // Only the part inside the range counts, and length is scaled by the
                            // same share of time. Example: a 100 km route from 10:00 to 14:00 with
                            // from at 12:00 gives hrs = 2 and adds 100 × 2/4 = 50 km.
                            double hrs = 0;
                            if (r.Start < from)
                                hrs = (r.Stop - from).TotalHours;
                            else
                                hrs = (to - r.Start).TotalHours;
                            vso.RouteTime += (float)hrs;
                            vso.RouteLength += (float)(r.Length * (hrs / (r.Stop - r.Start).TotalHours)); //przeskalowane na czas
                        }
                    }
                    // Every route goes to the time buckets, whether or not it passed the range
                    // test above; each bucket applies its own overlap test.
                    AddToTimeStats(r, f);
                }
                foreach (MOTank t in mo.Tanks)
                {
                    // Fuel counts when from ≤ Date < to.
                    if (t.Date >= from && t.Date < to)
                    {
                        vso.TankValue += t.Value;
                    }
                    AddToTimeStats(t, f);
                }

                // Vehicles with nothing in range are left out of VehicleStatistics, and
                // AddToOwnerStats applies the same test.
                if (vso.RouteLength != 0 || vso.RouteTime != 0 || vso.TankValue != 0)
                    f.VehicleStatistics.Add(vso);
                AddToOwnerStats(f, mo.IDOwner, vso);
            }
        }

        private void AddToTimeStats(MOTank t, FilteredData f)
        {
            for (int i = 0; i < f.TimeStatistics.Count; i++)
            { 
                FilteredData.TimeStatObject sto = (FilteredData.TimeStatObject) f.TimeStatistics[i];
                // A bucket takes the fuel value when From ≤ Date < To.
                if (t.Date >= sto.From && t.Date < sto.To)
                    sto.TankValue += t.Value;
            }
        }

        /// <summary>
        /// Zwiększenie wartości elementu statystyki czasu
        /// </summary>
        /// <param name="r"></param>
        private void AddToTimeStats(MORoute r, FilteredData f)
        {
            for (int i = 0; i < f.TimeStatistics.Count; i++)
            {
                FilteredData.TimeStatObject sto = (FilteredData.TimeStatObject)f.TimeStatistics[i];
                if (r.Start < sto.To && r.Stop > sto.From)
                {   //jeżeli jest w zakresie od lub do
                    // Cnt counts only routes fully inside a bucket, so a route crossing a bucket
                    // edge adds time and length but no count.
                    if (r.Start > sto.From && r.Stop < sto.To)
                    {   //w przedziale całkowicie
                        sto.Cnt++;
                        sto.RouteLength += r.Length;
                        sto.RouteTime += (float)(r.Stop - r.Start).TotalHours;
                    }
                    else
                    {   //sama krawędź
                        // Example: a 6 h, 60 km route from 21:00 to 03:00 adds about 3 h and 30 km
                        // to the first day through the To − Start branch, and 3 h and 30 km to the
                        // next day through the r.Start <= From branch.
                        double hrs = 0;
                        if (r.Start <= sto.From)
                            hrs = (r.Stop - sto.From).TotalHours;
                        else
                            hrs = (sto.To - r.Start).TotalHours;
                        sto.RouteTime += (float)hrs;
                        double rtime = (r.Stop - r.Start).TotalHours;
                        float rlen = (float)(r.Length * (hrs / rtime));
                        sto.RouteLength += rlen; //przeskalowane na czas
                    }
                }
            }
        }

        /// <summary>
        /// Zwiększenie wartości elementu statystyki właściciela
        /// </summary>
        /// <param name="f"></param>
        /// <param name="idOwner"></param>
        /// <param name="vso"></param>
        private void AddToOwnerStats(FilteredData f, int idOwner, FilteredData.VehicleStatObject vso)
        {
            if (vso.RouteLength == 0 && vso.RouteTime == 0 && vso.TankValue == 0)
                return; //pusty pojazd nie oszkadza 
            // Linear search for the owner's row: the first vehicle of an owner creates the row,
            // and later vehicles add to it.
            for (int i = 0; i < f.OwnerStatistics.Count; i++)
            {
                FilteredData.OwnerStatObject oso = (FilteredData.OwnerStatObject)f.OwnerStatistics[i];
                if (oso.IDOwner == idOwner)
                {
                    oso.RouteLength += vso.RouteLength;
                    oso.RouteTime += vso.RouteTime;
                    oso.TankValue += vso.TankValue;
                    return;
                }
            }
            FilteredData.OwnerStatObject newOso = new FilteredData.OwnerStatObject();
            newOso.IDOwner = idOwner;
            // The name is an empty string when the org cache has no such unit.
            newOso.Name = GetOwnerName(idOwner);
            newOso.RouteLength = vso.RouteLength;
            newOso.RouteTime = vso.RouteTime;
            newOso.TankValue = vso.TankValue;
            f.OwnerStatistics.Add(newOso);        
        }

        private string GetOwnerName(int idOwner)
        {
            OrgUnitCache ouc = AGS.CacheMgr.GetCache(CardFiles.Orgs, CacheRefreshType.None) as OrgUnitCache;
            if (ouc == null)
                return "";
            OrgUnitObj obj = ouc.TryGetItem(idOwner);
            if (obj == null)
                return "";
            return obj.Name;       
        }
        /// <summary>
        /// pobranie nazw pojazdu na podstawie id
        /// </summary>
        /// <param name="idMo"></param>
        /// <param name="name"></param>
        /// <param name="shortName"></param>
        private void GetVehicleNames(int idMo, out string name, out string shortName)
        {
            // These defaults are kept when the cache or the vehicle is missing.
            name = "unknown";
            shortName = "unknown";
            MeasureObjectsCache moc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.None) as MeasureObjectsCache;
            if (moc == null)
                return;
            MeasureObjectObj mo = moc.TryGetItem(idMo);
            if (mo == null)
                return;
            name = mo.Name;
            shortName = mo.RefName;
        }

        /// <summary>
        /// Pobranie listy WM z właściciela
        /// </summary>
        /// <param name="odList"></param>
        /// <param name="vehF"></param>
        /// <returns></returns>
        private List<MOData> GetMeasureObjects(List<OwnerData> odList, List<int> vehF)
        {
            List<MOData> mos = new List<MOData>();
            foreach (OwnerData od in odList)
            {
                foreach (MOData mo in od.Vehicles)
                    if (vehF.Count == 0 || vehF.Contains(mo.IDMeasureObject))
                        mos.Add(mo);
            }
            return mos;
        }

        private List<OwnerData> GetOwners(List<int> ownerF)
        {
            List<OwnerData> res = new List<OwnerData>();
            foreach (OwnerData od in mOwners)
            {
                if (ownerF.Count == 0 || ownerF.Contains(od.IDOwner))
                {
                    // Access is checked for the current user on every call, so the owner filter
                    // can only narrow what the user may see.
                    if (AGS.Glob.User.HasAccestToOwner(od.IDOwner))
                    {
                        res.Add(od);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Tworzenie bloków czasowych dla statystyki czasu
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        private List<FilteredData.StatObject> CreateTimeStats(DateTime from, DateTime to)
        {
            List<FilteredData.StatObject> l = new List<FilteredData.StatObject>();
            TimeSpan ts = to - from;
            // Bucket size follows span length: over 366 days gives years, over 182 days quarters,
            // over 31 days months, otherwise days. Example: a 40-day span gives months and a
            // 31-day span gives days.
            if (ts.TotalHours > 366 * 24)
            {
                l.AddRange(CreateYears(from, to));
            }
            else if (ts.TotalHours > (182 * 24))
            { //kwartały
                l.AddRange(CreateQarts(from, to));
            }
            else if (ts.TotalHours > (31 * 24))
            { //miesiace
                l.AddRange(CreateMonths(from, to));
            }
            else
            { //dni
                l.AddRange(CreaDays(from, to));
            }
            return l;
        }

        /// <summary>
        /// Tworzenie listy lat
        /// </summary>
        private List<FilteredData.StatObject> CreateYears(DateTime from, DateTime to)
        {
            List<FilteredData.StatObject> l = new List<FilteredData.StatObject>();
            // One bucket per calendar year touched, from local 1 January 00:00 to 31 December
            // 23:59:59, converted to UTC. A span from November of one year to February two years
            // later gives three buckets.
            for (int i = from.Year; i <= to.Year; i++)
            {
                FilteredData.TimeStatObject ts = new FilteredData.TimeStatObject();
                ts.From = new DateTime(i, 1, 1).ToUniversalTime();
                ts.To = new DateTime(i, 12, 31, 23, 59, 59).ToUniversalTime();
                ts.Name = i.ToString();
                l.Add(ts);
            }
            return l;
        }

        /// <summary>
        /// Tworzenie listy kwartałów
        /// </summary>
        private List<FilteredData.StatObject> CreateQarts(DateTime from, DateTime to)
        {
            // Rounds down to the quarter's first month: May gives ((5 − 1) / 3) × 3 + 1 = 4, which
            // is April.
            from = new DateTime(from.Year, ((from.Month - 1) / 3) * 3 + 1, 1); //zaokrąglenie od dołu
            // Counts quarters until one ends at or after to, so the last bucket contains to.
            int count = 1; //licznik elementów
            DateTime dt = from.AddMonths(3);
            while (dt < to)
            {
                dt = dt.AddMonths(3);
                count++;
            }
            List<FilteredData.StatObject> l = new List<FilteredData.StatObject>();
            for (int i = 0; i < count; i++)
            {
                DateTime d = new DateTime(from.Year, from.Month, 1).AddMonths(i * 3); //wybór czasu
                FilteredData.TimeStatObject ts = new FilteredData.TimeStatObject(); //tworzenie Qarta
                ts.From = d.ToUniversalTime();
                ts.To = ts.From.AddMonths(3).AddSeconds(-1); //ostatnia sekunda poprzedniego
                // Quarter number from the first month: months 1, 4, 7 and 10 give 1, 2, 3 and 4.
                ts.Name = string.Format("Kw.{0}", (d.Month / 3 + 1));
                l.Add(ts);
            }
            return l;
        }
        /// <summary>
        /// Tworzenie listy miesięcy
        /// </summary>
        private List<FilteredData.StatObject> CreateMonths(DateTime from, DateTime to)
        {
            from = new DateTime(from.Year, from.Month, 1); // pierwsze wystąpienie daty, sprowadzone do pełnego miesiąca
            int count = 1;
            DateTime dt = from.AddMonths(1);
            // Adds a month while the next month's start is not after to and more than a day of the
            // span remains. Example: from the 15th of one month to the 10th of the month two later
            // starts at the 1st and gives three buckets.
            while (dt <= to && (to - dt).TotalDays > 1)
            {
                dt = dt.AddMonths(1);
                count++;
            }
            List<FilteredData.StatObject> l = new List<FilteredData.StatObject>();
            for (int i = 0; i < count; i++)
            {
                DateTime d = new DateTime(from.Year, from.Month, 1).AddMonths(i);
                FilteredData.TimeStatObject ts = new FilteredData.TimeStatObject();
                ts.From = d.ToUniversalTime();
                // To is the month's last second, computed in local time and then converted.
                ts.To = d.AddMonths(1).AddSeconds(-1).ToUniversalTime();
                ts.Name = string.Format("{0}", GetRomanMonth(d.Month));
                l.Add(ts);
            }
            return l;
        }
        /// <summary>
        /// Tworzenie listy dni
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        private List<FilteredData.StatObject> CreaDays(DateTime from, DateTime to)
        {
            from = from.Date;
            // Days from midnight of the first day. A partial last day gets its own bucket, and a
            // span under 24 h still gets one day.
            int count = (int)Math.Ceiling((to - from).TotalHours / 24);
            if (count == 0)
                count = 1;
            List<FilteredData.StatObject> l = new List<FilteredData.StatObject>();
            for (int i = 0; i < count; i++)
            {
                DateTime d = new DateTime(from.Year, from.Month, from.Day).AddDays(i);
                FilteredData.TimeStatObject ts = new FilteredData.TimeStatObject();
                ts.From = d.ToUniversalTime();
                ts.To = ts.From.AddDays(1).AddSeconds(-1);
                // Runs of up to ten days are labelled with day and Roman month; longer runs use
                // the day only.
                if (count <= 10)
                    ts.Name = string.Format("{0} {1}", d.Day, GetRomanMonth(d.Month));
                else
                    ts.Name = string.Format("{0}", d.Day);
                l.Add(ts);
            }
            return l;
        }

        private string GetRomanMonth(int num)
        {
            switch (num)
            {
                case 1: return "I";
                case 2: return "II";
                case 3: return "III";
                case 4: return "IV";
                case 5: return "V";
                case 6: return "VI";
                case 7: return "VII";
                case 8: return "VIII";
                case 9: return "IX";
                case 10: return "X";
                case 11: return "XI";
                case 12: return "XII";
            }
            // Numbers outside 1–12 fall back to their decimal text.
            return num.ToString();
        }

        public static AgCvDataSet Instance //jedyna instancja na stałe wbita
        {
            get
            {
                // A fresh instance has empty state, so its first Refresh loads all data.
                if (mSingleInstance == null)
                {
                    mSingleInstance = new AgCvDataSet();
                }
                return mSingleInstance;
            }
        }

        public static void FreeInstance()
        {
            // After this, the next Instance access builds a new, empty model, and its filters and
            // history start over.
            mSingleInstance = null;
        }

        /// <summary>
        /// Returns the live lists, not copies, so changes made through them change the filters used
        /// by later calls.
        /// </summary>
        public List<int> VehicleFilter
        { get { return mVehicleFilter; } }
        public List<int> OwnerFilter
        { get { return mOwnerFilter; } }

        public DateTime Start
        { get { return mStart; } }
        public DateTime Stop
        { get { return mStop; } }

        /// <summary>
        /// Number of history entries; BackTimeFilter steps back only while this is above one.
        /// </summary>
        public int TimesFiltersCount
        { get { return mTimeFilters.Count; } }
    }
}
