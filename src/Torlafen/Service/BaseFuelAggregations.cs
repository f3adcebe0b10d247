/*
 * Manages fuel aggregations. BaseFuelAggData runs stored procedures inside one transaction:
 * Recalculate calls removeFuels with a start time, then onOfflFuelAgregation with offFlag 0, then
 * addFuelRecalculation for the current user. RemoveAggregation calls clearFuelAgregation. On any
 * SQL error both methods roll back, log, show a message and return false.
 * BaseFuelAggregations.Read loads active or archived rows into FuelAggregation objects, and
 * FuelAggregation.Progress reports how far LastPoint has advanced between start and stop.
 */
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using FentaTo.Log;

namespace Torlafen.Service
{
    static class BaseFuelAggData
    {
        public static bool Recalculate(int idAgg, DateTime recalcFrom)
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                // All three calls share this transaction and Commit comes only after the last one,
                // so a failure in any of them rolls back all three.
                qry.BeginTransaction();
                qry.Query = "EXEC removeFuels @idFuelAgregation, @delFrom";
                qry.AddParameter("@idFuelAgregation", SqlDbType.Int, idAgg);
                qry.AddParameter("@delFrom", SqlDbType.DateTime, recalcFrom);
                qry.PrepareQuery();
                qry.ExecuteNonQuery();

                // Each statement sets a new query text and adds all of its parameters again after
                // Reset.
                qry.Reset();
                qry.Query = "EXEC onOfflFuelAgregation @idFuelAgregation, @offFlag";
                qry.AddParameter("@idFuelAgregation", SqlDbType.Int, idAgg);
                // offFlag 0 is the value Read treats as active (non-archived) when it filters on
                // offFlag = 0.
                qry.AddParameter("@offFlag", SqlDbType.Bit, 0);
                qry.PrepareQuery();
                qry.ExecuteNonQuery();

                qry.Reset();
                qry.Query = "EXEC addFuelRecalculation @idFuelAgregation, @idDBUser, @recalcFrom";
                qry.AddParameter("@idFuelAgregation", SqlDbType.Int, idAgg);
                // The recalculation is recorded for the user held in the application's global
                // state.
                qry.AddParameter("@idDBUser", SqlDbType.Int, AGS.Glob.User.IdDbUser);
                qry.AddParameter("@recalcFrom", SqlDbType.DateTime, recalcFrom);
                qry.PrepareQuery();
                qry.ExecuteNonQuery();

                qry.Close();
                qry.Commit();
            }
            catch (SqlException ex)
            {
                if (qry != null)
                    qry.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Rollback has its own try, so a failed rollback is logged and shown without
                // escaping; the method still returns false.
                try
                {
                    if (qry != null)
                        qry.Rollback();
                }
                catch (Exception rbe)
                {
                    Logs.Log(Logs.LogLevel.Error, rbe);
                    TorlafenMessageBox.Show(rbe.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            finally
            {
                if (qry != null)
                    qry.Close();
            }
            return true;
        }

        /// <summary>
        /// One stored procedure call in its own transaction, with the same rollback and error
        /// handling as Recalculate.
        /// </summary>
        public static bool RemoveAggregation(int idAgg)
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.BeginTransaction();
                qry.Query = "EXEC clearFuelAgregation @idFuelAgregation";
                qry.AddParameter("@idFuelAgregation", SqlDbType.Int, idAgg);
                qry.PrepareQuery();
                qry.ExecuteNonQuery();

                qry.Close();
                qry.Commit();
            }
            catch (SqlException ex)
            {
                if (qry != null)
                    qry.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (qry != null)
                        qry.Rollback();
                }
                catch (Exception rbe)
                {
                    Logs.Log(Logs.LogLevel.Error, rbe);
                    TorlafenMessageBox.Show(rbe.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            finally
            {
                if (qry != null)
                    qry.Close();
            }
            return true;
        }
    }

    /// <summary>
    /// One fuel aggregation row joined with its parameter's name. Read fills only some fields;
    /// LastPoint, Changes, RefreshTime and AggCount stay null unless set elsewhere.
    /// </summary>
    class FuelAggregation
    {
        public SqlInt32 IdMeasureObject;
        public SqlInt32 IdFuelParameter;
        public SqlString ParamName;
        public SqlInt32 IdFuelAggregation;
        public SqlDateTime StartTime;
        public DateTime? StopTime;
        public SqlString Params;
        public SqlBoolean Off;
        public DateTime? LastPoint;
        public int? Changes;
        public DateTime? RefreshTime;
        public int? AggCount;

        /// <summary>
        /// Percentage of the span from StartTime to the end covered by LastPoint, truncated toward
        /// zero. LastPoint and StartTime must both hold values, since their .Value throws when
        /// empty. Example: start 00:00, stop 10:00, last point 04:00 gives tick 4 and total 10, so
        /// 40. A last point after the end gives 100.
        /// </summary>
        public int Progress
        {
            get
            {
                // An aggregation with no stop time is measured up to the current UTC time, so
                // stored times are compared as UTC.
                DateTime dtStop = (StopTime.HasValue ? StopTime.Value : DateTime.Now.ToUniversalTime());
                int progress = 0;
                if (dtStop < LastPoint.Value)
                {
                    progress = 100;
                }
                else
                {
                     double tick = (LastPoint.Value - StartTime.Value).TotalHours;
                     double total = (dtStop - StartTime.Value).TotalHours;
                     progress = (int)((tick / total) * 100);
                }
                return progress;
            }
        }
    }

    class BaseFuelAggregations
    {
        public List<FuelAggregation> Aggregations;

        public BaseFuelAggregations()
        {
            Aggregations = new List<FuelAggregation>();
        }

        public bool Read(bool archived)
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.InitQuery();
                // The ordinals read below follow this column list.
                qry.Append("SELECT f.idFuelAgregation, p.idMeasureObject, f.idParameter, RTRIM(p.name), f.idAgregationType, f.start, f.stop, f.params, f.offFlag ");
                qry.Append("  FROM FuelAgregation f, Parameters p ");
                qry.Append(" WHERE f.idParameter = p.idParameter ");
                // True selects switched-off rows (offFlag 1) and false selects active ones
                // (offFlag 0).
                if (archived)
                {
                    qry.Append(" AND f.offFlag = 1 ");
                }
                else
                {
                    qry.Append(" AND f.offFlag = 0 ");
                }
                qry.Append(" ORDER BY p.idMeasureObject, f.idParameter, f.start");
                qry.PrepareQuery();
                qry.Execute();
                while (qry.Read())
                {
                    FuelAggregation ag = new FuelAggregation();
                    ag.IdFuelAggregation = qry.GetSqlInt32(0);
                    ag.IdMeasureObject = qry.GetSqlInt32(1);
                    ag.IdFuelParameter = qry.GetSqlInt32(2);
                    ag.ParamName = qry.GetSqlString(3);
                    ag.StartTime = qry.GetSqlDateTime(5);
                    // A NULL stop becomes a null StopTime, which Progress treats as open up to the
                    // current time.
                    if (qry.IsNull(6))
                    {
                        ag.StopTime = null;
                    }
                    else
                    {
                        ag.StopTime = qry.GetDateTime(6);
                    }
                    ag.Params = qry.GetSqlString(7);
                    ag.Off = qry.GetSqlBoolean(8);
                    // Rows are appended without clearing, so repeated calls accumulate.
                    Aggregations.Add(ag);
                }
                qry.Close();
            }
            catch (SqlException ex)
            {
                if (qry != null)
                    qry.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (qry != null)
                    qry.Close();
            }
            return true;
        }
    }
}
