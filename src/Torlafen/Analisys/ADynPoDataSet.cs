/*
 * Builds a driving-dynamics report for the selected vehicles over a date range. ReadData runs
 * three SQL steps in sequence. The first loads per-object route totals into EntryTable. The second
 * runs one fuel query per entry row into the fuel table. The third loads per-route dynamic
 * statistics into an in-memory list ordered by object and start. Recalculate depends on that data:
 * it groups the route stats per object, then adds one ResultTable row per entry row with violation
 * maxima, normalised fuel usage and a localized driver type.
 */
using System;
using System.Collections.Generic;
using FentaTo;
using System.Data;
using Torlafen.Kernel;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Reports;
using FentaTo.Log;

namespace Torlafen.Analisys
{
   public class ADynPoDataSet: ReportDataSet
   {
      public ADynPoDataSet()
         : base()
      {
         // Result columns: owner and object identity, route totals, a localized driver type,
         // violation maxima and fuel figures, all filled by Recalculate.
         AddColumn( ResultTable, "idOwner", System.Type.GetType( "System.Int32" ) );
         AddColumn( ResultTable, "OwnerName", System.Type.GetType( "System.String" ) );
         AddColumn( ResultTable, "idMeasureObject", System.Type.GetType( "System.Int32" ) );
         AddColumn( ResultTable, "MOName", System.Type.GetType( "System.String" ) );
         AddColumn( ResultTable, "DynDriverType", System.Type.GetType( "System.String" ) );
         AddColumn( ResultTable, "RouteLen", System.Type.GetType( "System.Double" ) );
         AddColumn( ResultTable, "RouteTime", System.Type.GetType( "System.Int32" ) );
         AddColumn( ResultTable, "RoutesCnt", System.Type.GetType( "System.Int32" ) );
         AddColumn( ResultTable, "LegalDrive", System.Type.GetType( "System.Double" ) );
         AddColumn( ResultTable, "OverMaxSpeed", System.Type.GetType( "System.Double" ) );
         AddColumn( ResultTable, "OverMaxSpeedLimit", System.Type.GetType( "System.Double" ) );
         AddColumn( ResultTable, "OverMaxEngSpeed", System.Type.GetType( "System.Double" ) );
         AddColumn( ResultTable, "FuelLimit", System.Type.GetType( "System.Double" ) );
         AddColumn( ResultTable, "FuelUsage", System.Type.GetType( "System.Double" ) );

         // The fuel table is added to the shared DataSet empty, so DataTable.Load in ReadData
         // takes its columns from the fuel query's result.
         mFuelTable = new DataTable();
         mFuelTable.BeginInit();
         mFuelTable.TableName = "FuelTable";
         DataSet.Tables.Add( mFuelTable );
         mFuelTable.EndInit();
      }

      private ADynPoParamsObj mParam;

      public override IReportParameters Parameters
      {
         get
         {
            return mParam;
         }
         set
         {
            // The setter stores a copy made by the copy constructor, so later changes to the
            // passed object do not reach this data set. A value of another type throws on the
            // cast.
            mParam = new ADynPoParamsObj( (ADynPoParamsObj)value );
         }
      }

      private DataTable mFuelTable;
      private List<RouteDynamicStat> mDynStat = new List<RouteDynamicStat>();

