/*
 * Runs stored procedures that reset event-condition data, and computes how far a condition's
 * processing has advanced. Each static method wraps its procedure calls in one transaction on
 * AGS.SqlConn. A SqlException is logged, shown to the user and rolled back, and the method returns
 * false. EventCondition's Progress compares the last processed point with the condition's time
 * span.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.DataTypes;

using FentaTo;
using FentaTo.Log;

using System.Windows.Forms;

namespace Torlafen.Service
{
    static class BaseEventAggData
    {   
        /// <summary>
        /// Removes the condition's events from recalcFrom onward, then calls onOffEventCondition
        /// with offFlag 0, both inside one transaction. Only SqlException is caught; any other
        /// exception propagates, with the statement closed by finally.
        /// </summary>
        public static bool Recalculate(int idAgg, DateTime recalcFrom)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.BeginTransaction();

                stmt.Query = "EXEC removeEvents @idEventCondition, @delFrom";
                stmt.AddParameter("@idEventCondition", SqlDbType.Int, idAgg);
                stmt.AddParameter("@delFrom", SqlDbType.DateTime, recalcFrom);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();

                // The same stmt is reused for the second procedure after Reset, so both calls run
                // in the transaction started above.
                stmt.Reset();
                stmt.Query = "EXEC onOffEventCondition @idEventCondition, @offFlag";
                stmt.AddParameter("@idEventCondition", SqlDbType.Int, idAgg);
                stmt.AddParameter("@offFlag", SqlDbType.Bit, 0);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();

                // Close comes before Commit. Close is called again in finally; on the error path
                // Close runs before Rollback.
                stmt.Close();
                stmt.Commit();
            }
            catch (SqlException E)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, E);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + E.Message,
                                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                // A rollback that fails is reported separately, and the method still returns
                // false.
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception E1)
                {
                    Logs.Log(Logs.LogLevel.Error, E1);
                    TorlafenMessageBox.Show(E1.Message, LC.Localizer["Messages.SqlError"],
                                     MessageBoxButtons.OK, MessageBoxIconA.Error);
                }

                return false;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Runs clearEventCondition for one condition in its own transaction. Errors are handled as
        /// in Recalculate.
        /// </summary>
        public static bool RemoveAggregation(int idAgg)
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.BeginTransaction();

                stmt.Query = "EXEC clearEventCondition @idEventCondition";
                stmt.AddParameter("@idEventCondition", SqlDbType.Int, idAgg);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();

                stmt.Close();
                stmt.Commit();

                
            }
            catch (SqlException E)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, E);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + E.Message,
                                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception E1)
                {
                    Logs.Log(Logs.LogLevel.Error, E1);
                    TorlafenMessageBox.Show(E1.Message, LC.Localizer["Messages.SqlError"],
                                     MessageBoxButtons.OK, MessageBoxIconA.Error);
                }

                return false;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }

            return true;
        }
    }

    class EventCondition
    {
        public SqlInt32 IdEventCondition;
        public SqlInt32 IdMeasureObject;
        public SqlInt32 IdParameter;
        public SqlString ParamName;
        public SqlInt32 IdAggregateValue;
        public SqlString AggregationName;

        public BoolSign Sign;
        public decimal Threshold;

        public SqlDateTime StartTime;
        /// <summary>
        /// A null StopTime means the condition has no end, and Progress measures against the
        /// current UTC time instead.
        /// </summary>
        public DateTime? StopTime;

        public SqlBoolean Off;

        public DateTime? LastPoint;
        public DateTime? RefreshTime;

        public EventCondition()
        {
        }

        /// <summary>
        /// Returns the percentage of the span from StartTime to the end (StopTime, or now in UTC)
        /// that LastPoint has reached, truncated to an int. For example, a start at 00:00, a last
        /// point at 06:00 and an end at 12:00 give 50. A last point beyond the end gives 100.
        /// LastPoint and StartTime must both hold values, since both are read through Value.
        /// </summary>
        public int Progress
        {
            get
            {
                DateTime ed = StopTime.HasValue ? StopTime.Value : DateTime.Now.ToUniversalTime();
                int perc = 0;
                if (ed < LastPoint.Value)
                {
                    perc = 100;
                }
                else
                {
                    double total = (LastPoint.Value - StartTime.Value).TotalHours;
                    double check = (ed - StartTime.Value).TotalHours;
                    perc = (int)((total / check) * 100.0);
                }
                return perc;
            }
        }
    }
}
