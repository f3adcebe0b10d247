/*
 * Holds one row of a per-country vehicle report: vehicle and optional worker ids, entry and exit
 * times, accumulated stay, work and stop times, route length, odometer readings and tachograph
 * times. Name properties are worked out on every read by looking the ids up in the shared
 * measure-object and worker caches. A cache is fetched again when it comes back empty or when a
 * lookup throws IndexOutOfRangeException. Copy duplicates rows, optionally without the position
 * fields, and AddOneToSum folds detail rows into a summary row. Rows sort by the resolved vehicle
 * name.
 */
using System;
using System.Data.SqlTypes;
using System.Collections.Generic;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.MapInterface;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    class CountryItemRow : IComparable
    {
        /// <summary>
        /// A null IdWorker makes WorkerName return an empty string without touching the lookup.
        /// </summary>
        public int? IdWorker = null;
        public int IdMo;
        public string Country = "";
        public string CountryCode = "";
        public string CountryCodeISO = "";
        public DateTime CountryInDate;
        public DateTime CountryOutDate;  
        public int StayTime = 0;
        public int WorkTime = 0;
        public int StopTime = 0;
        public double? RoutesLen = null;
        public double? OdometerStart = null;
        public double? OdometerStop = null;
        /// <summary>
        /// New rows start as CountryDetails, and AddOneToSum turns them into CountrySum.
        /// </summary>
        public ERowType RowType = ERowType.CountryDetails;
        public int IdArea = -1;

        public int? TachoTimeDrive = null;
        public int? TachoTimeRest = null;
        public int? TachoTimeWork = null;
        public int? TachoTimeReady = null;

        /// <summary>
        /// With more than one id here, MoName lists every vehicle in this list and ignores IdMo;
        /// with zero or one entry it names IdMo alone.
        /// </summary>
        public List<int> ListCars = new List<int>();

        public String CountryInTime
        {
            get
            {
                // TimeOfDay drops the date, so an entry at 14:05 on any day yields "14:05:00",
                // plus fractional seconds if the time has them.
                return this.CountryInDate.TimeOfDay.ToString();
            }
        }

        public string CountryOutTime
        {
            get
            {
                return this.CountryOutDate.TimeOfDay.ToString();
            }
        }

        /// <summary>
        /// Data, CountryTitle and CountryDetails rows show the vehicle name, CountrySum rows show a
        /// fixed label, and every other type shows nothing.
        /// </summary>
        public string RowName
        {
            get
            {
                if (this.RowType == ERowType.Data)
                {
                    return this.MoName;
                }
                else if (this.RowType == ERowType.Empty)
                {
                    return "";
                }
                else if (this.RowType == ERowType.CountrySum)
                {
                    return "Podsumowanie";
                }
                else if (this.RowType == ERowType.CountryTitle)
                {
                    return this.MoName;
                }
                else if (this.RowType == ERowType.BlankRow)
                {
                    return "";
                }
                else if (this.RowType == ERowType.CountryDetails)
                {
                    return this.MoName;
                }
                else
                {
                    return "";
                }
            }
        }

        public string MoName
        {
            get
            {
                string s = "";
                // The read-only cache is tried first, and a null result makes the name empty.
                MeasureObjectsCache mc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.ReadOnly) as MeasureObjectsCache;
                if (mc == null) return "";
                if (mc.Items.Count == 0)
                {
                    // An empty read-only cache is requested again with the default refresh type;
                    // WorkerName does the same for workers.
                    mc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
                }
                MeasureObjectObj mobj = null;
                if (this.ListCars.Count > 1)
                {
                    foreach (int idMo in ListCars)
                    {
                        mobj = mc.GetItem(idMo);
                        // Each vehicle appends its trimmed name, a space, its reference name and a
                        // semicolon, with nothing between entries, e.g. "Truck1 R1;Truck2 R2;".
                        s += string.Format("{0} {1};", mobj.Name.Trim(), mobj.RefName);
                    }
                }
                else
                {
                    // A lookup that throws IndexOutOfRangeException is retried once against a
                    // freshly fetched cache and logged at debug level; if the retry also throws,
                    // the exception leaves the property.
                    try
                    {
                        mobj = mc.GetItem(this.IdMo);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        mc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
                        mobj = mc.GetItem(this.IdMo);
                        string logs = string.Format("MeasureObjectsCache -> wc.GetItem(this.IdMo:{0})", this.IdMo);
                        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, logs);
                    }
                    // The single-vehicle form has no trailing semicolon, unlike the list form
                    // above.
                    s = string.Format("{0} {1}", mobj.Name.Trim(), mobj.RefName);
                }
                
                return s;
            }
        }

        public string WorkerName
        {
            get
            {
                WorkersCache wc = AGS.CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.ReadOnly) as WorkersCache;
                if (wc == null) return "";
                if (wc.Items.Count == 0)
                {
                    wc = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
                }
                WorkerCacheObj wobj = null;
                try
                {
                    // This check sits inside the try so that a missing worker returns before any
                    // lookup.
                    if (this.IdWorker == null) return "";
                    wobj = wc.GetItem(this.IdWorker.Value);
                }
                catch (IndexOutOfRangeException)
                {
                    wc = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
                    wobj = wc.GetItem(this.IdWorker.Value);
                }
                // The worker name is the trimmed first name and the last name, separated by a
                // space.
                return string.Format("{0} {1}", wobj.Name.Trim(), wobj.LastName);
            }
        }

        public string BordeaPoints
        {
            get
            {
                // Only the first-point text is shown; a null string formats as an empty one.
                return string.Format("{0}", FirstPiontInCountryStr);
            }
        }

        /// <summary>
        /// These position fields are carried over by Copy only when copyLocalization is true.
        /// </summary>
        public PositionPoint FirstPointInCountry;
        public PositionPoint LastPointInCountry; 
        public string FirstPiontInCountryStr;
        public string LastPiontInCountryStr;

        public CountryItemRow Copy()
        {
            // The parameterless form keeps the position fields.
            return this.Copy(true);
        }

        public CountryItemRow Copy(bool copyLocalization)
        {
            // CountryCodeISO and ListCars are not copied, so the new row keeps the empty code and
            // an empty vehicle list, and its MoName names IdMo alone.
            CountryItemRow ret = new CountryItemRow();

            ret.IdWorker = this.IdWorker;
            ret.IdMo = this.IdMo;
            ret.Country = this.Country;
            ret.CountryCode = this.CountryCode;
            ret.CountryInDate = this.CountryInDate;
            ret.CountryOutDate = this.CountryOutDate;
            ret.StayTime = this.StayTime;
            ret.WorkTime = this.WorkTime;
            ret.StopTime = this.StopTime;
            ret.RoutesLen = this.RoutesLen;
            ret.RowType = this.RowType;
            ret.OdometerStart = this.OdometerStart;
            ret.OdometerStop = this.OdometerStop;
            ret.IdArea = this.IdArea;
            ret.TachoTimeDrive = this.TachoTimeDrive;
            ret.TachoTimeRest = this.TachoTimeRest;
            ret.TachoTimeWork = this.TachoTimeWork;
            ret.TachoTimeReady = this.TachoTimeReady;

            if (copyLocalization)
            {
                ret.FirstPointInCountry = this.FirstPointInCountry;
                ret.FirstPiontInCountryStr = this.FirstPiontInCountryStr;
                ret.LastPointInCountry = this.LastPointInCountry;
                ret.LastPiontInCountryStr = this.LastPiontInCountryStr;
            }

            return ret;
        }

        /// <summary>
        /// Folds one row into this one and turns it into a CountrySum row. IdMo takes the last added
        /// row's value, so the summary names the most recent vehicle. A null length or tacho time
        /// counts as zero, so after the first call these totals are never null.
        /// </summary>
        public void AddOneToSum(CountryItemRow it)
        {
            // Entry and exit dates, odometer readings, country and position fields are left as
            // they were; only ids, totals and row type change.
            this.IdMo = it.IdMo;
            this.StayTime += it.StayTime;
            this.StopTime += it.StopTime;
            this.WorkTime += it.WorkTime;
            double ri = this.RoutesLen.HasValue ? this.RoutesLen.Value : 0;
            double ii = it.RoutesLen.HasValue ? it.RoutesLen.Value : 0;
            // A null length counts as zero, e.g. null plus 12.5 gives 12.5, and adding a further
            // 7.5 gives 20.
            this.RoutesLen = ri + ii;
            int d = this.TachoTimeDrive.HasValue ? this.TachoTimeDrive.Value : 0;
            int td = it.TachoTimeDrive.HasValue ? it.TachoTimeDrive.Value : 0;
            this.TachoTimeDrive = d + td;
            d = this.TachoTimeReady.HasValue ? this.TachoTimeReady.Value : 0;
            td = it.TachoTimeReady.HasValue ? it.TachoTimeReady.Value : 0;
            this.TachoTimeReady = d + td;
            d = this.TachoTimeRest.HasValue ? this.TachoTimeRest.Value : 0;
            td = it.TachoTimeRest.HasValue ? it.TachoTimeRest.Value : 0;
            this.TachoTimeRest = d + td;
            d = this.TachoTimeWork.HasValue ? this.TachoTimeWork.Value : 0;
            td = it.TachoTimeWork.HasValue ? it.TachoTimeWork.Value : 0;
            this.TachoTimeWork = d + td;
            // Setting the type last makes RowName show the fixed summary label.
            this.RowType = ERowType.CountrySum;
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // A non-CountryItemRow argument throws InvalidCastException here, and a null one fails
            // on the next line when its name is read.
            CountryItemRow ai = (CountryItemRow)obj;
            // Both names are resolved through the caches on every comparison, so sorting does
            // repeated cache lookups; the string comparison is culture-sensitive.
            return this.MoName.CompareTo(ai.MoName);
        }

        #endregion
    }
}
