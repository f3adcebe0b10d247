/*
 * Gathers usage statistics of the reports run by one database user within a date range. `ReadData`
 * first indexes every standard and alarm report form from the loaded modules by id. It then runs
 * one grouped query over `ReportsStats` and loads the result into `EntryTable`. `Recalculate`
 * joins those rows with the index to add report names and symbols into `ResultTable`, and copies
 * symbol and count into `ChartTable` for the chart. `Parameters` must be set before `ReadData`,
 * and `Recalculate` relies on the index built by the latest `ReadData`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
  /// <summary>
  /// Report usage statistics of a single user.
  /// </summary>
  public class RuraSzUDataSet : ReportDataSet
  {
    private RuraSzUParamsObj mParam = null;

    /// <summary>
    /// Maps a form's `IdObject` to its `FormInfo`. It is rebuilt on each `ReadData`.
    /// </summary>
    private Dictionary<int, FormInfo> mDict =
      new Dictionary<int, FormInfo>();

    public RuraSzUDataSet()
    {
      AddColumn(ResultTable, "RepName", Type.GetType("System.String"));
      AddColumn(ResultTable, "RepSymbol", Type.GetType("System.String"));
      AddColumn(ResultTable, "GenCnt", Type.GetType("System.Int32"));
      AddColumn(ResultTable, "IdForm", Type.GetType("System.Int32"));
      AddColumn(ResultTable, "AvgGenTime", Type.GetType("System.Int32"));
      AddColumn(ResultTable, "MaxGenTime", Type.GetType("System.Int32"));
      AddColumn(ResultTable, "AvgPeriod", Type.GetType("System.Int32"));

      AddColumn(ChartTable, "RepSymbol", Type.GetType("System.String"));
      AddColumn(ChartTable, "GenCnt", Type.GetType("System.Int32"));
    }

    public override IReportParameters Parameters
    {
      get { return mParam; }
      // Stores a new `RuraSzUParamsObj` built from the given one rather than the caller's
      // instance. A value of another type throws at the cast.
      set { mParam = new RuraSzUParamsObj((RuraSzUParamsObj)value); }
    }

    public override bool ReadData()
    {
      // Rebuilt before querying so that `Recalculate` matches ids against the currently loaded
      // modules.
      InitAllRepList();

      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);

        stmt.InitQuery();
        // One row per form: the number of runs, the average and maximum generation time, and the
        // average covered period in seconds, from `fromTime` to `toTime`.
        stmt.Append(" SELECT rs.idForm AS IdForm,  Count(*) as GenCnt, AVG(rs.genTime) as AvgGenTime, ");
        stmt.Append(" MAX(rs.genTime) as MaxGenTime, AVG(DATEDIFF(second, rs.fromTime, rs.toTime)) AS AvgPeriod ");
        stmt.Append(" FROM ReportsStats rs ");
        // `BETWEEN` includes both ends, so runs started exactly at `@start` or `@stop` are
        // counted.
        stmt.Append(" WHERE rs.idDBUser = @dBUser AND rs.start BETWEEN @start AND @stop ");
        stmt.Append(" GROUP BY rs.idForm  ");
        stmt.Append(" ORDER BY GenCnt DESC  ");

        // This needs `Parameters` to be set; a null `mParam` throws here.
        stmt.AddParameter("@dBUser", SqlDbType.Int, mParam.IdDBUser);
        stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        stmt.PrepareQuery();

        EntryTable.Load(stmt.Execute(CommandBehavior.Default));
        RowsFetched = EntryTable.Rows.Count;
        stmt.Close();
      }
      catch (SqlException ex)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
          LC.Localizer["Messages.SqlError"],
          MessageBoxButtons.OK, MessageBoxIconA.Error);
        // On a SQL error the user sees a message and `base.ReadData` is skipped. Other exception
        // types are not caught here.
        return false;
      }
      finally
      {
        if (stmt != null) stmt.Close();
      }
      return base.ReadData();
    }

    public override bool Recalculate()
    {
      UseResultTable = true;

      foreach (DataRow nRow in EntryTable.Rows)
      {
        DataRow rrow = ResultTable.NewRow();
        int idForm = (int)nRow["IdForm"];

        // An IdForm that belongs to no loaded standard or alarm report is skipped here.
        FormInfo finfo;
        if (!mDict.TryGetValue(idForm, out finfo)) continue;

        rrow["RepName"] = finfo.Title;
        rrow["RepSymbol"] = finfo.UniqName;
        rrow["GenCnt"] = nRow["GenCnt"];
        rrow["IdForm"] = nRow["IdForm"];
        rrow["AvgGenTime"] = nRow["AvgGenTime"];
        rrow["MaxGenTime"] = nRow["MaxGenTime"];
        rrow["AvgPeriod"] = nRow["AvgPeriod"];

        ResultTable.Rows.Add(rrow);
      }

      // The chart rows come from `ResultTable`, so they keep the query's descending count order
      // and leave out unmatched forms.
      foreach (DataRow nRow in ResultTable.Rows)
      {
        DataRow rrow = ChartTable.NewRow();
        rrow["RepSymbol"] = nRow["RepSymbol"];
        rrow["GenCnt"] = nRow["GenCnt"];

        ChartTable.Rows.Add(rrow);
      }
      // For example, if 5 grouped rows come back and one id is unknown, the count is 4.
      RowsFetched = ResultTable.Rows.Count;
      return true;
    }

    private void InitAllRepList()
    {
      mDict.Clear();

      foreach (IModulePlugin modul in AGS.Glob.ModuleList.Values)
      {
        foreach (FormInfo fInfo in modul.Forms)
        {
          if (fInfo.FormType == EFormType.StdReport ||
            fInfo.FormType == EFormType.AlarmReport)
          {
            // `Dictionary.Add` throws `ArgumentException` if two forms, even in different modules,
            // share an `IdObject`.
            mDict.Add((int)fInfo.IdObject, fInfo);
          }
        }
      }
    }
  }
}
