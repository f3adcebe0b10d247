/*
 * Builds the list of GPS positions for one measure object over a time range. ReadData fills
 * EntryTable with time, latitude and longitude rows ordered by time. Recalculate then copies each
 * row into ResultTable, adding the distance from the last valid point and the seconds since the
 * previous row. When the maps module is loaded, it also adds degeocoded text and HTML for each
 * valid point. The Parameters setter must run before ReadData, which reads MOID and the dates from
 * it, and ReadData must run before Recalculate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using static Torlafen.Maps.MInf;
using Torlafen.Reports;
using System.Windows.Forms;
using Torlafen.MapInterface;
using FentaTo.Log;

namespace Torlafen.GpsReports
    {
    public class RspGpsPoDataSet : ReportDataSet
        {
        #region Members

        RspGpsPoParamsObj mParam;
        #endregion

        public RspGpsPoDataSet()
            {
            AddColumn( ResultTable , "Time" , Type.GetType( "System.DateTime" ) );
            AddColumn( ResultTable , "Poz" , Type.GetType( "System.String" ) );
            AddColumn( ResultTable , "PozHtml" , Type.GetType( "System.String" ) );
            AddColumn( ResultTable , "TimeSpan" , Type.GetType( "System.Int32" ) );
            AddColumn( ResultTable , "Latitude" , Type.GetType( "System.Double" ) );
            AddColumn( ResultTable , "Longitude" , Type.GetType( "System.Double" ) );
            AddColumn( ResultTable , "Distance" , Type.GetType( "System.Double" ) );
            }



        #region Properties
        public override IReportParameters Parameters
            {
            get
                {
                return mParam;
                }
            set
                {
                // Stores a new RspGpsPoParamsObj built from the value rather than the passed
                // object itself. A value of another type throws at the cast.
                mParam = new RspGpsPoParamsObj( ( RspGpsPoParamsObj ) value );
                }
            }
        #endregion
        #region Procedures
        public override bool Recalculate()
            {
            List<PositionPoint> positionPoints = new List<PositionPoint>();
            UseResultTable = true;
            int count = EntryTable.Rows.Count;
            // previous holds the last row with valid coordinates and moves only on such rows, so
            // distance bridges invalid rows. With A valid, B invalid and C valid, B's Distance
            // stays empty and C's is measured from A. Rows before the first valid point get 0.
            LonLat previous = null;
            for ( int i = 0; i < count; i++ )
                {
                DataRow row = EntryTable.Rows[ i ];
                DataRow dw = ResultTable.NewRow();
                dw[ "Time" ] = row[ "Time" ];
                dw[ "Latitude" ] = row[ "Latitude" ];
                dw[ "Longitude" ] = row[ "Longitude" ];
                if ( previous == null )
                    dw[ "Distance" ] = 0;
                else if ( CorrectCoordinate( row[ "Latitude" ] , row[ "Longitude" ] ) )
                    {
                    LonLat LB = new LonLat( ( Double ) row[ "Longitude" ] , ( Double ) row[ "Latitude" ] );
                    dw[ "Distance" ] = LonLat.GetLen( previous , LB );
                    }
                if ( CorrectCoordinate( row[ "Latitude" ] , row[ "Longitude" ] ) )
                    {
                    previous = new LonLat( ( Double ) row[ "Longitude" ] , ( Double ) row[ "Latitude" ] );
                    // positionPoints gets one entry per valid row, in row order. The degeocode
                    // loop below relies on that order.
                    positionPoints.Add( ( PositionPoint ) previous );
                    }
                // This is the interval to the previous entry row, whatever that row's coordinates,
                // truncated to whole seconds. For example, 12:00:00 followed by 12:00:45 gives 45,
                // and the first row gets 0.
                TimeSpan ts = TimeSpan.Zero;
                if ( i > 0 )
                    {
                    DataRow dp = EntryTable.Rows[ i - 1 ];
                    ts = ( DateTime ) row[ "Time" ] - ( DateTime ) dp[ "Time" ];
                    }
                dw[ "TimeSpan" ] = ( int ) ts.TotalSeconds;

                ResultTable.Rows.Add( dw );
                }

            if ( AGS.IsMapsModuleLoaded )
                {
                GpsRepsMapDS mapDS = new GpsRepsMapDS( Torlafen.Maps.MInf.ModInfo.GetMapDataSource() );
                List<PointDescription> rtmp = mapDS.Degeocode( positionPoints );
                // j walks positionPoints in step with the valid rows, because both loops use the
                // same CorrectCoordinate test. If the degeocoder returns fewer descriptions than
                // points, null is passed for the rest.
                int j = 0;
                foreach ( DataRow dw in ResultTable.Rows )
                    {
                    if ( CorrectCoordinate( dw[ "Latitude" ] , dw[ "Longitude" ] ) )
                        {

                        PointDescription poz = null;
                        if ( j < rtmp.Count )
                            poz = rtmp[ j ];
                        dw[ "Poz" ] = AGS.GetDegeolocalizeText( poz , 0 , positionPoints[ j ] );
                        dw[ "PozHtml" ] = AGS.GetDegeolocalizeHtml( poz , 0 , positionPoints[ j ] );
                        j++;
                        }
                    }
                }


            return true;
            }

        /// <summary>
        /// Returns false when either value is DBNull or outside its bound: ±180 for the first
        /// argument and ±90 for the second. Values exactly at a bound pass.
        /// </summary>
        private Boolean CorrectCoordinate( Object longitute , Object latitude )
            {
            if ( longitute != DBNull.Value && latitude != DBNull.Value )
                {
                double lo = ( double ) longitute;
                double la = ( double ) latitude;

                if ( Math.Abs( lo ) > 180 )
                    return false;
                if ( Math.Abs( la ) > 90 )
                    return false;
                return true;
                }

            return false;
            }

        public override bool ReadData()
            {

            SqlStmt stmt = null;
            // RowsFetched stays -1 unless the load succeeds.
            RowsFetched = -1;
            try
                {
                stmt = new SqlStmt( AGS.SqlConn );
                // Both time bounds are inclusive. Ordering by time is what makes TimeSpan and
                // Distance in Recalculate refer to the preceding fix.
                stmt.Query = " SELECT time, latitude, longitude FROM ValuesGPS WHERE idMeasureObject = @idMeasureObject AND time <= @stop AND time >= @start ORDER BY time;";
                stmt.AddParameter( "@idMeasureObject" , SqlDbType.Int , mParam.MOID );
                stmt.AddParameter( "@start" , SqlDbType.DateTime , mParam.DateStart );
                stmt.AddParameter( "@stop" , SqlDbType.DateTime , mParam.DateStop );
                EntryTable.Load( stmt.Execute( CommandBehavior.Default ) );
                RowsFetched = EntryTable.Rows.Count;
                stmt.Close();
                stmt.Commit();
                }
            catch ( System.Data.SqlClient.SqlException e )
                {
                // Only SqlException is handled. The statement is closed and rolled back, and a
                // failed rollback reports its own message in place of the read error. Either way
                // the method returns false without calling base.ReadData.
                if (stmt != null)
                    stmt.Close();
                try
                    {
                    if (stmt != null)
                        stmt.Rollback();
                    }
                catch ( Exception rollback_exc )
                    {
                    Logs.Log( Logs.LogLevel.Error , rollback_exc );
                    TorlafenMessageBox.Show( rollback_exc.Message , LC.Localizer[ "Messages.SqlError" ] , MessageBoxButtons.OK , MessageBoxIconA.Warning );
                    return false;
                    }
                Logs.Log( Logs.LogLevel.Error , e );
                TorlafenMessageBox.Show( LC.Localizer[ "Messages.DbReadError" ] + e.Message , LC.Localizer[ "Messages.SqlError" ] , MessageBoxButtons.OK , MessageBoxIconA.Warning );
                return false;
                }
            finally
                {
                // This runs on every path, so Close may be called more than once.
                if ( stmt != null )
                    {
                    stmt.Close();
                    }
                }
            return base.ReadData();
            }
        #endregion
        }
    }
