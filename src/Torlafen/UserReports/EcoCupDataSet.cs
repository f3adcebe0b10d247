/*
 * Builds the printable rows of an eco-driving competition report from vehicle routes. ReadData
 * refreshes the worker and vehicle caches and takes the filtered worker ids from the parameters.
 * It then loads the comment texts and collects per-route statistics for every route driven by one
 * of those workers in the date range. ConvertData sums these into one EcoCupItemRow per worker in
 * mMainList and drops workers below the distance threshold. Recalculate sorts that list and calls
 * RecalcPrintTable, which assigns places and writes one ResultTable row per shown worker,
 * repeating the top-three leader data on every row. ReadData must run before Recalculate, because
 * CheckedWorkers, the comments and mMainList are only filled there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.ResData.Properties;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using FentaTo.Log;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class EcoCupDataSet : ReportDataSet
    {
        /// <summary>
        /// Column names shared by the constructor, which creates the columns, and RecalcPrintTable,
        /// which fills them; a name used in only one of the two makes the DataRow indexer throw
        /// when the row is filled.
        /// </summary>
        private const string C_LastDate = "LastDate";
        private const string C_WorkerName = "WorkerName";
        private const string C_CarName = "CarName";
        private const string C_Place = "Place";
        private const string C_BetterThanYou = "BetterThanYou";
        private const string C_Points = "Points";
        private const string C_WorkerPicture = "WorkerPicture";
        private const string C_Wo1stPlaceImg = "Wo1stPlaceImg";
        private const string C_Wo2ndPlaceImg = "Wo2ndPlaceImg";
        private const string C_Wo3rdPlaceImg = "Wo3rdPlaceImg";
        private const string C_Distance = "Distance";
        private const string C_ChartSmoothDrive = "ChartSmoothDrive";
        private const string C_ChartSpeedBArea = "ChartSpeedBArea";
        private const string C_ChartCrazyTurn = "ChartCrazyTurn";
        private const string C_ChartSpeedOver160 = "ChartSpeedOver160";
        private const string C_ChartAgressiveBreaks = "ChartAgressiveBreaks";
        private const string C_SmoothDriveDesc = "SmoothDriveDesc";
        private const string C_SpeedBAreaDesc = "SpeedBAreaDesc";
        private const string C_CrazyTurnDesc = "CrazyTurnDesc";
        private const string C_SpeedOver160Desc = "SpeedOver160Desc";
        private const string C_AgressiveBreaksDesc = "AgressiveBreaksDesc";
        private const string C_BreakComments = "BreakComments";
        private const string C_SpeedComments = "SpeedComments";
        private const string C_TurnsComments = "TurnsComments";
        private const string C_LannobexBradeZaLogo = "LannobexBradeZaLogo";
        private const string C_DaysUntilEnd = "DaysUntilEnd";
        private const string C_Wo1stPlaceName = "Wo1stPlaceName";
        private const string C_Wo1stPlacePts = "Wo1stPlacePts";
        private const string C_Wo2ndPlaceName = "Wo2ndPlaceName";
        private const string C_Wo2ndPlacePts = "Wo2ndPlacePts";
        private const string C_Wo3rdPlaceName = "Wo3rdPlaceName";
        private const string C_Wo3rdPlacePts = "Wo3rdPlacePts";
        /// <summary>
        /// Holds the object built by the Parameters setter; ReadData, ConvertData and
        /// RecalcPrintTable all read the date range, worker filter and distance threshold from it.
        /// </summary>
        private EcoCupParamsObj mParam;
        /// <summary>
        /// One aggregated row per worker who reached the distance threshold; rebuilt by ConvertData
        /// on each ReadData, then sorted and ranked by Recalculate.
        /// </summary>
        private EcoCupItemRowList mMainList = new EcoCupItemRowList();
        internal EcoCupItemRowList MainList
        {
            get { return mMainList; }
        }
        /// <summary>
        /// Worker ids from the parameter filter; used once to discard routes of other drivers and
        /// again in RecalcPrintTable to decide which rows are printed.
        /// </summary>
        List<int> CheckedWorkers = new List<int>();

        /// <summary>
        /// Loaded in ReadData, then queried in RecalcPrintTable for the braking, speed and turns
        /// comments matching each rating.
        /// </summary>
        private EcoCupCommentsRead mCommentReader = new EcoCupCommentsRead();
        /// <summary>
        /// The driver and DynamicStatistic of every route are read in ReadData, so routes are
        /// requested with driver and statistic details.
        /// </summary>
        EventLoadDetails RouteDetails = EventLoadDetails.Account | EventLoadDetails.Driver | EventLoadDetails.Statistic;

        /// <summary>
        /// Image columns are typed Byte[] because BmpToBytes stores each chart, photo and logo as
        /// PNG bytes; Place is the only numeric column, and all other values, including points, are
        /// preformatted strings.
        /// </summary>
        public EcoCupDataSet()
        {
            //columns for printing
            AddColumn(ResultTable, C_LastDate, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_WorkerName, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_CarName, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_Place, System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, C_BetterThanYou, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_Points, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_WorkerPicture, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_Wo1stPlaceImg, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_Wo2ndPlaceImg, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_Wo3rdPlaceImg, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_Distance, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_ChartSmoothDrive, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_ChartSpeedBArea, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_ChartCrazyTurn, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_ChartSpeedOver160, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_ChartAgressiveBreaks, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_SmoothDriveDesc, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_SpeedBAreaDesc, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_CrazyTurnDesc, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_SpeedOver160Desc, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_AgressiveBreaksDesc, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_BreakComments, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_SpeedComments, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_TurnsComments, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_LannobexBradeZaLogo, System.Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, C_DaysUntilEnd, System.Type.GetType("System.String"));

            AddColumn(ResultTable, C_Wo1stPlaceName, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_Wo1stPlacePts, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_Wo2ndPlaceName, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_Wo2ndPlacePts, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_Wo3rdPlaceName, System.Type.GetType("System.String"));
            AddColumn(ResultTable, C_Wo3rdPlacePts, System.Type.GetType("System.String"));
        }


        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a new EcoCupParamsObj built from the given value; a value of another
            // IReportParameters type makes the cast throw InvalidCastException.
            set 
            {
                mParam = new EcoCupParamsObj((EcoCupParamsObj)value);
            }
        }


        /// <summary>
        /// Returns false when the worker filter yields null or a SqlException occurs, true with an
        /// empty result when no workers are selected, and otherwise the result of base.ReadData
        /// after mMainList has been built.
        /// </summary>
        public override bool ReadData()
        {
            //clean data
            RowsFetched = 0;
            // All state from a previous read is cleared first, so calling ReadData again with new
            // parameters never mixes old rows into the new result.
            mMainList.Clear();
            ResultTable.Clear();
            CheckedWorkers.Clear();


            AGS.CacheMgr.RefreshCache(CardFiles.Workers);
            AGS.CacheMgr.RefreshCache(CardFiles.Vehicles);

            CheckedWorkers = mParam.GetWorkersListFilterByAppointments();
            if (CheckedWorkers == null)
                return false;
            // With no workers the method stops before loading comments or routes, leaving
            // mMainList and ResultTable empty.
            if (CheckedWorkers.Count == 0) return true;              //end of reading data (no check workers)

            mCommentReader.LoadAllComments();


            List<EcoCupRouteData> lstEcoCupRouteData = new List<EcoCupRouteData>();

            SqlConnection conn = null;
            try
            {
                // The connection is released in the finally block through SqlConnMgr.Unlock, also
                // when an exception leaves the try; only SqlException is caught and logged, and
                // other exceptions propagate after the unlock.
                conn = AGS.SqlConn;

                // Vehicles are chosen by the checked workers and the date range, and each
                // vehicle's routes are then fetched for the same range.
                var cars = BradeZa.BradeZa.CreateInstance(conn).GetVehiclesForWorkersWasDriving(CheckedWorkers, mParam.DateStart, mParam.DateStop);
                foreach (IVehicle car in cars)
                {
                    var carCurrent = car;
                    var routes = carCurrent.GetRoutes(mParam.DateStart, mParam.DateStop, RouteDetails);
                    foreach (IVehicleEvent route in routes)
                    {
                        // A vehicle can also be driven by others in the range, so routes without a
                        // driver, without a worker id, or with a worker outside CheckedWorkers are
                        // skipped.
                        if (route.Driver == null) continue;
                        if (!route.Driver.IdWorker.HasValue) continue;
                        if (!CheckedWorkers.Contains((int)route.Driver.IdWorker)) continue;
                        {
                            EcoCupRouteData rd = new EcoCupRouteData();

                            rd.IdMo = route.IdVehicle;
                            rd.IdWo = (int)route.Driver.IdWorker;
                            rd.RouteStart = route.StartTime;
                            rd.RouteStop = route.StopTime;
                            // Missing statistics become 0 through GetValueOrDefault, so a route
                            // without data still counts as a route with zero events instead of
                            // being dropped.
                            rd.Distance = route.Distance.GetValueOrDefault();
                            rd.MaxSpeed = route.MaxSpeed.GetValueOrDefault();
                            // The cast truncates to whole seconds, for example 90.7 s becomes 90.
                            rd.RouteTime = (int)route.EventTime.TotalSeconds;
                            rd.AccIntensitySum = route.DynamicStatistic.EcoDriving.AccIntensitySum.GetValueOrDefault();
                            rd.OverSpeed160Len = route.DynamicStatistic.EcoDriving.Over160SpeedLen.GetValueOrDefault();
                            rd.TurnsCnt = route.DynamicStatistic.SafeDriving.AccelTurnAmount.GetValueOrDefault();
                            rd.BrakingCnt = route.DynamicStatistic.SafeDriving.DecelerationAmount.GetValueOrDefault();
                            rd.TwentySpeedLimitCnt = route.DynamicStatistic.SafeDriving.Over20SpeedLimitAmount.GetValueOrDefault();

                            lstEcoCupRouteData.Add(rd);
                        }
                    }
                    // The cumulative route count is reported after each vehicle, so progress
                    // advances per vehicle, not per route.
                    RowsFetched = lstEcoCupRouteData.Count;
                    Tick(RowsFetched);
                }
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    AGS.SqlConnMgr.Unlock(conn);
                }
            }

            // Only mMainList is filled here; ResultTable stays empty until Recalculate builds it.
            ConvertData(lstEcoCupRouteData);


            return base.ReadData();
        }


        /// <summary>
        /// Sorts mMainList before the print table is rebuilt, then marks ResultTable as the data to
        /// use.
        /// </summary>
        public override bool Recalculate()
        {
            mMainList.Sort();
            RecalcPrintTable();
            this.UseResultTable = true;
            return true;
        }


        /// <summary>
        /// Groups routes by worker id and keeps their input order, e.g. routes for workers 5, 7, 5
        /// give {5: [r1, r3], 7: [r2]}.
        /// </summary>
        private Dictionary<int, List<EcoCupRouteData>> RoutesDataByWorkers(List<EcoCupRouteData> lst)
        {
            Dictionary<int, List<EcoCupRouteData>> cDic = new Dictionary<int, List<EcoCupRouteData>>();

            List<EcoCupRouteData> lstDataList = null;
            foreach (EcoCupRouteData rd in lst)
            {

                if (cDic.ContainsKey(rd.IdWo))
                {
                    lstDataList = cDic[rd.IdWo];
                }
                else
                {
                    lstDataList = new List<EcoCupRouteData>();
                    cDic.Add(rd.IdWo, lstDataList);
                }
                lstDataList.Add(rd);

            }

            return cDic;
        }


        /// <summary>
        /// Sums each worker's routes into one EcoCupItemRow and adds it to mMainList only if the
        /// summed distance reaches mParam.Len.
        /// </summary>
        private void ConvertData(List<EcoCupRouteData> lst)
        {

            Dictionary<int, List<EcoCupRouteData>> cDic = RoutesDataByWorkers(lst);

            mMainList.Clear();

            foreach (int idWorker in cDic.Keys.AsEnumerable())
            {

                EcoCupItemRow ecr = new EcoCupItemRow();
                ecr.IdWorker = idWorker;

                foreach (EcoCupRouteData rd in cDic[idWorker])
                {

                    // CarsList collects each distinct vehicle id once, however many routes the
                    // worker drove in it.
                    if (!ecr.CarsList.Contains(rd.IdMo))
                        ecr.CarsList.Add(rd.IdMo);

                    ecr.RoutesTime += rd.RouteTime;

                    // The totals are nullable and start as null; setting them to 0 on the first
                    // route matters because lifted arithmetic gives null + 5 = null, so the sums
                    // would otherwise stay null.
                    if (ecr.Distance == null) ecr.Distance = 0;
                    ecr.Distance = ecr.Distance + rd.Distance;

                    if (ecr.RoutesCount == null) ecr.RoutesCount = 0;
                    ecr.RoutesCount = ecr.RoutesCount + 1;

                    // MaxSpeed keeps the highest route value, not a sum; routes at 90, 130 and 110
                    // give 130.
                    if (ecr.MaxSpeed == null) ecr.MaxSpeed = 0;
                    if (rd.MaxSpeed > ecr.MaxSpeed)
                        ecr.MaxSpeed = rd.MaxSpeed;


                    if (ecr.AccIntensitySum == null) ecr.AccIntensitySum = 0;
                    ecr.AccIntensitySum = ecr.AccIntensitySum + rd.AccIntensitySum;


                    if (ecr.OverSpeed160Distance == null) ecr.OverSpeed160Distance = 0;
                    ecr.OverSpeed160Distance = ecr.OverSpeed160Distance + rd.OverSpeed160Len;


                    if (ecr.TurnsCnt == null) ecr.TurnsCnt = 0;
                    ecr.TurnsCnt = ecr.TurnsCnt + rd.TurnsCnt;

                    if (ecr.BrakingCnt == null) ecr.BrakingCnt = 0;
                    ecr.BrakingCnt = ecr.BrakingCnt + rd.BrakingCnt;


                    if (ecr.SpeedLimitOver20Cnt == null) ecr.SpeedLimitOver20Cnt = 0;
                    ecr.SpeedLimitOver20Cnt = ecr.SpeedLimitOver20Cnt + rd.TwentySpeedLimitCnt;
                }

                // Workers below the threshold are not ranked at all, e.g. with Len 100, routes of
                // 40 and 50 give 90 and the worker is dropped.
                if (ecr.Distance >= mParam.Len)
                {
                    mMainList.Add(ecr);
                }

            }
        }




        /// <summary>
        /// Assigns places via SetCupPlaces, then writes one row per worker passing the view and
        /// checked filters; the leader images, names and points are computed once before the loop
        /// because every row carries the same values.
        /// </summary>
        public void RecalcPrintTable()
        {
            ResultTable.Clear();

            mMainList.SetCupPlaces();

            string daysUntilEnd = GetDaysUntilEnd();

            //first 3 places leaders
            byte[] first1stPlaceImg = FindLeaderImg(LeaderPlace.first);
            byte[] first2ndPlaceImg = FindLeaderImg(LeaderPlace.second);
            byte[] first3rdPlaceImg = FindLeaderImg(LeaderPlace.third);

            string leader1stName = FindLeaderName(LeaderPlace.first);
            string leader2ndName = FindLeaderName(LeaderPlace.second);
            string leader3rdName = FindLeaderName(LeaderPlace.third);

            string leader1stPoints = FindLeaderPoints(LeaderPlace.first);
            string leader2ndPoints = FindLeaderPoints(LeaderPlace.second);
            string leader3rdPoints = FindLeaderPoints(LeaderPlace.third);

            foreach (EcoCupItemRow ecr in mMainList)
            {
                // An IdViewWorker above 0 limits the output to that worker's row; 0 or less prints
                // every ranked worker.
                if (mParam.IdViewWorker > 0 && ecr.IdWorker != this.mParam.IdViewWorker)
                    continue;

                if (!CheckedWorkers.Contains(ecr.IdWorker))
                    continue;

                DataRow dr = ResultTable.NewRow();

                // The stop date is shown in local time with the month name from the current
                // culture.
                dr[C_LastDate] = mParam.DateStop.ToLocalTime().ToString("dd MMMM yyyy");
                dr[C_WorkerName] = ecr.WorkerName;
                dr[C_CarName] = ecr.CarsNames;
                dr[C_Place] = ecr.Place;
                // Place minus one is the count of drivers ahead, so place 1 gives 0 and the
                // congratulation text.
                dr[C_BetterThanYou] = GetBetterThanYouText(ecr.Place - 1);
                // Rating is rounded to one decimal, e.g. 87.46 prints as "87.5 pkt"; a missing
                // rating leaves the cell empty.
                dr[C_Points] = ecr.Rating.HasValue ? String.Format("{0} pkt", Math.Round(ecr.Rating.Value, 1)) : "";
                dr[C_WorkerPicture] = BmpToBytes(new EcoCupTools().GetWorkerPhoto(ecr.IdWorker, ecr.Place));

                dr[C_Wo1stPlaceImg] = first1stPlaceImg;
                dr[C_Wo2ndPlaceImg] = first2ndPlaceImg;
                dr[C_Wo3rdPlaceImg] = first3rdPlaceImg;

                dr[C_Distance] = GetDistanceText(ecr.Distance, ecr.RoutesCount, ecr.MaxSpeed, ecr.WorkerFirstName);

                dr[C_ChartSmoothDrive] = BmpToBytes(new EcoCupTools().GetMiniChart(ecr.EnergySumRating));
                dr[C_ChartSpeedBArea] = BmpToBytes(new EcoCupTools().GetMiniChart(ecr.SpeedLimitRaiting));
                dr[C_ChartCrazyTurn] = BmpToBytes(new EcoCupTools().GetMiniChart(ecr.TurnsRating));
                dr[C_ChartSpeedOver160] = BmpToBytes(new EcoCupTools().GetMiniChart(ecr.Speed160Rating));
                dr[C_ChartAgressiveBreaks] = BmpToBytes(new EcoCupTools().GetMiniChart(ecr.BrakingRating));

                dr[C_SmoothDriveDesc] = "Przewidywanie sytuacji na drodze. Płynność jazdy";
                // Missing counters print as 0, matching how ConvertData treats absent statistics.
                dr[C_SpeedBAreaDesc] = string.Format("Przekroczyłeś prędkość o ponad 20 km/h w terenie zabudowanym {0} razy", ecr.SpeedLimitOver20Cnt.HasValue ? ecr.SpeedLimitOver20Cnt : 0);
                dr[C_CrazyTurnDesc] = string.Format("Ostre zakręty {0} razy", ecr.TurnsCnt.HasValue ? ecr.TurnsCnt : 0);
                dr[C_SpeedOver160Desc] = string.Format("Jazda z prędkością powyżej 160 km/h na dystansie {0} km", ecr.OverSpeed160Distance.HasValue ? Math.Round(ecr.OverSpeed160Distance.Value, 1) : 0);
                dr[C_AgressiveBreaksDesc] = string.Format("Agresywne hamowania {0} razy", ecr.BrakingCnt.HasValue ? ecr.BrakingCnt : 0);


                dr[C_BreakComments] = mCommentReader.GetComment(ecr.BrakingRating, EcoCupCommentsType.Brakings);
                dr[C_SpeedComments] = mCommentReader.GetComment(ecr.SpeedLimitRaiting, EcoCupCommentsType.Speed);
                dr[C_TurnsComments] = mCommentReader.GetComment(ecr.TurnsRating, EcoCupCommentsType.Turns);

                dr[C_LannobexBradeZaLogo] = BmpToBytes(Resources.LogoTTsm32_10);

                dr[C_DaysUntilEnd] = daysUntilEnd;

                dr[C_Wo1stPlaceName] = leader1stName;
                dr[C_Wo1stPlacePts] = leader1stPoints;
                dr[C_Wo2ndPlaceName] = leader2ndName;
                dr[C_Wo2ndPlacePts] = leader2ndPoints;
                dr[C_Wo3rdPlaceName] = leader3rdName;
                dr[C_Wo3rdPlacePts] = leader3rdPoints;

                ResultTable.Rows.Add(dr);
            }
        }


        /// <summary>
        /// Counts the days left in the calendar month of the earlier of DateStop and now, not the
        /// days until DateStop itself. With now on Mar 10 and stop on Mar 31 it gives 31 - 10 = 21
        /// days; with now Mar 30 and stop Apr 15 it uses now and gives 1 day. On the month's last
        /// day the result is 0: past the stop it reports the end, otherwise the hours and minutes
        /// left, e.g. 14:30 to 23:59 gives 9 h 29 min.
        /// </summary>
        private string GetDaysUntilEnd()
        {
            DateTime dtStop = mParam.DateStop.ToLocalTime();


            DateTime dt = mParam.DateStop.ToLocalTime();
            DateTime dtNow = DateTime.Now;

            if (dt > dtNow)
                dt = dtNow;

            int daysInMonth = DateTime.DaysInMonth(dt.Year, dt.Month);

            int daysUntilEnd = daysInMonth - dt.Day;

            if (daysUntilEnd <= 0)
            {
                if (DateTime.Now >= dtStop)
                {
                    return "Koniec konkursu";
                }

                TimeSpan ts = dtStop - DateTime.Now;

                // Only the Hours and Minutes parts of the span are printed; whole days in the span
                // are not shown.
                return String.Format("To jest ostatni dzień konkursu. Do końca zostało {0} godz. {1} min.", ts.Hours, ts.Minutes);

            }

            if (daysUntilEnd == 1)
                return "Do końca konkursu pozostał 1 dzień";

            return String.Format("Do końca konkursu pozostało {0} dni", daysUntilEnd);
        }



        /// <summary>
        /// get description
        /// </summary>
        /// <param name="better">quantity of bests</param>
        private string GetBetterThanYouText(int better)
        {

            // Branches on the number of better drivers: 0 and 1 get their own texts, and any other
            // value is inserted into the generic sentence.
            if (better == 0)
                return "Aktualnie jesteś najlepszy. Gratulacje. Tak trzymaj.";

            if (better == 1)
                return "Tylko jeden kierowca jeździ lepiej niż Ty. Postaraj się, zostań mistrzem.";

            return String.Format("{0} kierowców jeździ lepiej niż ty.", better);

        }



        /// <summary>
        /// Returns "Brak tras" for a null distance; otherwise the verb ending depends on whether
        /// the first name ends in 'a'. For example, 152.6 km, 4 routes and 131.4 km/h give "... 153
        /// km, Ilość tras: 4, Maksymalna prędkość: 131 km/h". firstName must be non-null, since
        /// ToLower is called on it.
        /// </summary>
        private string GetDistanceText(double? distance, int? routesCount, double? maxSpeed, string firstName)
        {

            if (distance == null) return "Brak tras";

            // Math.Round uses round-half-to-even here, so 152.5 becomes 152 and 153.5 becomes 154.
            int d = (int)Math.Round(distance.Value, 0);

            string fHow = "Przejechałeś";
            string firstNameLo = firstName.ToLower().Trim();
            if (firstNameLo.Length > 0)
            {
                // The name is lowercased and trimmed first, so "Anna " also ends in 'a'; an empty
                // name keeps the default verb.
                if (firstNameLo[firstNameLo.Length - 1] == 'a')
                {
                    fHow = "Przejechałaś";
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} {1} km", fHow, d);
            if (routesCount != null)
                sb.AppendFormat(", Ilość tras: {0}", (int)routesCount);
            if (maxSpeed != null)
                sb.AppendFormat(", Maksymalna prędkość: {0} km/h", (int)Math.Round(maxSpeed.Value, 0));

            return sb.ToString();
        }


        /// <summary>
        /// Encodes the bitmap as PNG bytes for the Byte[] columns; a null bitmap gives null.
        /// </summary>
        private byte[] BmpToBytes(Bitmap bmp)
        {
            if (bmp == null)
                return null;

            using (MemoryStream ms = new MemoryStream())
            {
                ms.SetLength(0);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }

        }


        /// <summary>
        /// Takes the first row in mMainList whose Place equals the place's integer value; when no
        /// row matches, -1 is passed to GetBestWorker together with the place.
        /// </summary>
        private byte[] FindLeaderImg(LeaderPlace place)
        {
            int idWorker = -1;

            foreach (EcoCupItemRow ecr in mMainList)
            {
                if (ecr.Place == (int)place)
                {
                    idWorker = ecr.IdWorker;
                    break;
                }
            }

            var tools = new EcoCupTools();
            
            var worker = tools.GetBestWorker(idWorker, place);
            var worker2 = BmpToBytes(worker);

            return worker2;
        }

        /// <summary>
        /// Returns the first matching worker's name, or an empty string when nobody holds that
        /// place.
        /// </summary>
        private string FindLeaderName(LeaderPlace place)
        {
            foreach (EcoCupItemRow ecr in mMainList)
            {
                if (ecr.Place == (int)place)
                {
                    return ecr.WorkerName;
                }
            }

            return "";
        }

        private string FindLeaderPoints(LeaderPlace place)
        {
            foreach (EcoCupItemRow ecr in mMainList)
            {
                if (ecr.Place == (int)place)
                {
                    // Rating.Value throws InvalidOperationException when the matching row has no
                    // rating.
                    return String.Format("{0} pkt", Math.Round(ecr.Rating.Value, 1));
                }
            }

            return "";
        }


    }
}
