/*
 * Compares, per measure object, fuel added according to accepted fuel changes with fuel entered as
 * vehicle expenses over the parameter period. ReadData loads both sources into two helper tables,
 * each ordered by measure object and date. Recalculate folds them into EntryTable, with one row
 * per object holding both sums, their difference and counts of distinct days. From there it builds
 * ResultTable and the smaller ChartTable that RzzpdPoChart binds to. The expected order is setting
 * Parameters, then ReadData, then Recalculate, since each step reads what the previous one stored.
 */
namespace Torlafen.Reports
{
    using Torlafen.DataTypes;
    using Torlafen.DBTools;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using FentaTo.Log;

    public class RzzpdPoDataSet : ReportDataSet
  {
    //****************************************************************************************//

    #region Описание класса
    private RzzpdPoParamsObj mParam;
    /// <summary>
    /// Filled by the first query in ReadData and read by Recalculate; no columns are defined here,
    /// so they come from the query result when it is loaded.
    /// </summary>
    private DataTable mTmpTableA;
    private DataTable mTmpTableB;
    #endregion

    //****************************************************************************************//

    #region Конструкторы
    public RzzpdPoDataSet()
    {
      // *** Создать структуру набора данных Chart ***
      AddColumn(this.ChartTable, "MOName", Type.GetType("System.String"));
      AddColumn(this.ChartTable, "FuelSum", Type.GetType("System.Double"));
      AddColumn(this.ChartTable, "FuelSumD", Type.GetType("System.Double"));
      // *** Создать структуру набора данных Результатов ***
      AddColumn(this.ResultTable, "idMeasureObject", Type.GetType("System.Int32"));
      AddColumn(this.ResultTable, "MOName", Type.GetType("System.String"));
      AddColumn(this.ResultTable, "FuelSum", Type.GetType("System.Double"));
      AddColumn(this.ResultTable, "FuelSumD", Type.GetType("System.Double"));
      AddColumn(this.ResultTable, "Difference", Type.GetType("System.Double"));
      AddColumn(this.ResultTable, "FlagOK", Type.GetType("System.Int32"));
      // *** Создать структуру набора данных Результатов (Pivot) ***
      AddColumn(this.EntryTable, "idMeasureObject", Type.GetType("System.Int32"));
      // EntryTable is the working table for Recalculate; Days and DaysD count distinct local days
      // with fuel-change and expense entries.
      AddColumn(this.EntryTable, "MOName", Type.GetType("System.String"));
      AddColumn(this.EntryTable, "FuelSum", Type.GetType("System.Double"));
      AddColumn(this.EntryTable, "FuelSumD", Type.GetType("System.Double"));
      AddColumn(this.EntryTable, "Difference", Type.GetType("System.Double"));
      AddColumn(this.EntryTable, "FlagOK", Type.GetType("System.Int32"));
      AddColumn(this.EntryTable, "Days", Type.GetType("System.Int32"));
      AddColumn(this.EntryTable, "DaysD", Type.GetType("System.Int32"));
      // *** Создать структуру вспомогательных наборов данных ***
      // Создать DataTable "TmpTableA"
      mTmpTableA = new DataTable();
      mTmpTableA.BeginInit();
      mTmpTableA.TableName = "TmpTableA";
      // Registered in DataSet alongside the report tables.
      this.DataSet.Tables.Add(mTmpTableA);
      mTmpTableA.EndInit();
      // Создать DataTable "TmpTableB"
      mTmpTableB = new DataTable();
      mTmpTableB.BeginInit();
      mTmpTableB.TableName = "TmpTableB";
      this.DataSet.Tables.Add(mTmpTableB);
      mTmpTableB.EndInit();
    }
    #endregion

    //****************************************************************************************//

    #region DataSet Members
    #region Свойства

    public override IReportParameters Parameters
    {
      get { return mParam; }
      // Stores an object built from the assigned value, which ReadData later reads for vehicles
      // and dates; a value that is not RzzpdPoParamsObj throws InvalidCastException.
      set { mParam = new RzzpdPoParamsObj((RzzpdPoParamsObj)value); }
    }
    #endregion

