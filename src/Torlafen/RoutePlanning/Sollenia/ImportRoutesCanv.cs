/*
 * Groups import records into one day route per worker and date, lists those routes in a checkable
 * view, computes road routes for the checked ones on a background worker, and turns checked routes
 * into plan route objects for saving. Init(from, records) has to run first: it creates the map
 * source and reads the last route dates, then MakeRoutes fills mRoutes (worker id, then date, then
 * DayRoute) and ShowRoutes adds one list item per DayRoute with that object in its Tag. The same
 * DayRoute objects are changed by Routing on the worker thread, read by RefreshRecords to fill the
 * distance columns, and read again by Check and CreateDBObjects. Save then builds and stores a
 * BasePlanRoute for each checked item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Maps;

namespace Torlafen.RoutePlanning.Sollenia {
    /// <summary>
    /// Canvas - widok podsumowania importu trasówek
    /// </summary>
    internal partial class ImportRoutesCanv : UserControl, ILocalizable, ICanvas {
        //źródło mapy
        RPlanDataSource mMapSource;

        //informacje o trasówek oważnych
        // Key - idMO; Value - Date
        Dictionary<int, DateTime> mLastRoutes;

        //Posortowane trasówki dla poszczególnych przedstawicieli 
        Dictionary<int, SellerRoutes> mRoutes = new Dictionary<int, SellerRoutes>();

        //importowane trasówki
        List<BasePlanRoute> mImportRoutes = new List<BasePlanRoute>();

        /// <summary>
        /// konstruktor
        /// </summary>
        public ImportRoutesCanv() {
            // InitializeComponent has to come first because Localize writes to the columns, labels
            // and button it creates.
            InitializeComponent();

            Localize();
        }

        /// <summary>
        /// tłumaczenie formularza
        /// </summary>
        public void Localize() {
            // If no localizer is set, the Polish texts set in InitializeComponent stay as they
            // are.
            if (LC.Localizer != null) {
                ColPointCnt.Text = LC.Localizer["RoutePlan.LabelPointCnt"];
                ColSeller.Text = LC.Localizer["RoutePlan.LabelSeller"];
                ColDistance.Text = LC.Localizer["RoutePlan.LabelRouteDistance"];
                ColDate.Text = LC.Localizer["Common.LabDate"];
                ColOptimal.Text = LC.Localizer["RoutePlan.LabelOptimalDistance"];
                ColDiffrent.Text = LC.Localizer["RoutePlan.ColDiffDistance"];
                BtnOptimalize.Text = LC.Localizer["RoutePlan.LabelRouting"];
                LRoutes.Text = LC.Localizer["RoutePlan.LabelRoutes"];
                LSellers.Text = LC.Localizer["RoutePlan.LabelSellers"];
            }
        }

        /// <summary>
        /// inicjalizacja
        /// </summary>
        public void Init() {
        }

        /// <summary>
        /// Parsowanie raportu z wyszukania trasówek
        /// </summary>
        /// <param name="from">Data początku importu trasówek</param>
        /// <param name="records">Wynik wyszukania trasówek w pliku</param>
        public void Init(DateTime from, List<ImportRecord> records) {
            // Routing calls this map source, so routing can only start after this overload of Init
            // has run.
            mMapSource = new RPlanDataSource(Maps.MInf.ModInfo.GetMapDataSource());
            // The dictionary maps a measure object id to its last route date. AddPoint reads it
            // for every record, so a null result has to stop the work before MakeRoutes.
            mLastRoutes = BasePlanRoute.GetLastRouteTimes();

            if (mLastRoutes == null) {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.GetLastRoutesError"],
                                    LC.Localizer["RoutePlan.Import"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.DangerError);
                // Returning here leaves mRoutes and the list empty, so there is nothing to route
                // or save.
                return;
            }

            // With null records the list keeps whatever it showed before.
            if (records != null) {
                MakeRoutes(from, records);
                ShowRoutes();
            }
        }

        #region Routing
        private void OnBtnRoutingClick(object sender, EventArgs e) {
            List<DayRoute> dayRoutes = new List<DayRoute>();

            foreach (ListViewItem lvi in LvRoutes.Items) {
                if (lvi.Checked) {
                    // The Tag is the DayRoute that ShowRoute stored, so the worker changes the
                    // same objects the list shows.
                    dayRoutes.Add((DayRoute)lvi.Tag);
                }
            }

            RoutingProgress.Value = 0;
            // Disabling the button keeps RunWorkerAsync from being called while the worker is
            // busy, which would throw InvalidOperationException. OnRoutingCompleted enables it
            // again in every case.
            BtnOptimalize.Enabled = false;
            BgWorker.RunWorkerAsync(dayRoutes);
        }

        /// <summary>
        /// Runs on the worker thread. It writes into DayRoute objects that the list also holds, and
        /// the UI reads them only in OnRoutingCompleted, after the work has ended.
        /// </summary>
        private void OnRoutingWork(object sender, DoWorkEventArgs e) {
            BackgroundWorker worker = (BackgroundWorker)sender;
            List<DayRoute> dayRoutes = (List<DayRoute>)e.Argument;

            int cnt = 0;
            foreach (DayRoute dr in dayRoutes) {
                // Cancellation is checked once per route, so a route that is already being
                // calculated finishes before the loop stops.
                if (worker.CancellationPending) {
                    e.Cancel = true;
                    return;
                }
                // Routes that already have a successful calculation are skipped, so a second click
                // recomputes only routes that failed or were never routed.
                if ((dr.RouteInfo == null) || (dr.RouteInfo.Result != CalculateRoadResult.CalculateOk)) {
                    Routing(dr);
                }

                cnt++;
                // The count, not a percentage, is passed as progress. This works because
                // ShowRoutes sets the bar's Maximum to the number of listed routes, and the
                // checked routes can never be more than that.
                worker.ReportProgress(cnt);
            }

            e.Result = dayRoutes;
        }

        private void OnRoutingProgress(object sender, ProgressChangedEventArgs e) {
            RoutingProgress.Value = e.ProgressPercentage;
        }

        private void OnRoutingCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Error != null) {
                TorlafenMessageBox.Show(e.Error.Message,
                                    LC.Localizer["Messages.Error"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.DangerError);
            }

            // The order of the checks matters: e.Result throws when the work was cancelled or
            // failed, so it is read only after both cases are ruled out.
            if (e.Cancelled) {
                RoutingProgress.Value = 0;
            } else if (e.Error == null && e.Result != null) {
                RefreshRecords();
            }

            BtnOptimalize.Enabled = true;
        }

        private void Routing(DayRoute dr) {
            bool doRoute = false;
            AreaObj.AreaPointObj startPoint = null;
            List<PositionPoint> pos = new List<PositionPoint>();

            foreach (RoutePoint pnt in dr.Points) {
                // Area points are loaded only when missing, because GetCenterPoint needs them.
                if ((pnt.Record.Contractor.ContrArea.Points == null) || (pnt.Record.Contractor.ContrArea.Points.Count == 0)) {
                    pnt.Record.Contractor.ContrArea.GetPoints();
                }
                AreaObj.AreaPointObj cntrPnt = pnt.Record.Contractor.ContrArea.GetCenterPoint();
                pos.Add(new PositionPoint(cntrPnt.Longitude, cntrPnt.Latitude));

                // AddPoint stores only Numbers above 0. A single point numbered above 1 is enough
                // to take the branch that keeps the imported order.
                if (pnt.Number > 1) {
                    doRoute = true;
                }

                // The start is taken from the first point's worker area only; later points do not
                // change it.
                if (startPoint == null) {
                    startPoint = pnt.Record.WorkerArea.GetCenterPoint();
                }
            }

            // With no points, startPoint is still null, so returning here keeps the Insert below
            // from dereferencing it. RouteInfo stays null, and RefreshRecords marks the item as
            // failed.
            if (pos.Count == 0) {
                return;
            }

            // The worker's area centre is both the first and the last position, so every day route
            // starts and ends there (both ends stay fixed when optimizing). All later indexing
            // assumes this one-position offset.
            pos.Insert(0, new PositionPoint(startPoint.Longitude, startPoint.Latitude));
            pos.Add(new PositionPoint(startPoint.Longitude, startPoint.Latitude));

            if (doRoute) {
                // The route is calculated in the sorted imported order, and the same positions are
                // optimized separately for comparison. dr.Points keeps its order.
                RouteInformation planInfo = mMapSource.CalculateRoute(pos);
                dr.RouteInfo = planInfo;
                RouteOptimized optInfo = mMapSource.OptimizeSegment(pos);

                dr.OptimalInfo = optInfo;
            } else {
                // Without imported numbering, the optimized route serves as both the planned and
                // the optimal route, and dr.Points is reordered to match it.
                RouteOptimized routeInfo = mMapSource.OptimizeSegment(pos);
                if (routeInfo != null) {
                    dr.RouteInfo = routeInfo.RouteInfo;
                    dr.OptimalInfo = routeInfo;

                    if (routeInfo.Result == OptimizeResult.OptimizeOk) {
                        List<RoutePoint> points = new List<RoutePoint>();

                        foreach (OptimizedPoint opt in routeInfo.OptimiezedPoints) {
                            // Destinations 0 and Count-1 are the fixed worker ends, and
                            // SourceEntryIndex - 1 undoes the inserted start. Example: with pos
                            // [W, A, B, C, W], an entry with destination 1 and source 3 takes
                            // dr.Points[2] (C) first. Points are taken in the order the optimizer
                            // lists them.
                            if ((opt.DestinationEntryIndex > 0) && (opt.DestinationEntryIndex < (pos.Count - 1))) {
                                points.Add(dr.Points[opt.SourceEntryIndex - 1]);
                            }
                        }

                        // The list is replaced in place, so the DayRoute in the item's Tag sees
                        // the new order.
                        dr.Points.Clear();
                        dr.Points.AddRange(points);
                    }
                }
            }
        }
        #endregion

        #region Create Routes
        private void MakeRoutes(DateTime from, List<ImportRecord> records) {
            // Clearing lets a repeated Init rebuild the routes from scratch.
            mRoutes.Clear();

            foreach (ImportRecord rec in records) {
                // Only records in the Ok state become route points.
                if (rec.State == ImportRecordStatus.Ok) {
                    AddPoint(from, rec);
                }
            }

            //sortowanie punktów trasówek na podstawie indexów
            foreach (SellerRoutes sr in mRoutes.Values) {
                foreach (DayRoute dr in sr.Routes.Values) {
                    // Sort uses RoutePoint's own comparison. Routing builds its positions in this
                    // sorted order.
                    dr.Points.Sort();
                }
            }
        }

        private void AddPoint(DateTime from, ImportRecord rec) {
            SellerRoutes dayRts;

            // IdWorker and IdMeasureObject must have values here, because Value on an empty
            // nullable throws. The seller entry is created before any day is checked.
            if (!mRoutes.TryGetValue(rec.IdWorker.Value, out dayRts)) {
                dayRts = new SellerRoutes();
                mRoutes.Add(rec.IdWorker.Value, dayRts);
            }

            //Day of Month
            for (int i = 0; i < rec.Days.Length; i++) {
                // Index i is a day offset from 'from'. Example: for from = the 1st and Days {0, 2,
                // 0, 1}, this adds a point numbered 2 on the 2nd and a point numbered 1 on the
                // 4th.
                if (rec.Days[i] > 0) {
                    DateTime routeDate = from.AddDays(i);

                    // A day is skipped when the measure object's last route date is on or after
                    // it. Example: a last date of the 3rd skips the 2nd and the 3rd but keeps the
                    // 4th.
                    if (mLastRoutes.ContainsKey(rec.IdMeasureObject.Value) && (mLastRoutes[rec.IdMeasureObject.Value] >= routeDate)) {
                        //trasówka ważna
                        continue;
                    }

                    DayRoute dr;
                    if (!dayRts.Routes.TryGetValue(routeDate, out dr)) {
                        dr = new DayRoute();
                        dr.Date = routeDate;
                        dayRts.Routes.Add(routeDate, dr);
                    }

                    RoutePoint pnt = new RoutePoint();
                    pnt.Record = rec;
                    pnt.Number = rec.Days[i];

                    dr.Points.Add(pnt);
                }
            }
        }

        #endregion

        #region Show Routes

        /// <summary>
        /// Wyświetlanie informacji o trasówkach
        /// </summary>
        private void ShowRoutes() {
            LvRoutes.Items.Clear();

            //załaduwanie cache przedstawicieli
            Kernel.AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.Workers);

            //wyświetlania tras i odpowiednie ogólne liczby
            int rtCnt = 0;
            foreach (KeyValuePair<int, SellerRoutes> pair in mRoutes) {
                //день-трасівки відсортовані по даті
                DateTime[] days = new DateTime[pair.Value.Routes.Count];
                // Dictionary key order is not guaranteed, so the dates are copied and sorted to
                // list each seller's routes in ascending date order.
                pair.Value.Routes.Keys.CopyTo(days, 0);
                Array.Sort(days);

                foreach (DateTime day in days) {
                    DayRoute route = pair.Value.Routes[day];

                    ShowRoute(pair.Key, day, route);
                    rtCnt++;
                }
            }
            // AddPoint creates a seller entry before it filters any days, so a seller whose days
            // were all skipped is still counted here.
            LSellersCnt.Text = mRoutes.Count.ToString();
            LRoutesCnt.Text = rtCnt.ToString();
            // Maximum is set only when at least one route is listed.
            if (rtCnt > 0)
                RoutingProgress.Maximum = rtCnt;
        }

        //Показує одну трасівку в summarize
        private void ShowRoute(int idWorker, DateTime dt, DayRoute dr) {
            // The seller column stays empty when the cache or the worker entry is missing.
            WorkerCacheObj wrkData = null;
            WorkersCache wrkCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;

            if (wrkCache != null) {
                wrkData = wrkCache.TryGetItem(idWorker);
            }

            string seller = "";
            if (wrkData != null) {
                seller = wrkData.ToString();
            }

            ListViewItem lvi = LvRoutes.Items.Add(seller);
            lvi.SubItems.Add(dt.ToString("ddd, yyyy-MM-dd"));
            lvi.SubItems.Add(dr.Points.Count.ToString());
            // These three empty sub-items reserve columns 3 to 5 (distance, optimal, difference),
            // which RefreshRecords fills by index. The indexes must follow the column order set in
            // InitializeComponent.
            lvi.SubItems.Add("");
            lvi.SubItems.Add("");
            lvi.SubItems.Add("");

            // Every route starts checked, so it is included in routing and saving unless the user
            // unchecks it.
            lvi.Checked = true;
            lvi.Tag = dr;
        }

        //Оновлення долготи трасівки після трасовки
        private void RefreshRecords() {
            // Failures are collected across all items so that only one warning is shown after the
            // loop.
            bool error = false;
            foreach (ListViewItem item in LvRoutes.Items) {
                DayRoute route = (DayRoute)item.Tag;
                if (route.RouteInfo != null) {
                    if (route.RouteInfo.Result == CalculateRoadResult.CalculateOk) {
                        // The length is divided by 1000 for the km column and shown with one
                        // decimal.
                        item.SubItems[3].Text = (route.RouteInfo.TotalRouteLength / 1000).ToString("F1");
                    } else {
                        item.SubItems[3].Text = LC.Localizer["Messages.Error"];
                        // Unchecking an item leaves it out of the next routing run, Check and
                        // CreateDBObjects.
                        item.Checked = false;
                        error = true;
                    }
                } else {
                    item.SubItems[3].Text = "";
                    item.Checked = false;
                    error = true;
                }

                if (route.OptimalInfo != null) {
                    if (route.OptimalInfo.Result == OptimizeResult.OptimizeOk) {
                        item.SubItems[4].Text = (route.OptimalInfo.RouteInfo.TotalRouteLength / 1000).ToString("F1");
                    } else {
                        item.SubItems[4].Text = LC.Localizer["Messages.Error"];
                        item.Checked = false;
                        error = true;
                    }
                } else {
                    item.SubItems[4].Text = "";
                    item.Checked = false;
                    error = true;
                }

                if ((route.RouteInfo != null) && (route.OptimalInfo != null)) {
                    if ((route.RouteInfo.Result == CalculateRoadResult.CalculateOk) &&
                        (route.OptimalInfo.Result == OptimizeResult.OptimizeOk)) {
                        // Planned length minus optimal length. The value is positive when the
                        // optimized order is shorter.
                        item.SubItems[5].Text = ((route.RouteInfo.TotalRouteLength -
                                                  route.OptimalInfo.RouteInfo.TotalRouteLength) / 1000).ToString("F1");
                    } else {
                        item.SubItems[5].Text = "";
                    }
                } else {
                    item.SubItems[5].Text = "";
                }
            }

            if (error) {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.OptimalizeRouteError"],
                                    LC.Localizer["RoutePlan.Import"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Only checked items are tested, so unchecked failures never block. The loop stops at the
        /// first checked item without a successful calculation, and one warning is shown.
        /// </summary>
        internal bool Check() {
            bool ok = true;

            foreach (ListViewItem item in LvRoutes.Items) {
                if (item.Checked) {
                    DayRoute route = (DayRoute)item.Tag;
                    if ((route.RouteInfo == null) || (route.RouteInfo.Result != CalculateRoadResult.CalculateOk)) {
                        ok = false;
                        break;
                    }
                }
            }

            if (!ok) {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoRouting"],
                                    LC.Localizer["RoutePlan.Import"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Warning);
            }

            return ok;
        }

        /// <summary>
        /// Returns true when no routing is running or the user agrees to stop it. CancelAsync only
        /// requests the stop: the worker ends at its next per-route check, and OnRoutingCompleted
        /// then resets the bar.
        /// </summary>
        internal bool StopRouting() {
            if (BgWorker.IsBusy) {
                if (TorlafenMessageBox.Show(LC.Localizer["RoutePlan.StopRoutingQuery"],
                                    LC.Localizer["RoutePlan.Import"],
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIconA.Question) == DialogResult.Yes) {
                    BgWorker.CancelAsync();
                } else {
                    return false;
                }
            }

            return true;
        }

        #region Create db objects

        /// <summary>
        /// The objects are built first and then stored. If building fails, SaveList is never
        /// called.
        /// </summary>
        internal bool Save() {
            if (!CreateDBObjects()) {
                return false;
            }

            if (!SaveDBObjects()) {
                return false;
            }

            return true;
        }

        private bool SaveDBObjects() {
            return BasePlanRoute.SaveList(mImportRoutes);
        }

        private bool CreateDBObjects() {
            AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.Workers);

            mImportRoutes.Clear();
            foreach (ListViewItem item in LvRoutes.Items) {
                if (item.Checked) {
                    DayRoute route = (DayRoute)item.Tag;
                    // One checked route without a successful calculation ends the whole build.
                    // Routes added before it stay in mImportRoutes.
                    if ((route.RouteInfo == null) || (route.RouteInfo.Result != CalculateRoadResult.CalculateOk)) {
                        return false;
                    }

                    WorkerCacheObj wrkObj = null;
                    WorkersCache wrkCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;

                    if (wrkCache != null) {
                        wrkObj = wrkCache.TryGetItem(route.IdWorker);
                    }

                    string name = "";
                    if (wrkObj != null) {
                        name = wrkObj.ToString();
                    }

                    route.DBRoute = new BasePlanRoute();
                    route.DBRoute.IdMO = route.IdMO;
                    route.DBRoute.Name = name;
                    route.DBRoute.Number = route.Department;
                    route.DBRoute.OptimalDistance = (float)route.OptimalInfo.RouteInfo.TotalRouteLength; 
                    // The route time is multiplied by 86400 and truncated to whole seconds.
                    // Example: 0.25 gives 21600.
                    route.DBRoute.OptimalTime = (int)(route.OptimalInfo.RouteInfo.TotalRouteTime * 3600.0 * 24);
                    route.DBRoute.PlanDistance = (float)route.RouteInfo.TotalRouteLength; 
                    route.DBRoute.PlanTime = (int)(route.RouteInfo.TotalRouteTime * 3600.0 * 24); 
                    // The route runs from 05:00 to 23:59:59 (86399 s) on its date. Both times are
                    // converted with ToUniversalTime, which treats Local and Unspecified values as
                    // local time.
                    route.DBRoute.StartTime = route.Date.AddHours(5).ToUniversalTime();
                    route.DBRoute.StopTime = route.Date.AddSeconds(86399).ToUniversalTime();
                    // dtLast collects arrival times, starting at StartTime.
                    DateTime dtLast = route.DBRoute.StartTime.Value;

                    //first point
                    BaseRoutePlanPoint p1 = new BaseRoutePlanPoint();
                    p1.Area = new BaseDocsArea();
                    // Both end points use the first route point's worker area, the same place
                    // Routing used for its start and end.
                    p1.Area.BaseAreaFromCacheObj(route.Points[0].Record.WorkerArea);
                    // Order numbers are 0 for the start, 1 to n for the route points and n+1 for
                    // the end. This follows the layout of the positions list built in Routing.
                    p1.PointOrder = 0;
                    p1.OptIdx = 0;
                    p1.SegmentLen = 0;
                    p1.SegmentTime = 0;
                    p1.SumaryTime = dtLast;
                    route.DBRoute.Points.Add(p1);

                    //new route points
                    int order = 1;
                    foreach (RoutePoint pnt in route.Points) {
                        pnt.DBPoint = new BaseRoutePlanPoint();
                        pnt.DBPoint.Area = new BaseDocsArea();
                        pnt.DBPoint.Area.BaseAreaFromCacheObj(pnt.Record.Contractor.ContrArea);
                        pnt.DBPoint.Contractor = CreateContractor(pnt.Record.Contractor);
                        // The address is treated as changed when the record reports an address
                        // change or is flagged Changed.
                        pnt.DBPoint.Contractor.AddressChanged = pnt.Record.AddressChanged() || pnt.Record.Changed;
                        pnt.DBPoint.Contractor.Changed = pnt.Record.ContractorChanged();

                        // When either flag is set, the cached values copied by CreateContractor
                        // are overwritten with the record's values.
                        if (pnt.DBPoint.Contractor.AddressChanged || pnt.DBPoint.Contractor.Changed) {
                            UpdateContractor(pnt.DBPoint.Contractor, pnt.Record);
                        }

                        pnt.DBPoint.PointOrder = order;
                        pnt.DBPoint.OptIdx = route.GetOptimalIndex(order);
                        pnt.DBPoint.SegmentLen = route.GetSegmentLen(order);
                        pnt.DBPoint.SegmentTime = route.GetSegmentTime(order);
                        // Arrival times add up along the route. Example: 05:00 plus a 600 s
                        // segment gives 05:10 for the first point.
                        dtLast = dtLast + TimeSpan.FromSeconds(pnt.DBPoint.SegmentTime.Value);
                        pnt.DBPoint.SumaryTime = dtLast;

                        route.DBRoute.Points.Add(pnt.DBPoint);
                        order++;
                    }

                    //last point
                    BaseRoutePlanPoint p2 = new BaseRoutePlanPoint();
                    p2.Area = new BaseDocsArea();
                    p2.Area.BaseAreaFromCacheObj(route.Points[0].Record.WorkerArea);
                    p2.PointOrder = order;
                    // The end point keeps its own order as its optimal index, because it stays
                    // fixed in the optimized route.
                    p2.OptIdx = order;
                    p2.SegmentLen = route.GetSegmentLen(order);
                    p2.SegmentTime = route.GetSegmentTime(order);

                    dtLast = dtLast + TimeSpan.FromSeconds(p2.SegmentTime.Value);
                    p2.SumaryTime = dtLast;

                    route.DBRoute.Points.Add(p2);

                    //layers
                    route.DBRoute.LayersLst = new LayersList();
                    route.DBRoute.LayersLst.AddRange(route.CreateLayers());

                    // A route is added only after all its points and layers are built.
                    mImportRoutes.Add(route.DBRoute);
                }
            }

            return true;
        }

        private BaseContractor CreateContractor(Contractor contr) {
            // Copies the cached contractor's fields into a new object for the route point.
            BaseContractor bc = new BaseContractor()
            {
                City = contr.City,
                IdClientForeignDB = contr.ForeignID,
                IdContractor = contr.ContrID,
                NameP1 = contr.ShortName,
                NameP2 = contr.Name,
                PostCode = contr.PostCode,
                StreetAdr = contr.Street
            };

            return bc;
        }

        private void UpdateContractor(BaseContractor contr, ImportRecord rec) {
            contr.City = rec.City;
            contr.NameP1 = rec.ShortName;
            contr.NameP2 = rec.Name;
            contr.PostCode = rec.PostCode;
            // Street and number are joined with a space and passed through the record's Trim with
            // 100.
            contr.StreetAdr = rec.Trim(string.Format("{0} {1}", rec.Street, rec.StreetNumber), 100);
        }

        #endregion

        #region Common

        //список імпортуємих трасівок
        public List<BasePlanRoute> ImportRoutes {
            // This is the same list instance that each CreateDBObjects run clears and refills.
            get { return mImportRoutes; }
        }
        #endregion

        string ICanvas.Name {
            get {
                // The explicit ICanvas.Name reads and writes the control's own Name.
                return this.Name;
            }
            set {
                this.Name = value;
            }
        }
    }
}
