/*
 * Merges several data tables into one table on the row times of the first table, in the manner of
 * a left join. AddDataSet wraps each table in a TableInfo cursor that finds its time and value
 * columns. LeftJoinData then builds the output columns and walks the first table row by row,
 * moving every other cursor forward only. The matching therefore relies on each table being
 * ordered by start time, because cursors never move back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
  public class JoinDataSets
  {

    /// <summary>
    /// Очищает список наборов данных для объединения
    /// </summary>
    public void ClearDataSetList()
    {
      Tables.Clear();
    }

    /// <summary>
    /// Добавляет набор данных в список наборов данных для объединения
    /// </summary>
    /// <param name="dataSet">набор данных</param>
    public void AddDataSet(DataSet dataSet)
    {
      foreach (DataTable table in dataSet.Tables)
      {
        // The TableInfo constructor throws when a table has no DateTime column followed by a
        // non-DateTime value column, so such tables are silently left out of the join.
        try
        {
          TableInfo ti = new TableInfo(table);

          Tables.Add(ti);
        }
        catch (System.Exception)
        {
          
        }
      }
    }

    /// <summary>
    /// Объединяет наборы данных по времени строк первой таблицы,
    /// преобразовывая входные данные в набор данных для источника данных отчета REPORTS.
    /// </summary>
    /// <param name="outReportDataSet">Объект набора данных для источника данных отчета REPORTS, если этот объект указан, то результирующий набор данных будет его дополнять, что полезно для неоднократного использования в отчете</param>
    /// <returns>Объект DataSet отчета REPORTS</returns>
    public DataSet LeftJoinData(ReportDataSet outReportDataSet)
    {
      // The first table supplies the timeline of output rows, so it must exist and must be a
      // Standard table, not a Period one.
      if (Tables.Count <= 0) return null;
      if (Tables[0].GetTableType() != TableInfo.TableType.Standard) return null;
      DataSet outDataSet;
      DataTable outTable;

      if (outReportDataSet == null)
      {
        outDataSet = CreateDataSet(null);
        outTable = outDataSet.Tables[0];
      }
      else
      {
        // When a report data set is given, its EntryTable is cleared, gets new columns and
        // receives the rows.
        outTable = outReportDataSet.EntryTable;
        outDataSet = CreateDataSet(outTable);
      }


      while (Tables[0].GetRow() != null)
      {
        DateTime dt = Tables[0].GetRowStartTime();
        DataRow row = outTable.Rows.Add();
        // Column 0 holds the time and column 1 the first table's value; table i goes to column i +
        // 1.
        row[0] = dt;
        row[1] = Tables[0].GetRowValue();

        for (int i = 1; i < Tables.Count; i++)
        {
          TableInfo ti = Tables[i];

          if (ti.GetTableType() == TableInfo.TableType.Standard)
          {
            DateTime tidt = DateTime.MinValue;

            // Rows earlier than dt are skipped, and a value is taken only on an exact time match.
            // With driving times 10:00 and 10:05 and another table at 10:00, 10:03 and 10:05, the
            // 10:03 row is skipped and never appears.
            while (ti.GetRow() != null && (tidt = ti.GetRowStartTime()) < dt)
              ti.NextRow();

            if (ti.GetRow() == null)
              row[i + 1] = DBNull.Value;
            else
            {
              if (tidt == dt)
                row[i + 1] = ti.GetRowValue();
              else
                row[i + 1] = DBNull.Value;
            }
          }
          if (ti.GetTableType() == TableInfo.TableType.Period)
          {
            // Periods ending before dt are skipped, so a value is taken when start <= dt <= stop;
            // for example, a 10:00 to 10:10 period fills both 10:00 and 10:05.
            while (ti.GetRow() != null && ti.GetRowStopTime() < dt)
              ti.NextRow();

            if (ti.GetRow() == null)
              row[i + 1] = DBNull.Value;
            else
            {
              if (ti.GetRowStartTime() <= dt) 
                row[i + 1] = ti.GetRowValue();
              else
                row[i + 1] = DBNull.Value;
            }
          }
        }

        Tables[0].NextRow();
      }

      return outDataSet;
    }

    private DataSet CreateDataSet(DataTable outTable)
    {
      DataSet outDataSet;

      if (outTable == null)
      {
        outDataSet = new DataSet();
        outTable = outDataSet.Tables.Add();
      }
      else
      {
        outDataSet = outTable.DataSet;
      }

      // Earlier rows and columns are dropped, so the output always has Time plus one column per
      // table.
      outTable.Clear();
      outTable.Columns.Clear();

      outTable.Columns.Add("Time", typeof(DateTime));

      for (int i = 0; i < Tables.Count; i++)
      {
        TableInfo ti = Tables[i];

        string columnName = ti.GetValueName();

        // A repeated name gets the table index appended; a second "Value" at i = 1 becomes
        // "Value_1".
        if (outTable.Columns.Contains(columnName))
          columnName = columnName + "_" + i.ToString();

        DataColumn dc = outTable.Columns.Add(columnName, ti.GetValueType());
        dc.AllowDBNull = true;
        dc.DefaultValue = null;
      }

      return outDataSet;

    }

    private List<TableInfo> Tables = new List<TableInfo>();

    private class TableInfo
    {
      public enum TableType { Standard, Period };
      private TableType TType;
      private DataTable Table;
      private int StartTimeIdx;
      private int StopTimeIdx;
      private int ValueIdx;
      private string ValueName;
      private int AcRowIdx;
      private DataRow AcRow;

      public TableInfo(DataTable dataTable)
      {
        TType = TableType.Standard;
        Table = dataTable;
        StartTimeIdx = -1;
        StopTimeIdx = -1;
        ValueIdx = -1;
        AcRowIdx = -1;
        AcRow = null;

        for (int i = 0; i < dataTable.Columns.Count; i++)
        {
          if (dataTable.Columns[i].DataType == typeof(DateTime))
          {
            // The first DateTime column is the start time, and any later DateTime column
            // overwrites the stop index, so the last one wins.
            if (StartTimeIdx >= 0)
              StopTimeIdx = i;
            else
              StartTimeIdx = i;
          }
          else
          {
            // The value column is the first non-DateTime column after the start column.
            if (StartTimeIdx >= 0 && ValueIdx == -1)
              ValueIdx = i;
          }
        }
        if (ValueIdx == -1 || StartTimeIdx == -1)
          throw new Exception("Wrong table ...");

        if (StopTimeIdx >= 0)
          TType = TableType.Period;

        ValueName = dataTable.Columns[ValueIdx].ColumnName;

        // Moves from index -1 to row 0, leaving the cursor on the first row, or null for an empty
        // table.
        NextRow();
      }
      public Type GetValueType()
      {
        return Table.Columns[ValueIdx].DataType;
      }
      public string GetValueName()
      {
        return ValueName;
      }
      public TableType GetTableType()
      {
        return TType;
      }
      public DataRow GetRow()
      {
        return AcRow;
      }
      public DataRow NextRow()
      {
        // Once the cursor is past the end, further calls leave it there.
        if (AcRowIdx >= Table.Rows.Count)
          return null;
        AcRowIdx++;
        if (AcRowIdx >= Table.Rows.Count)
          AcRow = null;
        else
          AcRow = Table.Rows[AcRowIdx];
        return AcRow;
      }

      public DateTime GetRowStartTime()
      {
        // MaxValue for an exhausted cursor keeps the skip loops in LeftJoinData from advancing
        // further.
        if (AcRow == null)
          return DateTime.MaxValue;
        return (DateTime)AcRow[StartTimeIdx];
      }

      public DateTime GetRowStopTime()
      {
        if (AcRow == null)
          return DateTime.MaxValue;
        return (DateTime)AcRow[StopTimeIdx];
      }

      public object GetRowValue()
      {
        if (AcRow == null)
          return DBNull.Value;
        return AcRow[ValueIdx];
      }
    }
  }

}
