/*
 * Loads everything about the events of a single measure object. Read first queries every event
 * condition on that object's parameters and files each one under the aggregation group that
 * GetAggregation finds or creates. ReadAggregations then adds a group for every aggregation value
 * in the database, so groups without conditions appear empty. GetMOParams finally loads the
 * object's parameters. Each step returns false after logging and showing a message, which stops
 * the chain. Lists are appended to and never cleared, so calling Read a second time duplicates
 * conditions and parameters.
 */
using System.Data.SqlTypes;
using Torlafen.DBTools;
using System.Data;
using System.Data.SqlClient;
using Torlafen.LangTools;
using Torlafen.Kernel;
using System.Windows.Forms;
using Torlafen.DataTypes;
using FentaTo.Log;

namespace Torlafen.Service
{
    class BaseEventParamsReader : BaseEventParams
    {
        public bool Read(int idMObj)
        {
            // Set before any query because GetMOParams filters on this field rather than on the
            // argument.
            IdMeasureObject = idMObj;
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.InitQuery();
                qry.Append("SELECT e.idEventCondition, e.idParameter, a.idAggregateValue, RTRIM(a.name), a.isUserDefined, e.start, e.stop, e.idSign, e.Value, e.offFlag ");
                qry.Append("  FROM EventConditions e, Parameters p, AggregationValues a");
                qry.Append(" WHERE e.idParameter = p.idParameter ");
                qry.Append("   AND p.idMeasureObject = @idMObject ");
                qry.Append("   AND a.idAggregateValue = e.idAggregateValue ");
                // Sorting by aggregation and then by newest start puts each group's conditions
                // newest first in its Aggregations list.
                qry.Append(" ORDER BY e.idAggregateValue, e.start DESC ");
                // The measure object id is passed as a typed parameter and is not written into the
                // SQL text.
                qry.AddParameter("@idMObject", SqlDbType.Int, idMObj);
                qry.PrepareQuery();
                qry.Execute();
                while (qry.Read())
                {
                    // The aggregation columns are read first so the group exists before the
                    // condition is created inside it.
                    int idAgg = qry.GetInt32(2);
                    string aggName = qry.GetString(3);
                    bool isUser = qry.GetBoolean(4);
                    
                    AggregValueParams ag = GetAggregation(idAgg, aggName, isUser);
                    EventConditionParams evCond = ag.AddAggregation();
                    evCond.IdEventCondition = qry.GetSqlInt32(0);
                    evCond.IdParameter = qry.GetSqlInt32(1);
                    evCond.StartTime = qry.GetDateTime(5);
                    if (qry.IsNull(6))
                    {
                        evCond.StopTime = null;
                    }
                    else
                    {
                        evCond.StopTime = qry.GetDateTime(6);
                    }
                    evCond.Sign = (BoolSign)qry.GetInt8(7);
                    evCond.Value = qry.GetDecimal(8);
                    evCond.Off = qry.GetBoolean(9);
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

            // Runs only after the conditions are loaded. GetAggregation reuses existing groups, so
            // this step adds only aggregation values that have no conditions for this object.
            // Groups holding conditions therefore come first in EventAggregations, in id order,
            // followed by the empty ones.
            if (!ReadAggregations())
                return false;
            return GetMOParams();
        }

        /// <summary>
        /// There is no WHERE clause, so every aggregation value in the table gets a group. There is
        /// no ORDER BY either, so the empty groups are added in whatever order the server returns.
        /// </summary>
        private bool ReadAggregations()
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.InitQuery();
                qry.Append("SELECT idAggregateValue, RTRIM(name), isUserDefined ");
                qry.Append("  FROM AggregationValues ");
                qry.PrepareQuery();
                qry.Execute();
                while (qry.Read())
                {
                    int idAgg = qry.GetInt32(0);
                    string aggName = qry.GetString(1);
                    bool isUser = qry.GetBoolean(2);

                    GetAggregation(idAgg, aggName, isUser);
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

        /// <summary>
        /// Find-or-create by id: name and isUser are used only when a group is created, so an
        /// existing group keeps its first values. Example: rows with aggregation ids 3, 3 and 5
        /// give two groups, 3 with two conditions and 5 with one.
        /// </summary>
        private AggregValueParams GetAggregation(int idAgg, string name, bool isUser)
        {

            foreach (AggregValueParams a in EventAggregations)
            {
                if (a.IdAggregationValue == idAgg)
                    return a;
            }

            AggregValueParams ag = new AggregValueParams();
            ag.IdAggregationValue = idAgg;
            ag.Name = name;
            ag.UserDefined = isUser;
            EventAggregations.Add(ag);
            return ag;
        }

        /// <summary>
        /// Loads every parameter of IdMeasureObject, including those without event conditions.
        /// </summary>
        private bool GetMOParams()
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.InitQuery();
                qry.Append("SELECT p.idParameter, RTRIM(p.name), p.idParamType, RTRIM(u.symbol) ");
                qry.Append("  FROM Parameters p ");
                // The LEFT join keeps parameters that have no unit; their JM then holds a null
                // SqlString from GetSqlString.
                qry.Append("  LEFT OUTER JOIN ParamUnits u ON (u.idJM = p.idJM) ");
                qry.Append(" WHERE p.idMeasureObject = @idMObject ");
                qry.AddParameter("@idMObject", SqlDbType.Int, IdMeasureObject);
                qry.PrepareQuery();
                qry.Execute();
                while (qry.Read())
                {
                    MOParameter param = new MOParameter();
                    param.IdParameter = qry.GetSqlInt32(0);
                    param.Name = qry.GetString(1);
                    // idParamType is cast straight to ParamTypes.
                    param.IdParamType = (ParamTypes)qry.GetInt32(2);
                    param.JM = qry.GetSqlString(3);
                    MOParameters.Add(param);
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
