using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.DBTools;
using FentaTo.Log;
using static FentaTo.Log.Logs;


namespace Torlafen.Kernel
{
    /// <summary>
    /// Keeps all km rates
    /// </summary>
    public class KmRates
    {
        /// <summary>
        /// Returned when no rates are in force on the requested day.
        /// </summary>
        private const double DefaultRateValue = 0.8358;
        /// <summary>
        /// The key is the date a set of rates takes effect. The value holds every capacity band
        /// starting on that date.
        /// </summary>
        Dictionary<DateTime, List<KmRate>> dictByDate = new Dictionary<DateTime, List<KmRate>>();
        /// <summary>
        /// Maps the measure-object id to its engine capacity.
        /// </summary>
        Dictionary<int, int> dictCapacity = new Dictionary<int, int>();


        /// <summary>
        /// Must be called before GetcostOneKm; until then every lookup returns DefaultRateValue.
        /// Calling it again reloads both dictionaries from the database.
        /// </summary>
        public void InitKmRates()
        {
            FillDictByDate();
            FillDictCapacity();
        }

        /// <summary>
        /// calculates cost of one km for chosen period and MO capacity
        /// </summary>
        public double GetcostOneKm(DateTime day, int idmo)
        {
            List<KmRate> ratesList = FindListRatesByDate(day);
            return FindRateByCapacity(idmo, ratesList);
        }

        /// <summary>
        /// returns list of rates which percent mileage are being changed in this day
        /// </summary>
        private List<KmRate> FindListRatesByDate(DateTime day)
        {
            // Picks the latest start date not after day, comparing full DateTime values including
            // the time. When no such date exists, null is returned.
            DateTime d = DateTime.MinValue;

            foreach (DateTime dateFrom in dictByDate.Keys)
            {
                if (dateFrom <= day && dateFrom > d)
                {
                    d = dateFrom;
                }
            }

            if (dictByDate.ContainsKey(d))
            {
                return dictByDate[d];
            }
            else
            {
                return null;
            }

        }

        private double FindRateByCapacity(int idmo, List<KmRate> ratesList)
        {
            //By default capacity = 1400 if engine capacity is not specified in MO vehicle.
            int engineCapacity = 1400;
            if (dictCapacity.ContainsKey(idmo))
            {
                engineCapacity = dictCapacity[idmo];
            }

            int maxCapacity = int.MaxValue;
            double mileageRate = DefaultRateValue;

            if (ratesList == null)
                return mileageRate;

            foreach (KmRate r in ratesList)
            {
                // Chooses the smallest band whose capacity is at least the engine capacity.
                // Example: bands 900, 1400 and unbounded give 1400 for a 1400 engine and the
                // unbounded band for a 2000 engine.
                if (r.Capacity >= engineCapacity && r.Capacity <= maxCapacity)
                {
                    mileageRate = r.Rate;
                    maxCapacity = r.Capacity;
                }
            }

            return mileageRate;
        }


        /// <summary>
        /// Gets km rates form db
        /// dict key = the day when a certain rate is being changed
        /// dict value = list of all rates which change their value in this day.
        ///              (rate depends on a car capacity)
        /// </summary>
        private void FillDictByDate()
        {
            dictByDate.Clear();

            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Ordered by date and then capacity, so each list ends up in ascending capacity.
                stmt.Append(" SELECT dateFrom, capacity, rate FROM KmRates order by dateFrom, capacity ");
                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    // Date in table is stored in local time.
                    DateTime dateFrom = stmt.GetDateTime(0);
                    // A null capacity becomes int.MaxValue, the unbounded band.
                    int capacity = stmt.IsNull(1) ? int.MaxValue : stmt.GetInt32(1);
                    double rate = stmt.GetDouble(2);

                    if (dictByDate.ContainsKey(dateFrom))
                    {
                        List<KmRate> l = dictByDate[dateFrom];
                        KmRate r = new KmRate(capacity, rate);
                        l.Add(r);
                    }
                    else
                    {
                        List<KmRate> l = new List<KmRate>();
                        KmRate r = new KmRate(capacity, rate);
                        l.Add(r);
                        dictByDate.Add(dateFrom, l);
                    }
                }

                stmt.Close();
            }
            catch (SqlException ex)
            {
                // The dictionary is left partly filled. The error is logged and shown, not
                // rethrown.
                if (stmt != null) stmt.Close();
                Logs.Log(LogLevel.Error, ex);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
        }

        /// <summary>
        /// Gets MO vehicles engine capacity form db
        /// dict key = id mo
        /// dict value = engine capacity
        /// </summary>
        private void FillDictCapacity()
        {
            dictCapacity.Clear();

            SqlStmt stmt = null;
            SqlConnection sqlcon = AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(sqlcon);
                stmt.InitQuery();

                stmt.Append("SELECT idMeasureObject, engCapacity FROM MOVehicles ");
                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    // idMeasureObject must be unique, because Dictionary.Add throws on a duplicate
                    // key. That exception is not a SqlException, so the handler below does not
                    // catch it.
                    dictCapacity.Add(stmt.GetInt32(0), stmt.GetInt32(1, 1400));
                }

                stmt.Close();

            }
            catch (SqlException ex)
            {
                stmt.Close();
                Logs.Log(LogLevel.Error, ex);
				TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
			}
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
        }

    }
}
