using System;
using System.Collections.Generic;
using System.Data;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;

namespace Torlafen.Devices
{
    /// <summary>
    /// Parameters of a mobile object (measure object), as ComboParams lists them: the
    /// non-archived rows of Parameters with the object's id.
    /// </summary>
    public class BaseMORead
    {
        public int IdMeasureObject;
        public List<BaseParameter> ParamList = new List<BaseParameter>();

        /// <summary>
        /// Reads the object's parameters into ParamList: retOk when there are some, retNoRecords
        /// when there are none, retError (logged) when the read fails.
        /// </summary>
        public ReturnType Read(int idMO)
        {
            IdMeasureObject = idMO;
            ParamList.Clear();
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.Query = "SELECT idParameter, idParamType, RTRIM(name), idJm, Archived, idSensor, idParamSubtype FROM Parameters WHERE idMeasureObject = @idMObject AND (Archived IS NULL OR Archived = 0)";
                stmt.AddParameter("@idMObject", SqlDbType.Int, idMO);
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    BaseParameter param = new BaseParameter();
                    param.IdParameter = stmt.GetSqlInt32(0);
                    param.IdParamType = stmt.GetSqlInt32(1);
                    param.ParamName = stmt.GetString(2);
                    param.IdJM = stmt.GetSqlInt32(3);
                    param.Archived = stmt.GetSqlByte(4);
                    param.IdSensor = stmt.GetSqlInt32(5);
                    param.IdParamSubtype = stmt.GetSqlInt32(6);
                    ParamList.Add(param);
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return ReturnType.retError;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return ParamList.Count > 0 ? ReturnType.retOk : ReturnType.retNoRecords;
        }
    }
}
