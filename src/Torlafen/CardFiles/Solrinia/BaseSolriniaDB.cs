using System.Collections.Generic;
using System.Data.SqlClient;
using FentaTo.Log;
using Torlafen.Kernel;

namespace Torlafen.CardFiles.Solrinia
{
    /// <summary>
    /// The Solrinia accounts the transactions are fetched with (table SolriniaAccounts): the
    /// login shown on the fleet page is the first account's, with its state (1 working, 2
    /// refused, other waiting).
    /// </summary>
    public class BaseSolriniaDB
    {
        public List<string> BaseSolriniaList = new List<string>();
        public string UserName = "";
        public int State;

        /// <summary>Reads the accounts; null after a database error.</summary>
        public static BaseSolriniaDB Read()
        {
            BaseSolriniaDB db = new BaseSolriniaDB();
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT userName, state FROM SolriniaAccounts ORDER BY idAccount";
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        string name = dr.IsDBNull(0) ? "" : dr.GetString(0).Trim();
                        if (db.BaseSolriniaList.Count == 0)
                        {
                            db.UserName = name;
                            db.State = dr.IsDBNull(1) ? 0 : System.Convert.ToInt32(dr.GetValue(1));
                        }
                        db.BaseSolriniaList.Add(name);
                    }
                }
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return null;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }
            return db;
        }
    }
}
