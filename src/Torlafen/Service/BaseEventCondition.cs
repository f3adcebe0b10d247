/*
 * Loads event conditions from the database into the Conditions list, keeping either switched-off
 * (archived) rows or active ones according to the offFlag column. Read builds one SQL statement
 * that joins each condition to its parameter and aggregation value. It turns every result row into
 * an EventCondition and appends it to the list. On an SQL error it logs the exception, shows a
 * localized message box and returns false.
 */
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using FentaTo.Log;

namespace Torlafen.Service
{
    class BaseEventCondition
    {
        /// <summary>
        /// Filled by Read in query order (measure object, then parameter, then start time). Read
        /// appends without clearing, so a second call adds the rows again.
        /// </summary>
        public List<EventCondition> Conditions;

        public BaseEventCondition()
        {
            Conditions = new List<EventCondition>();
        }

        public bool Read(bool archived)
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.InitQuery();
                // The order of these columns fixes the ordinals 0 to 10 used when each row is read
                // below.
                qry.Append("SELECT e.idEventCondition, p.idMeasureObject, e.idAggregateValue, RTRIM(a.name), e.idParameter, RTRIM(p.name), e.start, e.stop, e.offFlag, e.idSign, e.value ");
                qry.Append("  FROM EventConditions e, Parameters p, AggregationValues a ");
                qry.Append(" WHERE p.idParameter = e.idParameter ");
                qry.Append("   AND a.idAggregateValue = e.idAggregateValue ");
                // True keeps rows with offFlag 1 and false keeps rows with offFlag 0, so each call
                // returns only one of the two sets.
                if (archived)
                {
                    qry.Append(" AND e.offFlag = 1 ");
                }
                else
                {
                    qry.Append(" AND e.offFlag = 0 ");
                }
                qry.Append(" ORDER BY p.idMeasureObject, e.idParameter, e.start");
                qry.PrepareQuery();
                qry.Execute();
                while (qry.Read())
                {
                    EventCondition ec = new EventCondition();
                    ec.IdEventCondition = qry.GetSqlInt32(0);
                    ec.IdMeasureObject = qry.GetSqlInt32(1);
                    ec.IdAggregateValue = qry.GetSqlInt32(2);
                    ec.AggregationName = qry.GetSqlString(3);
                    ec.IdParameter = qry.GetSqlInt32(4);
                    ec.ParamName = qry.GetSqlString(5);
                    ec.StartTime = qry.GetSqlDateTime(6);
                    // A NULL stop column becomes a null StopTime, meaning the condition has no end
                    // time.
                    if (qry.IsNull(7))
                    {
                        ec.StopTime = null;
                    }
                    else
                    {
                        ec.StopTime = qry.GetDateTime(7);
                    }
                    ec.Off = qry.GetSqlBoolean(8);
                    // idSign is read as a small integer and cast straight to BoolSign.
                    ec.Sign = (Torlafen.DataTypes.BoolSign)qry.GetInt8(9);
                    ec.Threshold = qry.GetDecimal(10);
                    Conditions.Add(ec);
                }
                qry.Close();
            }
            catch (SqlException ex)
            {
                // The method returns false after logging and telling the user, and Conditions
                // keeps any rows added before the error.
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
