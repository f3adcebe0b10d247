/*
 * Hosts a docked map for route plans. Other windows send either a report route or ready-made
 * layers through FormMessageProc; the form builds map layers from the plan's points, optionally
 * adds a traced road route, puts them on the map control and lists them in the layer panel.
 * InitContent must run before any message, mouse event or toolbar action, because it creates the
 * map control, both layer panels and the routing source that the rest of the code uses. Toolbar
 * buttons switch the map's mouse mode, move through the view history, zoom to groups of objects,
 * and print or export the current map bitmap. Start and stop events from map generation drive the
 * status bar, a timed progress bar and the enabled state of the toolbar.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using DevComponents.DotNetBar;
using Torlafen.Maps;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using FentaTo;
using Torlafen.CommonComp;
using System.Data.SqlClient;
using Torlafen.BaseForms;
using FentaTo.Log;
using System.IO;
using System.Data.SqlTypes;
using System.Data;
using DevComponents.DotNetBar.Metro.ColorTables;



namespace Torlafen.RoutePlanning
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class FormRoutePlannerMap : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of this form shares the one FormInfo that is read and written
        /// through Info.
        /// </summary>
        private static FormInfo mFormInfo = null;
        /// <summary>
        /// Stamped when map generation starts and when it stops. MapCtrl1_OnStartStopGenerate shows
        /// their difference in the status bar.
        /// </summary>
        private DateTime mStartGenerate;
        private DateTime mStopGenerate;
        private bool mHandResizeBegin = false; //true trwa reseizeBegin, false wrtae

        /// <summary>
        /// Created in InitContent and null until then. Handlers that use these fields assume
        /// InitContent has already run; only the Resize handler checks MapCtrl1 for null.
        /// </summary>
        private FormMapContent mContent = null;
        private FRoutePlanLayersPanel mLayerPanel = null;
        private MapCtrl MapCtrl1 = null;
        /// <summary>
        /// Last cursor position as longitude and latitude. ShowLonLat updates it on every map mouse
        /// move, so the starting value is used only until the first move.
        /// </summary>
        private LonLat CursorCoords = new LonLat(20.92, 52.24);
        private bool mShowPoland = true;

        /// <summary>
        /// Last view-history index and count reported by the map. They are kept so BarBtnsEnable
        /// can restore Prev and Next correctly after generation ends.
        /// </summary>
        private PrevNext mPrevNext = new PrevNext();
        private DigitLayersPanel mDigLayerPanel = null;

        /// <summary>
        /// Name of the form that sent the latest message. The area show and hide commands are
        /// addressed back to that form.
        /// </summary>
        private string mSenderName = "";
        /// <summary>
        /// Routing source used by TracePoints. InitContent builds it from the module's map data
        /// source.
        /// </summary>
        private RPlanDataSource mMapSource = null;
        /// <summary>
        /// When true, a left click on a map object removes that object through the layer panel. The
        /// field starts false.
        /// </summary>
        private bool mDelOnClick = false;

        #region CONSTRUCTORS


        public FormRoutePlannerMap()
        {
            // InitializeComponent has to come first, because the images and tooltips set next
            // belong to the items it creates.
            InitializeComponent();
            if (this.DesignMode) return;

            SetButtonImages();
            Localize();
        }

        /// <summary>
        /// Replaces the placeholder tooltips from InitializeComponent with localized titles and
        /// hints, and sets the window caption. When no localizer exists, the placeholders stay.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Maps.FormRoutePlannerMapTitle"];

                Tooltips.SetSuperTooltip(BtnDefault, new SuperTooltipInfo(LC.Localizer["Maps.BtnDefaultTitle"],
                    "", LC.Localizer["Maps.BtnDefaultHint"], null, null, eTooltipColor.Lemon));

                Tooltips.SetSuperTooltip(BtnHand, new SuperTooltipInfo(LC.Localizer["Maps.BtnHandTitle"],
                                                "", LC.Localizer["Maps.BtnHandHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnZoomArea, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomPlusTitle"],
                                                "", LC.Localizer["Maps.BtnZoomAreaHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnZoomMinus, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomMinusTitle"],
                                                "", LC.Localizer["Maps.BtnZoomMinusHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnZoomPlus, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomPlusTitle"],
                                                "", LC.Localizer["Maps.BtnZoomPlusHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnPrew, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                "", LC.Localizer["Maps.BtnPrewHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnNext, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                "", LC.Localizer["Maps.BtnNextHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnRefresh, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                "", LC.Localizer["Maps.BtnRefreshHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnShowAllObj, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                "", LC.Localizer["Maps.BtnShowAllObjHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnShowAreaObj, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                "", LC.Localizer["Maps.BtnShowAreaObjHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnShowRoutes, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                "", LC.Localizer["Maps.BtnShowRoutesHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnShowPoints, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                "", LC.Localizer["Maps.BtnShowPointsHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnAllCountry, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                "", LC.Localizer["Maps.BtnAllCountryHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnAreaEditorPolygon, new SuperTooltipInfo(LC.Localizer["Maps.EditorTitle"],
                                                "", LC.Localizer["Maps.BtnAreaEditorPolygonHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnAreaEditorPolyline, new SuperTooltipInfo(LC.Localizer["Maps.EditorTitle"],
                                                "", LC.Localizer["Maps.BtnAreaEditorPolylineHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnAreaEditorCircle, new SuperTooltipInfo(LC.Localizer["Maps.EditorTitle"],
                                                "", LC.Localizer["Maps.BtnAreaEditorCircleHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnCache, new SuperTooltipInfo(LC.Localizer["Maps.BtnCacheTitle"],
                                                "", LC.Localizer["Maps.BtnCacheHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnPreview, new SuperTooltipInfo(LC.Localizer["Maps.BtnPreviewTitle"],
                                                "", LC.Localizer["Maps.BtnPreviewHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnPrint, new SuperTooltipInfo(LC.Localizer["Maps.BtnPrintTitle"],
                                                "", LC.Localizer["Maps.BtnPrintHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnExportPdf, new SuperTooltipInfo(LC.Localizer["Maps.BtnExportTitle"],
                                                "", LC.Localizer["Maps.BtnExportPdfHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnExportBmp, new SuperTooltipInfo(LC.Localizer["Maps.BtnExportTitle"],
                                                "", LC.Localizer["Maps.BtnExportBmpHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnFind, new SuperTooltipInfo(LC.Localizer["Maps.FindTitle"],
                                                "", LC.Localizer["Maps.BtnFindLocalization"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnMeasure, new SuperTooltipInfo(LC.Localizer["Maps.MeasureDistanceTitle"],
                                                "", LC.Localizer["Maps.MeasureDistanceHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnDigMapCfg, new SuperTooltipInfo(LC.Localizer["Maps.DigMapsCfgTitle"],
                                                "", LC.Localizer["Maps.DigMapsCfgHint"], null, null, eTooltipColor.Lemon));
            }
        }
        #endregion

        #region PLUGIN INTERFACE

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        /// <summary>
        /// There are no per-state images; callers always get null.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        public bool InitContent()
        {
            // The map control comes from the content form. Its events are hooked before the
            // content is docked, and both layer panels are then built on that same control.
            mContent = new FormMapContent();
            MapCtrl1 = mContent.MapCtrl1;
            MapCtrl1.OnMapMouseMove += ShowLonLat;
            MapCtrl1.OnProgressGenerate += MapCtrl1_OnProgressGenerate;
            MapCtrl1.OnStartStopGenerate += MapCtrl1_OnStartStopGenerate;
            MapCtrl1.OnPrevNext += MapCtrl1_OnPrevNext;
            MapCtrl1.OnMapObjectClik += MapCtrl1_OnMapObjectClik;
            mContent.Show(DocPanel);

            mLayerPanel = new FRoutePlanLayersPanel(MapCtrl1);
            mLayerPanel.Show(DocPanel);
            mLayerPanel.OnUnVisibleArea += mLayerPanel_OnUnVisibleArea;
            mLayerPanel.OnVisibleArea += mLayerPanel_OnVisibleArea;

            // The digital-map layer panel is built and initialised here but only shown by
            // BtnDigMapCfg_Click. That button is visible only when AGS.ExternMDS is set.
            mDigLayerPanel = new DigitLayersPanel(MapCtrl1, Name);
            mDigLayerPanel.InitContent();
            if (AGS.ExternMDS == null)
                BtnDigMapCfg.Visible = false;
            else
                BtnDigMapCfg.Visible = true;

            mMapSource = new RPlanDataSource(Maps.MInf.ModInfo.GetMapDataSource());
            return true;
        }

        /// <summary>
        /// Every right level is accepted.
        /// </summary>
        public override bool SetGrants(EUserRightLevel level)
        {
            return true;
        }

        /// <summary>
        /// What the other windows send here: a route of the RRT_PO report (RrtPoMapData, its plan
        /// drawn) or the layers of a planner's route or points (LayersList, shown as they are).
        /// </summary>
        public override void FormMessageProc(Form sender, FormMessageArgs args)
        {
            // The sender is told when an area is shown or hidden on the layer panel.
            if (sender != null) mSenderName = sender.Name;
            // A report route takes precedence. Any other payload is tried as a LayersList, and
            // ShowAreas ignores it when the cast yields null.
            RrtPoMapData sel = args.Params as RrtPoMapData;
            if (sel != null)
            {
                LoadPlan(sel);
                return;
            }
            ShowAreas(args.Params as LayersList);
        }

        /// <summary>
        /// Raised by the layer panel when an area becomes visible. It forwards the area data as a
        /// command to the form that sent the last message, with 1 as the first argument. If no form
        /// with that name is found, the fixed object id 8501 is used instead of that form's own id.
        /// </summary>
        private void mLayerPanel_OnVisibleArea(object data)
        {
            FormInfo fi = AGS.GetFormByName(mSenderName);
            ushort idObject = 8501;
            if (fi != null) idObject = fi.IdObject;

            // A user without access to the sender form gets an error box, and no command is sent.
            if (!AGS.Glob.User.HasAccessToForm(fi))
            {
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            // When nothing is subscribed to FormMessage, the command is dropped without notice.
            if (FormMessage != null)
                FormMessage(this, new FormMessageArgs(1, EFormMessageType.Command, Info.IdForm, FormMessageArgs.GetId(8500, idObject), data, false));
        }

        /// <summary>
        /// Same as mLayerPanel_OnVisibleArea, including the lookup and the access check. The only
        /// difference is that the command's first argument is 0 instead of 1.
        /// </summary>
        private void mLayerPanel_OnUnVisibleArea(object data)
        {
            FormInfo fi = AGS.GetFormByName(mSenderName);
            ushort idObject = 8501;
            if (fi != null) idObject = fi.IdObject;

            if (!AGS.Glob.User.HasAccessToForm(fi))
            {
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            if (FormMessage != null)
                FormMessage(this, new FormMessageArgs(0, EFormMessageType.Command, Info.IdForm, FormMessageArgs.GetId(8500, idObject), data, false));
        }

        /// <summary>
        /// Deletion on click happens only while mDelOnClick is set. Right clicks, middle clicks and
        /// clicks that hit no object are ignored.
        /// </summary>
        private void MapCtrl1_OnMapObjectClik(object sender, MapObject e, MouseEventArgs m)
        {
            if (!mDelOnClick) return;

            if (e != null && m.Button == MouseButtons.Left)
                mLayerPanel.DeleteObjectFromMap(e);
        }
        #endregion

        #region ROUTE PLAN

        /// <summary>
        /// Reads the measured routes of one measure object that overlap the window from start to
        /// stop. It returns them ordered by start time, each linked to the start of the next one,
        /// or null if the query fails.
        /// </summary>
        private List<OneRouteParams> LoadRoutes(int moid, DateTime start, DateTime stop)
        {
            List<OneRouteParams> routes = new List<OneRouteParams>();
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // An event is selected when it starts before @stop and ends after @start, so one
                // that only touches a boundary is left out. AvgSpeed is distance per hour: a
                // distance of 30 over 1800 seconds gives 30 * 3600 / 1800 = 60. NULLIF turns a
                // zero duration into NULL instead of a division error.
                stmt.Append(@"SELECT ei.idEvent AS IdEvent, ei.start AS RouteStart, ei.stop AS RouteStop, ei.distance AS RouteLen, DATEDIFF(second, ei.start, ei.stop) AS RouteTime,
                             ei.distance * 3600.0 / NULLIF(DATEDIFF(second, ei.start, ei.stop), 0) AS AvgSpeed
                        FROM EventConditions eic, Events ei, EventsLocation el
                       WHERE eic.idAggregateValue = @idWorkAgg
                         AND ei.idEventCOndition = eic.idEventCondition
                         AND el.idEvent = ei.idEvent
                         AND ei.idMeasureObject = @idMeasureObject
                         AND ei.start < @stop
                         AND ei.stop > @start
                    ORDER BY RouteStart ");
                stmt.AddParameter("@start", SqlDbType.DateTime, start);
                stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, moid);
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
                stmt.PrepareQuery();
                stmt.Execute();

                OneRouteParams route = null;
                // Columns are read by position: 1 is the start, 2 the stop, 3 the distance and 5
                // the average speed. Columns 0 (event id) and 4 (duration) are not read. A NULL
                // distance or speed becomes 0.0, so zero-length events get speed 0.
                while (stmt.Read())
                {
                    route = new OneRouteParams();
                    route.Start = stmt.GetDateTime(1);
                    route.Stop = stmt.GetDateTime(2);
                    route.Distance = stmt.GetDouble(3, 0.0);
                    route.AvgSpeed = stmt.GetDouble(5, 0.0);
                    route.Desc = "";
                    routes.Add(route);
                }
                stmt.Close();
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                // On a database error the user sees the message, and the caller gets null instead
                // of a partial list.
                return null;
            }
            finally
            {
                if (stmt != null) stmt.Close();
            }

            // Links each route to the one after it. With three routes, the first gets the second's
            // Start, the second gets the third's Start, and the last keeps NextStart unset. An
            // empty or one-item list passes through unchanged.
            for (int i = 0; i < routes.Count; i++)
            {
                if (i == routes.Count - 1) break;

                OneRouteParams current = routes[i];
                OneRouteParams next = routes[i + 1];
                current.NextStart = next.Start;
            }
            return routes;
        }

        /// <summary>
        /// Turns a report selection into a plan route, loads its points, marks the visited ones,
        /// builds the point layers, optionally traces the road route, and shows everything on the
        /// map.
        /// </summary>
        private void LoadPlan(RrtPoMapData sel)
        {
            BasePlanRoute route = new BasePlanRoute();
            route.IdMO = sel.MOID;
            route.IdRoutePlanner = sel.IDRoute;
            route.IdRoutePlannersSchedule = sel.IdRoutePlannerSchedule;
            route.StartTime = sel.Start;
            route.StopTime = sel.Stop;
            route.DefaultBreakTime = sel.BreakTime;

            // Visit counts must be applied before SetMapLayers, because the visited layer and the
            // point descriptions built there read Visited.
            List<BaseRoutePlanPoint> points = BaseRoutePlanPoint.GetPointsFromDB(route);
            if (sel.VisitPoints != null && sel.VisitPoints.Count > 0)
                FeelPoints(points, sel.VisitPoints);

            SetMapLayers(route, points);
            // Only the PlanRoute type traces a road route. This runs after SetMapLayers because
            // CalculateRoute reads the first layer that call builds, and the route layer is then
            // added last.
            if (sel.Type == RrtPoMapData.ShowType.PlanRoute)
            {
                RouteInformation info = CalculateRoute(route);
                SetupRouteLayer(route, info);
            }
            ShowAreas(route.LayersLst);
        }

        /// <summary>
        /// Puts the plan's layers on the map, lists them in the layer panel and shows them all.
        /// </summary>
        private void ShowAreas(LayersList layers)
        {
            // Adds only the layers the map does not already hold, so a layer sent twice is not
            // duplicated. Showing all three object types then fits the view to the whole plan.
            if (layers == null) return;
            foreach (Layer l in layers)
                if (!MapCtrl1.LayersLst.Contains(l))
                    MapCtrl1.LayersLst.Add(l);
            mLayerPanel.ShowLayers();
            ShowObjects(MapObjType.Rout, MapObjType.Points, MapObjType.Area);
        }

        /// <summary>
        /// The map control decides which visible objects of the given types to bring into view.
        /// </summary>
        private void ShowObjects(params MapObjType[] types)
        {
            MapCtrl1.MapShowVisibleObjects(types);
        }

        /// <summary>
        /// Each Show button passes a subset of object types. Show all passes routes, points and
        /// areas, the same set used after a plan is loaded.
        /// </summary>
        private void BtnShowAllObj_Click(object sender, EventArgs e)
        {
            ShowObjects(MapObjType.Rout, MapObjType.Points, MapObjType.Area);
        }

        private void BtnShowAreaObj_Click(object sender, EventArgs e)
        {
            ShowObjects(MapObjType.Area);
        }

        private void BtnShowRoutes_Click(object sender, EventArgs e)
        {
            ShowObjects(MapObjType.Rout);
        }

        private void BtnShowPoints_Click(object sender, EventArgs e)
        {
            ShowObjects(MapObjType.Points);
        }

        /// <summary>
        /// Sets Visited from the visit counts, keyed by planner point id: a count of 0 gives false,
        /// and 1 or more gives true. Points with a null id, or with no entry in the dictionary,
        /// keep whatever Visited value they had.
        /// </summary>
        private void FeelPoints(List<BaseRoutePlanPoint> points, Dictionary<int, int> visitedDict)
        {
            foreach (BaseRoutePlanPoint p in points)
            {
                if (!p.IdRoutePlannerPoint.IsNull && visitedDict.ContainsKey(p.IdRoutePlannerPoint.Value))
                {
                    int visits = visitedDict[p.IdRoutePlannerPoint.Value];
                    p.Visited = visits > 0;
                }
            }
        }

        /// <summary>
        /// Uses the centre of each object in the first layer as a waypoint, in layer order. That
        /// layer is the plan layer SetMapLayers puts at index 0, so the route visits the points in
        /// their numbered order.
        /// </summary>
        private RouteInformation CalculateRoute(BasePlanRoute bpr)
        {
            List<PositionPoint> points = new List<PositionPoint>();
            foreach (MapObject obj in bpr.LayersLst[0])
                points.Add(obj.GetCenterObject());

            return TracePoints(points);
        }

        private RouteInformation TracePoints(List<PositionPoint> points)
        {
            // With zero or one waypoint there is nothing to route, and null is returned without
            // any message.
            if (points.Count <= 1) return null;

            RouteInformation info = mMapSource.CalculateRoute(points);
            // Any result other than CalculateOk shows an error and yields null. SetupRouteLayer
            // then builds a route with no points.
            if (info.Result != CalculateRoadResult.CalculateOk)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.TraceRouteError"], LC.Localizer["Messages.Error"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            return info;
        }

        /// <summary>
        /// Adds a new layer holding a single blue Route drawn from the traced points. It borrows
        /// the description of the plan layer at index 0.
        /// </summary>
        private void SetupRouteLayer(BasePlanRoute bpr, RouteInformation info)
        {
            Layer layer = new Layer();
            bpr.LayersLst.Add(layer);

            string format = "{0} Trasa PLAN {1}";
            // Three hours are subtracted from the stop time before formatting. For example, a stop
            // at 01:30 becomes 22:30 on the previous day, so the name carries that previous day's
            // month, day and culture-specific day abbreviation.
            layer.LayerName = string.Format(format, bpr.StopTime.Value.AddHours(-3).ToString("MM.dd-ddd"), bpr.Name);
            layer.LayerDesc = bpr.LayersLst[0].LayerDesc;

            Route route = new Route();
            route.Color = Color.Blue;
            route.CenterPtColor = Color.Blue;
            route.Visible = true;
            route.Name = bpr.Name;
            route.CarRefNr = bpr.Name;
            route.Desc = layer.LayerDesc;
            route.FrameVisible = true;
            route.ParkingVisible = false;
            route.Tag = EFrameTypeRoutePlan.None;
            route.ColorFont = Color.Black;
            // The route gets the plan frame renderer and the RouteFrame flag. Its Tag is None,
            // while the point objects built in CreateMapObj carry Name.
            route.FrameRenderer = new RoutePlanFrameRenderer(route);
            route.RendererFlags |= RendererFlags.RouteFrame;

            // Without a traced route the layer is still added, holding a route with no points.
            if (info != null)
            {
                foreach (PositionPoint pp in info.Representation)
                    route.AddPoint().SetLonLat(pp.Longitude, pp.Latitude);
            }
            layer.Add(route);
        }

        /// <summary>
        /// Rebuilds the route's layers from scratch. The first layer numbers every point from 1 in
        /// list order. When the database name contains "diagnosis", three filtered layers follow in
        /// a fixed order: visited, telephone, out of plan.
        /// </summary>
        private void SetMapLayers(BasePlanRoute pr, List<BaseRoutePlanPoint> points)
        {
            pr.LayersClear();
            // The existing layers are cleared even when points is null, so a route without points
            // ends up with no layers at all.
            if (points == null) return;

            Layer layer = new Layer();
            string format = "{0} PLAN {1}";
            layer.LayerName = string.Format(format, pr.StopTime.Value.AddHours(-3).ToString("MM.dd-ddd"), pr.Name);
            layer.LayerDesc = LayerDesc(pr);

            // The track-area cache is refreshed once here. CreateMapObj then turns each point's
            // area into a map object with CacheRefreshType.None, so it relies on this refresh.
            AGS.CacheMgr.RefreshCache(CardFiles.TrackAreas);
            int nr = 1;
            foreach (BaseRoutePlanPoint p in points)
            {
                MapObject obj = CreateMapObj(p, Color.Green, Color.FromArgb(160, Color.LightGreen), nr++, false, false);
                layer.Add(obj);
            }
            pr.LayersLst.Add(layer);

            // The database name is compared after lower-casing and trimming, so any casing of
            // "diagnosis" anywhere in the name enables the extra layers.
            if (AGS.CurrentDBName.ToLower().Trim().Contains("diagnosis"))
            {
                SetVisitedLayer(pr, points);
                SetTelephoneLayer(pr, points);
                SetOutOfPlanLayer(pr, points);
            }
        }

        /// <summary>
        /// Builds a layer with only the points that TelPoint accepts, drawn in blue with white
        /// labels and document descriptions. The numbering restarts at 1 and counts only the
        /// matching points, so a point's number here can differ from its number in the plan layer.
        /// </summary>
        private void SetTelephoneLayer(BasePlanRoute pr, List<BaseRoutePlanPoint> points)
        {
            if (points == null) return;

            Layer layer = new Layer();
            layer.LayerName = string.Format("TELEFON {0}", pr.Name);
            layer.LayerDesc = LayerDesc(pr);

            int nr = 1;
            foreach (BaseRoutePlanPoint p in points)
            {
                if (TelPoint(p))
                {
                    MapObject obj = CreateMapObj(p, Color.Blue, Color.FromArgb(100, Color.Blue), nr++, true, true);
                    obj.RendererFlags |= RendererFlags.Telephone;
                    layer.Add(obj);
                }
            }
            pr.LayersLst.Add(layer);
        }

        /// <summary>
        /// Builds a layer with only the points OutPlanPoint accepts, in lime with document
        /// descriptions. Like the other filtered layers, it numbers its own points from 1.
        /// </summary>
        private void SetOutOfPlanLayer(BasePlanRoute pr, List<BaseRoutePlanPoint> points)
        {
            if (points == null) return;

            Layer layer = new Layer();
            layer.LayerName = string.Format("POZA PLANEM {0}", pr.Name);
            layer.LayerDesc = LayerDesc(pr);

            int nr = 1;
            foreach (BaseRoutePlanPoint p in points)
            {
                if (OutPlanPoint(p))
                {
                    MapObject obj = CreateMapObj(p, Color.Lime, Color.FromArgb(180, Color.Lime), nr++, true, false);
                    layer.Add(obj);
                }
            }
            pr.LayersLst.Add(layer);
        }

        /// <summary>
        /// Builds a layer with only the points whose Visited is true, drawn in red with the Checked
        /// renderer flag. A null Visited counts as not visited.
        /// </summary>
        private void SetVisitedLayer(BasePlanRoute pr, List<BaseRoutePlanPoint> points)
        {
            if (points == null) return;

            Layer layer = new Layer();
            layer.LayerName = string.Format("ODWIEDZONE {0}", pr.Name);
            layer.LayerDesc = LayerDesc(pr);

            int nr = 1;
            foreach (BaseRoutePlanPoint p in points)
            {
                if (p.Visited.HasValue && p.Visited.Value)
                {
                    MapObject obj = CreateMapObj(p, Color.Red, Color.FromArgb(100, Color.Red), nr++, true, false);
                    obj.RendererFlags |= RendererFlags.Checked;
                    layer.Add(obj);
                }
            }
            pr.LayersLst.Add(layer);
        }

        /// <summary>
        /// Gives "RefName; Name, yyyy-MM-dd HH:mm" for the route's measure object and start time.
        /// It returns an empty string when the measure-object cache or the object itself is not
        /// found.
        /// </summary>
        private string LayerDesc(BasePlanRoute pr)
        {
            string desc = "";
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (cache != null)
            {
                MeasureObjectObj mo = cache.GetItem(pr.IdMO.Value);
                if (mo != null)
                {
                    string moName = string.Format("{0}; {1}", mo.RefName, mo.Name);
                    desc = string.Format("{0}, {1}", moName, pr.StartTime.Value.ToString("yyyy-MM-dd HH:mm"));
                }
            }
            return desc;
        }

        /// <summary>
        /// True when at least one of the point's documents has order type 2 or 3. Documents with a
        /// null order type are skipped.
        /// </summary>
        private bool TelPoint(BaseRoutePlanPoint p)
        {
            int cnt = 0;
            foreach (BaseDelivDoc doc in p.DocsList)
            {
                if (!doc.IdOrderType.IsNull)
                {
                    if (doc.IdOrderType.Value == 2 || doc.IdOrderType.Value == 3)
                        cnt++;
                }
            }
            return cnt > 0;
        }

        /// <summary>
        /// True when at least one document has order type 4.
        /// </summary>
        private bool OutPlanPoint(BaseRoutePlanPoint p)
        {
            int cnt = 0;
            foreach (BaseDelivDoc doc in p.DocsList)
            {
                if (!doc.IdOrderType.IsNull && doc.IdOrderType.Value == 4)
                    cnt++;
            }
            return cnt > 0;
        }

        /// <summary>
        /// Builds one map object from a plan point's area. It always has a visible name,
        /// description and centre point of diameter 12, and keeps the point itself in Tag2. The
        /// earlier GreenYellow colours are overwritten: the final centre colour is pt, while the
        /// outline, the main colour and, for area objects, the fill all take frame.
        /// </summary>
        private MapObject CreateMapObj(BaseRoutePlanPoint p, Color pt, Color frame, int nr, bool desc, bool isWhiteFont)
        {
            MapObject obj = p.Area.GetMapObject(CacheRefreshType.None);
            obj.Color = Color.GreenYellow;
            obj.CenterPtColor = Color.GreenYellow;
            obj.Visible = true;
            obj.DescVisible = true;
            obj.NameVisible = true;
            obj.FrameVisible = true;
            obj.Name = p.Area.Name.Trim();
            obj.Desc = p.Area.Info.Trim();
            obj.CarDesc = desc ? DocsDesc(p) : "";
            // The number is zero-padded to two digits. For example, point 7 in area "Depot" gets
            // "07: Depot", and point 123 gets "123: Depot".
            obj.CarRefNr = string.Format("{0:D2}: {1}", nr, p.Area.Name.Trim());
            obj.Number = nr;
            obj.CenterPtColor = pt;
            obj.CenterPtVisible = true;
            obj.CenterPtDiameter = 12;
            obj.ColorFrame = frame;
            obj.Color = frame;
            obj.Tag = EFrameTypeRoutePlan.Name;
            obj.Tag2 = p;
            obj.FrameRenderer = new RoutePlanFrameRenderer(obj);
            obj.ColorFont = isWhiteFont ? Color.White : Color.Black;

            AreaObject area = obj as AreaObject;
            if (area != null) area.FillColor = frame;

            return obj;
        }

        /// <summary>
        /// Sums the document values and counts order-type-2 documents. It gives, for example,
        /// "Zleceń:3,  Łączna kwota:30.50zł,   tel:1" for three documents worth 10.50 and 20.00
        /// plus one without a value. The tel part is left empty unless the database name contains
        /// "diagnosis", and a visit status is appended only when Visited has a value. A null point
        /// or document list yields an empty string.
        /// </summary>
        private string DocsDesc(BaseRoutePlanPoint p)
        {
            string desc = "";
            if (p != null && p.DocsList != null)
            {
                double amount = 0.0;
                int telCnt = 0;
                foreach (BaseDelivDoc doc in p.DocsList)
                {
                    if (!doc.Value.IsNull) amount += doc.Value.ToDouble();
                    if (!doc.IdOrderType.IsNull && doc.IdOrderType.Value == 2) telCnt++;
                }

                string tel = string.Format(" tel:{0}", telCnt);
                if (!AGS.CurrentDBName.ToLower().Trim().Contains("diagnosis"))
                    tel = "";

                desc = string.Format("Zleceń:{0},  Łączna kwota:{1:0.00}zł,  {2}", p.DocsList.Count, amount, tel);
                if (p.Visited.HasValue)
                    desc += p.Visited.Value ? "  Odwiedzony" : "  Nieodwiedzony";
            }
            return desc;
        }
        #endregion

        #region EVENT METHODS FOR FORM
        private void FormRoutePlannerMap_Load(object sender, EventArgs e)
        {
            // The mode tags must be in place before any toolbar click, because BtnsToolBar_Click
            // unboxes them.
            LoadTagsToBtns();
        }

        /// <summary>
        /// Binds each mode button to the mouse mode it switches the map to.
        /// </summary>
        private void LoadTagsToBtns()
        {
            BtnDefault.Tag = MapCtrl.EMoveMouseMapMode.Default;
            BtnHand.Tag = MapCtrl.EMoveMouseMapMode.Hand;
            BtnCache.Tag = MapCtrl.EMoveMouseMapMode.Cache;
            BtnZoomArea.Tag = MapCtrl.EMoveMouseMapMode.ZoomArea;
            BtnAreaEditorPolygon.Tag = MapCtrl.EMoveMouseMapMode.AreaEditorPolygon;
            BtnZoomMinus.Tag = MapCtrl.EMoveMouseMapMode.ZoomMinus;
            BtnZoomPlus.Tag = MapCtrl.EMoveMouseMapMode.ZoomPlus;
            BtnAreaEditorPolyline.Tag = MapCtrl.EMoveMouseMapMode.AreaEditorPolyLine;
            BtnAreaEditorCircle.Tag = MapCtrl.EMoveMouseMapMode.AreaEditorCircle;
            BtnMeasure.Tag = MapCtrl.EMoveMouseMapMode.MeasureDistance;
        }

        private void ShowLonLat(object sender, LonLatEventArgs e)
        {
            CursorCoords.SetLonLat(e.LL);
            DisplayCursorCoords();
        }

        /// <summary>
        /// Index and count describe the map's view history. For example, idx 0 and cnt 3 enable
        /// Next and disable Prev, while idx 2 and cnt 3 do the reverse.
        /// </summary>
        private void MapCtrl1_OnPrevNext(int idx, int cnt)
        {
            mPrevNext.Idx = idx;
            mPrevNext.Cnt = cnt;

            BtnNext.Enabled = idx + 1 < cnt;
            BtnPrew.Enabled = idx > 0;
        }

        /// <summary>
        /// Start locks the toolbar, resets the progress bar, reports Busy and starts the timer.
        /// Stop unlocks the toolbar, shows the elapsed time, resets the bar, reports Ready and
        /// stops the timer.
        /// </summary>
        private void MapCtrl1_OnStartStopGenerate(bool isStart)
        {
            if (isStart)
            {
                mStartGenerate = DateTime.Now;
                MapStatusBar1.LabelTime.Text = "";
                BarBtnsEnable(false);
                MapStatusBar1.ProgressBar.Value = 0;
                MapStatusBar1.LabelStatus.Text = LC.Localizer["Maps.WaitForData"];
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Busy));
                Timer1.Enabled = true;
                return;
            }

            mStopGenerate = DateTime.Now;
            // The elapsed time is cut to whole seconds. For example, 83.7 seconds becomes 83 and
            // is shown as 00:01:23.
            TimeSpan span = TimeSpan.FromSeconds((long)(mStopGenerate - mStartGenerate).TotalSeconds);
            MapStatusBar1.LabelTime.Text = span.ToString();
            BarBtnsEnable(true);
            MapStatusBar1.ProgressBar.Value = 0;
            MapStatusBar1.LabelStatus.Text = LC.Localizer["Maps.DataReady"];
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Ready));
            Timer1.Enabled = false;
        }

        /// <summary>
        /// Enables or disables every toolbar item at once. When re-enabling, Prev and Next are
        /// recomputed from the stored history, so they stay off at either end of it.
        /// </summary>
        private void BarBtnsEnable(bool enable)
        {
            foreach (BaseItem item in bar2.Items)
                item.Enabled = enable;

            if (enable)
            {
                BtnNext.Enabled = mPrevNext.Idx + 1 < mPrevNext.Cnt;
                BtnPrew.Enabled = mPrevNext.Idx > 0;
            }
        }

        /// <summary>
        /// The coordinate type is forced to Decimal just before the check, so the labels always use
        /// the decimal patterns below.
        /// </summary>
        private void DisplayCursorCoords()
        {
            MapCtrl1.MapCoordsType = MapCtrl.ECoordsType.Decimal;
            if (MapCtrl1.MapCoordsType == MapCtrl.ECoordsType.Decimal)
            {
                MapStatusBar1.LabelLon.Text = CursorCoords.FromatString("{x}6 {k}");
                MapStatusBar1.LabelLat.Text = CursorCoords.FromatString("{X}6 {K}");
                return;
            }
            MapStatusBar1.LabelLon.Text = CursorCoords.FromatString("{d}{o}  {m}'  {s}\" {k}");
            MapStatusBar1.LabelLat.Text = CursorCoords.FromatString("{D}{o}  {M}'  {S}\" {K}");
        }

        private void MapCtrl1_OnProgressGenerate(int percent)
        {
            if (MapStatusBar1.ProgressBar.Value <= percent) //oczekujemy rosnacych wartosci, byc moze zadzialaja 2 watki
                MapStatusBar1.ProgressBar.Value = percent;
        }

        /// <summary>
        /// Gives a progress estimate while no real progress arrives. Every 1500 ms the bar gains 4,
        /// and the timer stops itself before passing 90: from 0 it reaches 88 after 22 ticks, about
        /// 33 seconds, because the next step would be 92.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            int v = MapStatusBar1.ProgressBar.Value + 4;
            if (v > 90)
            {
                Timer1.Enabled = false;
                return;
            }
            MapStatusBar1.ProgressBar.Value = v;
        }

        /// <summary>
        /// During a drag resize, the Resize handler skips refreshing. The map is redrawn once here,
        /// and then the flag is cleared.
        /// </summary>
        private void FormRoutePlannerMap_ResizeEnd(object sender, EventArgs e)
        {
            MapCtrl1.RefreshMapView();
            mHandResizeBegin = false;
        }

        private void FormRoutePlannerMap_ResizeBegin(object sender, EventArgs e)
        {
            mHandResizeBegin = true;
        }

        private void FormRoutePlannerMap_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Maximizing or restoring raises Resize without ResizeBegin, so those refresh at once. The
        /// null check covers Resize events raised before InitContent.
        /// </summary>
        private void FormRoutePlannerMap_Resize(object sender, EventArgs e)
        {
            if (!mHandResizeBegin && MapCtrl1 != null)
                MapCtrl1.RefreshMapView();
        }
        #endregion

        #region BUTTONS HANDLERS

        /// <summary>
        /// Sets the map's mouse mode from the clicked button's Tag; a non-item sender falls back to
        /// Default. The measure button toggles: a second click while measuring unchecks it, returns
        /// to Default and redraws the map. The first click clears any edited area and installs a
        /// fresh measuring polyline before the mode is set.
        /// </summary>
        private void BtnsToolBar_Click(object sender, EventArgs e)
        {
            BaseItem item = sender as BaseItem;
            MapCtrl.EMoveMouseMapMode mode = MapCtrl.EMoveMouseMapMode.Default;
            if (item != null)
            {
                // Every button wired to this handler needs an EMoveMouseMapMode Tag from
                // LoadTagsToBtns, or this unboxing cast throws.
                mode = (MapCtrl.EMoveMouseMapMode)item.Tag;
                if (item.Name == "BtnMeasure")
                {
                    if (MapCtrl1.MapMoveMode == MapCtrl.EMoveMouseMapMode.MeasureDistance)
                    {
                        (item as ButtonItem).Checked = false;
                        MapCtrl1.MapMoveMode = mode = MapCtrl.EMoveMouseMapMode.Default;
                        MapCtrl1.MapRefresh();
                    }
                    else
                    {
                        MapCtrl1.EditedArea = null;
                        MapCtrl1.EditorObj = new PolyLineMeasure();
                    }
                }
            }
            MapCtrl1.MapMoveMode = mode;
        }

        private void BtnPrew_Click(object sender, EventArgs e)
        {
            MapCtrl1.PrevMapView();
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            MapCtrl1.NextMapView();
        }

        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            MapCtrl1.RefreshMapView();
        }

        /// <summary>
        /// Fits the view to a fixed box whose corner points are longitude 14, latitude 55 and
        /// longitude 24, latitude 49.
        /// </summary>
        private void BtnAllCountry_Click(object sender, EventArgs e)
        {
            LonLat up = new LonLat(14.0, 55.00);
            LonLat down = new LonLat(24.0, 49.0);
            MapCtrl1.MapShowArea(up, down);
        }

        /// <summary>
        /// Prints the current map bitmap under a header built by FillHead.
        /// </summary>
        private void BtnPrint_Click(object sender, EventArgs e)
        {
            MSRepViewHeader head = FillHead();

            PrintByMSRepView p = new PrintByMSRepView();
            p.Print(head, MapCtrl1.MapBitmap);
        }

        /// <summary>
        /// The suggested file name is the localized form title plus a timestamp, for example
        /// Title_20240101_120000. Nothing is exported if the dialog is cancelled.
        /// </summary>
        private void BtnExportPdf_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "pdf";
            dlg.FileName = string.Format("{0}_{1}", LC.Localizer["Maps.FormRoutePlannerMapTitle"], DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            dlg.Filter = @"Pdf file (*.pdf)| *.pdf";
            dlg.RestoreDirectory = true;
            dlg.Title = LC.Localizer["StdReports.SaveDialogTitle"];

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                MSRepViewHeader head = FillHead();
                ExportByMSRepView ex = new ExportByMSRepView();
                ex.Export(ExportType.PDF, dlg.FileName, head, MapCtrl1.MapBitmap);
            }

            dlg.Dispose(); dlg = null;
        }

        private void BtnPreview_Click(object sender, EventArgs e)
        {
            RepPreviewForm f = new RepPreviewForm(FillHead(), MapCtrl1.MapBitmap);
            if (f != null) f.ShowDialog();
        }

        /// <summary>
        /// The format follows the extension of the chosen file name, not the selected filter.
        /// DefaultExt only supplies jpg when the name has no extension.
        /// </summary>
        private void BtnExportBmp_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "jpg";
            dlg.FileName = string.Format("{0}_{1}", LC.Localizer["Maps.FormRoutePlannerMapTitle"], DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            dlg.Filter = @"Bitmap file (*.bmp)| *.bmp|JPG file (*.jpg)| *.jpg|PNG file (*.png)| *.png|GIF file (*.gif)| *.gif";
            dlg.RestoreDirectory = true;
            dlg.Title = LC.Localizer["StdReports.SaveDialogTitle"];

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string ext = Path.GetExtension(dlg.FileName);
                MapCtrl1.MapBitmap.Save(dlg.FileName, GetImageformat(ext));
            }
            dlg.Dispose(); dlg = null;
        }

        /// <summary>
        /// A coordinate search shows the cross and centres the map on that point at zoom level 12.
        /// An address search geocodes the text, and a result of 0 gives the user a not-found
        /// notice.
        /// </summary>
        private void BtnFind_Click(object sender, EventArgs e)
        {
            FormFindAddress f = new FormFindAddress();

            if (f.ShowDialog() == DialogResult.OK)
            {
                if (f.ByLonLat)
                {
                    MapCtrl1.MapCrossVisible = true;
                    MapCtrl1.MapShowMidPoint(f.LL, 12);
                    return;
                }

                int res = MapCtrl1.ShowGeocodeOne(f.PTL);
                if (res == 0)
                    TorlafenMessageBox.Show(LC.Localizer["Maps.NoFindedLocation"], LC.Localizer["Messages.Info"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Information);
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive, so ".PNG", ".jpeg" or any other extension is
        /// saved as JPEG.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat GetImageformat(string ext)
        {
            switch (ext)
            {
                case ".gif": return System.Drawing.Imaging.ImageFormat.Gif;
                case ".jpg": return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ".bmp": return System.Drawing.Imaging.ImageFormat.Bmp;
                case ".png": return System.Drawing.Imaging.ImageFormat.Png;
                default: return System.Drawing.Imaging.ImageFormat.Jpeg;
            }
        }

        /// <summary>
        /// Fills the report header used by print, preview and PDF export. Company lines come from
        /// the user's header config, with an empty line replaced by a single space. Without a
        /// config, the header gets a blank 20×20 logo and empty lines. The report period starts and
        /// ends at the generation time.
        /// </summary>
        private MSRepViewHeader FillHead()
        {
            MSRepViewHeader head = new MSRepViewHeader();
            ReportHeaderConfig userFcfg = AGS.Glob.User.GetUserHdrConfig();

            if (userFcfg != null)
            {
                head.ImageLogo = userFcfg.Logo;
                head.FirmLine1 = (userFcfg.FormatedLine1.Length > 0) ? userFcfg.FormatedLine1 : " ";
                head.FirmLine2 = (userFcfg.FormatedLine2.Length > 0) ? userFcfg.FormatedLine2 : " ";
                head.FirmLine3 = (userFcfg.FormatedLine3.Length > 0) ? userFcfg.FormatedLine3 : " ";
            }
            else
            {
                head.ImageLogo = new Bitmap(20, 20);
                head.FirmLine1 = "";
                head.FirmLine2 = "";
                head.FirmLine3 = "";
            }

            head.RepGenDateTime = DateTime.Now;
            head.RepGenDateTimeLabel = LC.Localizer["StdReports.RepGenDateTimeLabel"];

            string userName = AGS.Glob.User.Name + " " + AGS.Glob.User.LastName;
            // With both name parts empty, the joined string is a single space of length 1, so the
            // login is shown instead.
            if (userName.Length < 2) userName = AGS.Glob.User.Login;

            head.RepGenUser = userName;
            head.RepGenUserLabel = LC.Localizer["StdReports.RepGenUser"];
            head.GaltavanAplVer = Application.ProductVersion;
            head.RepStart = head.RepGenDateTime;
            head.RepStop = head.RepGenDateTime;
            head.RepPeriodLabel = LC.Localizer["StdReports.RepPeriodLabel"] + ": ";
            head.RepTitle = LC.Localizer["Maps.MapPrint"];
            head.RepSymbol = LC.Localizer["Maps.MapsCfgName"];
            return head;
        }

        private void BtnInfo_Click(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FormRoutePlannerMap");
        }
        #endregion

        #region BUTTONS TO TOOL FUNCTION

        /// <summary>
        /// Replaces the placeholder images assigned in InitializeComponent with the shared resource
        /// icons.
        /// </summary>
        private void SetButtonImages()
        {
            BtnInfo.Image = Torlafen.ResData.Properties.Resources.TbInfo16;

            BtnDefault.Image = Torlafen.ResData.Properties.Resources.DefaultCursor16;
            BtnHand.Image = Torlafen.ResData.Properties.Resources.Hand16;
            BtnZoomArea.Image = Torlafen.ResData.Properties.Resources.AreaSelect16;
            BtnZoomPlus.Image = Torlafen.ResData.Properties.Resources.ZoomIn216;
            BtnZoomMinus.Image = Torlafen.ResData.Properties.Resources.ZoomOut216;
            BtnPrew.Image = Torlafen.ResData.Properties.Resources.ArrowLeftGreen16;
            BtnNext.Image = Torlafen.ResData.Properties.Resources.ArrowRightGreen16;
            BtnRefresh.Image = Torlafen.ResData.Properties.Resources.Refresh16;
            BtnShowAllObj.Image = Torlafen.ResData.Properties.Resources.Zoom16;
            BtnShowAreaObj.Image = Torlafen.ResData.Properties.Resources.ObjectSelect16;
            BtnShowRoutes.Image = Torlafen.ResData.Properties.Resources.RoadSelect16;
            BtnShowPoints.Image = Torlafen.ResData.Properties.Resources.PointSelect16;
            BtnAllCountry.Image = Torlafen.ResData.Properties.Resources.PolandSelect16;
            BtnPreview.Image = Torlafen.ResData.Properties.Resources.Preview16;
            BtnPrint.Image = Torlafen.ResData.Properties.Resources.Printer16;
            BtnExportPdf.Image = Torlafen.ResData.Properties.Resources.Exportpdf16;
            BtnExportBmp.Image = Torlafen.ResData.Properties.Resources.Exportimg16;

            BtnAreaEditorPolygon.Image = Torlafen.ResData.Properties.Resources.AddObjectPoligon16;
            BtnAreaEditorPolyline.Image = Torlafen.ResData.Properties.Resources.AddRoad16;
            BtnAreaEditorCircle.Image = Torlafen.ResData.Properties.Resources.AddObjectRound16;
            BtnFind.Image = Torlafen.ResData.Properties.Resources.Find16;
            BtnMeasure.Image = Torlafen.ResData.Properties.Resources.Distance16;
            BtnDigMapCfg.Image = Torlafen.ResData.Properties.Resources.DigitalMap16;
        }

        /// <summary>
        /// Hides the minimize and maximize boxes, then shows the digital-map panel with this form's
        /// owner as its owner, only if it is not already visible.
        /// </summary>
        private void BtnDigMapCfg_Click(object sender, EventArgs e)
        {
            mDigLayerPanel.MinimizeBox = mDigLayerPanel.MaximizeBox = false;
            if (!mDigLayerPanel.Visible) mDigLayerPanel.Show(this.Owner);
        }

        #endregion
    }
}
