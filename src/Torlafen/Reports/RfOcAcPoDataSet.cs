using System;
using System.Data;

using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;

namespace Torlafen.Reports
{
  /// <summary>
  /// Klasa umożliwia dostep do danych raportu.
  /// </summary>
  public class RfOcAcPoDataSet : ReportDataSet
  {
    #region Pola składowe
    /// <summary>
    /// Parametry według których budowny jest wydruk
    /// </summary>
    private RfOcAcPoParamsObj mParam;
    #endregion

    #region Konstruktory
    /// <summary>
    /// Konstruktor domyślny z pustymi parametrami
    /// </summary>
    public RfOcAcPoDataSet()
    {
      // Column names must match the chart series members; EventTime holds hours after Recalculate.
      AddColumn(ChartTable, "MoName", System.Type.GetType("System.String"));
      AddColumn(ChartTable, "EventTime", System.Type.GetType("System.Single"));
      AddColumn(ChartTable, "EventCnt", System.Type.GetType("System.Single"));
    }
    #endregion

    #region Publiczne metody i pola

    /// <summary>
    /// Zwraca lub ustawia parametry dla wydruku
    /// </summary>
    public override IReportParameters Parameters
    {
      get { return mParam; }
      // Stores a copy, so later edits to the panel's parameter object do not change this report;
      // the cast throws for other parameter types.
      set { mParam = new RfOcAcPoParamsObj((RfOcAcPoParamsObj)value); }
    }

    /// <summary>
    /// Odczytuje dane z bazy danych
    /// </summary>
    public override bool ReadData()
    {
      SqlStmt cmd = null;
      // -1 marks that no read has succeeded; it becomes the row count only after the query runs.
      RowsFetched = -1;

      try
      {
        cmd = new SqlStmt(AGS.SqlConn);
        cmd.InitQuery();

        // Buduje zapytanie do bazy danych w celu uzyskania czasu dyspozycji
        cmd.Append("SELECT SUM( DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END),  "); 
        cmd.Append("        (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END))) AS EventTime, " );
        cmd.Append("       COUNT(ei.idEvent) AS EventCnt, ");
        cmd.Append("        me.idMeasureObject, me.name AS MoName");
        cmd.Append("    FROM Events ei ");
        cmd.Append("    JOIN MeasureObjects me ON ei.idMeasureObject = me.idMeasureObject ");
        cmd.Append("   WHERE me.idOwner = @idOwner ");
        // Overlap test; an event that only touches a boundary is left out.
        cmd.Append("     AND ei.start < @stop ");
        cmd.Append("     AND ei.stop > @start ");
        // Grouping by id as well as name keeps objects with the same name in separate rows.
        cmd.Append("GROUP BY me.idMeasureObject, me.name; ");

        cmd.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        cmd.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        cmd.AddParameter("@idOwner", SqlDbType.Int, mParam.UnitId);

        cmd.PrepareQuery();

        // Wypełnia tabele wierszami zwróconymi przez zapytanie SQL.
        EntryTable.Load(cmd.Execute(CommandBehavior.Default));

        RowsFetched = EntryTable.Rows.Count;
        cmd.Close();
      }
      catch (System.Data.SqlClient.SqlException e)
      {
				if (cmd != null)
					cmd.Close();
				Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
				  System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Hand);		
        return false;
      }
			finally
			{
				if(cmd != null)
					cmd.Close();
			}

      // The base step runs only after a successful read.
      return base.ReadData();
    }

    /// <summary>
    /// Wypełnienie tabeli ChartTable obliczonymi czasami dla wyników administravyczności. 
    /// </summary>
    public override bool Recalculate()
    {
      foreach (DataRow dr in EntryTable.Rows)
      {
        DataRow newDr = ChartTable.NewRow();
        newDr["MoName"] = dr["MoName"];
        newDr["EventCnt"] = dr["EventCnt"];
        // Seconds to hours: 5400 s becomes 1.5.
        newDr["EventTime"] = (float)((Int32)dr["EventTime"] / 3600.0);
        ChartTable.Rows.Add(newDr);
      }

      return true;
    }

    #endregion

  } // class RfOcAcPoDataSet
}
