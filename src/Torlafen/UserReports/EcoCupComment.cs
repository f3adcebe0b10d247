/*
 * Maps rows of the EcoCupComments table to objects carrying an optional lower and upper bound, a
 * type and a comment text, and reads or changes them. Get selects every row with an inline query,
 * while Add, Mod and Del call stored procedures. Add and Mod first pass the object through Verify
 * and return false if it fails. Each method takes a connection from AGS.SqlConn and hands it back
 * to AGS.SqlConnMgr.Unlock in its finally block, so the connection is returned on both success and
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using Torlafen.Kernel;
using FentaTo.Log;

namespace Torlafen.UserReports
{
    public class EcoCupComment
    {
        #region свойства
        /// <summary>
        /// Database key; only Mod and Del send it to the database, and Add does not pass it.
        /// </summary>
        public int Id;
        /// <summary>
        /// Lower bound; null means the range is open below. Verify compares it with Max only when
        /// both are set.
        /// </summary>
        public int? Min;
        public int? Max;
        public EcoCupCommentsType Type;
        public string Comment;
        #endregion

        #region конструкторы
        public EcoCupComment()
        {
        }

        public EcoCupComment(int id, int? min, int? max, EcoCupCommentsType type, string comment)
        {
            this.Id = id;
            this.Min = min;
            this.Max = max;
            this.Type = type;
            this.Comment = comment;
        }
        #endregion

        #region публичные методы

        /// <summary>
        /// Проверка на корректность
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static bool Verify(EcoCupComment param)
        {
            // Three rules are checked in order: a type of Empty, Min above Max, or a null or empty
            // Comment each give false. For example, Min 10 with Max 5 fails, while Min 10 with Max
            // null passes as an open range. A null param throws NullReferenceException here, and
            // since Add and Mod call this before their try blocks, it reaches their callers.
            if (param.Type == EcoCupCommentsType.Empty ) return false;
            if (param.Min.HasValue && param.Max.HasValue) 
            {
                if (param.Min > param.Max)
                    return false;
            }

            if (string.IsNullOrEmpty(param.Comment))  return false;
            
            return true;
        }

        /// <summary>
        /// получить все записи комментариев
        /// </summary>
        /// <returns></returns>
        public static List<EcoCupComment> Get()
        {
            SqlDataReader reader = null;
            SqlConnection cn = null;
            try
            {
                StringBuilder SB = new StringBuilder();                
                SB.Append(" SELECT id, min, max, type, comment ");
                SB.Append(" FROM [dbo].[EcoCupComments] ");
                                            
                // This method closes the reader and then passes the connection to
                // SqlConnMgr.Unlock, like the other methods here.
                cn = AGS.SqlConn;
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandText = SB.ToString();

                // Gives the query up to 120 seconds before it times out.
                cmd.CommandTimeout = 120;
                reader = cmd.ExecuteReader();

                List<EcoCupComment> param = new List<EcoCupComment>();
                while (reader.Read())
                {
                    EcoCupComment item = new EcoCupComment();
                    item.Id = reader.GetInt32(0);
                    // min, max and type may be NULL; a NULL type leaves Type at the enum's default
                    // value.
                    if (!reader.IsDBNull(1))
                        item.Min = reader.GetInt32(1);
                    if (!reader.IsDBNull(2))
                        item.Max = reader.GetInt32(2);
                    if (!reader.IsDBNull(3))
                        item.Type = (EcoCupCommentsType)reader.GetInt32(3);
                    // id and comment are read without a NULL check; GetInt32 or GetString would
                    // throw on NULL, and the catch below turns that into a null result.
                    item.Comment = reader.GetString(4);

                    param.Add(item);
                }

                return param;
            }
            catch (Exception e)
            {
                // Any exception, not only SqlException, ends here: it is logged and callers get
                // null rather than a partial list, so they must check for null.
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }
            finally
            {
                if (reader != null) reader.Close();
                reader = null;
                if (cn != null) AGS.SqlConnMgr.Unlock(cn);
            }

        }

        /// <summary>
        /// Добавить.
        /// возращает True (при успехе) или False (при неудаче)
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static bool Add(EcoCupComment param)
        {

            if (!Verify(param)) return false;
            
            SqlConnection cn = null;
            try
            {
                cn = AGS.SqlConn;
                if (cn == null)
                    return false;

                SqlCommand cmd = cn.CreateCommand();

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "addEcoCupComments";

                // SqlInt32.Null sends a database NULL for a missing bound, so an open-ended range
                // is stored as open.
                cmd.Parameters.Add("@min", SqlDbType.Int).Value = param.Min.HasValue ? new SqlInt32(param.Min.Value) : SqlInt32.Null;
                cmd.Parameters.Add("@max", SqlDbType.Int).Value = param.Max.HasValue ? new SqlInt32(param.Max.Value) : SqlInt32.Null;
                cmd.Parameters.Add("@type", SqlDbType.Int).Value = (int)param.Type;
                cmd.Parameters.Add("@comment", SqlDbType.NVarChar).Value = param.Comment;

                cmd.Connection = cn;

                // ExecuteNonQuery returns the affected row count, or -1 when the procedure
                // suppresses counts, so true requires the procedure to report at least one
                // affected row.
                int res = cmd.ExecuteNonQuery();
                return res > 0 ? true : false;
            }
            catch (SqlException e)
            {
                // Only SqlException is caught here; other exceptions propagate, and the finally
                // block still unlocks the connection.
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }
            finally
            {
                if (cn != null) AGS.SqlConnMgr.Unlock(cn);
            }

        }//end of Add 

        /// <summary>
        /// Изменить.
        /// возвращает True (при успехе) или False (при неудаче)
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static bool Mod(EcoCupComment param)
        {
            if (!Verify(param)) return false;

            SqlConnection cn = null;
            try
            {
                cn = AGS.SqlConn;
                if (cn == null)
                    return false;

                SqlCommand cmd = cn.CreateCommand();

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "modEcoCupComments";

                // @id picks the row to change; Verify checks only the other fields.
                cmd.Parameters.Add("@id", SqlDbType.Int).Value = param.Id;
                cmd.Parameters.Add("@min", SqlDbType.Int).Value = param.Min.HasValue ? new SqlInt32(param.Min.Value) : SqlInt32.Null;
                cmd.Parameters.Add("@max", SqlDbType.Int).Value = param.Max.HasValue ? new SqlInt32(param.Max.Value) : SqlInt32.Null;
                cmd.Parameters.Add("@type", SqlDbType.Int).Value = (int)param.Type;
                cmd.Parameters.Add("@comment", SqlDbType.NVarChar).Value = param.Comment;

                cmd.Connection = cn;

                int res = cmd.ExecuteNonQuery();
                return res > 0 ? true : false;
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }
            finally
            {
                if (cn != null) AGS.SqlConnMgr.Unlock(cn);
            }

        }

        /// <summary>
        /// Удалить.
        /// возвращает True (при успехе) или False (при неудаче)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool Del(int id)
        {
            // Unlike Add and Mod, no Verify call precedes the database work; the id goes to the
            // procedure as given.
            SqlConnection cn = null;
            try
            {
                cn = AGS.SqlConn;
                if (cn == null)
                    return false;

                SqlCommand cmd = cn.CreateCommand();

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "delEcoCupComments";

                cmd.Parameters.Add("@id", SqlDbType.Int).Value = id;

                cmd.Connection = cn;

                int res = cmd.ExecuteNonQuery();
                return res > 0 ? true : false;
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }
            finally
            {
                if (cn != null) AGS.SqlConnMgr.Unlock(cn);
            }
        }

        #endregion 

    }
}
