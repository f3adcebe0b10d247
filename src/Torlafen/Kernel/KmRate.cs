/*
 * Models one km-rate row (date, engine capacity band, rate per km) and builds a per-day rate table
 * from the database for a chosen capacity. For each start date GetRates keeps the smallest band
 * covering the capacity. It keeps the latest start date on or before the period plus every later
 * one, sorts them with DateComparer and fills each day with the rate then in force. The other
 * types pair old and new rows, group added, modified and deleted rows, and order rows by capacity
 * or date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Torlafen.DBTools;
using static FentaTo.Log.Logs;
using System.Data.SqlClient;


namespace Torlafen.Kernel
{
    /// <summary>
    /// Reprezentacja db tabeli KmRates
    /// </summary>
    public class KmRate
    {
        public int Id;

        public DateTime Date;

        public int Capacity;

        public double Rate;

        
        public KmRate()
        {
        }


        public KmRate(int id, DateTime date, int capacity, double rate)
        {
            this.Id = id;
            this.Date = date;
            this.Capacity = capacity;
            this.Rate = rate;
        }


        public KmRate(int capacity, double rate)
        {
            this.Capacity = capacity;
            this.Rate = rate;
        }


        /// <summary>
        /// Two rows are equal only when id, date, capacity and rate all match.
        /// </summary>
        public override bool Equals(object obj)
        {
            KmRate kr = (KmRate)obj;
            return (this.Id == kr.Id) && (this.Date == kr.Date) && (this.Capacity == kr.Capacity) && (this.Rate == kr.Rate);
        }


        /// <summary>
        /// Returns the rate for every day from dateFrom to dateTo inclusive, both cut to midnight.
        /// Each day uses the smallest capacity band at or above the given capacity. On an SQL error a
        /// message box is shown and null is returned.
        /// </summary>
        public static Dictionary<DateTime, double> GetRates(DateTime dateFrom, DateTime dateTo, int capacity)
        {
            // Cutting both ends to midnight lets the day loop below step on whole days and end
            // inclusively on dateTo.
            dateFrom = dateFrom.Date;
            dateTo = dateTo.Date;

            Dictionary<DateTime, double> kmRates = null;
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append(" SELECT dateFrom, capacity, rate FROM KmRates ");
                // Only bands at or above @capacity, or unbounded ones, are read, and only rates
                // starting on or before dateTo.
                stmt.Append(" WHERE ((capacity >= @capacity) OR (capacity IS NULL)) AND dateFrom <= @dateTo ; ");
                stmt.AddParameter( "@capacity", SqlDbType.Int,      capacity );
                // The bound is sent as UTC, and the dates read back are converted to local time in
                // the read loop below.
                stmt.AddParameter( "@dateTo",   SqlDbType.DateTime, dateTo.ToUniversalTime());
                // A transaction is opened here and committed after the reader is closed; on
                // SqlException it is rolled back instead.
                stmt.PrepareQueryAndBeginTransaction();
                stmt.Execute();

                List<KmRate> ratesFromDb = new List<KmRate>();
                Dictionary<DateTime, KmRate> ratesMinCapacity = new Dictionary<DateTime, KmRate>();

                KmRate kr;
                while (stmt.Read())
                {
					// A null capacity becomes int.MaxValue, so an unbounded band loses to any
					// explicit band on the same date and is picked only when no explicit band for
					// that date covers the capacity.
					int capacityDb = stmt.IsNull(1) ? int.MaxValue : stmt.GetInt32(1);
					// The date read is treated as UTC and converted to local time; the id is not
					// read and stays 0.
					kr = new KmRate(0, stmt.GetDateTime(0).ToLocalTime(), capacityDb, stmt.GetDouble(2));

                    // The smallest capacity wins for each start date: rows with 2000 and 1600 on
                    // one date, for capacity 1400, keep 1600.
                    if (ratesMinCapacity.ContainsKey(kr.Date))
                    {
                        if (kr.Capacity < ratesMinCapacity[kr.Date].Capacity)
                            ratesMinCapacity[kr.Date] = kr;
                    }
                    else
                    {
                        ratesMinCapacity.Add(kr.Date, kr);
                    }
                }

                DateTime lastDeviceDate = DateTime.MinValue;
                foreach(DateTime rideDate in ratesMinCapacity.Keys)
                {
                    // Of the dates on or before dateFrom only the latest is kept, because it is
                    // the rate already in force when the period starts; all later dates are kept.
                    if(rideDate <= dateFrom)
                    {
                        if(rideDate > lastDeviceDate)
                            lastDeviceDate = rideDate;
                    }
                    else
                        ratesFromDb.Add(ratesMinCapacity[rideDate]);
                }
                
                // If no row starts on or before dateFrom, lastDeviceDate stays MinValue and
                // nothing is added here.
                if(ratesMinCapacity.ContainsKey(lastDeviceDate))
                    ratesFromDb.Add(ratesMinCapacity[lastDeviceDate]);

                DateComparer dateComparer = new DateComparer();
                ratesFromDb.Sort(dateComparer); // sort by date

                stmt.Close();
                stmt.Commit();
                // Clearing stmt keeps the finally block from closing it again.
                stmt = null;

                kmRates = new Dictionary<DateTime, double>();

                DateTime date = dateFrom;
                double rateForDay = 0;

                // Example: a period from the 10th to the 13th with rows on the 5th at 1.0 and the
                // 12th at 2.0 gives 1.0 for the 10th and 11th and 2.0 for the 12th and 13th. Days
                // before the first row get 0.
                for (int i = 0; i < ratesFromDb.Count; i++)
                {
                    while (date < ratesFromDb[i].Date)
                    {
                        kmRates.Add(date, rateForDay);
                        date = date.AddDays(1);
                    }
                    rateForDay = ratesFromDb[i].Rate;
                }

                // The remaining days up to dateTo inclusive take the last rate seen, or 0 if no
                // row was read.
                for (; date <= dateTo; date = date.AddDays(1))
                {
                    kmRates.Add(date, rateForDay);
                }

            }
            catch (SqlException ex)
            {
                // A failing rollback is reported in its own message box, then the read error is
                // shown and kmRates stays null.
                if(stmt != null)
                    stmt.Close();

                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception exRollback)
                {	// Transakcja won't be started if DB not found							
					TorlafenMessageBox.Show(exRollback.Message, Torlafen.LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
				TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Messages.DbReadError"] + ex.Message, Torlafen.LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                if(stmt != null)
                    stmt.Close();
            }

            return kmRates;
        }
    }








    /// <summary>
    /// two rates (new and old) to be changed in a row
    /// </summary>
    public class KmRateChang
    {
        public KmRate Old;
        public KmRate New;
        public KmRateChang()
        { }
        /// <summary>
        /// Pairs the row as it was with the row that replaces it.
        /// </summary>
        public KmRateChang(KmRate old, KmRate n)
        {
            this.Old = old;
            this.New = n;
        }
    }


    /// <summary>
    /// Added, modified and deleted km rates
    /// </summary>
    public class SortedChengedKmRates
    {
        public List<KmRate> Add = new List<KmRate>();
        public List<KmRate> Mod = new List<KmRate>();
        public List<KmRate> Del = new List<KmRate>();

        /// <summary>
        /// Total over all three lists.
        /// </summary>
        public int Count
        {
            get { return this.Add.Count + this.Del.Count + this.Mod.Count; }
        }
    }


    /// <summary>
    /// Capacity comparer is used in greed view (ordering)
    /// </summary>
    public class CapacityComparer : Comparer<KmRate>
    {
        public override int Compare(KmRate rx, KmRate ry)
        {
            if (rx == null)
            {
                if (ry == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (ry == null)
                {
                    return 1;
                }
                else
                {
                    // Nulls sort first. An rx with a negative capacity sorts after ry; otherwise a
                    // negative ry sorts after rx, so negative capacities go to the end.
                    if ((rx.Capacity < 0))
                    {
                        return 1;
                    }
                    else
                    {
                        if ((ry.Capacity < 0))
                        {
                            return -1;
                        }
                        return rx.Capacity.CompareTo(ry.Capacity);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Date comarer is used in greed view (ordering)
    /// </summary>
    public class DateComparer : Comparer<KmRate>
    {
        public override int Compare(KmRate rx, KmRate ry)
        {
            if (rx == null)
            {
                if (ry == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (ry == null)
                {
                    return 1;
                }

                // Nulls sort first; otherwise rows are ordered by Date, which GetRates relies on
                // before its day loop.
                return rx.Date.CompareTo(ry.Date);
            }
                
        }
    }
}