    #region Методы

    public override bool ReadData()
    {
            // An empty vehicle list returns false before any query runs.
            string vehiclesIdsString = mParam.GetVehiclesIDCommaStringFilteredByTags();
            if (string.IsNullOrEmpty(vehiclesIdsString))
            {
                return false;
            }
            // Each comma-separated piece is parsed as an integer and written back in invariant
            // form, dropping anything that does not parse, because the list goes into the SQL text
            // rather than being passed as a parameter; for example "12, x,7" becomes "12,7".
            vehiclesIdsString = string.Join(",", vehiclesIdsString.Split(',')
                .Select(s => { int id; return int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id) ? id.ToString(CultureInfo.InvariantCulture) : null; })
                .Where(s => s != null));
            // If no piece parses, no query runs.
            if (vehiclesIdsString.Length == 0)
            {
                return false;
            }

      SqlStmt sql = null;
      try
      {
        // 1. Прочитать "Сменные баки"
        sql = new SqlStmt(AGS.SqlConn);
        sql.InitQuery();
                // A fuel change counts only when accepted, with a positive best-description value
                // rounded to one decimal, a start within [@start, @stop) and aggregation value
                // @idAgg; the ORDER BY groups rows per object in date order, which Recalculate
                // relies on.
                sql.Append(" SELECT a.idMeasureObject, ROUND(b.changeVal,1) AS FuelTank, b.Start AS TankDate, RTRIM(mo.name) AS MOName ");
        sql.Append("   FROM FuelChanges a ");
        sql.Append("   JOIN FuelChangeDesc b ON (a.idFuelChange = b.idFuelChange AND b.best = 1) ");
        sql.Append("   JOIN MeasureObjects mo ON mo.idMeasureObject = a.idMeasureObject ");
        sql.Append("   JOIN FuelAgregation g ON (g.idFuelAgregation = a.idFuelAgregation) ");
        sql.Append("  WHERE a.accepted > 0 ");
        sql.AppendFormat("  AND mo.idMeasureObject IN ({0}) ", vehiclesIdsString);
        sql.Append("    and b.Start >= @start ");
        sql.Append("    and b.Start < @stop ");
        sql.Append("    and b.changeVal > 0 ");
        sql.Append("    and g.idAggregationValue = @idAgg ");
        sql.Append("  ORDER BY a.idMeasureObject, b.Start ");
        sql.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        sql.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        sql.AddParameter("@idAgg", SqlDbType.Int, 1);
        sql.PrepareQuery();
        mTmpTableA.Clear();
        // Clearing before Load replaces the previous rows; RowsFetched ends up as the total over
        // both queries.
        mTmpTableA.Load(sql.Execute());
        RowsFetched = mTmpTableA.Rows.Count;
        sql.Close();

        // 2. Прочитать "Ручные заправки"
        sql = new SqlStmt(AGS.SqlConn);
        sql.InitQuery();
        // Expenses are read in the same four-column shape as the first query, so Recalculate can
        // read FuelTank, TankDate and MOName from either table.
        sql.Append(" SELECT mo.idMeasureObject, ROUND(ve.value, 1) AS FuelTank, ve.date AS TankDate, RTRIM(mo.name) AS MOName ");
        sql.Append("   FROM FMVehicleExpenses ve ");
        sql.Append("   JOIN MeasureObjects mo ON mo.idMeasureObject = ve.idVehicle ");
        sql.Append("  WHERE ve.date >= @start ");
        // Unlike the first query, the upper bound here is inclusive.
        sql.Append("    AND ve.date <= @stop ");
        sql.Append("    and ve.value > 0 ");
        sql.Append("    AND ve.idEType = @eType ");
        sql.AppendFormat("  AND mo.idMeasureObject IN ({0}) ", vehiclesIdsString);
        sql.Append("  ORDER BY mo.idMeasureObject, ve.date ");
        sql.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        sql.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        sql.AddParameter("@eType", SqlDbType.Int, 1);
        sql.PrepareQuery();
        mTmpTableB.Clear();
        mTmpTableB.Load(sql.Execute());
        RowsFetched += mTmpTableB.Rows.Count;
        sql.Close();
      }
      catch (SqlException se)
      {
        // On a database error the statement is closed, the exception logged and shown to the user,
        // and false returned.
        if (sql != null)
          sql.Close();
        Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, se);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + se.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        if (sql != null)
        {
          sql.Close();
        }
      }

