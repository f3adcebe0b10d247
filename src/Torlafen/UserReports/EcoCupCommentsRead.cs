/*
 * Caches every comment row by type and picks the comment whose bound range contains a score.
 * LoadAllComments must run first: it clears the cache and refills it from one query ordered by
 * type and min. GetComment then looks up the list for the requested type and hands it to
 * FindComment, which returns the first entry whose range holds the score.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using Torlafen.Kernel;
using FentaTo.Log;

namespace Torlafen.UserReports
{
    public class EcoCupCommentsRead
    {

        /// <summary>
        /// One list per type, kept in min order from the query; SQL Server sorts NULL first in
        /// ascending order, so entries open below are tried first.
        /// </summary>
        private Dictionary<EcoCupCommentsType, List<EcoCupComment>> MainDict = new Dictionary<EcoCupCommentsType, List<EcoCupComment>>();

        #region publics

        /// <summary>
        /// Основной метод
        /// </summary>
        /// <param name="points"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetComment(double? points, EcoCupCommentsType type)
        {
            string result = "";
            // An unknown type, or a cache that was never loaded, gives an empty string.
            if (MainDict.ContainsKey(type))
            {
                var list = MainDict[type];
                result = FindComment(points, list);
            }
            else
                return "";

            return result;
        }

        #endregion 


        /// <summary>
        /// Загрузить все комментарии
        /// </summary>
        /// <returns></returns>
        public bool LoadAllComments()
        {
            // Clearing before the query means a failed load returns false and leaves the cache
            // empty or partly filled.
            MainDict.Clear();
            SqlConnection cn = AGS.SqlConn;
            try
            {
                SqlCommand cmd = cn.CreateCommand();

                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = @" SELECT min, max ,type, comment  FROM EcoCupComments order by type, min ";

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        EcoCupComment item = new EcoCupComment();

                        item.Min = reader.IsDBNull(0) ? new int?() : reader.GetInt32(0);
                        item.Max = reader.IsDBNull(1) ? new int?() : reader.GetInt32(1);
                        // NULL columns become defaults: bounds stay null, type becomes 0 and the
                        // comment an empty string.
                        item.Type = reader.IsDBNull(2) ? 0 : (EcoCupCommentsType)reader.GetInt32(2);
                        item.Comment = reader.IsDBNull(3) ? "" : reader.GetString(3);

                        if (MainDict.ContainsKey(item.Type))
                            MainDict[item.Type].Add(item);
                        else
                        {
                            List<EcoCupComment> lst = new List<EcoCupComment> { item };
                            MainDict.Add(item.Type, lst);
                        }

                    }
                }
                
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(cn);
            }

            return true;
        }

        private string FindComment(double? points, List<EcoCupComment> list)
        {
            string result = "";
            if (!points.HasValue) return "";
            foreach (EcoCupComment ec in list)
            {
                // Missing bounds widen to the double extremes, and both ends are inclusive. With
                // ranges null..10 and 11..20, a score of 15 gives the second comment, while 10.5
                // falls in neither and gives an empty string. Where ranges overlap, the first in
                // min order wins.
                double f = ec.Min.HasValue ? ec.Min.Value : double.MinValue ;
                double t = ec.Max.HasValue ? ec.Max.Value : double.MaxValue;

                if ((points.Value >= f) && (points.Value <= t))
                    return ec.Comment.Trim();
            }

            return result;
        }
    }
}
