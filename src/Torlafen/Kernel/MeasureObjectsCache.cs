/*
 * Caches measure objects from ViewMObjects, joined to their vehicle row and country, as
 * MeasureObjectObj entries that also serve as tag-list items and as IVehicleDto records. Both
 * queries LEFT JOIN MOVehicles and Countries, so objects without a vehicle row still load. Such
 * objects get an empty VIN and country code and -1 for fuel and distance types. The cache feeds a
 * vehicle finder and an owner filter, and both skip archived objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;
using Torlafen.Utils.CommonClasses;
using Torlafen.Utils.CommonClasses.Solrinia;
using Torlafen.Utils.CommonClasses.Solrinia.Models;
using System.Linq;

namespace Torlafen.Kernel
{
    public class MeasureObjectObj : FentaTo.BaseCacheObj, ITagListItem, IVehicleDto
    {
        public string Name;
        public int IdMOType;
        public bool IsArchived;
        public int IdOwner;
        public string RefName;
        public string FuelCard;
        public string RegistrationNumber;
        public int IdCarer;
        public int IdDriver;
        public DateTime? EppStart;
        public DateTime? EppStop;
        public bool VehicleGPS;
        public string VIN;
        public string CountryCode;
        public EFuelType FuelType { get; set; }
        public EDistanceMeasureType DistanceMeasureType { get; set; }

        /// <summary>
        /// Appends a worker name only when the object has a carer or driver and the
        /// /Main/ShowDriver setting (default false) is on; the carer wins over the driver. Example:
        /// Name "Truck 1", IdCarer 0, IdDriver 12 gives "Truck 1 (" plus worker 12's text plus ")".
        /// If the workers cache is missing or has no such worker, the plain Name is returned.
        /// </summary>
        public override string ToString()
        {
            // Jesli AGS.Config ShowDriver, to zwroc dodatkowo jako driver lub carer
            if ((IdCarer > 0 || IdDriver > 0) && AGS.Config.GetValue("/Main/ShowDriver", false))
            {
                WorkersCache workerCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.mWorkers) as WorkersCache;
                if (workerCache != null)
                {
                    int idWorker = IdCarer > 0 ? IdCarer : IdDriver;
                    var worker = workerCache.TryGetItem(idWorker);
                    if (worker != null)
                    {
                        return string.Format("{0} ({1})", Name, worker.ToString());
                    }
                }
            }
            return Name;
        }

        #region ITagListItem Members

        /// <summary>
        /// Goes through ToString, so the tag text also carries the worker suffix when that setting
        /// is on.
        /// </summary>
        public string TagName
        {
            get
            {
                return ToString();
            }
        }

        public int TagValue
        {
            get
            {
                return Index;
            }
        }

        /// <summary>
        /// These expression members map the cache fields onto the IVehicleDto names; RefName serves
        /// as GlobalId.
        /// </summary>
        public int IdMo => Index;
        public string GlobalId => RefName;
        public string FuelCardNr => FuelCard;
        public string RegistrationNr => RegistrationNumber;
        #endregion
    }

    public class MeasureObjectsCache : FentaTo.SqlLogCache<MeasureObjectObj>
    {
        // Wybierz
        const string SelString =
            "SELECT a.idMeasureObject, null, RTRIM(a.name), a.type, " +
            "a.archived, a.idOwner, RTRIM(a.refName), RTRIM(a.fuelCard), RTRIM(a.registrationNr), a.idCarer, " +
            "a.idDriver, a.eppStart, a.eppStop, a.VehicleGPS, b.vin, c.code, b.IdDistanceMeasureType, b.idFuel " +
            "FROM ViewMObjects a " +
            "LEFT JOIN MOVehicles b ON b.idMeasureObject = a.idMeasureObject " +
            "LEFT JOIN Countries c ON c.idCountry = b.idCountry ";
        // PrzeLOGuj
        const string RefString =
            "SELECT DISTINCT a.idMeasureObject, l.operation, RTRIM(a.name), a.type, " +
            "a.archived, a.idOwner, RTRIM(a.refName), RTRIM(a.fuelCard), RTRIM(a.registrationNr), a.idCarer, " +
            "a.idDriver, a.eppStart, a.eppStop, a.VehicleGPS, b.vin, c.code, b.IdDistanceMeasureType, b.idFuel " +
            " FROM Logs l, ViewMObjects a " +
            "LEFT JOIN MOVehicles b ON b.idMeasureObject = a.idMeasureObject " +
            "LEFT JOIN Countries c ON c.idCountry = b.idCountry " +
            "WHERE a.idMeasureObject = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null " +
            "  FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID " +
            "  AND l2.date >= @refTime " +
            "  AND l2.operation = 3";

        public MeasureObjectsCache(SqlConnection connection)
            : base(9, connection, SelString, RefString)
        { }
        /// <summary>
        /// Columns 2 to 17 follow the select order. Archived is a byte where any non-zero value
        /// counts and null counts as not archived. Missing carer and driver ids become 0, which
        /// ToString treats as none. A null fuel or distance type becomes -1 cast to the enum.
        /// </summary>
        protected override void Translate(ref MeasureObjectObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            obj.IdMOType = rd.GetInt32(3);
            obj.IsArchived = (!rd.IsDBNull(4) && rd.GetByte(4) != 0);
            obj.IdOwner = rd.GetInt32(5);
            obj.RefName = (rd.IsDBNull(6)) ? "" : rd.GetString(6);
            obj.FuelCard = (rd.IsDBNull(7)) ? "" : rd.GetString(7);
            obj.RegistrationNumber = (rd.IsDBNull(8)) ? "" : rd.GetString(8);
            obj.IdCarer = (rd.IsDBNull(9)) ? 0 : rd.GetInt32(9);
            obj.IdDriver = (rd.IsDBNull(10)) ? 0 : rd.GetInt32(10);
            obj.EppStart = (rd.IsDBNull(11)) ? (DateTime?)null : rd.GetDateTime(11);
            obj.EppStop = (rd.IsDBNull(12)) ? (DateTime?)null : rd.GetDateTime(12);
            obj.VehicleGPS = (!rd.IsDBNull(13)) && rd.GetBoolean(13);
            obj.VIN = rd.IsDBNull(14) ? String.Empty : rd.GetString(14);
            obj.CountryCode = rd.IsDBNull(15) ? String.Empty : rd.GetString(15);
            obj.DistanceMeasureType = (EDistanceMeasureType)(short)(rd.IsDBNull(16) ? -1 : rd.GetInt32(16));
            obj.FuelType = (EFuelType)(short)(rd.IsDBNull(17) ? -1 : rd.GetInt16(17));
        }
        public Dictionary<int, MeasureObjectObj>.ValueCollection Items
        {
            get
            {
                return mItemsColl.Values;
            }
        }

        /// <summary>
        /// Builds a new finder on every read, over the non-archived items viewed as IVehicleDto.
        /// The Where is lazy, so the filtering runs when that sequence is enumerated.
        /// </summary>
        public DefaultSolriniaVehicleFinder VehicleFinder =>
            new DefaultSolriniaVehicleFinder(Items
                .Where(item => item.IsArchived == false)
                .Cast<IVehicleDto>());

        /// <summary>
        /// Filters only by owner id and the archive flag, not by IdMOType, and is evaluated lazily
        /// over the live item collection.
        /// </summary>
        public IEnumerable<MeasureObjectObj> GetVehiclesFromOrganizationUnit(int orgUnitId) =>
            Items.Where(x => !x.IsArchived && x.IdOwner == orgUnitId);
    }
}
