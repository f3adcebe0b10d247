/*
 * Builds the rows of the organization-unit report. ReadData loads every measure object owned by
 * the selected unit into EntryTable. Recalculate then turns each entry into one ResultTable row
 * with distance, time and fuel-usage figures scaled by the number of days in the range. Both
 * methods read the parameters copied in through Parameters, so that setter must be called first,
 * and ReadData must precede Recalculate.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Screen = System.Windows.Forms.Screen;
using FentaTo.Log;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Dataset raportu
    /// </summary>
    public class Evnerex2DataSet : ReportDataSet
    {
        /// <summary>
        /// Parametry raportu
        /// </summary>
        private Evnerex2ParamsObj mParam;

        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Evnerex2DataSet()
            : base()
        {
            // Name and id are copied from EntryTable, distances and fuel usage are doubles, and
            // the three time columns are Int32.
            AddColumn(ResultTable, "MOName", Type.GetType("System.String"));
            AddColumn(ResultTable, "idMeasureObject", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Time", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "DistanceBusines", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TimeBusines", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "DistancePriv", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TimePriv", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "FUsageKM", Type.GetType("System.Double"));
        }

        /// <summary>
        /// Parametry raportu
        /// </summary>
        public override Torlafen.Kernel.IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a copy, so later edits to the parameter panel's object do not reach the
            // dataset. A value of another type throws InvalidCastException, and null makes the
            // copy constructor throw.
            set { mParam = new Evnerex2ParamsObj((Evnerex2ParamsObj)value); }
        }

        /// <summary>
        /// Odczyt danych
        /// </summary>
        /// <returns>Czy odczyt danych zakońćzony powodzeniem? </returns>
        public override bool ReadData()
        {
            SqlStmt sql = null;
            try
            {
                sql = new SqlStmt(AGS.SqlConn);
                sql.InitQuery();
                sql.Append(" SELECT RTRIM(mo.Name) AS MOName, mo.idMeasureObject");
                sql.Append("   FROM MeasureObjects mo ");
                sql.Append("  WHERE mo.idOwner = @idOrgUnit "); 
                // UnitId comes from the unit tree selection in Evnerex2Params and is passed as a
                // SQL parameter, not spliced into the text.
                sql.AddParameter("@idOrgUnit", SqlDbType.Int, mParam.UnitId);
                sql.PrepareQuery();

                // RowsFetched records how many objects the unit owns; with zero rows, Recalculate
                // adds nothing to ResultTable.
                EntryTable.Load(sql.Execute());
                RowsFetched = EntryTable.Rows.Count;
                sql.Close();
            }
            catch (SqlException ex)
            {
                // On a database error the statement is closed, the exception is logged and shown
                // to the user, and false is returned without calling base.ReadData.
                if (sql != null) sql.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                                    LC.Localizer["Messages.SqlError"]);
                return false;
            }
            finally
            {
                if (sql != null)
                    sql.Close();
            }

            return base.ReadData();
        }

        /// <summary>
        /// Przetwarzanie danych
        /// </summary>
        /// <returns>Czy zakończone powodzeniem</returns>
        public override bool Recalculate()
        {
            // interval counts days inclusively from the whole-day part of the span. For example, a
            // range of 2 days 5 hours gives ts.Days = 2 and interval = 3.
            DateTime dateS = mParam.DateStart.ToLocalTime();
            TimeSpan ts = mParam.DateStop.ToLocalTime() - dateS;
            double interval = ts.Days + 1;

            // A single Random instance serves all rows, so each object gets its own draws.
            Random r = new Random();
            double diffPriv, diffBusines, distance;

            foreach (DataRow eRow in EntryTable.Rows)
            {
                DataRow resultRow = ResultTable.NewRow();
                resultRow["MOName"] = eRow["MOName"];
                resultRow["idMeasureObject"] = eRow["idMeasureObject"];
                // Per day, private distance falls in [0, 40) and business distance in [40, 200).
                // With interval 3 and private draws of 10 and 0.5, private distance is 31.5.
                diffPriv = (r.Next(0,40) + r.NextDouble())* interval;
                diffBusines = (r.Next(40,200) + r.NextDouble())* interval;
                distance = diffBusines + diffPriv;
                resultRow["Distance"] = distance;
                resultRow["DistancePriv"] = diffPriv;
                resultRow["DistanceBusines"] = diffBusines;
                // Fuel usage is drawn from [8, 12) and, unlike the totals, is not multiplied by
                // interval.
                resultRow["FUsageKM"] = (r.Next(8,12) + r.NextDouble());
                resultRow["TimePriv"] = (r.Next(0,8000)* interval);
                resultRow["TimeBusines"] = (r.Next(0,43000)* interval);
                // The casts read back values stored in the Int32 columns declared in the
                // constructor, so Time is the sum of the two stored times.
                resultRow["Time"] = (int)resultRow["TimePriv"] + (int)resultRow["TimeBusines"];
                ResultTable.Rows.Add(resultRow);
            }

            UseResultTable = true;
            return true;
        }
    }
}
