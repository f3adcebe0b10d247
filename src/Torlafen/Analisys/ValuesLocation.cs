using System;
using System.Data;
using Torlafen.Kernel;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using System.Data.SqlClient;
using Torlafen.Maps;
using Torlafen.LangTools;
using Torlafen.MapInterface;
using FentaTo.Log;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Klasa do odczytu współrzędnych dla wykresu stref włącznie z informacją do którego czasu mierzonego powinny być przyporządkowane.
    /// </summary>
    public static class ValuesLocation
    {
        /// <summary>
        /// Odczyt współrzędnych z tabeli ValuesGPS na podstawie Index MO i czasu wejścia w strefę.
        /// Szuka najbliższego rekordu w przedziale 30 minut po i 30 minut przed datą wejścia
        /// i wybiera ten, którego czas jest bliższy dacie wejścia.
        /// </summary>
        /// <param name="idMO">Identyfikator obiektu mierzonego</param>
        /// <param name="lp">Punkt z datą wejścia, uzupełniany o współrzędne</param>
        public static Boolean GetLonLat(int idMO, ref LocationPoint lp)
        {
            LocationPoint maxPoint = new LocationPoint(lp);
            LocationPoint minPoint = new LocationPoint(lp);

            bool ok = GetLonLatMax(idMO, ref maxPoint);
            bool okm = GetLonLatMin(idMO, ref minPoint);

            if (!ok && !okm) { return false; }
            else if (!ok & okm)
            {
                lp.SetValues(minPoint);
                return true;
            }
            else if (ok && !okm)
            {
                lp.SetValues(maxPoint);
                return true;
            }
            else if (ok & okm)
            {
                // Różnice czasu mierzonego i czasu w obrębie
                TimeSpan maxSpan = maxPoint.DateTimeIn - maxPoint.DateTimeReal;
                TimeSpan minSpan = minPoint.DateTimeIn - minPoint.DateTimeReal;

                // Bezwzględne różnice. Interesuje nas tylko ile sekund obejmuje ta różnica, a nie znak +/-
                double maxs = Math.Abs(maxSpan.TotalSeconds);
                double mins = Math.Abs(minSpan.TotalSeconds);

                // patrzymy, który czas najbardziej odpowiada punktu wejścia w strefę.
                if (maxs < mins)
                {
                    lp.SetValues(maxPoint);
                    return true;
                }
                else
                {
                    lp.SetValues(minPoint);
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Odczyt pierwszego rekordu w przedziale 30 minut po dacie wejścia.
        /// </summary>
        /// <param name="idMO">Identyfikator obiektu mierzonego</param>
        /// <param name="lp">Punkt z datą wejścia, uzupełniany o współrzędne</param>
        public static Boolean GetLonLatMax(int idMO, ref LocationPoint lp)
        {
            DateTime dDt = lp.DateTimeIn.AddMinutes(30);
            Boolean result = true;

            SqlStmt st = null;

            try
            {
                st = new SqlStmt(AGS.SqlConn);
                st.Query = " SELECT TOP 1 latitude, longitude, time FROM ValuesGPS WHERE idMeasureObject = @idMeasureObject AND time >= @dt AND time < @max ORDER BY time";

                st.AddParameter("@idMeasureObject", SqlDbType.Int, idMO);
                st.AddParameter("@dt", SqlDbType.DateTime, lp.DateTimeIn);
                st.AddParameter("@max", SqlDbType.DateTime, dDt);

                st.Execute();

                if (st.Read())
                {
                    lp.Latitude = st.GetSqlDouble(0).Value;
                    lp.Longitude = st.GetSqlDouble(1).Value;
                    lp.DateTimeReal = st.GetSqlDateTime(2).Value;
                }
                else
                {
                    result = false;
                }

                st.Close();
            }
            catch (SqlException e)
            {
                if (st != null) { st.Close(); }
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (st != null) { st.Close(); }
            }

            if (lp.Longitude > 360 || lp.Latitude > 360) { return false; }
            return result;
        }

        /// <summary>
        /// Odczyt ostatniego rekordu w przedziale 30 minut przed datą wejścia.
        /// </summary>
        /// <param name="idMO">Identyfikator obiektu mierzonego</param>
        /// <param name="lp">Punkt z datą wejścia, uzupełniany o współrzędne</param>
        public static Boolean GetLonLatMin(int idMO, ref LocationPoint lp)
        {
            DateTime dDt = lp.DateTimeIn.AddMinutes(-30);
            Boolean result = true;

            SqlStmt st = null;

            try
            {
                st = new SqlStmt(AGS.SqlConn);
                st.Query = " SELECT TOP 1 latitude, longitude, time FROM ValuesGPS WHERE idMeasureObject = @idMeasureObject AND time >= @min AND time < @dt ORDER BY time desc";

                st.AddParameter("@idMeasureObject", SqlDbType.Int, idMO);
                st.AddParameter("@dt", SqlDbType.DateTime, lp.DateTimeIn);
                st.AddParameter("@min", SqlDbType.DateTime, dDt);

                st.Execute();

                if (st.Read())
                {
                    lp.Latitude = st.GetSqlDouble(0).Value;
                    lp.Longitude = st.GetSqlDouble(1).Value;
                    lp.DateTimeReal = st.GetSqlDateTime(2).Value;
                }
                else
                {
                    result = false;
                }

                st.Close();
            }
            catch (SqlException e)
            {
                if (st != null) { st.Close(); }
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (st != null) { st.Close(); }
            }

            if (lp.Longitude > 360 || lp.Latitude > 360) { return false; }
            return result;
        }
    }
}
