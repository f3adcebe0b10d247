/*
 * Fills in the fuel usage of event records by querying the database function fuelUsage for each
 * record's measure object over its time span. CalculateFuelUsageForAllRecords reuses one
 * parameterized command on the connection from AGS.SqlConn and asks VehicleHasFuel, whose
 * per-instance cache calls AGS.HasFuel once per measure object, so records whose object has no
 * fuel are skipped.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using System.Data.SqlClient;

namespace Torlafen.UserReports {
  public class JpJsWoFuelData {
    private Dictionary<int, bool> VehiclesFuelMeasurment = new Dictionary<int, bool>();
    public void CalculateFuelUsageForAllRecords(List<JPJSEventRecord> list) {
      SqlConnection conn = null;
      SqlDataReader reader = null;

      try {
        conn = AGS.SqlConn;
        SqlCommand cmd = conn.CreateCommand();
        // The query negates the function's value, so each record gets the opposite sign of what
        // fuelUsage returns.
        cmd.CommandText = "SELECT -fu.fuelUsage FROM fuelUsage(NULL, @idMO, @start, @stop, 0) fu ";
        cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime);
        cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime);
        cmd.Parameters.Add("@idMO", System.Data.SqlDbType.Int);

        foreach (JPJSEventRecord eventRecord in list) {
          if (VehicleHasFuel(eventRecord.IdMeasureObject)) {
            // The window is widened by one minute on each side: an event from 10:00 to 10:30 is
            // queried from 09:59 to 10:31.
            cmd.Parameters["@start"].Value = eventRecord.Start.AddMinutes(-1);
            cmd.Parameters["@stop"].Value = eventRecord.Stop.AddMinutes(+1);
            cmd.Parameters["@idMO"].Value = eventRecord.IdMeasureObject;

            // A connection allows only one open data reader unless multiple active result sets are
            // enabled, so the previous reader is closed before the next ExecuteReader.
            if (reader != null && !reader.IsClosed) {
              reader.Close();
            }

            reader = cmd.ExecuteReader();
            // With no row the record's FuelUsage stays as it was; a NULL result sets it to null.
            if (reader.Read()) {
              eventRecord.FuelUsage = reader.IsDBNull(0) ? null : (double?)reader.GetFloat(0);
            }
          }
        }
      } catch (Exception ex) {
        // The error is logged and swallowed, so the loop stops at the failing record and later
        // records keep their previous FuelUsage.
        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
      } finally {
        if (reader != null) {
          reader.Close();
        }

        if (conn != null) {
          // The connection is returned through AGS.SqlConnMgr.Unlock instead of being closed.
          AGS.SqlConnMgr.Unlock(conn);
        }
      }
    }

    private bool VehicleHasFuel(int idMeasureObject) {
      if (VehiclesFuelMeasurment.ContainsKey(idMeasureObject)) {
        return VehiclesFuelMeasurment[idMeasureObject];
      }

      // A HasFuel result greater than zero counts as having fuel.
      VehiclesFuelMeasurment.Add(idMeasureObject, AGS.HasFuel(idMeasureObject) > 0);
      return VehiclesFuelMeasurment[idMeasureObject];
    }
  }
}
