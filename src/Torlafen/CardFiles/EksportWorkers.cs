/*
 * Exports workers to a delimited text file. ReadWorkers queries the not archived workers of the
 * given owners into ten-field string rows, ordered by last name and then first name. SaveToFile
 * writes a header of column titles and then one line for each worker, keeping only the chosen
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

using Torlafen.DBTools;
using Torlafen.Kernel;
using FentaTo.Log;

namespace Torlafen.CardFiles
{
  /// <summary>
  /// Writes the not archived workers of the chosen units, the chosen columns each followed by the
  /// delimiter, as EksportCars does for vehicles.
  /// </summary>
  public class EksportWorkers : EksportCard
  {
    public override bool SaveToFile(int[] orgUnits, string filePath, char d, List<int> chCols)
    {
      mDelimiter = d;
      List<WorkerColumns> cols = new List<WorkerColumns>();
      // Columns follow the enum's order, not chCols's order, and ids in chCols that no
      // WorkerColumns value has are ignored; e.g. chCols {3, 0} writes column 0 and then column 3.
      foreach (WorkerColumns wc in Enum.GetValues(typeof(WorkerColumns)))
        if (chCols.Contains((int)wc))
          cols.Add(wc);

      List<string[]> workers = ReadWorkers(orgUnits);
      if (workers == null)
        return false;

      // FileMode.Create overwrites an existing file, and Encoding.Unicode writes UTF-16 text with
      // a byte order mark.
      using (StreamWriter s = new StreamWriter(new FileStream(filePath, FileMode.Create, FileAccess.Write), Encoding.Unicode))
      {
        StringBuilder sb = new StringBuilder();
        foreach (WorkerColumns wc in cols)
          sb.AppendFormat("{0}{1}", WorkerColumnsDict.Dict[wc], d);
        s.WriteLine(sb.ToString());

        foreach (string[] w in workers)
        {
          sb = new StringBuilder();
          // Each row is indexed by the column's numeric enum value, so WorkerColumns values must
          // match the SELECT's field order. Every value, the last one too, is followed by the
          // delimiter.
          foreach (WorkerColumns wc in cols)
            sb.AppendFormat("{0}{1}", w[(int)wc], d);
          s.WriteLine(sb.ToString());
        }
      }
      return true;
    }

    /// <summary>One row a worker, the fields in WorkerColumns order; null when the read fails.</summary>
    List<string[]> ReadWorkers(int[] orgUnits)
    {
      List<string[]> workers = new List<string[]>();
      SqlStmt s = null;
      try
      {
        s = new SqlStmt(AGS.SqlConn);
        s.InitQuery();
        s.Append("SELECT RTRIM(p.name), RTRIM(p.lastName), RTRIM(p.acronym), RTRIM(p.idCard), RTRIM(p.email), RTRIM(p.pesel), ");
        s.Append("RTRIM(p.cellPhone), RTRIM(a.name), RTRIM(o.name), RTRIM(w.globalId) ");
        s.Append("FROM Persons p JOIN WorkersNew w ON w.idUser = p.idUser ");
        s.Append("JOIN Owners o ON o.idOwner = w.idOwner ");
        s.Append("LEFT JOIN Appointments a ON a.idAppointment = w.idAppointment ");
        s.Append("WHERE (w.archived = 0 OR w.archived IS NULL) AND w.idOwner IN (");
        // One parameter for each unit: for orgUnits {5, 8} the clause becomes IN (@u0, @u1) with 5
        // and 8 bound as ints.
        for (int i = 0; i < orgUnits.Length; i++)
        {
          s.Append(i == 0 ? "@u0" : ", @u" + i);
          s.AddParameter("@u" + i, SqlDbType.Int, orgUnits[i]);
        }
        s.Append(") ORDER BY p.lastName, p.name");
        s.PrepareQuery();
        s.Execute();
        while (s.Read())
        {
          string[] row = new string[10];
          // Line breaks inside a field become spaces, so each worker stays on one output line.
          for (int i = 0; i < row.Length; i++)
            row[i] = s.GetString(i, "").Replace('\n', ' ');
          workers.Add(row);
        }
      }
      catch (Exception e)
      {
        // The error is logged and rethrown; the finally block closes the statement in either case.
        Logs.Log(Logs.LogLevel.Error, e);
        throw;
      }
      finally
      {
        if (s != null)
          s.Close();
      }
      return workers;
    }
  }
}
