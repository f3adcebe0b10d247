/*
 * Caches workers with their person data and attaches each worker's RFID cards. WorkersCache gives
 * SqlLogCache a worker select joined to Persons, Users and Countries, plus a log-based change
 * query under the eEmployee id. While filling objects, Translate records every worker index it
 * reads in recordsUpdated. After the first initialisation, Refresh uses that set to reload the
 * cards of only the changed workers, while OnCacheInit loads every card in one query.
 * WorkerCacheObj adds name formatting, ordering and a check for a currently valid card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using Torlafen.Utils;
using FentaTo;
using Torlafen.DataTypes;
using FentaTo.SqlRelatedExtension;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class WorkerCacheObj : BaseCacheObj, ITagListItem, IComparable
    {
        public string Name;
        public string LastName;
        public string Acronym;
        public int IdAppointment;
        public bool IsArchived;
        public string GlobalId;
        public int IdOwner;
        public bool IsAppUser;
        public string IdCard;
        public string Email;
        public string CellPhone;
        public string Pesel;
        public string CountryCode;
        public DateTime? BirthDate;
        /// <summary>
        /// Cards attached to this worker. The list is created in the constructor and is only
        /// refilled by the cache's RFID loaders, never replaced.
        /// </summary>
        public IList<WorkerRfid> Identifiers { get; private set; }

        public WorkerCacheObj()
        {
            Identifiers = new List<WorkerRfid>();
        }

        public override string ToString()
        {
            // Gives "LastName Name" when a last name is present; otherwise only Name.
            if (!String.IsNullOrEmpty(LastName))
                return String.Format("{0} {1}", LastName, Name);
            else
                return Name;
        }

        #region | ITagListItem |

        public string TagName
        {
            get { return ToString(); }
        }

        public int TagValue
        {
            get { return Index; }
        }

        #endregion

        /// <summary>
        /// Orders by last name, then first name, then acronym, using the current culture's string
        /// comparison.
        /// </summary>
        public int CompareTo(object obj)
        {
            WorkerCacheObj worker = obj as WorkerCacheObj;

            int result = LastName.CompareTo(worker.LastName);
            if (result == 0)
                result = Name.CompareTo(worker.Name);

            if (result == 0)
                result = Acronym.CompareTo(worker.Acronym);

            return result;
        }

        /// <summary>
        /// True when any card with this number is in force now. Its ApplyDate must be at or before
        /// the current UTC time, and its ExpireDate must be absent or later than that time. A card
        /// expiring exactly now no longer counts.
        /// </summary>
        public bool HaveActiveRfid(long rfid)
        {
            DateTime now = DateTime.UtcNow;

            return Identifiers.Any(x => x.Rfid == rfid &&
                                        x.ApplyDate <= now &&
                                        (!x.ExpireDate.HasValue || x.ExpireDate > now));
        }

        /// <summary>
        /// Name and LastName are trimmed before joining; Acronym is used as stored. For Name "X"
        /// and LastName "Y", LastNameFirstName gives "Y X".
        /// </summary>
        public String FormatName(EWorkerNameFormat format)
        {
            switch (format)
            {
                case EWorkerNameFormat.FirstNameLastName:
                    return String.Format("{0} {1}", Name.Trim(), LastName.Trim());

                case EWorkerNameFormat.LastNameFirstName:
                    return String.Format("{0} {1}", LastName.Trim(), Name.Trim());

                case EWorkerNameFormat.Acronym:
                    return String.Format("{0}", Acronym);

                // Unknown formats fall back to first name then last name, the same as
                // FirstNameLastName.
                default:
                    return String.Format("{0} {1}", Name.Trim(), LastName.Trim());
            }
        }
    }

    public class WorkersCache : SqlLogCache<WorkerCacheObj>
    {
        #region insert/update SQL query
        /// <summary>
        /// Column layout used by Translate: 0 idUser, 1 operation placeholder, 2 to 4 name parts, 5
        /// archived, 6 idAppointment, 7 globalId, 8 idOwner, 9 idDbUser, 10 idCard, 11 email, 12
        /// pesel, 13 cellPhone, 14 country code, 15 birth date. The LEFT JOINs keep workers with no
        /// Users or Countries row.
        /// </summary>
        private const string SelString =
            "SELECT a.idUser, null, RTRIM(b.name), RTRIM(b.lastname), RTRIM(b.acronym), " +
                   "a.archived, a.idAppointment, a.globalId, a.idOwner, c.idDbUser, b.idCard, RTRIM(b.email), RTRIM(b.pesel), RTRIM(b.cellPhone), d.code, b.dateOfBirth " +
            "FROM WorkersNew a JOIN Persons b ON a.idUser = b.idUser LEFT JOIN Users c ON c.idUser = a.idUser LEFT JOIN Countries d on d.idCountry = b.idCountry " +
            "ORDER BY b.lastName, b.name, b.acronym";

        private const string RefString =
            "SELECT DISTINCT a.idUser, l.operation, RTRIM(b.name), RTRIM(b.lastname), RTRIM(b.acronym), "+ 
                   "a.archived, a.idAppointment, a.globalId, a.idOwner, c.idDbUser, b.idCard, RTRIM(b.email), RTRIM(b.pesel), RTRIM(b.cellPhone), d.code, b.dateOfBirth " + 
                "FROM Logs l, WorkersNew a JOIN Persons b ON a.idUser = b.idUser LEFT JOIN Users c ON c.idUser = a.idUser LEFT JOIN Countries d on d.idCountry = b.idCountry " + 
                "WHERE a.idUser = l.idRec " + 
                " AND l.idTable = @cacheID " + 
                " AND l.date >= @refTime " +
                " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null, null, null, null, null, null, null, null, null, null, null, null, null " + 
                " FROM Logs l2 " + 
                " WHERE l2.idTable = @cacheID  " +
                "  AND l2.date >= @refTime  " +
                "  AND l2.operation = 3";

        public WorkersCache(SqlConnection connection)
            : base((int)CacheID.eEmployee, connection, SelString, RefString)
        {
        }
        #endregion

        #region | Обработка функций класса Cache |

        /// <summary>
        /// LoadRfids runs after the base step and attaches cards to workers that TryGetItem finds
        /// at that point. Cards for workers it does not find are skipped.
        /// </summary>
        protected override void OnCacheInit()
        {
            base.OnCacheInit();
            LoadRfids();
        }

        /// <summary>
        /// Indexes of workers that Translate filled during the current Refresh call; Refresh clears
        /// the set at its start.
        /// </summary>
        HashSet<int> recordsUpdated = new HashSet<int>();

        public override void Refresh(CacheRefreshType refresh)
        {
            // The flag is read before base.Refresh, so the check below reflects the state at
            // entry.
            bool isAlreadyInit = mInit;

            recordsUpdated.Clear();

            base.Refresh(refresh);

            // Cards are reloaded only when the cache was already initialised at entry and at least
            // one worker row was translated. A call that starts with mInit false skips
            // RefreshRfids.
            if (isAlreadyInit && recordsUpdated.Count > 0)
               RefreshRfids();
        }

        protected override void Translate(ref WorkerCacheObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            obj.LastName = rd.GetString(3);
            obj.Acronym = rd.GetString(4);
            // idAppointment and idOwner are read without NULL checks, so GetInt32 throws if either
            // is missing.
            obj.IdAppointment = rd.GetInt32(6);

            // Any non-zero archived byte counts as archived, and NULL counts as not archived.
            if (rd.IsDBNull(5))
                obj.IsArchived = false;
            else
                obj.IsArchived = rd.GetByte(5) != 0;

            if (rd.IsDBNull(7))
                obj.GlobalId = "";
            else
                obj.GlobalId = rd.GetString(7);

            obj.IdOwner = rd.GetInt32(8);
            // Column 9 comes from the LEFT JOIN with Users, so a non-NULL idDbUser means the
            // worker has a user account.
            obj.IsAppUser = !rd.IsDBNull(9);

            // Missing identity and contact fields become empty strings, so callers need no null
            // checks for them.
            if (rd.IsDBNull(10))
                obj.IdCard = "";
            else
                obj.IdCard = rd.GetString(10);

            if (rd.IsDBNull(11))
                obj.Email = "";
            else
                obj.Email = rd.GetString(11);

            if (rd.IsDBNull(12))
                obj.Pesel = "";
            else
                obj.Pesel = rd.GetString(12);

            if (rd.IsDBNull(13))
                obj.CellPhone = "";
            else
                obj.CellPhone = rd.GetString(13);

            if (rd.IsDBNull(14))
                obj.CountryCode = "";
            else
                obj.CountryCode = rd.GetString(14);

            if (rd.IsDBNull(15))
                obj.BirthDate = null;
            else
                obj.BirthDate = rd.GetDateTime(15);

            // Recorded last, so a row that throws earlier in this method is not marked as updated.
            recordsUpdated.Add(obj.Index);
        }

        #endregion

        public Dictionary<int, WorkerCacheObj>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }

        /// <summary>
        /// Lazy filter over the live values that returns only non-archived workers whose IdOwner
        /// equals the given unit. Workers in child units are not included. A Dictionary value view
        /// throws if the cache changes while the result is being enumerated.
        /// </summary>
        public IEnumerable<WorkerCacheObj> GetWorkersFromOrganizationUnit(int idOrgUnit)
        {
            return Items.Where(x => x.IdOwner == idOrgUnit && !x.IsArchived);
        }

        /// <summary>
        /// Reads every WorkersRFID row with its country code and appends each card to its worker;
        /// it does not clear existing lists. Any exception is logged and stops the load, and cards
        /// already added stay attached.
        /// </summary>
        private void LoadRfids()
        {
            try
            {
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandText = @"SELECT a.[idWorker], a.[rfid], RTRIM(a.[rfidText]) as rfidText, a.[idRFIDType], a.[applyDate], a.[expireDate], b.[code] FROM [WorkersRFID] a LEFT JOIN Countries b ON b.idCountry = a.idCountry";

                using (SqlDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        WorkerRfid rfid = new WorkerRfid();
                        rfid.IdWorker = rd.GetInt32(0);
                        rfid.Rfid = rd.GetInt64(1);
                        rfid.RfidText = rd.GetString(2);
                        rfid.RfidType = (RfidType)rd.GetInt32(3);
                        rfid.ApplyDate = rd.GetDateTimeUtc(4);
                        rfid.ExpireDate = rd.GetNullableDateTimeUtc(5);
                        // The LEFT JOIN leaves the code NULL for cards with no country, and that
                        // becomes an empty string.
                        rfid.CountryCode = rd.IsDBNull(6) ? "" : rd.GetString(6);

                        var worker = TryGetItem(rfid.IdWorker);
                        if(worker != null)
                            worker.Identifiers.Add(rfid);
                    }
                }
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
            }
        }

        /// <summary>
        /// Reloads the cards of each worker in recordsUpdated with one prepared, parameterised
        /// query per worker. An exception is logged and ends the loop, so workers not yet reached
        /// keep their old cards.
        /// </summary>
        private void RefreshRfids()
        {
            try
            {
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandText = @"SELECT [idWorker],[rfid],RTRIM([rfidText]),[idRFIDType],[applyDate],[expireDate] FROM [WorkersRFID] WHERE [idWorker] = @idWorker";
                cmd.Parameters.Add("@idWorker", System.Data.SqlDbType.Int);
                // The command is prepared once and reused, and only the parameter value changes
                // for each worker.
                cmd.Prepare();

                foreach (int idWorker in recordsUpdated)
                {
                    // Ids not found in the cache, such as a row the base removed, are skipped.
                    var worker = TryGetItem(idWorker);
                    if (worker != null)
                    {
                        // Read into a separate list first so a failure part-way leaves this worker
                        // with its previous cards, not an empty or partial list.
                        List<WorkerRfid> loaded = new List<WorkerRfid>();

                        cmd.Parameters["@idWorker"].Value = idWorker;

                        using (SqlDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                WorkerRfid rfid = new WorkerRfid();
                                rfid.IdWorker = rd.GetInt32(0);
                                rfid.Rfid = rd.GetInt64(1);
                                rfid.RfidText = rd.GetString(2);
                                rfid.RfidType = (RfidType)rd.GetInt32(3);
                                rfid.ApplyDate = rd.GetDateTimeUtc(4);
                                rfid.ExpireDate = rd.GetNullableDateTimeUtc(5);

                                loaded.Add(rfid);
                            }
                        }

                        // The old cards are replaced only after the reader has finished, so the
                        // worker's list is never left half-filled.
                        worker.Identifiers.Clear();
                        foreach (WorkerRfid item in loaded)
                            worker.Identifiers.Add(item);
                    }
                }
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
            }
        }
    }
}
