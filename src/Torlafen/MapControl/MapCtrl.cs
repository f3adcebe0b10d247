/*
 * Shows a tile map inside a WinForms user control and handles panning, zooming, object picking,
 * area editing, route animation and a history of views. Public calls such as MapShowMidPoint,
 * MapShowArea and the history methods build a MapShowParams through PrepareMapParams and pass it
 * to ShowMap. ShowMap either repaints from cached bitmaps or sets Coords, records history, queues
 * tile requests and starts six BackgroundWorkers. The workers take tiles from the shared mTileList
 * under mLockerList and report them to New_ProgressChanged on the UI thread, which paints them
 * into three layered bitmaps. When the last worker finishes, Completed draws the overlays and
 * unblocks the control. Coords, the bitmaps and mMoveMode are shared by the mouse handlers, the
 * drawing code and the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.MapInterface;
using Torlafen.Utils;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;
using WebApiLibrary.Permissions;

namespace Torlafen.MapControl
{
    public partial class MapCtrl : UserControl, ILocalizable
    {
        #region Public Types

        /// <summary>
        /// Static callback type invoked by ChangeMap with the final alternative-map flag, after the
        /// permission check may have forced it to true.
        /// </summary>
        public delegate void SetAlternativeMapOn(bool useAlternative);

        /// <summary>
        /// Selects how cursor coordinates are shown. Decimal, DD and Degree share the value of
        /// DegDec, so they compare equal to it and hit the same switch case.
        /// </summary>
        public enum ECoordsType
        {
            /// <summary> Nie wyświetlane. </summary>
            None = 0,
            /// <summary> Współrzędne geograficzne w stopniach, minutach i sekundach. </summary>
            DegMinSec = 1,
            /// <summary> Współrzędne geograficzne w stopniach dziesiętnych. </summary>
            DegDec = 2,
            Decimal = DegDec,
            DD = DegDec,
            Degree = DegDec
        }

        /// <summary>
        /// Decides what the mouse does on the map. The aliases further down share values with the
        /// main members, so code testing MoveMap also reacts to Hand, Map and mmmmCruiseMap, and
        /// ToString on such a value may return any of its names.
        /// </summary>
        public enum EMoveMouseMapMode
        {
            /// <summary> Domyslny. Tylko aktywny obrazek, bez przesuniec, zoomowania itp </summary>
            Default,
            /// <summary> Przemieszczanie okna wyboru obszaru. </summary>
            CacheArea,
            /// <summary>
            /// The user drags a rectangle with mArea, and on release MapShowArea zooms to fit it.
            /// </summary>
            ViewArea,
            /// <summary> Przemieszczanie mapy. </summary>
            MoveMap,
            /// <summary>
            /// Each left press zooms in by one step and centres the map on the clicked point (see
            /// MapaPBox_MouseDown).
            /// </summary>
            ZoomPlus,
            /// <summary>
            /// Each left press zooms out by one step and centres the map on the clicked point.
            /// </summary>
            ZoomMinus,
            /// <summary>
            /// The Add modes start a new shape: ShowMode calls mEditor.ShowDefault and IsEditorMode
            /// counts them as editor modes, so mEditor must be set first.
            /// </summary>
            AddPolygon,
            AddPolyLine,
            AddCircle,
            /// <summary>
            /// The Editor modes edit the existing mEditedArea, and ShowMode draws it through
            /// mEditor.ShowEditedArea.
            /// </summary>
            EditorPolygon,
            EditorPolyLine,
            EditorCircle,
            /// <summary>
            /// IsEditorMode counts this mode, but ShowMode has no drawing branch for it.
            /// </summary>
            EditorArea,
            /// <summary>
            /// Behaves like Default for hover hints and right-click parking lookup, and also counts
            /// as an editor mode with EditorPanel hidden.
            /// </summary>
            AddCircle2,
            /// <summary>
            /// Editor mode with EditorPanel hidden, like AddCircle2.
            /// </summary>
            StartMeasure,
            // Names the area forms (020) use for the same modes.
            Hand = MoveMap,
            ZoomArea = ViewArea,
            ZoomIn = ZoomPlus,
            ZoomOut = ZoomMinus,
            AreaEditorPolygon = AddPolygon,
            AreaEditorPolyLine = AddPolyLine,
            AreaEditorCircle = AddCircle,
            AreaEdit_Polygon = EditorPolygon,
            AreaEdit_PolyLine = EditorPolyLine,
            AreaEdit_Circle = EditorCircle,
            AreaEdit = EditorArea,
            MeasureDistance = StartMeasure,
            /// <summary>
            /// Equals AddCircle2, so every check on AddCircle2 also matches this alias and
            /// mmmmAreaEditor.
            /// </summary>
            mmmShowObjMove = AddCircle2,
            // Names the map forms (029) use for the same modes.
            SetCache = CacheArea,
            Cache = CacheArea,
            AreaPolygon = AddPolygon,
            AreaPolyLine = AddPolyLine,
            AreaCircle = AddCircle,
            EditorPolyline = EditorPolyLine,
            EditorElipse = EditorCircle,
            Measure = StartMeasure,
            // Names the user reports (040) use for the same modes.
            Map = MoveMap,
            mmmmCruiseMap = MoveMap,
            Zoom = ViewArea,
            ZoomRect = ViewArea,
            mmmmAreaEditor = AddCircle2
        }

        #endregion

        #region Private Varibles

        /// <summary>
        /// Converts between LonLat and pixels for the view on screen. ShowMap replaces its state
        /// through SetCoords. Mouse handlers, scale, cross and tile painting all read it, so a
        /// pixel→LL conversion uses the view last loaded, not the slider value.
        /// </summary>
        private MapCoordTransform Coords = new MapCenterCoordTr();
        /// <summary>
        /// Static, so it is shared by every MapCtrl instance. SetAMODelegate stores only the first
        /// callback.
        /// </summary>
        public static SetAlternativeMapOn DSetAlternativeMapOn;
        /// <summary>
        /// Rubber-band rectangle for CacheArea and ViewArea. It is fed MouseDown, MouseMove and
        /// MouseUp in that order.
        /// </summary>
        RectArea mArea = new RectArea();
        private ECoordsType mCoordsType = ECoordsType.DegDec;
        /// <summary>
        /// Overwritten by ref on every mouse move. The ZoomPlus and ZoomMinus branches also use it
        /// as the new centre.
        /// </summary>
        private LonLat mLLOverMouse = new LonLat();
        /// <summary>
        /// Fills the strips uncovered while the picture is dragged.
        /// </summary>
        private SolidBrush mBrush = new SolidBrush(Color.White);

        /// <summary>
        /// Frame index of the route animation. Ticks stop once it reaches mAnimPointsCnt.
        /// </summary>
        int mAnimIdx;
        int mAnimPointsCnt;

        /// <summary>
        /// Serves geocoding, routing, tile lists and tiles. ShowMap, MapCalculateRoute,
        /// ShowGeocodeOne and the workers call it without a null check, so SetMapSource must run
        /// before any of them.
        /// </summary>
        IMapDataServiceWithDefault mMapSource = null;
        MKToolTip mTT = new MKToolTip();
        /// <summary>
        /// The request behind the loaded map. ShowMap compares new params with it to skip
        /// reloading, and clears its Query.Flag when a newer request replaces it.
        /// </summary>
        MapParamsAndImage mLastQuery = null;

        /// <summary>
        /// History of shown views, indexed by mActIdxNextPrev. ShowMap appends to it and MapView
        /// navigates it.
        /// </summary>
        List<MapShowParams> mPrevNextList = new List<MapShowParams>();
        /// <summary>
        /// Must be non-null whenever mMoveMode is an editor mode, because ShowMode, the mouse
        /// handlers and AcceptEdit call it directly.
        /// </summary>
        IAreaEditor mEditor = null;
        BaseArea mEditedArea = null;
        /// <summary>
        /// Layer stack: mVanillaMap holds raw tiles, mMapWithStaticObjects adds the digital map and
        /// POI, mMapa adds layers, scale, cross and editor and is what MapaPBox shows, and
        /// mMapaAnim is a per-frame copy of mMapa with the animated icon.
        /// </summary>
        Bitmap mMapa = null;
        Bitmap mMapaAnim = null;
        Bitmap mVanillaMap = null;
        Bitmap mMapWithStaticObjects = null;
        /// <summary>
        /// Pixel that wheel or double-click zoom should keep under the cursor. Set to (-1,-1) when
        /// the wheel turns outside the map.
        /// </summary>
        Point mWheelPoint = new Point(-1, -1);
        /// <summary>
        /// Where the last press happened. Drag offsets are measured from it, and MouseUp resets it
        /// to Point.Empty.
        /// </summary>
        Point mOrgiPoint = Point.Empty;

        EMoveMouseMapMode mMoveMode = EMoveMouseMapMode.Default;
        /// <summary>
        /// Loaded in MapCtrl_Load. Before that they are null, so ChangeCursor would assign a null
        /// cursor for MoveMap and the zoom modes.
        /// </summary>
        Cursor mCurHandOpen = null;
        Cursor mCurHandClose = null;
        Cursor mCurZoomPlus = null;
        Cursor mCurZoomMinus = null;

        /// <summary>
        /// Set by Resize and cleared by the next MouseDown. While set, MouseUp only repaints and
        /// skips drag, click and editor handling.
        /// </summary>
        bool mNoMove = false;
        /// <summary>
        /// While true, ShowMap, GetMap and the wheel handler return at once. BlockMap(false) in
        /// Completed clears it and re-enables the control.
        /// </summary>
        bool mBlockMap = false;
        int mActIdxNextPrev = 0;
        /// <summary>
        /// True only while MapView navigates history, so that ShowMap does not append the revisited
        /// view again. ShowMap resets it.
        /// </summary>
        bool mFlagNextPrev = false;
        /// <summary>
        /// One-shot flag. Completed draws a thick cross at the centre, stores its LL in mCrossLL
        /// and clears the flag. ShowGeocodeOne and MapCrossVisible set it.
        /// </summary>
        bool mCross = false;
        bool mScale = false;
        bool mFocusOnComplete = true;
        /// <summary>
        /// True while a left-button drag in Default or MoveMap is in progress. MouseUp clears it.
        /// </summary>
        bool mMovingPicture = false;
        bool mShowHints = true;
        bool mShowAreasHints = false;
        /// <summary>
        /// Hover counter. Tooltip hit-testing runs only when the value before increment is odd, so
        /// it runs on every second move event.
        /// </summary>
        int mMoveCnt;
        /// <summary>
        /// When true, GetMap returns a blank white bitmap instead of fetching an image, and
        /// MapRefresh and Completed paint white over the tile background.
        /// </summary>
        bool mEmptyMap = true;
        /// <summary>
        /// Forces ShowMap into a full reload even when the params equal mLastQuery. Resize and
        /// ChangeMap set it, and ShowMap clears it when it reloads.
        /// </summary>
        bool ForceLoadMap = true;
        /// <summary>
        /// Geographic position of the last thick cross. ShowCrossOnLL re-projects it after every
        /// load so the cross follows the map, not the screen.
        /// </summary>
        LonLat mCrossLL = null;
        /// <summary>
        /// Buttons stacked right to left along the top of panel1. The constructor seeds it with the
        /// two designer buttons, and AddButton shifts every entry left.
        /// </summary>
        List<DynamicButton> DynamicButtons = new List<DynamicButton>();
        /// <summary>
        /// Zoom of the previous full load. When the new load has the same zoom, the picture on
        /// screen is reused as a placeholder while tiles arrive.
        /// </summary>
        int mOldZoom = -1;

        #endregion Private Varibles

        #region Public Varibles

        public LayersList LayersLst = new LayersList();
        public DigitalMap DigitalObjects = new DigitalMap();
        public PoiDraw PoiDrawObject = new PoiDraw();
        public PointsAnim AnimPtsList = new PointsAnim();

        #endregion Public Varibles

        #region Loks & Backgroynd Workes

        /// <summary>
        /// Shared queue of tile requests. ShowMap replaces it under mLockerList, and the workers
        /// remove its head under the same lock.
        /// </summary>
        List<OneTileRequest> mTileList = new List<OneTileRequest>();
        object mLockerList = new object();
        /// <summary>
        /// Workers of the current load. CancelWorkers empties it, and when RunWorkerCompleted
        /// removes the last one, Completed runs.
        /// </summary>
        List<BackgroundWorker> bgwList = new List<BackgroundWorker>();
        /// <summary>
        /// Tile count at queue creation. It is the base for the progress percentage.
        /// </summary>
        int mTileListCnt = 0;
        #endregion

        /// <summary>
        /// Used by ProgressTiles to re-invoke itself on the UI thread.
        /// </summary>
        private delegate void ProgressTilesDelegate(int percent);

        #region Constructors

        /// <summary>
        /// CONTROLKA MAPY
        /// </summary>
        public MapCtrl()
        {
            if (DesignMode)
                return;

            // Double buffering is requested before the designer controls are created.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();

            // Editor button icons come from the shared resource assembly, not from the designer.
            this.BtnCircle.Image = Resources.ObjectRound16;
            this.BtnPolygone.Image = Resources.ObjectPoligon16;
            this.BtnPolyline.Image = Resources.Road16;

            //Group klastrów
            this.LayersLst.MultiPointImg = Resources.CumulationCircle32;
            this.LayersLst.MultiFrameImg = Resources.VehiclesGroup24;
            this.LayersLst.MultiFrameColor = Color.DarkMagenta;

            //Samochodziki w animacji
            this.AnimPtsList.PointImage = Resources.Car;

            // The slider limit and Def.ZoomMax are set together, so PrepareMapParams and
            // MapShowMidPoint clamp to the same top. For example, with AGS.ExternMDS null a
            // request for zoom 18 becomes 17.
            if (AGS.ExternMDS == null)
            {
                this.ZoomSL.Maximum = 17;
                Def.ZoomMax = 17;
            }
            else // sat
            {
                this.ZoomSL.Maximum = 18;
                Def.ZoomMax = 18;
            }

            // Applies the stored map choice through ChangeMap. Its RefreshMapView call does
            // nothing here because the history is still empty.
            if (AGS.Config != null)
                ChangeMap(AGS.Config.GetValue("/Main/Maps/UseAlternativeMap", false));

            // EmapaBtn is shown only with either map permission. ChangeMap and ChangeConfigMap use
            // the same test to force the alternative map when both are missing.
            EmapaBtn.Visible = (WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(
                                    ClientPermission.MapsAlphaPermission) ||
                                WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(
                                    ClientPermission.MapsBetaPermission));

            // Seeding the list gives AddButton a TabIndex maximum and makes new buttons push these
            // two to the left. Their click actions are null because the designer already wires
            // their Click events.
            DynamicButtons.Add(new DynamicButton(EmapaBtn, null));
            DynamicButtons.Add(new DynamicButton(OpenStreetMapBtn, null));
        }

        /// <summary>
        /// Replaces the Polish designer texts of the slider tooltips and editor buttons with
        /// localized strings looked up by key.
        /// </summary>
        public void Localize()
        {
            ZoomSL.DecreaseTooltip = LC.Localizer["Maps.ZoomWheelMinus"];

            ZoomSL.IncreaseTooltip = LC.Localizer["Maps.ZoomWheelPlus"];

            CancelBtn.Text = LC.Localizer["Common.Button_Cancel"];
            SaveBtn.Text = LC.Localizer["Common.Button_Accept"];
        }

        #endregion

        #region Delegates & Events

        /// <summary>
        /// Nastąpiła zmiana LL pod kursorem myszy. Argument zwraca bieżąca wartość LL.
        /// </summary>
        public event LonLatDelegate OnMapMouseMove;
        /// <summary>
        /// Jest prośba o akceptacje edytowanego obszaru. Przychodzi tablica LL opisujaca nowy obszar.
        /// </summary>
        public event AreaEditorDelegate OnMapEditorAcceptPts;
        /// <summary>
        /// Jest żądanie zakończenia trybu edycji. ARG - ID obszaru/-1.
        /// </summary>
        public event EndEditModeDelegate OnMapEndEditMode;
        /// <summary>
        /// Zdarzenie występuje na początku (true) i na koncu (false) generowania mapy.
        /// </summary>
        public event StartStopDelegate OnStartStopGenerate;
        /// <summary>
        /// Zdarzenie informuje o stosunkowej liczbie poleceń wstecz i dalej. W razie pojawienia się nowych obrazków do wyświetlania.
        /// </summary>
        public event PrevNextDelegate OnPrevNext;
        /// <summary>
        /// Stosunek pobranych obrazków do wszystkich obrazków do pobrania. Argument w procentach.
        /// </summary>
        public event ProgressGenerate OnProgressGenerate;
        /// <summary>
        /// Zdarzenie myszki wewnątrz MapCtrl. ARG obiekt lub null (gdy pusty region).
        /// </summary>
        public event MapObjectDelegate OnMapObjectClik;
        /// <summary>
        /// Zdarzenie KeyDown.
        /// </summary>
        public event MapKeyDownDelegate OnMapKeyDown;
        /// <summary>
        /// Zdarzenie DblClick dla mapy
        /// </summary>
        public event DoubleClickDelegate OnMapDoubleClick;
        /// <summary>
        /// Zmieniono edytowany obszar.
        /// </summary>
        public event EventHandler OnEdditedAreaChange;

        #endregion

        #region Publiczne metody

        /// <summary>
        /// Okno edytora obrazu widoczne.
        /// </summary>
        public bool EditorWindowVisibile { get { return EditorPanel.Visible; } set { EditorPanel.Visible = value; } }

        /// <summary>
        /// Set Alternative/default map delegation
        /// </summary>
        /// <param name="amo"></param>
        public static void SetAMODelegate(SetAlternativeMapOn amo)
        {
            // The first callback wins. Later calls are ignored while one is stored.
            if (DSetAlternativeMapOn == null)
                DSetAlternativeMapOn = amo;
        }

        /// <summary>
        /// Dostarcza źródło map.
        /// </summary>
        /// <param name="ms"></param>
        public void SetMapSource(IMapDataServiceWithDefault ms)
        {
            mMapSource = ms;
        }

        /// <summary>
        /// Requests route points and polyline for the Safe route type and the default vehicle. An
        /// error result is only logged, and the answer is returned anyway, so callers must check
        /// Result.
        /// </summary>
        public RouteInformation MapCalculateRoute(List<PositionPoint> points)
        {
            const ReturnDataTypes ret = ReturnDataTypes.Points | ReturnDataTypes.Polyline;
            RouteInformation answ = mMapSource.CalculateRoute(points, RouteCalculateTypes.Safe, ret, VehicleTypes.Default);
            if (answ.Result != CalculateRoadResult.NoError)
                Logs.Log(Logs.LogLevel.Error, "CalculateRoute Error");
            return answ;
        }

        /// <summary>
        /// Szuka punktu geokoderem i pokazuje go na mapie.
        /// </summary>
        /// <param name="point"></param>
        public int ShowGeocodeOne(PointToLocalize point)
        {
            return ShowGeocodeOne(point, false);
        }

        /// <summary>
        /// Geocodes one point and centres the map on the first hit. Exceptions from the source are
        /// swallowed and give 0, and so does an empty answer. The hit's Information, cast to int,
        /// chooses the zoom: for example, 40 gives zoom 16 and 5 gives 12. 0 returns without moving
        /// the map. The return value is that Information number.
        /// </summary>
        public int ShowGeocodeOne(PointToLocalize point, bool addPoint)
        {
            List<PointToLocalize> ptsToGeo = new List<PointToLocalize>();
            ptsToGeo.Add(point);
            List<GeocodePositionPoint> answ = null;
            try
            {
                answ = mMapSource.Geocode(ptsToGeo, false);
            }
            catch (Exception)
            {
            }
            if (answ == null)
                return 0;

            if (answ.Count > 0)
            {
                LonLat ll = new LonLat(answ[0].Longitude, answ[0].Latitude);
                int infoGeo = (int)answ[0].Information;
                int zoomToGeo = (infoGeo > 31 ? 16 : 12);

                if (infoGeo == 0)
                    return infoGeo;

                // Set before the map moves, so Completed draws the thick cross at the new centre
                // and records its LL.
                mCross = true;
                MapShowMidPoint(ll, zoomToGeo);

                if (addPoint)
                    MapAddPointToLayer(GetName(point), ll);

                return infoGeo;
            }
            return 0;
        }
        /// <summary>
        /// Finds or creates the "Szukane punkty" layer and appends one visible point. Its
        /// description is numbered from the layer count before adding, so the third point added
        /// reads "Punkt nr 3".
        /// </summary>
        public void MapAddPointToLayer(string name, LonLat ll)
        {
            Layer l = LayersLst.FindLayer("Szukane punkty");
            if (l == null)
            {
                l = new Layer();
                l.LayerName = "Szukane punkty";
                l.LayerDesc = "";
                l.LayerVisible = true;
                LayersLst.Add(l);
            }

            Points p = new Points();
            p.Name = name;
            p.Desc = string.Format("Punkt nr {0}", l.Count + 1);

            p.CarRefNr = p.Name;
            p.CarDesc = p.Desc;
            p.DescVisible = false;

            p.Visible = true;
            // The frame colour is the random point colour with alpha 160.
            p.Color = MyTools.GetRandomColor();
            p.ColorFrame = Color.FromArgb(160, p.Color);
            p.FrameVisible = false;

            PointInfo pi = p.AddPoint();
            pi.Latitude = ll.Latitude;
            pi.Longitude = ll.Longitude;

            // Info frames are switched off on the layer before the point is added.
            l.SetInfoFrames(false, false, false);
            l.Add(p);
        }
        /// <summary>
        /// Joins the non-empty address parts in a fixed order: city, country, county, district,
        /// street, zip. Each part is followed by ", ", so the result ends with ", ", or is empty
        /// when every part is empty.
        /// </summary>
        private string GetName(PointToLocalize p)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (p.City.Length > 0)
                sb.AppendFormat("{0}, ", p.City);
            if (p.Country.Length > 0)
                sb.AppendFormat("{0}, ", p.Country);
            if (p.County.Length > 0)
                sb.AppendFormat("{0}, ", p.County);
            if (p.District.Length > 0)
                sb.AppendFormat("{0}, ", p.District);
            if (p.Street.Length > 0)
                sb.AppendFormat("{0}, ", p.Street);
            if (p.Zip.Length > 0)
                sb.AppendFormat("{0}, ", p.Zip);

            return sb.ToString();
        }

        /// <summary>
        /// Pokazuje nowa mapę centrowaną wg argumentu.
        /// </summary>
        /// <param name="pt">Punkt do zcentrowania mapy.</param>
        public void MapShowMidPoint(LonLat pt)
        {
            // Keeps the current slider zoom and moves only the centre.
            MapShowParams p = PrepareMapParams(pt, ZoomSL.Value);
            ShowMap(p);
        }

        /// <summary>
        /// Pokazuje nowa mapę centrowaną wg argumentu.
        /// </summary>
        /// <param name="pt">Punkt do zcentrowania mapy.</param>
        /// <param name="zoom">Przyblizenie mapy.</param>
        public void MapShowMidPoint(LonLat pt, int zoom)
        {
            // Clamps to 3..Def.ZoomMax and moves the slider first, so later reads of ZoomSL.Value
            // match the view. For example, 25 becomes Def.ZoomMax.
            if (zoom > Def.ZoomMax)
                zoom = Def.ZoomMax;
            if (zoom < 3)
                zoom = 3;

            ZoomSL.Value = zoom;
            MapShowParams p = PrepareMapParams(pt, zoom);
            ShowMap(p);
        }

        /// <summary>
        /// History navigation: +1 goes forward, -1 goes back, and 0 reloads the current entry.
        /// Out-of-range moves do nothing (see MapView).
        /// </summary>
        public void NextMapView()
        {
            MapView(1);
        }

        public void PrevMapView()
        {
            MapView(-1);
        }

        public void RefreshMapView()
        {
            MapView(0);
        }


        public void MapRefresh()
        {
            MapRefresh(false);
        }

        /// <summary>
        /// Redraws all overlays over the last raw tiles without fetching anything, and builds fresh
        /// copies of mMapWithStaticObjects and mMapa. Returns when no map has been loaded yet.
        /// poiReload is passed on to DrawPOIPoints.
        /// </summary>
        public void MapRefresh(bool poiReload)
        {
            if (mVanillaMap == null)
                return;

            mMapWithStaticObjects = new Bitmap(mVanillaMap);
            using (Graphics g = Graphics.FromImage(mMapWithStaticObjects))
            {
                // With an empty map the raw tiles are painted white before the overlays are drawn.
                if (mEmptyMap)
                    g.Clear(Color.White);
                if (AGS.ExternMDS != null)
                    DigitalObjects.DrawDigitMap(g, Coords);
                if (AGS.PoiDS != null)
                    PoiDrawObject.DrawPOIPoints(g, Coords, poiReload);
            }
            mMapa = new Bitmap(mMapWithStaticObjects);
            using (Graphics g = Graphics.FromImage(mMapa))
            {
                LayersLst.ShowLayers(g, Coords);
                if (mScale)
                    DrawScale(g);
                if (EditorMode)
                    mEditor.Show(g, Coords);
            }

            MapaPBox.Image = mMapa;
            // Panel z opcjami przesuwany za oknem mapy
            EditorPanel.Left = MapaPBox.Width / 2 - EditorPanel.Width / 2;
        }

        /// <summary>
        /// Fits the view to the bounding rectangle of objects of the given types.
        /// </summary>
        public void MapShowVisibleObjects(MapObjType[] types)
        {
            LonLat upL = new LonLat();
            LonLat downR = new LonLat();
            LayersLst.GetRectFromObjects(types,ref upL, ref downR);
            MapShowArea(upL, downR);
        }

        /// <summary>   
        /// Dorozumiewa sie jakie obiekty maja byc oblokowane i podswietlone i je oglada
        /// </summary>   
        public void MapWatchObjects()
        {
            // Draws the watched layers onto the current mMapa. When ShowWatchLayers returns false,
            // the view is refitted to the watched objects. Otherwise the same view is shown again
            // with clearW false, so the watch flags survive. A zero-size box or a missing map
            // skips everything.
            if (mMapa == null)
                return;
            if (MapaPBox.Width == 0 || MapaPBox.Height == 0)
                return;
            MapaPBox.SuspendLayout();
            Graphics g = Graphics.FromImage(mMapa);
            bool visOk = LayersLst.ShowWatchLayers(g, Coords);
            if (!visOk)
                ShowWatchingObjects();
            else
            {
                MapShowParams p = PrepareMapParams(Coords.MidPointLL, ZoomSL.Value);
                ShowMap(p, false);
            }
            MapaPBox.ResumeLayout();
        }

        /// <summary>
        /// Na rectangle obrysowujaca obiekty z obserwowanych warstw.
        /// </summary>
        public void ShowWatchingObjects()
        {
            // Uses the overload without types and clearW false, so LayersLst.ClearWatching is not
            // called during the fit.
            LonLat upL = new LonLat();
            LonLat downR = new LonLat();
            LayersLst.GetRectFromObjects(ref upL, ref downR);
            MapShowArea(upL, downR, false);
        }

        /// <summary>
        /// Na rectangle obrysowujaca obiekt.
        /// </summary>
        public void ShowObjectOnMap(MapObject ob)
        {
            // These starting corners are passed by ref to the object. If they come back unchanged,
            // each sum of absolute values is 360, which is above 350, so MapShowArea returns
            // without changing the view.
            LonLat upL = new LonLat();
            LonLat downR = new LonLat();
            upL.Latitude = -180;
            upL.Longitude = 180;
            downR.Latitude = 180;
            downR.Longitude = -180;
            ob.GetRectFromObject(ref upL, ref downR);
            MapShowArea(upL, downR);
        }

        /// <summary>
        /// Na rectangle obrysowujaca obiekt.
        /// </summary>
        public void ShowObjectOnMap(MapObject ob, int zoom)
        {
            // Centres on the object's rectangle at a fixed zoom. The slider takes p.Zoom, which
            // PrepareMapParams has already clamped to 3..Def.ZoomMax.
            LonLat upL = new LonLat();
            LonLat downR = new LonLat();
            upL.Latitude = -180;
            upL.Longitude = 180;
            downR.Latitude = 180;
            downR.Longitude = -180;
            ob.GetRectFromObject(ref upL, ref downR);
            LonLat mid = Coords.MiddleFromArea(upL, downR);
            MapShowParams p = PrepareMapParams(mid, zoom);

            ZoomSL.Value = p.Zoom;
            ZoomSL.Text = ZoomSL.Value.ToString();

            ShowMap(p);
        }

        /// <summary>
        /// Same as ShowObjectOnMap, but over every object of one layer.
        /// </summary>
        public void ShowLayerOnMap(Layer layer)
        {
            LonLat upL = new LonLat();
            LonLat downR = new LonLat();
            upL.Latitude = -180;
            upL.Longitude = 180;
            downR.Latitude = 180;
            downR.Longitude = -180;
            layer.GetRectFromObjects(ref upL, ref downR);
            MapShowArea(upL, downR);
        }

        /// <summary>
        /// Pokazuje nowa mapę centrowaną na argumencie.
        /// </summary>
        /// <param name="upL">Lewy, górny punkt obszaru.</param>
        /// <param name="downR">Prawy, dolny punkt obszaru.</param>
        public void MapShowArea(LonLat upL, LonLat downR)
        {
            MapShowArea(upL, downR, true);
        }
        /// <summary>
        /// Ignores rectangles where the absolute latitudes or longitudes of both corners add up to
        /// more than 350, and ignores a zero-size box. Otherwise it centres between the corners and
        /// lets Coords.FindZoom choose the zoom for the current box size. For example, corners at
        /// latitudes 54 and 49 sum to 103 and pass.
        /// </summary>
        public void MapShowArea(LonLat upL, LonLat downR, bool clearW)
        {
            if (Math.Abs(upL.Latitude) + Math.Abs(downR.Latitude) > 350)
                return;
            if (Math.Abs(upL.Longitude) + Math.Abs(downR.Longitude) > 350)
                return;

            if (MapaPBox.Width == 0 || MapaPBox.Height == 0)
                return;

            LonLat mid = Coords.MiddleFromArea(upL, downR);
            MapShowParams p = PrepareMapParams(mid, ZoomSL.Value);

            MapCtrlParams pp = new MapCtrlParams();
            pp.LeftUpCorner = upL;
            pp.RightDownCorner = downR;
            pp.Res = p.Res;
            p.Zoom = Coords.FindZoom(pp);

            // The slider is updated before ShowMap so the history entry and later reads agree.
            // Refresh repaints it at once, before the load starts.
            ZoomSL.Value = p.Zoom;
            ZoomSL.Refresh();
            ZoomSL.Text = ZoomSL.Value.ToString();
            ShowMap(p, clearW);
        }

        /// <summary>
        /// Pobiera mapę wraz z obiektami (nie odświeżając kontrolki mapy).
        /// </summary>
        /// <param name="types">Typy obiektów do pobranai (focus na nie)</param>
        /// <param name="width">Szerokość obrazka mapy</param>
        /// <param name="height">Wysokość obrazka mapy</param>
        public Image GetMapWithVisibleObjects(MapObjType[] types, int width, int height)
        {
            // Renders off screen at the requested size. The displayed map, Coords and history are
            // not touched.
            LonLat upL = new LonLat();
            LonLat downR = new LonLat();
            LayersLst.GetRectFromObjects(types, ref upL, ref downR);
            return GetMapArea(upL, downR, width, height);
        }

        /// <summary>
        /// Tests against the current centre and slider zoom at the current box size.
        /// </summary>
        public bool VisibleMapContainsLL(LonLat point)
        {
            MapShowParams p = PrepareMapParams(Coords.MidPointLL, ZoomSL.Value);
            return Coords.VisibleMapContainsLL(point, p);
        }
        /// <summary>
        /// Pobiera mapę wraz z obiektami (nie odświeżając kontrolki mapy).
        /// </summary>
        /// <param name="upL">Lewy, górny punkt obszaru.</param>
        /// <param name="downR">Prawy, dolny punkt obszaru.</param>
        /// <param name="width">Szerokość obrazka mapy</param>
        /// <param name="height">Wysokość obrazka mapy</param>
        private Image GetMapArea(LonLat upL, LonLat downR, int width, int height)
        {
            // Uses its own transform c so the displayed Coords stay as they are. The zoom 1 given
            // to PrepareMapParams is clamped to 3 and then replaced by FindZoom for the requested
            // width and height. Returns null for the same oversized rectangles that MapShowArea
            // ignores.
            if (Math.Abs(upL.Latitude) + Math.Abs(downR.Latitude) > 350)
                return null;
            if (Math.Abs(upL.Longitude) + Math.Abs(downR.Longitude) > 350)
                return null;

            MapCoordTransform c = new MapCenterCoordTr();
            LonLat mid = c.MiddleFromArea(upL, downR);

            MapShowParams p = PrepareMapParams(mid, 1);
            p.Res.SetRes(width, height);

            MapCtrlParams pp = new MapCtrlParams();
            pp.LeftUpCorner = upL;
            pp.RightDownCorner = downR;
            pp.Res = p.Res;
            p.Zoom = c.FindZoom(pp);

            return GetMap(p, c);
        }

        /// <summary>
        /// Pobiera mapę bez rysowania obiektów.
        /// </summary>
        /// <param name="p">Parametry jak dla innych, np. ShowMap</param>
        /// <returns>Bitmapa z obrazkiem</returns>
        private Image GetMap(MapShowParams p, MapCoordTransform coords)
        {
            // Returns null while the map is blocked. With mEmptyMap a blank bitmap of the query
            // size stands in for the fetched image. An exception from the source leaves Answer
            // null, so the method returns null.
            if (mBlockMap)
                return null;

            coords.SetCoords(p);
            MapParamsAndImage query = new MapParamsAndImage(p);
            try
            {
                if (mEmptyMap)
                {
                    query.Answer = new MapImage();
                    query.Answer.MapImg = new Bitmap((int)query.Query.Size.Width, (int)query.Query.Size.Height);
                }
                else
                    query.Answer = mMapSource.GetMapImage(query.Query);
            }
            catch (Exception)
            {
            }

            // Digital map, POI and layers are drawn with the local transform, so they line up with
            // this picture and not with the control.
            if (query.Answer != null && query.Answer.MapImg != null)
            {
                Graphics g = Graphics.FromImage(query.Answer.MapImg);
                if (mEmptyMap)
                    g.Clear(Color.White);
                if (AGS.ExternMDS != null)
                    DigitalObjects.DrawDigitMap(g, coords);
                if (AGS.PoiDS != null)
                    PoiDrawObject.DrawPOIPoints(g, coords, false);
                LayersLst.ShowLayers(g, coords);
            }

            return query.Answer != null ? query.Answer.MapImg : null;
        }

        #endregion

        #region Publiczne właściwości

        /// <summary>
        /// Rodzaj mapy, edytor area.
        /// </summary>
        public bool EditorMode { get { return IsEditorMode(mMoveMode); } }
        /// <summary>
        /// Zwraca bieżącą bitmapę bez latajacych samochodów - całe tło mapy.
        /// </summary>
        [Description("Zwraca bitmapę mapy")]
        public Bitmap MapBitmap { get { return mMapa != null ? new Bitmap(mMapa) : null; } }
        /// <summary>
        /// Flaga określająca, czy MapCtrl ma przechwycić focus po pobraniu mapy.
        /// </summary>
        [Description("Flaga przejmowania focusa. True to przejęcie focusa przez kontrolkę mapy po załadowaniu obrazka")]
        [DefaultValue(true)]
        public bool MapFocusOnComplete { get { return mFocusOnComplete; } set { mFocusOnComplete = value; } }
        /// <summary>
        /// Czy zostawić białe tło zamiast mapy.
        /// </summary>
        [Description("Flaga do wyświetlania pustej mapy, właściwie jednokolorowego tła zamiast mapy")]
        [DefaultValue(true)]
        public bool EmptyMap { get { return mEmptyMap; } set { mEmptyMap = value; } }

        /// <summary>
        /// Wartość bieżącego zoomu na suwaku.
        /// </summary>
        [Description("Aktualny zoom na suwaku")]
        public int MapZoomValue { get { return ZoomSL.Value; } }
        /// <summary>
        /// Kontroluje wygląd zoom-suwaka.
        /// </summary>
        [Description("Rodzaj obramowanie zoom-suwaka.")]
        [DefaultValue(eStyleBorderType.Solid)]
        public eStyleBorderType MapZoomBorder { get { return ZoomSL.BackgroundStyle.Border; } set { ZoomSL.BackgroundStyle.Border = value; } }
        /// <summary>
        /// Color zoom-suwaka.
        /// </summary>
        [Description("Kolor tła zoom-suwaka.")]
        public Color MapZoomBkgColor { get { return ZoomSL.BackgroundStyle.BackColor; } set { ZoomSL.BackgroundStyle.BackColor = value; } }

        /// <summary>
        /// Określa sposób wyświetlania współrzędnych geograficznych kursora.
        /// </summary>
        [Description("Tryb wyświetlania współrzędnych geograficznych kursora")]
        [DefaultValue(ECoordsType.DegDec)]
        public ECoordsType MapCoordsType { get { return mCoordsType; } set { mCoordsType = value; } }
        /// <summary>
        /// Widoczność zoom-suwaka.
        /// </summary>
        [Description("Suwak powiększania mapy - Widoczność")]
        [DefaultValue(true)]
        public bool MapSliderVisible { get { return ZoomSL.Visible; } set { ZoomSL.Visible = value; } }
        /// <summary>
        /// Włącza/wyłącza chmurki na mapie
        /// </summary>
        [Description("True to chmurki widoczne")]
        [DefaultValue(true)]
        public bool MapShowHints { get { return mShowHints; } set { mShowHints = value; } }
        /// <summary>
        /// Włącza/wyłącza chmurki na mapie dla obszarów klienta. mShowHints == false
        /// </summary>
        [Description("Widoczne dymki dynamiczne ale tylko dla obszarów klienta. mShowHints==false, mShowAreasHints==true")]
        [DefaultValue(false)]
        public bool MapShowAreasHints { get { return mShowAreasHints; } set { mShowAreasHints = value; } }
        /// <summary>
        /// Określa sposób zachowania się mapy podczas myszowej akcji lewym klawiszem.
        /// </summary>
        [Description("Tryb działania mapy podczas przesuwania myszką z lewym przyciskiem")]
        [DefaultValue(EMoveMouseMapMode.Default)]
        public EMoveMouseMapMode MapMoveMode
        {
            get { return mMoveMode; }
            set
            {
                // The old mode goes to ShowMode, which refreshes the map when leaving an editor
                // mode. Assigning the same mode again still runs ChangeCursor and ShowMode.
                EMoveMouseMapMode old = mMoveMode;
                mMoveMode = value;
                ChangeCursor();
                ShowMode(old);
            }
        }
        /// <summary>
        /// True obrazek mapy w trakcie przesuwania.
        /// </summary>
        [Description("True to tryb przesuwania obrazka mapy.")]
        [DefaultValue(false)]
        public bool MovingPicture { get { return mMovingPicture; } }
        /// <summary>
        /// Bieżący obszar do edycji (Tryb EditorPolygon0).
        /// </summary>
        [Description("Obszar do edycji")]
        public BaseArea EditedArea { get { return mEditedArea; } set { mEditedArea = value; } }
        /// <summary>
        /// Bieżący edytor area (Tryb EditorPolygon0).
        /// </summary>
        [Description("Obiekt edytora")]
        public IAreaEditor EditorObj { get { return mEditor; } set { mEditor = value; } }

        /// <summary>
        /// Określa pozycjonowanie i łączenie ramek. on true
        /// </summary>
        [Description("Pozycjonowanie i łączenia ramek. true/on")]
        [DefaultValue(true)]
        public bool FramesPositioning { get { return LayersLst.FramesPositioning; } set { LayersLst.FramesPositioning = value; } }


        /// <summary>
        /// Shows or hides the animation controls docked under the map.
        /// </summary>
        public bool AnimationPanelVisible { get { return AnimationPanel.Visible; } set { AnimationPanel.Visible = value; } }
        /// <summary>
        /// Setting true makes the next Completed draw the thick centre cross once.
        /// </summary>
        public bool MapCrossVisible { get { return mCross; } set { mCross = value; } }
        public bool MapScaleVisible { get { return mScale; } set { mScale = value; } }

        #endregion Publiczne właściwości

        #region Obsługa edytora.
    
        /// <summary>
        /// Wywoływana przez przycisk Akceptuj lub z zewnątrz. Zgłasza zdarzenie, że chcemy zatwierdzic edytowany obszar.
        /// </summary>
        public void AcceptEdit()
        {
            // Needs mEditor to be set. The editor's points replace the PointList of mEditedArea
            // itself, or of a new BaseArea when none is edited, before OnMapEditorAcceptPts fires.
            // The area type follows the editor's runtime type. An editor of none of the three
            // types keeps the existing AreaType.
            AreaEditorEventArgs args = new AreaEditorEventArgs();
            args.Area = mEditedArea;
            if (args.Area == null)
                args.Area = new BaseArea();
            args.Area.PointList = mEditor.GetPoints();

            if (mEditor is CircleEditor)
                args.Area.AreaType = AreaTypes.Circle;
            if (mEditor is PolygonEditor)
                args.Area.AreaType = AreaTypes.Polygon;
            if (mEditor is PolyLineEditor)
                args.Area.AreaType = AreaTypes.PolyLine;

            MapEditorAcceptPts(args);
        }
        #endregion
        /// <summary>
        /// Adds a ButtonX at the top right of panel1 and shifts every existing dynamic button left
        /// by the new width plus 6. For example, with panel1 796 wide and text given, the button is
        /// 110 wide and lands at x 680, and the others move 116 to the left. Without text it is an
        /// icon-only 26×26 button. SetChildIndex 0 puts it at the front of the z-order, over
        /// MapaPBox.
        /// </summary>
        public IDynamicButton AddButton(string text, Image icon, Action clickAction)
        {
            if (clickAction == null)
                throw new ArgumentNullException("clickAction");

            ButtonX button = new ButtonX();
            button.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button.ColorTable = eButtonColor.BlueWithBackground;
            button.Image = icon;
            button.Name = "DynamicButton" + DynamicButtons.Count.ToString();
            button.Style = eDotNetBarStyle.StyleManagerControlled;
            // Max needs a non-empty list. The constructor's two seed entries provide that.
            button.TabIndex = DynamicButtons.Max(x => x.Button.TabIndex) + 1;
            button.Text = text ?? string.Empty;
            button.TextAlignment = eButtonTextAlignment.Left;
            button.Size = string.IsNullOrEmpty(text) ? new Size(26, 26) : new Size(110, 26);

            foreach(DynamicButton button2 in DynamicButtons)
                button2.Button.Location = new Point(button2.Button.Location.X - button.Size.Width - 6, button2.Button.Location.Y);

            // New buttons share the Y of the first entry, or 4 when the list is empty.
            int LocationY = DynamicButtons.Count > 0 ? DynamicButtons.First().Button.Location.Y : 4;
            button.Location = new Point(panel1.Size.Width - button.Size.Width - 6, LocationY);

            DynamicButton dynamicButton = new DynamicButton(button, clickAction);
            DynamicButtons.Add(dynamicButton);

            panel1.Controls.Add(button);
            panel1.Controls.SetChildIndex(button, 0);
            return dynamicButton;
        }
        #region Obsługa zdarzeń - myszy.

        /// <summary>
        /// Dostepnosc mapy dla poszczegolnych trybow pracy mapy
        /// </summary>
        private bool mNoPts { get { return mEditedArea != null && mEditedArea.NoPtsEdit; } }

        /// <summary>
        /// Obsługa scrolla myszki. Zoom in & out, tylko gdy kursor jest nad mapą.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Parent_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Subscribed on Parent in MapCtrl_Load, so the point arrives in the parent's
            // coordinates and is converted through screen coordinates into MapaPBox coordinates.
            // Turning the wheel outside the map only resets mWheelPoint. Restarting Timer1 makes
            // quick notches add up: three notches within its 300 ms interval raise the zoom by 3
            // and cause a single fetch.
            mWheelPoint.X = -1;
            mWheelPoint.Y = -1;

            // Test blokady mapy - nie odświerzac podczas nawigacji.
            if (mBlockMap)
                return;
            System.Windows.Forms.Control c = sender as System.Windows.Forms.Control;
            if (c == null)
                return;
            Point screenPt = c.PointToScreen(new System.Drawing.Point(e.X, e.Y));
            Point cp = MapaPBox.PointToClient(screenPt);
            if (cp.X < 0 || cp.X > MapaPBox.Width)
                return;
            if (cp.Y < 0 || cp.Y > MapaPBox.Height)
                return;

            mWheelPoint.X = cp.X;
            mWheelPoint.Y = cp.Y;

            Timer1.Enabled = false;
            ZoomSL.Value = (e.Delta > 0) ? ZoomSL.Value + 1 : ZoomSL.Value - 1;

            Timer1.Enabled = true;
        }
        /// <summary>
        /// Timer zapobiega nadmiarowi pobierań dla danych z rolki myszki.
        /// Po jego upływie następuje przesunięcie środka mapy w kierunku kursora.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            // One-shot tick. The wheel pixel is converted with Coords, which still holds the old
            // zoom, so it gives the point that was really under the cursor. GetOffsetMid then
            // computes the new-zoom centre that keeps that point under the cursor.
            Timer1.Enabled = false;
            LonLat ll = new LonLat();
            Coords.Pix2LLAndTile(mWheelPoint.X, mWheelPoint.Y, ref ll);
            LonLat mid = GetOffsetMid(ll);
            MapShowMidPoint(mid);
        }

        /// <summary>
        /// Oblicza nowy środek.
        /// </summary>
        /// <param name="mid">Bierzący środek mapy.</param>
        /// <returns></returns>
        private LonLat GetOffsetMid(LonLat mid)
        {
            // Builds a temporary view centred on the cursor's LL at the new zoom and mirrors the
            // cursor offset through the box centre. For example, an 800×400 box with the cursor at
            // (500,250) gives offset (100,50) and mirrored pixel (300,150). The LL found there
            // becomes the centre, which puts the cursor's LL back at (500,250).
            MapShowParams p = PrepareMapParams(mid, ZoomSL.Value);
            MapCenterCoordTr ct = new MapCenterCoordTr();
            ct.SetCoords(p);

            LonLat ramid = new LonLat();
            Point midPixP = new Point(MapaPBox.Width / 2, MapaPBox.Height / 2);
            Point midWhell = new Point(mWheelPoint.X - midPixP.X, mWheelPoint.Y - midPixP.Y);   // Punkt klikniecia wzgledem srodka
            Point mid2 = new Point(midPixP.X - midWhell.X, midPixP.Y - midWhell.Y);
            ct.Pix2LLAndTile(mid2.X, mid2.Y, ref ramid);

            return ramid;
        }

        /// <summary>
        /// Load
        /// </summary>
        private void MapCtrl_Load(object sender, EventArgs e)
        {
            // Hyperlink on website
            LinkLabelAuthors.Links.Add(0, 0, @"http://www.openstreetmap.org/copyright");
            // Rolka myszki
            this.Parent.MouseWheel += Parent_MouseWheel;
            // The wheel handler needs Parent to be non-null at Load. The zoom is pushed into
            // Coords before the DesignMode check.
            Coords.SetZoom(ZoomSL.Value);
            if( DesignMode )
                return;
            ZoomSL.Visible = MapSliderVisible;
            // The cursors are embedded resources found through this type's namespace. They must
            // exist before ChangeCursor runs for MoveMap or the zoom modes.
            mCurZoomPlus = new System.Windows.Forms.Cursor(this.GetType(), "Resources.ZoomPlus.cur");
            mCurHandOpen = new System.Windows.Forms.Cursor(this.GetType(), "Resources.HandOpen.cur");
            mCurHandClose = new System.Windows.Forms.Cursor(this.GetType(), "Resources.HandClose.cur");
            mCurZoomMinus = new System.Windows.Forms.Cursor(this.GetType(), "Resources.ZoomMinus.cur");

            // The attribution link is shown only with the alternative map. ShowMap repeats this
            // check on every load.
            bool useAlternative = AGS.Config.GetValue("/Main/Maps/UseAlternativeMap", false);
            LinkLabelAuthors.Visible = useAlternative;
        }

        private void LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the link data with the shell. The data is the URL added in MapCtrl_Load.
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
        }

        /// <summary>
        /// Nastąpiła zmiana wartości na suwaku.
        /// </summary>
        private void ZoomSL_ValueChanged(object sender, EventArgs e)
        {
            // Updates only the caption. A new map is fetched on MouseUp, after the wheel timer, or
            // by explicit calls.
            ZoomSL.Text = ZoomSL.Value.ToString();
        }

        /// <summary>
        /// Nastąpiło puszczenie myszki nad suwakiem. Pobier nowa mapę.
        /// </summary>
        private void ZoomSL_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the slider reloads at the current centre with the slider's zoom.
            MapShowParams p = PrepareMapParams(Coords.MidPointLL, ZoomSL.Value);
            ShowMap(p);
        }

        /// <summary>
        /// Początek przesuwania obrazka mapy.
        /// </summary>
        private void MapaPBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the press point, clears the resize flag and hides the tooltip. In ZoomMinus,
            // a left press at slider value 7 gives 6 and recentres on the clicked LL. In editor
            // modes, a press on an existing vertex first rebuilds mMapa from mVanillaMap
            // (SetBmpMapa), then the editor gets the press.
            mOrgiPoint.X = e.X;
            mOrgiPoint.Y = e.Y;
            mNoMove = false;
            mTT.Hide();

            if( mMoveMode == EMoveMouseMapMode.CacheArea || mMoveMode == EMoveMouseMapMode.ViewArea )
                mArea.MouseDown(e, MapaPBox);

            if (MapaPBox.Cursor == mCurHandOpen)
                MapaPBox.Cursor = mCurHandClose;
            if (mMoveMode == EMoveMouseMapMode.ZoomMinus && e.Button == MouseButtons.Left)
            {
                Coords.Pix2LLAndTile(e.X, e.Y, ref mLLOverMouse);
                LonLat mid1 = mLLOverMouse;
                int v = --ZoomSL.Value;
                MapShowMidPoint(mid1, v);
            }
            if (mMoveMode == EMoveMouseMapMode.ZoomPlus && e.Button == MouseButtons.Left)
            {
                Coords.Pix2LLAndTile(e.X, e.Y, ref mLLOverMouse);
                LonLat mid1 = mLLOverMouse;
                int v = ++ZoomSL.Value;
                MapShowMidPoint(mid1, v);
            }

            if (EditorMode)
            {
                if(mEditor.MouseDownOnAreaPoint(e))
                    SetBmpMapa();
                mEditor.MouseDown(e, MapaPBox);
            }
        }

        /// <summary>
        /// W trakcie działań myszką na mapie.
        /// </summary>
        private void MapaPBox_MouseMove(object sender, MouseEventArgs e)
        {
            
            // Moving over the map gives the slider focus, so key presses reach ZoomSL_KeyDown,
            // which forwards them as OnMapKeyDown.
            if (!ZoomSL.Focused)
                ZoomSL.Focus();

            // The cursor LL is refreshed and reported on every move, whatever the mode or button.
            TilePoint tilepnt = Coords.Pix2LLAndTile(e.X, e.Y, ref mLLOverMouse);
            LonLatChange(new LonLatEventArgs(mLLOverMouse));

            // Hover hints run only with no button pressed and in Default, MoveMap or AddCircle2.
            // mShowHints looks at all layers and takes precedence. The areas-only lookup runs only
            // when it is off.
            if (mShowHints)
            {
                if ((mMoveMode == EMoveMouseMapMode.Default
                    || mMoveMode == EMoveMouseMapMode.MoveMap
                    || mMoveMode == EMoveMouseMapMode.AddCircle2)
                    && (e.Button == System.Windows.Forms.MouseButtons.None)
                    && mMapa != null)
                {
                    if (mMoveCnt++ % 2 == 1)   // Parzyste - wyswietl, nieparzyste wywal do kosza
                    {
                        string toolTipTxt = LayersLst.FindToolTip(e.X, e.Y);
                        if (toolTipTxt == null)
                            mTT.Hide();
                        else
                            mTT.ShowMe(sender as Control, e.X, e.Y, toolTipTxt);
                    }
                }
            }
            else if (mShowAreasHints)
            {
                if ((mMoveMode == EMoveMouseMapMode.Default
                    || mMoveMode == EMoveMouseMapMode.MoveMap
                    || mMoveMode == EMoveMouseMapMode.AddCircle2)
                    && (e.Button == System.Windows.Forms.MouseButtons.None)
                    && mMapa != null)
                {
                    if (mMoveCnt++ % 2 == 1)   // Parzyste - wyswietl, nieparzyste wywal do kosza
                    {
                        string toolTipTxt = LayersLst.FindToolTipAreasOnly(e.X, e.Y);
                        if (toolTipTxt == null)
                            mTT.Hide();
                        else
                            mTT.ShowMe(sender as Control, e.X, e.Y, toolTipTxt);
                    }
                }
            }


            // Moves the editor does not consume drag the map instead.
            if (EditorMode && mMapa != null)
            {
                if (!mEditor.MouseMove(e, MapaPBox, mMapa))
                    DragMap(e.X - mOrgiPoint.X, e.Y - mOrgiPoint.Y);
            }
            // During a left drag the shifted picture is painted straight to the screen. Nothing is
            // fetched until MouseUp.
            if (mMoveMode == EMoveMouseMapMode.Default || mMoveMode == EMoveMouseMapMode.MoveMap)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    if (mMapa != null)
                    {
                        mMovingPicture = true;
                        DragMap(e.X - mOrgiPoint.X, e.Y - mOrgiPoint.Y);
                    }
            }

            // Debug readouts, shown only when Ctrl+Shift+Q has toggled ToolPanel on.
            if (ToolPanel.Visible)
            {
                label1.Text = "Środek: " + Coords.MidPointLL.ToString() + "  " + Coords.MidPoint.ToString();
                label2.Text = "Kursor: " + mLLOverMouse.ToString() + tilepnt.ToString();
                label3.Text = "Pixele:     X: " + e.X + "    Y: " + e.Y;
            }
            if (mMoveMode == EMoveMouseMapMode.CacheArea || mMoveMode == EMoveMouseMapMode.ViewArea)
                mArea.MouseMove(e, MapaPBox, MapaPBox.Image);
        }

        /// <summary>
        /// Podwójne kliknięcie w mapę. Zbliża mapę lub pokazuje obiekty zgrupowane w klastrze.
        /// </summary>
        private void MapaPBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // An OnMapDoubleClick handler can set the ref flag to false to stop the default
            // handling. A double click on a cluster (PointsExtPos with more than one object) fits
            // the view to its members. Otherwise the map zooms in by one and keeps the clicked
            // point under the cursor. Pix2LLAndTile still uses the old view because Coords changes
            // only in ShowMap.
            if (mMoveMode == EMoveMouseMapMode.Default || mMoveMode == EMoveMouseMapMode.MoveMap)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left && mMapa != null)
                {
                    if(OnMapDoubleClick != null)
                    {
                        LonLat zakl = new LonLat();
                        Coords.Pix2LLAndTile(e.X, e.Y, ref zakl);
                        bool procForGroupRecord = true;
                        OnMapDoubleClick(this, new LonLatEventArgs(zakl), ref procForGroupRecord );
                        if(!procForGroupRecord)
                            return;
                    }


                    MapObject obj = null;
                    MapObject obj2 = LayersLst.GetObjOnCursor(e.X, e.Y, out obj);
                    if (obj2 != null)
                    {
                        PointsExtPos pos = obj2 as PointsExtPos;
                        if (pos != null && pos.MapObjList.Count > 1)
                        {
                            ShowCumulationOnMap(pos.MapObjList);
                            return;
                        }
                    }

                    mWheelPoint.X = e.X;
                    mWheelPoint.Y = e.Y;
                    ZoomSL.Value++;

                    LonLat zak = new LonLat();
                    Coords.Pix2LLAndTile(mWheelPoint.X, mWheelPoint.Y, ref zak);
                    LonLat mid1 = GetOffsetMid(zak);
                    MapShowMidPoint(mid1, ZoomSL.Value);
                }
            }
        }
        /// <summary>
        /// Zdarzenie pozwala określic akcje podczas przesuniecia mapy. Wywoluje odpowiednie procedury w zjaleznosci od trybu pracy
        /// mapy jaki zostal ustalony na kontrolce mapy.
        /// </summary>
        private void MapaPBox_MouseUp(object sender, MouseEventArgs e)
        {
            // After a resize the release only repaints. A move of more than 2 px in either axis in
            // Default or MoveMap is a pan. For example, press (100,100) and release (160,90) give
            // x -60 and y 10. The placeholder is drawn at (60,-10), and the centre moves by
            // (-60,10) pixels before the reload.
            mMovingPicture = false;
            if (mNoMove)
            {
                MapaPBox.Refresh();
                return;
            }

            int x = mOrgiPoint.X - e.X;
            int y = mOrgiPoint.Y - e.Y;
            mOrgiPoint = Point.Empty;
            ZoomSL.BackColor = Color.Transparent;
            if (MapaPBox.Cursor == mCurHandClose)
                MapaPBox.Cursor = mCurHandOpen;

            if (Math.Abs(x) > 2 || Math.Abs(y) > 2)
                if (mMoveMode == EMoveMouseMapMode.MoveMap || mMoveMode == EMoveMouseMapMode.Default)
                {
                    SetDragedBitmap(-x, -y);
                    Coords.MoveMiddlePoint(x, y, ZoomSL.Value);
                    MapShowParams p = PrepareMapParams(Coords.MidPointLL, ZoomSL.Value);
                    ShowMap(p);
                    return;
                }

            // A release within 2 px in Default is a click. Left or right picks the object under
            // the cursor. For an extended object, the base object's IdMO is copied into IdMO2 and
            // the extended object is reported. An empty spot is reported as null. MapRefresh then
            // shows the new selection.
            if (mMoveMode == EMoveMouseMapMode.Default)
            {
                if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                    if (mMapa != null)
                    {
                        MapObject obj1 = null;
                        MapObject obj = LayersLst.GetObjOnCursor(e.X, e.Y, out obj1);
                        if (obj != null)
                        {
                            if (obj1 != null)   // Extends object?
                            {
                                obj1.IdMO2 = obj.IdMO;
                                MapObjectClik(obj1, e);
                            }
                            else
                                MapObjectClik(obj, e);

                            MapRefresh();
                        }
                        else
                        {
                            MapObjectClik(null, e);
                            MapRefresh();
                        }
                    }
            }

            // modify is true for any movement. RefreshMove reloads at the moved centre. Refresh
            // only redraws overlays, and raises OnEdditedAreaChange only when something moved.
            if (EditorMode && mMapa != null)
            {
                SetDragedBitmap(-x, -y);
                bool modify = ((Math.Abs(x) == 0 && Math.Abs(y) == 0) ? false : true);
                RefreshMode refMode = mEditor.MouseUp(e, MapaPBox, Coords, modify);
                if (refMode == RefreshMode.RefreshMove)
                {
                    Coords.MoveMiddlePoint(x, y, ZoomSL.Value);
                    MapShowParams p = PrepareMapParams(Coords.MidPointLL, ZoomSL.Value);
                    ShowMap(p);
                }
                if (refMode == RefreshMode.Refresh)
                {
                    MapRefresh();
                    if (modify)
                        if (OnEdditedAreaChange != null)
                            OnEdditedAreaChange(this,EventArgs.Empty);
                }
            }

            // A rectangle smaller than 10 px in both directions is ignored. The lower-right corner
            // is the last pixel inside the rectangle, hence the -1. Only ViewArea acts on the
            // rectangle.
            if (mMoveMode == EMoveMouseMapMode.CacheArea || mMoveMode == EMoveMouseMapMode.ViewArea)
            {
                Rectangle outs = mArea.MouseUp(e);
                if (Math.Abs(x) < 10 && Math.Abs(y) < 10)
                    return;

                LonLat upL = new LonLat();
                LonLat downR = new LonLat();
                Coords.Pix2LL(outs.X, outs.Y, ref upL);
                Coords.Pix2LL(outs.X + outs.Width - 1, outs.Y + outs.Height - 1, ref downR);

                switch (mMoveMode)
                {
                    case EMoveMouseMapMode.ViewArea:
                        MapShowArea(upL, downR);
                        break;
                    default:	// Others = nothing
                        break;
                }
            }
            // Runs after the branches above, so in Default a right click can first report an
            // object click and then report a parking LL through the mouse-move event.
            if (mMoveMode == EMoveMouseMapMode.Default
                || mMoveMode == EMoveMouseMapMode.MoveMap
                || mMoveMode == EMoveMouseMapMode.AddCircle2)
            {
                if (e.Button == MouseButtons.Right)
                    if (mMapa != null)
                    {
                        LonLat zak = LayersLst.FindParking(e.X, e.Y);
                        if (zak != null)
                        {
                            LonLatChange(new LonLatEventArgs(zak));
                        }
                    }
            }
        }

        #endregion

        #region Zdarzenia - Wywołania.

        /// <summary>
        /// Zdarzenie - start i koniec generowania mapy.
        /// </summary>
        private void StartStop(bool isStart)
        {
            // Raised with true when a full load starts in ShowMap and with false from Completed.
            if (OnStartStopGenerate != null)
                OnStartStopGenerate(isStart);
        }

        /// <summary>
        /// Zdarzenie - Poprzednia i nastepna mapa.
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="count"></param>
        private void PrevNext(int idx, int count)
        {
            // Reports the history index and count after every full load.
            if (OnPrevNext != null)
                OnPrevNext(idx, count);
        }

        /// <summary>
        /// Zdarzenie - poruszenie sie myszka po mapie.
        /// </summary>
        private void LonLatChange(LonLatEventArgs arg)
        {
            if (OnMapMouseMove != null)
                OnMapMouseMove(this, arg);
        }

        /// <summary>
        /// Wywołanie zdarzenia
        /// </summary>
        /// <param name="args"></param>
        private void MapEditorAcceptPts(AreaEditorEventArgs args)
        {
            if (OnMapEditorAcceptPts != null)
                OnMapEditorAcceptPts(this, args);
        }


        private void MapObjectClik(MapObject arg, MouseEventArgs mArg)
        {
            // Clears the selection on every layer and marks the clicked object before subscribers
            // see it.
            LayersLst.UnSelectAll();
            if (arg != null)
                arg.SelectedExtra = true;   // Info o wskazaniu obiektu
            if (OnMapObjectClik != null)
                OnMapObjectClik(this, arg, mArg);
        }

        private void MapKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (OnMapKeyDown != null)
                OnMapKeyDown(this, e);
        }
        #endregion

        #region Metody prywatne.

        /// <summary>
        /// Reports the end of editing with the area id, or -1 when there is no saved area (see
        /// CancelBtn_Click).
        /// </summary>
        private void EndEditMode(int arg)
        {
            if (OnMapEndEditMode != null)
                OnMapEndEditMode(this, arg);
        }

        private void MapaPBox_Paint(object sender, PaintEventArgs e)
        {
        }

        #endregion

        #region Cross & Scale
        /// <summary>
        /// Własnosci celownika - do mapy a nie obrazka.
        /// </summary>
        /// <param name="g">Grafika do wystawienia.</param>
        /// <param name="len">Rozmiar.</param>
        private void Cross(Graphics g, int len)
        {
            Cross(g, len, Pens.Black, false);
        }

        /// <summary>
        /// Always centred on the box. A thick cross also stores the centre's LL, so ShowCrossOnLL
        /// can redraw it at that place after later moves.
        /// </summary>
        private void Cross(Graphics g, int len, Pen pen, bool thick)
        {
            System.Drawing.Point middle = new Point(MapaPBox.Width / 2, MapaPBox.Height / 2);
            if (thick)
            {
                mCrossLL = new LonLat(Coords.MidPointLL);
            }
            DrawCross(middle, g, len, pen, thick);
        }

        /// <summary>
        /// Pokazuje cross na współrzednych LL. Stosowane po zmianie LL w crossie.
        /// </summary>
        public void ShowCrossOnLL(Graphics g, int len, Pen pen, bool thick)
        {
            // Re-projects the stored LL with the current Coords, so after a pan the cross stays on
            // the same geographic point. Nothing is drawn before a thick cross has been placed.
            if (mCrossLL != null)
            {
                mCrossLL.SetPointXY(Coords.LL2Pixel(mCrossLL));
                Point onMap = mCrossLL.GetPointXY();
                DrawCross(onMap, g, len, pen, thick);
            }
        }

        /// <summary>
        /// Podstawowa procedura określająca wyglląd crossa.
        /// </summary>
        private void DrawCross(Point p1, Graphics g, int len, Pen pen, bool thick)
        {
            // A thick cross is a 9 px white halo reaching 2 px past each arm, then a 5 px line in
            // the pen's colour. A thin cross uses the pen's own width. For example, len 14 at
            // (400,200) draws arms from x 386 to 414, with the halo from 384 to 416.
            int Blink_thick = 4;
            Blink_thick = (Blink_thick / 2);
            float width = (thick) ? 5 : pen.Width;
            Pen pen2 = new Pen(pen.Color, width);
            Pen pen3 = new Pen(Brushes.White, 9);
            Point p1x = new Point(p1.X, p1.Y);
            Point p2x = new Point(p1.X, p1.Y);
            Point p1y = new Point(p1.X, p1.Y);
            Point p2y = new Point(p1.X, p1.Y);
            p1x.X -= len;
            p2x.X += len;
            p1y.Y -= len;
            p2y.Y += len;

            if (thick)
            {
                g.DrawLine(pen3, p1x.X - Blink_thick, p1x.Y, p2x.X + Blink_thick, p2x.Y);
                g.DrawLine(pen3, p1y.X, p1y.Y - Blink_thick, p2y.X, p2y.Y + Blink_thick);
            }
            g.DrawLine(pen2, p1x, p2x);
            g.DrawLine(pen2, p1y, p2y);
        }

        /// <summary>
        /// Rysowanie skali na aktualnej mapie. Skala dostosowana dla aktualnego zoom.
        /// </summary>
        /// <param name="g"></param>
        private void DrawScale(Graphics g)
        {
            // The bar starts 10 px from the left and bottom edges. Its length comes from a table
            // by slider zoom: 2000 km at 3 down to 1 km at 14, then 500 m down to 50 m at 15–18.
            // Any other zoom draws no scale.
            if (MapaPBox == null)
                return;
            Point pix0 = new Point(10, MapaPBox.Height - 10);
            LonLat lL0 = new LonLat();
            Coords.Pix2LL(pix0.X, pix0.Y, ref lL0);
            double len = 0.0;
            string lenStr = "";
            string lenStr2 = "";
            switch (ZoomSL.Value)
            {
                case 3:
                    len = 2000;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 4:
                    len = 1000;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 5:
                    len = 500;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 6:
                    len = 200;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 7:
                    len = 100;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 8:
                    len = 50;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 9:
                    len = 25;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 10:
                    len = 12;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 11:
                    len = 6;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 12:
                    len = 3;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 13:
                    len = 2;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 14:
                    len = 1;
                    lenStr = GetLenStr(len, true, out lenStr2);
                    break;
                case 15:
                    len = 0.5;
                    lenStr = GetLenStr(len, false, out lenStr2);
                    break;
                case 16:
                    len = 0.2;
                    lenStr = GetLenStr(len, false, out lenStr2);
                    break;
                case 17:
                    len = 0.1;
                    lenStr = GetLenStr(len, false, out lenStr2);
                    break;
                case 18:
                    len = 0.05;
                    lenStr = GetLenStr(len, false, out lenStr2);
                    break;
                default:
                    return;
            }

            // The end point lies len away on the same latitude. Its Y is forced onto the start row
            // so the bar stays horizontal.
            LonLat lL1 = LonLat.GetHorizonLongidude(lL0, len);
            Point pix1 = Coords.LL2Pixel(lL1);
            pix1.Y = pix0.Y;
            Point pix00 = new Point(pix0.X, pix0.Y - 7);
            Point pix11 = new Point(pix1.X, pix1.Y - 7);

            // Each segment is drawn first 4 px wide in white, then 2 px in black, so the bar reads
            // on dark tiles. The end ticks rise 7 px and the middle tick sits halfway.
            Pen penM = new Pen(Brushes.White);
            penM.Width = 4;
            g.DrawLine(penM, pix00, pix0);
            g.DrawLine(penM, pix0, pix1);
            g.DrawLine(penM, pix1, pix11);
            Pen pen = new Pen(Brushes.Black);
            pen.Width = 2;
            g.DrawLine(pen, pix00, pix0);
            g.DrawLine(pen, pix0, pix1);
            g.DrawLine(pen, pix1, pix11);
            int xx = pix00.X + (pix11.X - pix00.X) / 2;

            Point pix3 = new Point(xx, pix11.Y+3);
            Point pix4 = new Point(xx, pix1.Y);

            g.DrawLine(pen, pix3, pix4);
            // Labels sit 14 px above the tick tops, shifted 6 px left so they centre roughly on
            // the 0, half and full ticks.
            Point pix2 = new Point(pix11.X - 6, pix11.Y - 14);
            Point pixMinus = new Point(pix00.X - 6, pix11.Y - 14);
            Point pix5 = new Point(pix3.X - 6, pix11.Y - 14);
            Font font = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            g.DrawString(lenStr, font, Brushes.Black, pix2);
            g.DrawString(lenStr2, font, Brushes.Black, pix5);
            g.DrawString("0", font, Brushes.Black, pixMinus);
        }

        /// <summary>
        /// Kilometre lengths print as given, e.g. 100 gives "100 km" and "50". Metre lengths are
        /// multiplied by 1000, e.g. 0.5 gives "500 m" and "250". The half value uses the current
        /// culture, so 25 gives 12.5 with that culture's decimal separator.
        /// </summary>
        private string GetLenStr(double len, bool km, out string lenStr2)
        {
            string ret = "";
            if (km)
            {
                ret = string.Format("{0} km", len);
                lenStr2 = string.Format("{0}", len / 2);
            }
            else
            {
                ret = string.Format("{0} m", len * 1000);
                lenStr2 = string.Format("{0}", len * 1000 / 2);
            }
            return ret;
        }

        #endregion

        #region Prywatne metody.

        /// <summary>
        /// Reset obrazka mapy.
        /// </summary>
        private void MapCtrl_Resize(object sender, EventArgs e)
        {
            // Fetches nothing. The next ShowMap reloads, and the next MouseUp only repaints.
            mNoMove = true;
            ForceLoadMap = true;
        }

        /// <summary>
        /// Szykowanie parametrów mapy... może być wyprowadzona do MapInterface.
        /// </summary>
        /// <param name="middle"></param>
        /// <param name="zoom"></param>
        /// <returns></returns>
        private MapShowParams PrepareMapParams(LonLat middle, int zoom)
        {
            // Clamps zoom to 3..Def.ZoomMax, e.g. 2 becomes 3, and takes the resolution from the
            // current box size. Sizes stored in history are therefore replaced on revisit.
            MapShowParams p = new MapShowParams();
            if (zoom < 3)
                zoom = 3;
            if (zoom > Def.ZoomMax)
                zoom = Def.ZoomMax;
            p.Zoom = zoom;
            p.MiddlePoint.SetLonLat(middle);
            p.Res.SetRes(MapaPBox.Width, MapaPBox.Height);
            return p;
        }

        /// <summary>
        /// Metoda delegata do celów aktualizacji postępu pobierania tile.
        /// </summary>
        /// <param name="percent"></param>
        private void ProgressTiles(int percent)
        {
            // Tile progress comes from the UI thread through New_ProgressChanged. Calls from any
            // other thread are posted with BeginInvoke, so subscribers always run on the UI
            // thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ProgressTilesDelegate(ProgressTiles), percent);
            }
            else
                if (OnProgressGenerate != null)
                    OnProgressGenerate(percent);
        }

        /// <summary>
        /// Prośba o pobranie OSM default i foreground.
        /// </summary>
        /// <param name="p"></param>
        private void ShowMap(MapShowParams p)
        {
            ShowMap(p, true);
        }

        /// <summary>
        /// Pobiera nową mapę dopasowaną do rozmiaru kontrolki.
        /// </summary>
        /// <param name="p"></param>
        /// <param name="clearW"></param>
        private void ShowMap(MapShowParams p, bool clearW)
        {
            // Reads the map setting on every call. AGS.Config must be non-null here.
            bool useAlternative = AGS.Config.GetValue("/Main/Maps/UseAlternativeMap", false);
            LinkLabelAuthors.Visible = useAlternative;

            if (mBlockMap)
                return;


            if (mLastQuery == null || !mLastQuery.IsEqual(p))
                ForceLoadMap = true;

            // Same params and no forced reload: mMapa is rebuilt from the cached static bitmap
            // with scale and layers, with no fetch, no history entry and no progress events.
            if (!ForceLoadMap && mMapWithStaticObjects != null)
            {
                if(mLastQuery.Query.Size.Width > 0 && mLastQuery.Query.Size.Height > 0 )
                {
                    mMapa = new Bitmap((int)mLastQuery.Query.Size.Width, (int)mLastQuery.Query.Size.Height);
                    using (Graphics g = Graphics.FromImage(mMapa))
                    {
                        g.DrawImageUnscaled(mMapWithStaticObjects, 0, 0);
                        if (mScale)
                            DrawScale(g);
                        LayersLst.ShowLayers(g, Coords);
                    }
                    MapaPBox.Image = mMapa;
                    Cursor = Cursors.Default;
                    MapaPBox.Cursor = Cursors.Default;
                }
                return;
            }
            // Full reload. The superseded query's Flag is cleared before the new query replaces it
            // in mLastQuery.
            ForceLoadMap = false;

            Coords.SetCoords(p);
            if (mLastQuery != null)
                mLastQuery.Query.Flag = false; // poprzednie zapytanie nie jest już aktualne
            mLastQuery = new MapParamsAndImage(p);

            mLastQuery.Query.PercentDone = ProgressTiles;
            this.Cursor = Cursors.WaitCursor;
            MapaPBox.Cursor = Cursors.WaitCursor;

            // Like a browser history, loading a new view drops every entry after the current one.
            // For example, with 5 entries at index 2, entries 3 and 4 go, p is added and the index
            // becomes 3.
            if (!mFlagNextPrev)
            {
                if (mActIdxNextPrev < mPrevNextList.Count - 1)
                    mPrevNextList.RemoveRange(mActIdxNextPrev + 1, mPrevNextList.Count - (mActIdxNextPrev + 1));
                mPrevNextList.Add(p);
                mActIdxNextPrev = mPrevNextList.Count - 1;
            }
            mFlagNextPrev = false;
            PrevNext(mActIdxNextPrev, mPrevNextList.Count);

            // A zero-size box skips fetching and keeps the previous bitmaps.
            if (mLastQuery.Query.Size.Width > 0 && mLastQuery.Query.Size.Height > 0)
            {
                if (clearW)
                    LayersLst.ClearWatching();

                StartStop(true);

                mVanillaMap = new Bitmap((int)mLastQuery.Query.Size.Width, (int)mLastQuery.Query.Size.Height);
                mMapWithStaticObjects = new Bitmap((int)mLastQuery.Query.Size.Width, (int)mLastQuery.Query.Size.Height);
                mMapa = new Bitmap((int)mLastQuery.Query.Size.Width, (int)mLastQuery.Query.Size.Height);

                // At the same zoom, the picture on screen (a shifted one after a pan) is copied
                // into the new bitmaps as a placeholder while tiles load. With a new zoom, the
                // bitmaps start blank.
                if (mOldZoom == p.Zoom && MapaPBox != null && MapaPBox.Image != null)
                {
                    using (Graphics g = Graphics.FromImage(mVanillaMap))
                    {
                        if (mEmptyMap)
                            g.Clear(Color.White);
                        else
                            g.DrawImageUnscaled(MapaPBox.Image, 0, 0);
                    }

                    using (Graphics g = Graphics.FromImage(mMapWithStaticObjects))
                    {
                        g.DrawImageUnscaled(mVanillaMap, 0, 0);
                        if (AGS.ExternMDS != null)
                            DigitalObjects.DrawDigitMapNewQuery(mLastQuery.Query, g, Coords);
                        if (AGS.PoiDS != null)
                            PoiDrawObject.DrawPOIPointsNewQuery(mLastQuery.Query, g, Coords);
                    }
                    using (Graphics g = Graphics.FromImage(mMapa))
                    {
                        g.DrawImageUnscaled(MapaPBox.Image, 0, 0);
                        if (mScale)
                            DrawScale(g);
                        LayersLst.ShowLayers(g, Coords);
                    }
                }
                // Old workers are flagged before the queue is replaced, so their reports are
                // dropped in New_ProgressChanged.
                mOldZoom = p.Zoom;
                CancelWorkers();
                lock (mLockerList)
                {
                    mTileList = mMapSource.GetTilesList(mLastQuery.Query);
                    mTileListCnt = mTileList.Count;
                }
                // Six workers share one queue and fetch up to six tiles at a time.
                RunWorkers(6);
            }
            if (EditorMode)
                MapaPBox.Image = mVanillaMap;
        }

        /// <summary>
        /// Odtwarza bitmapę mapy z czystego tła mapy.
        /// </summary>
        private void SetBmpMapa()
        {
            // Rebuilds the displayed bitmap from raw tiles only, dropping layers and editor
            // graphics until the next redraw.
            mMapa = new Bitmap(mVanillaMap);
        }
        #endregion

        #region Background work
        /// <summary>
        /// Each worker is added to bgwList before it starts, so RunWorkerCompleted can count the
        /// batch down to zero.
        /// </summary>
        private void RunWorkers(int cnt)
        {
            for (int i = 0; i < cnt; i++)
            {
                BackgroundWorker bgw = new BackgroundWorker();
                bgw.WorkerReportsProgress = true;
                bgw.WorkerSupportsCancellation = true;
                bgw.DoWork += New_DoWork;
                bgw.RunWorkerCompleted += New_RunWorkerCompleted;
                bgw.ProgressChanged += New_ProgressChanged;
                bgwList.Add(bgw);
                bgw.RunWorkerAsync();
            }
        }
        /// <summary>
        /// CancelAsync only requests a stop. The list is emptied at once, so late completions of
        /// old workers find nothing to remove and do not count toward the new batch.
        /// </summary>
        private void CancelWorkers()
        {
            foreach (BackgroundWorker b in bgwList)
            {
                if (b.WorkerSupportsCancellation == true)
                {
                    b.CancelAsync();
                }
            }
            bgwList.Clear();
        }
        /// <summary>
        /// Runs on a pool thread at lowest priority. The head of the queue is taken under the lock,
        /// but the fetch runs outside it so the workers overlap. ProgressPercentage carries the
        /// tiles still queued, not a percentage, and UserState carries the tile.
        /// </summary>
        private void New_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
            System.Threading.Thread.Sleep(5);
            OneTileRequest tileReq = null;
            BackgroundWorker worker = (BackgroundWorker)sender;
            int actCount = mTileList.Count;
            while (actCount > 0)
            {
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    break;
                }

                lock (mLockerList)
                {
                    actCount = mTileList.Count;
                    if (actCount <= 0)
                        break;
                    tileReq = mTileList[0];
                    mTileList.RemoveAt(0);
                    actCount = mTileList.Count;
                }
                System.Threading.Thread.Sleep(5);
                MapTileExt retTile = mMapSource.GetMapOneTileImageOrDefault(tileReq);
                if (!worker.CancellationPending)
                    worker.ReportProgress(actCount, retTile);
                else
                    break;
            }
        }
        /// <summary>
        /// Runs on the UI thread. Queued count becomes a done percentage: 40 tiles with 30 still
        /// queued give (40-30)*100/40 = 25. The tile with layers goes into mMapa and is shown at
        /// once. The raw tile goes into mVanillaMap and mMapWithStaticObjects.
        /// </summary>
        private void New_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BackgroundWorker worker = ((BackgroundWorker)sender);
            if (worker.CancellationPending == true)
                return;

            MapTileExt retTile = null;
            if (e.UserState != null)
                retTile = e.UserState as MapTileExt;
            if (retTile == null)
                return;

            int actCount = e.ProgressPercentage;
            int percentRest = 0;
            if (mTileListCnt > 0)
                percentRest = (mTileListCnt - actCount) * 100 / mTileListCnt;

            if (worker.CancellationPending == true)
                return;
            ProgressTiles(percentRest);
            using (Graphics g = Graphics.FromImage(mMapa))
            {
                Bitmap aaa = PaintLayersOnTile(retTile);
                g.DrawImageUnscaled(aaa, retTile.PositionPx);

                if (MapaPBox != null)
                    MapaPBox.Image = mMapa;
            }
            using (Graphics g = Graphics.FromImage(mVanillaMap))
            {
                if (retTile.MapImage != null)
                    g.DrawImageUnscaled(retTile.MapImage, retTile.PositionPx);
            }
            using (Graphics g = Graphics.FromImage(mMapWithStaticObjects))
            {

                if (retTile.MapImage != null)
                    g.DrawImageUnscaled(retTile.MapImage, retTile.PositionPx);
            }
        }
        /// <summary>
        /// Draws the tile at its place on a full-size bitmap, draws every layer over it, and cuts
        /// out the TileSize square, so layer graphics crossing the tile edge are included. Each
        /// tile therefore costs one full-map bitmap.
        /// </summary>
        private Bitmap PaintLayersOnTile(MapTileExt t)
        {
            Bitmap newBmp = new Bitmap(mMapa.Width, mMapa.Height);
            Bitmap aTile = new Bitmap(Def.TileSize, Def.TileSize);
            Rectangle pix100 = new Rectangle(t.PositionPx, new Size(Def.TileSize, Def.TileSize));
            using (Graphics g = Graphics.FromImage(newBmp))
            {
                if (t.MapImage != null)
                    g.DrawImageUnscaled(t.MapImage, t.PositionPx);
                LayersLst.ShowLayers(g, Coords);
            }
            using (Graphics g = Graphics.FromImage(aTile))
            {
                g.DrawImage(newBmp, 0, 0, pix100, GraphicsUnit.Pixel);
            }
            return aTile;
        }
        /// <summary>
        /// Unhooks and disposes the worker. The last worker of the batch triggers Completed.
        /// </summary>
        private void New_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            bgwList.Remove(worker);
            worker.DoWork -= New_DoWork;
            worker.RunWorkerCompleted -= New_RunWorkerCompleted;
            worker.ProgressChanged -= New_ProgressChanged;
            worker.Dispose();
            if (bgwList.Count == 0)
                Completed();
        }
        #endregion

        #region Completed

        /// <summary>
        /// Unsubscribe events
        /// </summary>
        private void DisposeEvents()
        {
            // Undoes the wheel subscription made on Parent in MapCtrl_Load.
            if (this.Parent != null)
                this.Parent.MouseWheel -= Parent_MouseWheel;
        }

        /// <summary>
        /// Koniec pobierania wszystkich elementów np. OSM.
        /// </summary>
        private void Completed()
        {
            // Final pass after all tiles: restores the mode cursor and redraws digital map, POI
            // and scale into the static bitmap. mMapa is wiped and its layers redrawn only for an
            // empty map. The one-shot cross is drawn, the stored cross re-projected, and the
            // editor shape drawn last. Then generation is reported finished and the control is
            // unblocked.
            Cursor = Cursors.Default;
            ChangeCursor();
            using (Graphics g = Graphics.FromImage(mMapWithStaticObjects))
            {
                if (mEmptyMap)
                    g.Clear(Color.White);
                if (AGS.ExternMDS != null)
                    DigitalObjects.DrawDigitMapNewQuery(mLastQuery.Query, g, Coords);
                if (AGS.PoiDS != null)
                    PoiDrawObject.DrawPOIPointsNewQuery(mLastQuery.Query, g, Coords);
                if (mScale)
                    DrawScale(g);
            }
            using (Graphics g = Graphics.FromImage(mMapa))
            {
                if (mEmptyMap)
                {
                    g.Clear(Color.White);
                    LayersLst.ShowLayers(g, Coords);
                }
                if (AGS.ExternMDS != null)
                    DigitalObjects.DrawDigitMapNewQuery(mLastQuery.Query, g, Coords);
                if (AGS.PoiDS != null)
                    PoiDrawObject.DrawPOIPointsNewQuery(mLastQuery.Query, g, Coords);

                if (mCross)
                {
                    Cross(g, 14, Pens.Black, true);
                    mCross = false;
                }
                ShowCrossOnLL(g, 14, Pens.Black, true);
                if (mScale)
                    DrawScale(g);

                MapaPBox.Image = mMapa;
                // Panel z opcjami przesuwany za oknem mapy
                EditorPanel.Left = MapaPBox.Width / 2 - EditorPanel.Width / 2;
                if (EditorMode)
                    mEditor.Show(g, Coords);

                StartStop(false);
                BlockMap(false);
                if (mFocusOnComplete)
                    ZoomFocus();
            }
        }

        /// <summary>
        /// Sprawdza położenie kursora względem mapy.
        /// </summary>
        private void ZoomFocus()
        {
            if (ZoomSL.Focused)
                return;

            if (MapaPBox == null)
                return;

            Point currMapPoint = System.Windows.Forms.Cursor.Position;

            try
            {
                Point pos = MapaPBox.PointToClient(currMapPoint);
                if (pos.X < 0 || pos.X > MapaPBox.Width)
                    return;
                if (pos.Y < 0 || pos.Y > MapaPBox.Height)
                    return;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        #endregion

        #region Utilki

        /// <summary>
        /// Zmienia cursor.
        /// </summary>
        private void ChangeCursor()
        {
            // Editor, add and measure modes fall to the default arrow.
            switch (mMoveMode)
            {
                case EMoveMouseMapMode.CacheArea:
                    MapaPBox.Cursor = Cursors.Cross;
                    break;
                case EMoveMouseMapMode.Default:
                    MapaPBox.Cursor = Cursors.Default;
                    break;
                case EMoveMouseMapMode.MoveMap:
                    MapaPBox.Cursor = mCurHandOpen;
                    break;
                case EMoveMouseMapMode.ViewArea:
                    MapaPBox.Cursor = Cursors.Cross;
                    break;
                case EMoveMouseMapMode.ZoomPlus:
                    MapaPBox.Cursor = mCurZoomPlus;
                    break;
                case EMoveMouseMapMode.ZoomMinus:
                    MapaPBox.Cursor = mCurZoomMinus;
                    break;
                default:
                    MapaPBox.Cursor = Cursors.Default;
                    break;
            }
        }

        /// <summary>
        /// Add modes draw the editor's default shape, and Editor modes draw mEditedArea, both onto
        /// mMapa. EditorPanel is hidden when the area has no editable points (mNoPts) and in
        /// AddCircle2 or StartMeasure, and shown in the other editor modes, followed by MapRefresh.
        /// Leaving an editor mode hides the panel and refreshes to erase the shape.
        /// </summary>
        private void ShowMode(EMoveMouseMapMode oldMode)
        {
            if (mMoveMode == EMoveMouseMapMode.AddPolygon || mMoveMode == EMoveMouseMapMode.AddPolyLine ||
                mMoveMode == EMoveMouseMapMode.AddCircle || mMoveMode == EMoveMouseMapMode.AddCircle2 ||
                mMoveMode == EMoveMouseMapMode.StartMeasure)
            {
                mEditor.ShowDefault(Graphics.FromImage(mMapa), Coords);
                MapaPBox.Image = mMapa;
            }
            if (mMoveMode == EMoveMouseMapMode.EditorPolygon ||
                    mMoveMode == EMoveMouseMapMode.EditorPolyLine ||
                    mMoveMode == EMoveMouseMapMode.EditorCircle)
            {
                mEditor.ShowEditedArea(mEditedArea, Graphics.FromImage(mMapa), Coords);
                MapaPBox.Image = mMapa;
            }
            if (EditorMode)
            {
                if (mNoPts)
                {
                    EditorPanel.Visible = false;
                    return;
                }
                if (mMoveMode == EMoveMouseMapMode.AddCircle2 ||
                    mMoveMode == EMoveMouseMapMode.StartMeasure)
                    EditorPanel.Visible = false;
                else
                    EditorPanel.Visible = true;
                MapRefresh();
            }
            else
            {
                EditorPanel.Visible = false;
                if (IsEditorMode(oldMode))
                    MapRefresh();
            }
        }

        /// <summary>
        /// Przycisk - Anuluj.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Leaving editor mode first refreshes the map. Then -1 is reported when there is no
            // area or its IdArea is null.
            MapMoveMode = EMoveMouseMapMode.Default;
            int IdArea2 = -1;
            if (mEditedArea != null && !mEditedArea.IdArea.IsNull)
                IdArea2 = mEditedArea.IdArea.Value;
            EndEditMode(IdArea2);
        }

        /// <summary>
        /// Przycisk - Akceptuj.
        /// </summary>
        private void SaveBtn_Click(object sender, EventArgs e)
        {
            AcceptEdit();
        }

        /// <summary>
        /// Czy aktualny tryb zakwalifikuje się jako tryb edycji obszarou dla obszaru klienta.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private bool IsEditorMode(MapCtrl.EMoveMouseMapMode mode)
        {
            // True for the edit and add modes, EditorArea, AddCircle2 and StartMeasure. EditorMode
            // and ShowMode rely on this list.
            if (mode ==  EMoveMouseMapMode.EditorPolygon || mode == EMoveMouseMapMode.EditorPolyLine
                || mode == EMoveMouseMapMode.EditorCircle || mode == EMoveMouseMapMode.AddPolygon
                || mode == EMoveMouseMapMode.AddPolyLine || mode == EMoveMouseMapMode.AddCircle
                || mode == EMoveMouseMapMode.EditorArea || mMoveMode == EMoveMouseMapMode.AddCircle2
                || mMoveMode == EMoveMouseMapMode.StartMeasure)
                return true;

            return false;
        }

        /// <summary>
        /// Przesuwania obrazka mapy po ekranie/kontrolce.
        /// </summary>
        private void DragMap(int x, int y)
        {
            // Paints on the control surface (CreateGraphics) without changing Image, so MouseUp
            // decides what stays. For example, x 30 fills a 30 px strip on the left and y -20 a 20
            // px strip at the bottom. The white ZoomSL background marks the drag until MouseUp
            // resets it. In editor modes the shifted mMapa is also painted into mVanillaMap.
            ZoomSL.BackColor = Color.White;
            Graphics g = MapaPBox.CreateGraphics();

            Rectangle topRectangle, sideRectangle;
            if (x > 0)
                sideRectangle = new Rectangle(0, 0, x, MapaPBox.Height);
            else
                sideRectangle = new Rectangle(MapaPBox.Width + x, 0, -x, MapaPBox.Height);

            if (y > 0)
                topRectangle = new Rectangle(0, 0, MapaPBox.Width, y);
            else
                topRectangle = new Rectangle(0, MapaPBox.Height + y, MapaPBox.Width, -y);

            g.FillRectangle(mBrush, topRectangle);
            g.FillRectangle(mBrush, sideRectangle);
            g.DrawImage(mMapa, x, y);
            Cross(g, 10);
            if (EditorMode && mMapa != null)
            {
                Graphics bg = Graphics.FromImage(mVanillaMap);
                bg.FillRectangle(mBrush, topRectangle);
                bg.FillRectangle(mBrush, sideRectangle);
                bg.DrawImage(mMapa, x, y);
            }
        }


        /// <summary>
        /// Przekładanie mapy tj. bitmapy i odświerzanie kontrolki mapy pod wskazania myszki.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void SetDragedBitmap(int x, int y)
        {
            // Keeps the shifted picture on screen as the placeholder that ShowMap copies when the
            // zoom is unchanged. Uncovered edges stay transparent.
            if (MapaPBox.Image != null)
            {
                Bitmap b = new Bitmap(MapaPBox.Image.Width, MapaPBox.Image.Height);
                Graphics g = Graphics.FromImage(b);
                g.DrawImage(mMapa, x, y);

                MapaPBox.Image = b;
            }
        }

        /// <summary>
        /// Uniemożliwia używanie mapy.
        /// </summary>
        /// <param name="block"></param>
        private void BlockMap(bool block)
        {
            // Disabling the control also stops its mouse input until Completed unblocks it.
            mBlockMap = block;
            Enabled = !block;
        }

        /// <summary>
        /// Pobiera mapę z tablicy historii, używaną przez przyciski poprzedniej i nastepnej mapy.
        /// </summary>
        /// <param name="way"></param>
        private void MapView(int way)
        {
            MapView(way, true);
        }

        /// <summary>
        /// Pobiera mapę z tablicy historii, używaną przez przyciski poprzedniej i nastepnej mapy.
        /// </summary>
        /// <param name="way"></param>
        private void MapView(int way, bool watchClear)
        {
            // Moves only inside the list. For example, with 3 entries at index 2, +1 does nothing.
            // The stored params are rebuilt with the current box size.
            if (mActIdxNextPrev + way < mPrevNextList.Count && mActIdxNextPrev + way >= 0)
            {
                mActIdxNextPrev += way;
                mFlagNextPrev = true;
                MapShowParams p = mPrevNextList[mActIdxNextPrev];
                ZoomSL.Value = p.Zoom;

                MapShowParams p2 = PrepareMapParams(p.MiddlePoint, p.Zoom);
                ShowMap(p2, watchClear);
            }
        }

        /// <summary>
        /// Obsluga klawiszy suwaka zoomu
        /// </summary>
       private void ZoomSL_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key reaches OnMapKeyDown. Ctrl+Shift+Q also toggles the debug ToolPanel.
            MapKeyDown(sender,e);

            if (e.Control == true && e.Shift == true && e.KeyCode == Keys.Q)
                ToolPanel.Visible = !ToolPanel.Visible;
        }

        #region Debug

        private void button1_Click(object sender, EventArgs e)
        {
            // Toggles the layers' debug board. It shows only after the next redraw.
            LayersLst.DebugBoard = !LayersLst.DebugBoard;
        }

        #endregion

        #endregion
        #region ShowCumulationOnMap

        /// <summary>
        /// Pokazuje mapę obejmująca wszystkie obiekty w poszczególnych klastrach.
        /// </summary>
        /// <param name="oList">Lista obiektow do zobrazowania</param>
        private void ShowCumulationOnMap(List<MapObject> oList)
        {
            // Unites the rectangles of all objects in the cluster into one and fits the view to
            // it.
            LonLat upL = new LonLat();
            LonLat downR = new LonLat();
            upL.Latitude = -180;
            upL.Longitude = 180;
            downR.Latitude = 180;
            downR.Longitude = -180;
            foreach (MapObject ma in oList)
                ma.GetRectFromObject(ref upL, ref downR);
            MapShowArea(upL, downR);
        }

        #endregion # ShowCumulationOnMap

        #region Animacja tras

        /// <summary>
        /// Zegarek dla animacji tras
        /// </summary>
        private void TimerAnimation_Tick(object sender, EventArgs e)
        {
            // Setting the slider raises SliderAnimation_ValueChanged, which also draws the frame.
            // The timer stops once the index reaches the point count.
            mAnimIdx++;
            SliderAnimation.Value = mAnimIdx;
            if (mAnimIdx >= mAnimPointsCnt)
            {
                TimerAnimation.Enabled = false;
                return;
            }
            DrawAnimation();
        }

        /// <summary>
        /// Rysowanie "animacji" - pozycja własciwego obrazka tlo + latajacy samochodek
        /// </summary>
        private void DrawAnimation()
        {
            // Each frame starts from a fresh copy of mMapa, so earlier icon positions never stay
            // on the base map.
            LabelPointsFill();

            AnimPtsList.IconPointNrumber = mAnimIdx;
            mMapaAnim = new Bitmap(mMapa);
            Graphics g = Graphics.FromImage(mMapaAnim);

            AnimPtsList.ShowObj(g, Coords);

            MapaPBox.Image = mMapaAnim;
        }

        /// <summary>
        /// Start - play animacji
        /// </summary>
        private void PlayBtn_Click(object sender, EventArgs e)
        {
            // jesli pauza powroc
            if (mAnimIdx < mAnimPointsCnt)
            {
                // Resume path: continues from the slider position. After StopBtn_Click the index
                // is 0 and the count is PtsCount, so with any points a later play resumes from 0.
                mAnimIdx = SliderAnimation.Value;
                mAnimPointsCnt = AnimPtsList.PtsCount;
                TimerAnimation.Enabled = true;
                return;
            }

            // Z poczatka animacja
            RefreshMapView();

            // Restart path, taken when the index has reached the count, e.g. both 0 before the
            // first play. It reloads the current view and resets the slider range to 0..count.
            mAnimIdx = 0;
            mAnimPointsCnt = AnimPtsList.PtsCount;
            SliderAnimation.Minimum = 0;
            SliderAnimation.Maximum = mAnimPointsCnt;
            SliderAnimation.Step = 1;
            SliderAnimation.Value = 0;
            TimerAnimation.Enabled = true;
            LabelPointsFill();
        }

        /// <summary>
        /// StopBtn_Click resets the index to 0, so the following PlayBtn_Click plays from the first
        /// point.
        /// </summary>
        public void PlayAnimation()
        {
            //jesli animacja dziala przerwaj
            StopBtn_Click(null, null);
            // Start animacji
            PlayBtn_Click(null, null);
        }

        /// <summary>
        /// Stop animacji
        /// </summary>
        private void StopBtn_Click(object sender, EventArgs e)
        {
            // Resets to speed 9, which is 1×100 = 100 ms, and reloads the current view so the icon
            // disappears.
            TimerAnimation.Enabled = false;
            mAnimIdx = 0;
            mAnimPointsCnt = AnimPtsList.PtsCount;
            SliderAnimation.Minimum = 0;
            SliderAnimation.Maximum = mAnimPointsCnt;
            SliderAnimation.Step = 1;
            SliderAnimation.Value = 0;

            mInterval = 1;
            mSpeed = 9;
            mOffset = 100;

            TimerAnimation.Interval = mInterval * mOffset;
            LabelInterval.Text = string.Format("{0}", TimerAnimation.Interval);
            LabelSpeedFill();
            LabelPointsFill();

            RefreshMapView();
        }

        /// <summary>
        /// Przesuniecie suwaka
        /// </summary>
        private void SliderAnimation_ValueChanged(object sender, EventArgs e)
        {
            // Dragging the slider jumps the icon to that index, even while paused.
            mAnimIdx = SliderAnimation.Value;
            DrawAnimation();
        }

        /// <summary>
        /// Pauza animacji
        /// </summary>
        private void PauseBtn_Click(object sender, EventArgs e)
        {
            TimerAnimation.Enabled = false;
        }

        /// <summary>
        /// PRZYSPIESZENIE animacji - wg odstepu czasu
        /// </summary>
        private void ForwardBtn_Click(object sender, EventArgs e)
        {
            // Speed runs from 1 to 18, and the tick interval is mInterval×mOffset ms. Speeds 1–9
            // step by 100 ms from 900 to 100. Reaching 10 switches to 10 ms steps starting at 90,
            // down to 10 ms at 18. For example, 11 gives 80 ms.
            if (mSpeed >= 18)
                return;
            mSpeed++;
            if (mSpeed == 10)
            {
                mInterval = 9;
                mOffset = 10;
            }
            else
                mInterval--;
            TimerAnimation.Interval = mInterval * mOffset;
            LabelInterval.Text = string.Format("{0}", TimerAnimation.Interval);

            LabelSpeedFill();
            LabelPointsFill();
        }

        /// <summary>
        /// SPOWOLNIENNIE animacji - wg odstepu czasu
        /// </summary>
        private void BackwardBtn_Click(object sender, EventArgs e)
        {
            if (mSpeed <= 1)
                return;
            mSpeed--;
            // When the new speed is 10, it returns to 100 ms steps with mInterval 1. Otherwise the
            // interval grows one step, e.g. 9 → 8 gives 200 → 300 ms.
            if (mSpeed == 10)
            {
                mInterval = 1;
                mOffset = 100;
            }
            else
                mInterval++;
            TimerAnimation.Interval = mInterval * mOffset;
            LabelInterval.Text = string.Format("{0}", TimerAnimation.Interval);

            LabelSpeedFill();
            LabelPointsFill();
        }

        /// <summary>
        /// MAKS PRZYSPIESZENNIE animacji - wg odstepu czasu
        /// </summary>
        private void BtnMaxSpeed_Click(object sender, EventArgs e)
        {
            // Fastest setting: 1×10 = 10 ms per point.
            mSpeed = 18;
            mInterval = 1;
            mOffset = 10;
            TimerAnimation.Interval = mInterval * mOffset;
            LabelInterval.Text = string.Format("{0}", TimerAnimation.Interval);

            LabelSpeedFill();
            LabelPointsFill();
         }

        /// <summary>
        /// MIN SPOWOLNIENIE animacji - wg odstepu czasu
        /// </summary>
        private void BtnMinSpeed_Click(object sender, EventArgs e)
        {
            // Slowest setting: 9×100 = 900 ms per point.
            mSpeed = 1;
            mInterval = 9;
            mOffset = 100;
            TimerAnimation.Interval = mInterval * mOffset;
            LabelInterval.Text = string.Format("{0}", TimerAnimation.Interval);

            LabelSpeedFill();
            LabelPointsFill();
        }

        /// <summary>
        /// Wyświetla prędkość animacji
        /// </summary>
        private void LabelSpeedFill()
        {
            // For example, "9 / 18".
            LabelSpeed.Text = string.Format("{0} / 18", mSpeed);
        }

        /// <summary>
        /// Wyświetla numer bieżącego punktu animacji
        /// </summary>
        private void LabelPointsFill()
        {
            // Shows a 1-based index, e.g. index 0 of 25 reads "1  /  25".
            LabelPoints.Text = string.Format("{0}  /  {1}", mAnimIdx + 1, mAnimPointsCnt);
        }


        /// <summary>
        /// Timer interval in ms is mInterval×mOffset. mSpeed is only the displayed step from 1 to
        /// 18.
        /// </summary>
        int mInterval = 1;
        int mOffset = 100;
        int mSpeed = 9;

        /// <summary>
        /// Wyjdz z animacji
        /// </summary>
        private void BtnExitAnim_Click(object sender, EventArgs e)
        {
            // Stops, hides the panel and reloads the view.
            StopBtn_Click(null, null);
            AnimationPanel.Visible = false;
            RefreshMapView();
        }

        #endregion

        #region Buttons for area editor

        private void BtnCircle_Click(object sender, EventArgs e)
        {
            // ConvertEditor needs a current mEditor. A new area starts drawing with the default
            // view. An existing area takes the converted editor's points. Setting MapMoveMode then
            // redraws through ShowMode.
            mEditor = mEditor.ConvertEditor(AreaTypes.Circle);
            if (mEditedArea == null)
            {
                mEditor.SetDefaultView(false);
                MapMoveMode = EMoveMouseMapMode.AddCircle;
            }
            else
            {
                mEditedArea.PointList.Clear();
                mEditedArea.PointList.AddRange(mEditor.GetPoints());
                MapMoveMode = EMoveMouseMapMode.EditorCircle;
            }
        }

        private void BtnPolygone_Click(object sender, EventArgs e)
        {
            // Same flow as the circle button, for a polygon.
            mEditor = mEditor.ConvertEditor(AreaTypes.Polygon);
            if (mEditedArea == null)
            {
                mEditor.SetDefaultView(false);
                MapMoveMode = EMoveMouseMapMode.AddPolygon;
            }
            else
            {
                mEditedArea.PointList.Clear();
                mEditedArea.PointList.AddRange(mEditor.GetPoints());
                MapMoveMode = EMoveMouseMapMode.EditorPolygon;
            }
        }

        private void BtnPolyline_Click(object sender, EventArgs e)
        {
            // Same flow as the circle button, for a polyline.
            mEditor = mEditor.ConvertEditor(AreaTypes.PolyLine);
            if (mEditedArea == null)
            {
                mEditor.SetDefaultView(false);
                MapMoveMode = EMoveMouseMapMode.AddPolyLine;
            }
            else
            {
                mEditedArea.PointList.Clear();
                mEditedArea.PointList.AddRange(mEditor.GetPoints());
                MapMoveMode = EMoveMouseMapMode.EditorPolyLine;
            }
        }

        #endregion

        #region Openstreetmap / Emapa map sources

        private void OpenStreetMapBtn_Click(object sender, EventArgs e)
        {
            // true selects the alternative (OpenStreetMap) source.
            ChangeConfigMap(true);
        }

        private void EmapaBtn_Click(object sender, EventArgs e)
        {
            // false selects the other source, unless the permission check forces the alternative.
            ChangeConfigMap(false);
        }

        private void ChangeConfigMap(bool altMap)
        {
            // Without either map permission the alternative map is forced. The stored value is the
            // forced one, so a later start reads the same choice.
            var permitted = altMap;
            if (!BradeZaPermissions.Instance.TryIsPermitted(ClientPermission.MapsAlphaPermission) &&
                !BradeZaPermissions.Instance.TryIsPermitted(ClientPermission.MapsBetaPermission))
                permitted = true;

            AGS.Config.PutValue("/Main/Maps/UseAlternativeMap", permitted);
            ChangeMap(permitted);
        }

        public void ChangeMap(bool altMap)
        {
            // Applies the same forcing, updates both buttons, forces a full reload and notifies
            // the static callback. RefreshMapView then reloads the current history entry, or does
            // nothing when history is empty.
            var permitted = altMap;
            if (!BradeZaPermissions.Instance.TryIsPermitted(ClientPermission.MapsAlphaPermission) &&
                !BradeZaPermissions.Instance.TryIsPermitted(ClientPermission.MapsBetaPermission))
                permitted = true;

            OpenStreetMapBtn.Checked = permitted;
            EmapaBtn.Checked = !permitted;
            ForceLoadMap = true;
            if (DSetAlternativeMapOn != null) DSetAlternativeMapOn.Invoke(permitted);
            RefreshMapView();
        }

        #endregion

        #region override Dispose
        /// <summary>
        /// Czyszczenie zasobów używanych dynamicznie.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The wheel handler is removed from Parent only when components exist. The timers are
            // stopped after the base disposal.
            if (disposing)
            {
                if (components != null)
                {
                    DisposeEvents();
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            if (Timer1 != null)
                Timer1.Stop();

            if (TimerAnimation != null)
                TimerAnimation.Stop();

        }
        #endregion

    }
}
