/*
 * Loads all kilometre rates when the form opens and writes back the edits only when it closes with
 * OK. Reading converts UTC dates to local time and a NULL capacity to int.MaxValue. Exec reverses
 * both when writing, so the editor only ever sees local dates and an unlimited capacity as
 * int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.Cars
{
    /// <summary>
    /// Kilometre rates (table KmRates) opened from the vehicle card file: the rates are read into
    /// FKmRateEdit and, when it closes with OK, its additions, changes and deletions are stored.
    /// Dates are kept in UTC and a NULL capacity stands for int.MaxValue, as KmRate.GetRates reads them.
    /// </summary>
    public class FKmRate : FKmRateEdit
    {
        protected override void OnLoad(EventArgs e)
        {
            var rates = new List<KmRateChang>();
            // Each rate is paired with itself as old and new value, which marks it unchanged until
            // it is edited.
            foreach (var r in ReadRates())
                rates.Add(new KmRateChang(r, r));
            Edit(rates);
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Any other result, such as Cancel or closing the window, discards the edits.
            if (DialogResult == DialogResult.OK)
                SaveRates(GetSortedRates());
            base.OnFormClosed(e);
        }

        private static List<KmRate> ReadRates()
        {
            var list = new List<KmRate>();
            SqlStmt st = new SqlStmt(AGS.SqlConn);
            try
            {
                st.Query = "SELECT idKmRate, dateFrom, capacity, rate FROM KmRates";
                st.PrepareQuery();
                st.Execute();
                while (st.Read())
                    list.Add(new KmRate(st.GetInt32(0), st.GetDateTime(1).ToLocalTime(),
                                        st.IsNull(2) ? int.MaxValue : st.GetInt32(2), st.GetDouble(3)));
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                st.Close();
            }
            // After a read error the list holds the rows read so far, possibly none, and the
            // editor opens with them.
            return list;
        }

        private static void SaveRates(SortedChengedKmRates rates)
        {
            try
            {
                // Deletions run first, then changes, then additions, each as its own statement; an
                // error stops the rest, while the statements already run stay stored.
                foreach (var r in rates.Del)
                    Exec("DELETE FROM KmRates WHERE idKmRate = @id", r);
                foreach (var r in rates.Mod)
                    Exec("UPDATE KmRates SET dateFrom = @date, capacity = @capacity, rate = @rate WHERE idKmRate = @id", r);
                foreach (var r in rates.Add)
                    Exec("INSERT INTO KmRates (dateFrom, capacity, rate) VALUES (@date, @capacity, @rate)", r);
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
        }

        /// <summary>
        /// There is no catch here, so a SqlException reaches SaveRates, which reports it and skips
        /// the remaining rows.
        /// </summary>
        private static void Exec(string query, KmRate r)
        {
            SqlStmt st = new SqlStmt(AGS.SqlConn);
            try
            {
                st.Query = query;
                // All four parameters are bound for every statement; the insert leaves @id unused
                // and the delete uses only @id.
                st.AddParameter("@id", SqlDbType.Int, r.Id);
                st.AddParameter("@date", SqlDbType.DateTime, r.Date.ToUniversalTime());
                // int.MaxValue goes back to NULL, mirroring ReadRates.
                st.AddParameter("@capacity", SqlDbType.Int, r.Capacity == int.MaxValue ? (object)DBNull.Value : r.Capacity);
                st.AddParameter("@rate", SqlDbType.Float, r.Rate);
                st.PrepareQuery();
                st.ExecuteNonQuery();
            }
            finally
            {
                st.Close();
            }
        }
    }
}