      public override bool ReadData()
      {
         // Both buffers are cleared so that repeated reads do not accumulate rows from earlier
         // calls.
         mDynStat.Clear();
         mFuelTable.Clear();
         // Vehicle ids are reduced to plain integers because the list is spliced into the SQL text
         // instead of being passed as a parameter.
         string voStr = SafeIdList( mParam.GetVehiclesIDCommaString() );

         SqlStmt stmt = null;
         try
         {
            stmt = new SqlStmt( AGS.SqlConn );
            stmt.InitQuery();
            // The CTE sums, per object, route length (each event's distance rounded to one
            // decimal), duration in seconds and the count of work events. Any event overlapping
            // the interval counts in full, even if it crosses the interval's bounds.
            stmt.Append( " WITH base AS ( " );
            stmt.Append( " SELECT mo.idOwner, mo.idMeasureObject, SUM(ROUND(ev.distance,1)) AS RouteLen, " );
            stmt.Append( "        SUM(DATEDIFF(second, ev.start, ev.stop)) AS RouteTime, " );
            stmt.Append( "        COUNT(ev.idEventCondition) as RoutesCnt " );
            stmt.Append( "   FROM MeasureObjects mo " );
            stmt.Append( "   JOIN Events ev ON (ev.idMeasureObject = mo.idMeasureObject) " );
            stmt.Append( "   JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCondition AND ec.idAggregateValue = @idWorkAgg) " );
            stmt.AppendFormat( " WHERE mo.idMeasureObject IN ({0}) ", voStr );
            stmt.Append( "   AND ev.Start < @stop " );
            stmt.Append( "   AND ev.Stop > @start " );
            stmt.Append( " GROUP BY mo.idOwner, mo.idMeasureObject " );
            stmt.Append( " ) " );
            // Adds owner and object names plus the vehicle's combustion limit and fuel-calc mode,
            // ordered by owner name, then object name. The inner join on MOVehicles leaves out
            // objects without a vehicle row.
            stmt.Append( " SELECT b.idOwner, RTRIM(ow.Name) AS OwnerName, b.idMeasureObject, RTRIM(mo.name) AS MOName, " );
            stmt.Append( "        b.RouteLen, b.RouteTime, b.RoutesCnt, mv.combustion, mv.fuelCalc " );
            stmt.Append( "   FROM base b, Owners ow, MeasureObjects mo, MOVehicles mv " );
            stmt.Append( "  WHERE ow.idOwner = b.idOwner " );
            stmt.Append( "    AND mo.idMeasureObject = b.idMeasureObject " );
            stmt.Append( "    AND mv.idMeasureObject = b.idMeasureObject " );
            stmt.Append( "  ORDER BY ow.Name, mo.name " );
            stmt.AddParameter( "@start", SqlDbType.DateTime, mParam.DateStart );
            stmt.AddParameter( "@stop", SqlDbType.DateTime, mParam.DateStop );
            stmt.AddParameter( "@idWorkAgg", SqlDbType.Int, (int)EAggregateValues.WORK );
            stmt.PrepareQueryAndBeginTransaction();
            SqlDataReader reader = stmt.Execute( CommandBehavior.Default ) as SqlDataReader;

            // RowsFetched starts at the entry count and keeps growing through the later queries,
            // driving the progress ticks.
            EntryTable.Load( reader );
            RowsFetched = EntryTable.Rows.Count;
            Tick( RowsFetched );
            stmt.Close();
            stmt.Commit();

            stmt = new SqlStmt( AGS.SqlConn );
            stmt.InitQuery();
            // One prepared statement serves every entry row; only @idMeasureObject changes between
            // executions. Grouping yields at most one UsedFuel row per object, which is the
            // negated sum of fuelUsage.
            stmt.Append( " SELECT fu.idMeasureObject, -SUM(fu.fuelUsage) AS UsedFuel " );
            stmt.Append( "   FROM fuelUsage(NULL, @idMeasureObject, @fstart, @fstop, 0) fu " );
            stmt.Append( "  GROUP BY fu.idMeasureObject " );
            stmt.AddParameter( "@fstart", SqlDbType.DateTime, mParam.DateStart );
            stmt.AddParameter( "@fstop", SqlDbType.DateTime, mParam.DateStop );
            stmt.AddParameter( "@idMeasureObject", SqlDbType.Int );
            stmt.PrepareQueryAndBeginTransaction();
            foreach ( DataRow row in EntryTable.Rows )
            {
               stmt.SetValue( "@idMeasureObject", (int)row["idMeasureObject"] );
               reader = stmt.Execute( CommandBehavior.SingleRow ) as SqlDataReader;
               // An object with no fuel rows adds nothing here, and GetFuelUsage later reports it
               // as -1.
               mFuelTable.Load( reader );
               RowsFetched++;
               Tick( RowsFetched );
            }
            stmt.Close();
            stmt.Commit();

            stmt = new SqlStmt( AGS.SqlConn );
            stmt.InitQuery();
            // Column 6, the event's max speed minus the stat's maxSpeed, is read as OverSpeedMax.
            // Column order must stay in step with the numeric indexes used in the read loop below.
            stmt.Append( " SELECT mo.idMeasureObject, d.maxSpeed, d.maxEngSpeed, " );
            stmt.Append( "        d.overSpeedCnt, d.overSpeedTime, d.overSpeedAvg, ev.maxSpeed - d.maxSpeed, " );
            stmt.Append( "        d.speedLimitCnt, d.speedLimitTime, d.speedLimitAvg, d.speedLimitMax, " );
            stmt.Append( "        d.overEngineCnt, d.overEngineTime, d.overEngineAvg, d.overEngineMax, " );
            stmt.Append( "        deltaVAccAvg, deltaVAccMax, deltaVBreakAvg, deltaVBreakMax " );
            stmt.Append( "   FROM MeasureObjects mo " );
            stmt.Append( "   JOIN Events ev ON (ev.idMeasureObject = mo.idMeasureObject) " );
            stmt.Append( "   JOIN DynamicStats d ON (d.idEvent = ev.idEvent) " );
            stmt.Append( "   JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCondition AND ec.idAggregateValue = @idWorkAgg) " );
            stmt.AppendFormat( " WHERE mo.idMeasureObject IN ({0}) ", voStr );
            stmt.Append( "   AND ev.Start < @stop " );
            stmt.Append( "   AND ev.Stop > @start " );
            stmt.Append( " ORDER BY mo.idMeasureObject, ev.Start " );
            stmt.AddParameter( "@start", SqlDbType.DateTime, mParam.DateStart );
            stmt.AddParameter( "@stop", SqlDbType.DateTime, mParam.DateStop );
            stmt.AddParameter( "@idWorkAgg", SqlDbType.Int, (int)EAggregateValues.WORK );
            stmt.PrepareQueryAndBeginTransaction();
            stmt.Execute();
            while ( stmt.Read() )
            {
               RouteDynamicStat dyn = new RouteDynamicStat();
               dyn.IdMO = stmt.GetInt32( 0 );
               // Nullable fields stay null when their column is NULL; CalcDynamicStat tests the dV
               // maxima for that.
               if ( !stmt.IsNull( 1 ) )
                  dyn.MaxSpeed = stmt.GetInt32( 1 );
               if ( !stmt.IsNull( 2 ) )
                  dyn.MaxEngSpeed = stmt.GetInt32( 2 );
               dyn.OverSpeedCnt = stmt.GetInt32( 3, 0 );
               dyn.OverSpeedTime = stmt.GetInt32( 4, 0 );
               dyn.OverSpeedAvg = stmt.GetFloat( 5, 0 );
               dyn.OverSpeedMax = stmt.GetFloat( 6, 0 );
               dyn.SpeedLimitCnt = stmt.GetInt32( 7, 0 );
               dyn.SpeedLimitTime = stmt.GetInt32( 8, 0 );
               dyn.SpeedLimitAvg = stmt.GetFloat( 9, 0 );
               dyn.SpeedLimitMax = stmt.GetFloat( 10, 0 );
               dyn.OverEngineCnt = stmt.GetInt32( 11, 0 );
               dyn.OverEngineTime = stmt.GetInt32( 12, 0 );
               dyn.OverEngineAvg = stmt.GetFloat( 13, 0 );
               dyn.OverEngineMax = stmt.GetFloat( 14, 0 );
               if ( !stmt.IsNull( 15 ) )
                  dyn.DVAccAvg = stmt.GetFloat( 15 );
               if ( !stmt.IsNull( 16 ) )
                  dyn.DVAccMax = stmt.GetFloat( 16 );
               if ( !stmt.IsNull( 17 ) )
                  dyn.DVBreakAvg = stmt.GetFloat( 17 );
               if ( !stmt.IsNull( 18 ) )
                  dyn.DVBreakMax = stmt.GetFloat( 18 );
               mDynStat.Add( dyn );
               RowsFetched++;
               // Progress is reported only on every 20th row, to limit UI updates.
               if ( RowsFetched % 20 == 0 )
                  Tick( RowsFetched );
            }
            stmt.Close();
            stmt.Commit();
         }
         catch ( SqlException x )
         {
            // On a SQL error the statement is closed and rolled back. If the rollback itself
            // throws, only that error is logged and shown, and the original exception is not.
            if ( stmt != null ) stmt.Close();
            try
            {
               if ( stmt != null ) stmt.Rollback();
            }
            catch ( Exception dx )
            {
               Logs.Log( Logs.LogLevel.FatalError, dx );
               TorlafenMessageBox.Show( dx.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error );
               return false;
            }
            Logs.Log( Logs.LogLevel.FatalError, x );
            TorlafenMessageBox.Show( LC.Localizer["Messages.DbReadError"] + x.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
                                 MessageBoxIconA.Error );
            return false;
         }
         finally
         {
            if ( stmt != null )
               stmt.Close();
         }

         // The base ReadData runs only after all three queries have completed.
         return base.ReadData();
      }