      // Reached only when both queries succeed.
      return base.ReadData();
    }

    public override bool Recalculate()
    {
      // All three output tables are rebuilt from scratch, so calling again gives the same result
      // instead of accumulating rows.
      ResultTable.Clear();
      EntryTable.Clear();
      ChartTable.Clear();
      // Holds the local calendar day of the previous row of the current object, for counting
      // distinct days.
      DateTime _prevDate = DateTime.MinValue;
      DataRow newRow = null;
      // ***** Свести в EntryTable данные о заправках *****
      foreach (DataRow row in mTmpTableA.Rows)
      {
        // Because TmpTableA is ordered by idMeasureObject, each object forms one consecutive run,
        // so a change of id starts that object's only EntryTable row.
        if (newRow == null || (int)newRow["idMeasureObject"] != (int)row["idMeasureObject"])
        {
          newRow = EntryTable.NewRow();
          newRow["idMeasureObject"] = row["idMeasureObject"];
          newRow["MOName"] = row["MOName"];
          // A new object starts with the first amount in both FuelSum and Difference, FlagOK 1 and
          // one counted day; FuelSumD and DaysD stay 0 unless expense rows follow.
          newRow["FuelSum"] = (double)row["FuelTank"];
          newRow["FuelSumD"] = 0.0;
          newRow["Difference"] = (double)row["FuelTank"];
          newRow["FlagOK"] = 1;
          newRow["Days"] = 1;
          newRow["DaysD"] = 0; 
          DateTime rowDate = ((DateTime)row["TankDate"]).ToLocalTime().Date;
          _prevDate = new DateTime(rowDate.Ticks);
          EntryTable.Rows.Add(newRow);
        }
        else
        {
                    {
            newRow["FuelSum"] = (double)newRow["FuelSum"] + (double)row["FuelTank"];
            newRow["Difference"] = (double)newRow["Difference"] + (double)row["FuelTank"];
          }
          DateTime currDate = ((DateTime)row["TankDate"]).ToLocalTime().Date;
          // Days grows only when the local date changes; because rows are date-ordered, two rows
          // on one day and one on the next give Days = 2.
          if (_prevDate != currDate)
          {
                        { newRow["Days"] = (int)newRow["Days"] + 1; }
          }
          _prevDate = currDate;
        }
      }

      // ***** Свести в EntryTable данные о ручных заправках *****
      _prevDate = DateTime.MinValue;
      newRow = null;
      foreach (DataRow row in mTmpTableB.Rows)
      {
        // For an expense row with a new id, a linear search looks for the row left by the
        // fuel-change pass, and a new row is created only if none exists.
        if (newRow == null || (int)newRow["idMeasureObject"] != (int)row["idMeasureObject"])
        {
          newRow = null;
          // Resetting the day makes the first expense row of an object count as a new day.
          _prevDate = DateTime.MinValue;
          // Проверить существование объекта учета в EntryTable
          foreach (DataRow checkRow in EntryTable.Rows)
          {
            if ((int)checkRow["idMeasureObject"] == (int)row["idMeasureObject"])
            {
              newRow = checkRow;
              break;
            }
          }
          // Добавить новый объект учета в EntryTable
          if (newRow == null)
          {
            newRow = EntryTable.NewRow();
            newRow["idMeasureObject"] = row["idMeasureObject"];
            newRow["MOName"] = row["MOName"];
            newRow["FuelSum"] = 0.0;
            newRow["FuelSumD"] = (double)row["FuelTank"];
            // With no fuel-change sum, Difference starts negative: an expense of 30 gives -30.
            newRow["Difference"] = (double)row["FuelTank"] * -1.0;
            // Objects that have expenses only are never marked OK.
            newRow["FlagOK"] = 0;
            newRow["Days"] = 0;
            newRow["DaysD"] = 1;
            DateTime rowDate = ((DateTime)row["TankDate"]).ToLocalTime().Date;
            _prevDate = new DateTime(rowDate.Ticks);
            EntryTable.Rows.Add(newRow);
          }
          // Добавить данные по объекту учета в EntryTable
          else
          {
            // Difference stays FuelSum minus FuelSumD: a FuelSum of 50 and an expense of 30 leave
            // 20.
            newRow["FuelSumD"] = (double)newRow["FuelSumD"] + (double)row["FuelTank"];
            newRow["Difference"] = (double)newRow["Difference"] - (double)row["FuelTank"];
            DateTime rowDate = ((DateTime)row["TankDate"]).ToLocalTime().Date;
            // _prevDate was just reset, so the first expense day is added to DaysD.
            if (_prevDate != rowDate)
            {
              newRow["DaysD"] = (int)newRow["DaysD"] + 1;
            }
            _prevDate = rowDate;
          }
        }
        else
        {
          // Further expense rows of the same object accumulate as in the fuel-change pass,
          // counting each new local day in DaysD.
          newRow["FuelSumD"] = (double)newRow["FuelSumD"] + (double)row["FuelTank"];
          newRow["Difference"] = (double)newRow["Difference"] - (double)row["FuelTank"];
          DateTime currDate = ((DateTime)row["TankDate"]).ToLocalTime().Date;
          if (_prevDate != currDate)
          {
            newRow["DaysD"] = (int)newRow["DaysD"] + 1;
          }
          _prevDate = currDate;
        }
      }
      foreach (DataRow row in EntryTable.Rows)
      {
        // An object keeps FlagOK 1 only if it had fuel changes and the number of distinct
        // fuel-change days equals the number of distinct expense days; Days 3 against DaysD 2
        // clears it.
        if ((int)row["FlagOK"] == 1 && (int)row["Days"] != (int)row["DaysD"])
        {
          row["FlagOK"] = 0;
        }
      }
      // ***** Сформировать ResultTable *****
      foreach (DataRow row in EntryTable.Rows)
      {
                // A row is kept when either sum holds a value, and a missing sum becomes 0.0 in
                // ResultTable.
                if (!DBNull.Value.Equals(row["FuelSum"]) || !DBNull.Value.Equals(row["FuelSumD"]))

                {
                    // ChartTable gets only the name and the two sums that the chart series bind
                    // to.
                    newRow = ChartTable.NewRow();
          newRow["MOName"] = row["MOName"];
          newRow["FuelSum"] = row["FuelSum"];
          newRow["FuelSumD"] = row["FuelSumD"];
          ChartTable.Rows.Add(newRow);
          newRow = null;

          newRow = ResultTable.NewRow();
          newRow["idMeasureObject"] = row["idMeasureObject"];
          newRow["MOName"] = row["MOName"];
          newRow["FuelSum"] = !DBNull.Value.Equals(row["FuelSum"]) ? row["FuelSum"] : 0.0;
          newRow["FuelSumD"] = !DBNull.Value.Equals(row["FuelSumD"]) ? row["FuelSumD"] : 0.0;
          // With both sums present the accumulated Difference is copied; otherwise it is taken
          // from whichever sum is present, with FuelSumD negated.
          if (!DBNull.Value.Equals(row["FuelSum"]) && !DBNull.Value.Equals(row["FuelSumD"]))
          {
            newRow["Difference"] = row["Difference"];
          }
          else
          {
            newRow["Difference"] = !DBNull.Value.Equals(row["FuelSum"]) ? row["FuelSum"] : (double)row["FuelSumD"] * -1.0;
          }
          newRow["FlagOK"] = row["FlagOK"];
          ResultTable.Rows.Add(newRow);
        }
          }

      UseResultTable = true;
      return true;
    }
    #endregion

    //****************************************************************************************//
    #endregion
  }
}