      /// <summary> Оставляет в списке только целочисленные идентификаторы </summary>
      private static string SafeIdList( string ids )
      {
         // Null or empty input is returned as is. Parts that are not integers are dropped: " 5,
         // x,7" becomes "5,7".
         if ( string.IsNullOrEmpty( ids ) )
            return ids;
         List<string> list = new List<string>();
         foreach ( string part in ids.Split( ',' ) )
         {
            int id;
            if ( int.TryParse( part.Trim(), out id ) )
               list.Add( id.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
         }
         return string.Join( ",", list.ToArray() );
      }

      public override bool Recalculate()
      {
         // Objects without any dynamics rows get a null stat, which leaves the legal-drive and
         // violation columns as DBNull.
         Dictionary<int, MODynamicStat> statDic = CalcDynamicStat();
         foreach ( DataRow row in EntryTable.Rows )
         {
            MODynamicStat stat = null;
            statDic.TryGetValue( (int)row["idMeasureObject"], out stat );
            double routeLen = 0;
            if ( row["RouteLen"] != DBNull.Value )
               routeLen = (double)row["RouteLen"];
            int routeTime = 0;
            if ( row["RouteTime"] != DBNull.Value )
               routeTime = (int)row["RouteTime"];

            DataRow workRow = ResultTable.NewRow();
            workRow["idOwner"] = row["idOwner"];
            workRow["OwnerName"] = row["OwnerName"];
            workRow["idMeasureObject"] = row["idMeasureObject"];
            workRow["MOName"] = row["MOName"];
            workRow["RouteLen"] = row["RouteLen"];
            workRow["RouteTime"] = row["RouteTime"];
            workRow["RoutesCnt"] = row["RoutesCnt"];
            workRow["DynDriverType"] = "";
            if ( stat != null )
            {
               // LegalDrive receives the route time in seconds; a null result is stored as DBNull.
               double? d = stat.LegalDrive( routeTime );
               if ( d.HasValue )
                  workRow["LegalDrive"] = d.Value;
               else
                  workRow["LegalDrive"] = DBNull.Value;
            }
            else
               workRow["LegalDrive"] = DBNull.Value;
            // Maxima of zero or below are stored as DBNull rather than as a number.
            if ( stat != null && stat.OverSpeedMax > 0 )
               workRow["OverMaxSpeed"] = stat.OverSpeedMax;
            else
               workRow["OverMaxSpeed"] = DBNull.Value;
            if ( stat != null && stat.SpeedLimitMax > 0 )
               workRow["OverMaxSpeedLimit"] = stat.SpeedLimitMax;
            else
               workRow["OverMaxSpeedLimit"] = DBNull.Value;
            if ( stat != null && stat.OverEngineMax > 0 )
               workRow["OverMaxEngSpeed"] = stat.OverEngineMax;
            else
               workRow["OverMaxEngSpeed"] = DBNull.Value;
            workRow["FuelLimit"] = row["combustion"];
            // A return of -1 is the marker for an object with no fuel row.
            float fuelUsage = GetFuelUsage( (int)row["idMeasureObject"] );
            if ( fuelUsage == -1 )
               workRow["FuelUsage"] = DBNull.Value;
            else
            {
               // A missing or fcNotApplied mode falls back to per-100-km, where 30 fuel over a
               // route of 400 gives 7.5. Any other mode gives a per-hour rate: 12 over 7200
               // seconds gives 12 / 7200 * 3600 = 6.
               EFuelCalc fc = EFuelCalc.fcLitersPer100Km;
               if ( row["fuelCalc"] != DBNull.Value )
                  fc = (EFuelCalc)(byte)row["fuelCalc"];
               if ( fc == EFuelCalc.fcNotApplied )
                  fc = EFuelCalc.fcLitersPer100Km;
               if ( fc == EFuelCalc.fcLitersPer100Km )
               {
                  if ( routeLen > 0 )
                     fuelUsage = (float)(fuelUsage / routeLen * 100);
                  else
                     fuelUsage = -1;
               }
               else
               {
                  if ( routeTime > 0 )
                     fuelUsage = fuelUsage / routeTime * 3600f;
                  else
                     fuelUsage = -1;
               }
               // Zero distance or time has already set -1. Any negative result, including negative
               // used fuel, is written as DBNull.
               if ( fuelUsage >= 0 )
                  workRow["FuelUsage"] = fuelUsage;
               else
                  workRow["FuelUsage"] = DBNull.Value;
            }
            // The fuelUsage passed on may still be -1 when no rate could be computed. A DBNull
            // combustion limit becomes 0.
            if ( stat != null )
            {
               double combustionLimit = 0;
               if ( row["combustion"] != DBNull.Value )
                  combustionLimit = (double)row["combustion"];
               DriverType drType = stat.GetDriverType( (int)row["RoutesCnt"], (int)row["RouteTime"], (float)combustionLimit, fuelUsage );
               workRow["DynDriverType"] = GetDriverName( drType );
            }
            ResultTable.Rows.Add( workRow );
         }
         UseResultTable = true;
         return true;
      }

      string GetDriverName( DriverType drType )
      {
         // A driver type not listed here yields an empty name.
         switch ( drType )
         {
            case DriverType.Sunday: return LC.Localizer["Analisys.SundayDriver"];
            case DriverType.Normal: return LC.Localizer["Analisys.NormalDriver"];
            case DriverType.Dynamic: return LC.Localizer["Analisys.DynamicDriver"];
            case DriverType.HeavyFoot: return LC.Localizer["Analisys.HeavyFootDriver"];
            case DriverType.Racer: return LC.Localizer["Analisys.RacerDriver"];
            case DriverType.Pirate: return LC.Localizer["Analisys.PirateDriver"];
         }
         return "";
      }

      Dictionary<int, MODynamicStat> CalcDynamicStat()
      {
         Dictionary<int, MODynamicStat> dic = new Dictionary<int, MODynamicStat>();
         MODynamicStat stat = null;
         // Grouping relies on mDynStat being ordered by object id (the query's ORDER BY), so a new
         // aggregate starts whenever the id changes. Meeting the same id again after another one
         // would make Dictionary.Add throw.
         for ( int i = 0; i < mDynStat.Count; i++ )
         {
            RouteDynamicStat dyn = mDynStat[i];
            if ( stat == null || stat.IdMO != dyn.IdMO )
            {
               stat = new MODynamicStat();
               stat.IdMO = dyn.IdMO;
               dic.Add( stat.IdMO, stat );
            }
            stat.RouteStatCnt++;
            stat.OverSpeedTime += dyn.OverSpeedTime;
            if ( dyn.OverSpeedMax > stat.OverSpeedMax )
               stat.OverSpeedMax = dyn.OverSpeedMax;
            // Only routes with at least one over-speed event add to the sum and the count, while
            // the maximum is taken over all routes; the limit and engine blocks follow the same
            // rule.
            if ( dyn.OverSpeedCnt > 0 )
            {
               stat.AddSpeedSumm( dyn.OverSpeedMax );
               stat.OverSpeedCnt++;
            }

            stat.SpeedLimitTime += dyn.SpeedLimitTime;
            if ( dyn.SpeedLimitMax > stat.SpeedLimitMax )
               stat.SpeedLimitMax = dyn.SpeedLimitMax;
            if ( dyn.SpeedLimitCnt > 0 )
            {
               stat.AddLimitsSumm( dyn.SpeedLimitMax );
               stat.SpeedLimitCnt++;
            }

            stat.OverEngineTime += dyn.OverEngineTime;
            if ( dyn.OverEngineMax > stat.OverEngineMax )
               stat.OverEngineMax = dyn.OverEngineMax;
            if ( dyn.OverEngineCnt > 0 )
            {
               stat.AddEngineSumm( dyn.OverEngineMax );
               stat.OverEngineCnt++;
            }
            // Acceleration keeps the largest value seen, while braking keeps the smallest, since
            // it is compared with "<".
            if ( dyn.DVAccMax != null )
            {
               stat.AddAccSumm( dyn.DVAccMax.Value );
               if ( dyn.DVAccMax > stat.AccMax )
                  stat.AccMax = (float)dyn.DVAccMax;
            }
            if ( dyn.DVBreakMax != null )
            {
               stat.AddBreakSumm( dyn.DVBreakMax.Value );
               if ( dyn.DVBreakMax < stat.BreakMax )
                  stat.BreakMax = (float)dyn.DVBreakMax;
            }
         }
         return dic;
      }

      float GetFuelUsage( int idMo )
      {
         // Each call scans the rows linearly. Convert accepts whichever numeric type the reader
         // produced for the columns.
         foreach ( DataRow row in mFuelTable.Rows )
         {
            if ( idMo == Convert.ToInt32( row["idMeasureObject"] ) )
            {
               return Convert.ToSingle( row["UsedFuel"] );
            }
         }
         return -1;
      }
   }

   /// <summary>
   /// Statistics for one work event as read from DynamicStats. Nullable fields mark columns that
   /// were NULL.
   /// </summary>
   class RouteDynamicStat
   {
      public int IdMO;
      public int? MaxSpeed;
      public int? MaxEngSpeed;

      public int OverSpeedCnt;
      public int OverSpeedTime;
      public float OverSpeedAvg;
      public float OverSpeedMax;

      public int SpeedLimitCnt;
      public int SpeedLimitTime;
      public float SpeedLimitAvg;
      public float SpeedLimitMax;

      public int OverEngineCnt;
      public int OverEngineTime;
      public float OverEngineAvg;
      public float OverEngineMax;

      public float? DVAccAvg;
      public float? DVAccMax;
      public float? DVBreakAvg;
      public float? DVBreakMax;

   }

   /// <summary>
   /// A float range with its bounds, plus a count and a running sum of values assigned to it.
   /// </summary>
   class DynamicStatRange
   {
      public DynamicStatRange( float min, float max )
      {
         Minimum = min;
         Maximum = max;
      }

      public float Minimum;
      public float Maximum;
      public int Count;
      public float Summ;
   }

}
