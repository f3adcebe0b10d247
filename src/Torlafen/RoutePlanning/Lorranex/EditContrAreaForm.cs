/*
 * Shows a contractor's stored address and lets the user reposition or reshape the contractor's
 * first area on a map, then save it. The constructor connects the map control to its data source
 * and editor events. Load then runs SetupContent, which copies the address, clones the area into
 * mNewArea and loads its points from the database, geocodes the address into a marker on
 * mAreaLayer, and finally puts the map into the editor mode for the area type. Geocoding results
 * set per-field status icons, and every change of the edited area reverse-geocodes its centre into
 * LCrossAddress. When the map control raises its accept-points event, the edited points are
 * written back into mNewArea, saved as a modification and announced to other clients.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data.SqlTypes;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.CommonComp;
using Torlafen.MapControl;
using Torlafen.DBTools;
using Torlafen.LangTools;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using Torlafen.ResData.Properties;

using FentaTo.Log;
using FentaTo.Communication;

namespace Torlafen.RoutePlanning.Lorranex
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	partial class EditContrAreaForm :Form
	{
        /// <summary>
        /// Source of the read-only address fields and of the area being edited; SetupContent treats
        /// null as "nothing to show" and only refreshes the map.
        /// </summary>
        private LorranexContractor mContractor;
        /// <summary>
        /// Working copy of the contractor's first area: the map editor changes this clone and
        /// SaveArea persists it. It stays null when the contractor has no stored area, which
        /// EditAreaMode reports as a warning.
        /// </summary>
        private BaseArea mNewArea = null;
        /// <summary>
        /// Overlay that holds at most the one circle marker for the geocoded contractor address;
        /// panel1_Paint draws its legend swatch only when exactly one object is present.
        /// </summary>
        Layer mAreaLayer = new Layer();
        /// <summary>
        /// Last geocoding result, overwritten by both LocalizeContractorArea and LocalizeArea, so
        /// it reflects whichever ran most recently.
        /// </summary>
        Torlafen.MapInterface.GeocodePositionPoint mGP = null;

		/// <summary>
		/// InitializeComponent must run before the map calls below, because MapView is created
		/// there.
		/// </summary>
		public EditContrAreaForm(LorranexContractor contr)
		{
            mContractor = contr;
			InitializeComponent();
            MapView.SetMapSource(Maps.MInf.ModInfo.GetMapDataSource());
            // Accepting the editor's points leads to saving; moving or reshaping the edited area
            // leads to a reverse-geocoded address line.
            MapView.OnMapEditorAcceptPts += new AreaEditorDelegate(MapView_OnMapEditorAcceptPts);
            MapView.OnEdditedAreaChange += new EventHandler(MapView_OnEdditedAreaChange);
            Localize();
        }

        /// <summary>
        /// Reverse-geocodes the centre of the area being edited so the bottom label follows the
        /// area as it is dragged or resized.
        /// </summary>
        void MapView_OnEdditedAreaChange(object sender, EventArgs e)
        {
            // Relies on the map's editor object being an AreaEditor, whose CenterPoint gives the
            // area's current middle.
            LonLat center = (MapView.EditorObj as AreaEditor).CenterPoint;
            Degeocode(center.Longitude, center.Latitude);
        }

        /// <summary>
        /// Both address groups share one localized string per field, so each pair of labels is set
        /// in a single chained assignment.
        /// </summary>
        public void Localize()
        {
            // Without a localizer the design-time texts stay in place.
            if (LC.Localizer == null)
                return;

            LName.Text = LC.Localizer["CardFiles.LabelNameL2"];
            LContrPostCode.Text = LPostCode.Text = LC.Localizer["CardFiles.LabelPostCode"];
            LContrCity.Text = LCity.Text = LC.Localizer["CardFiles.LabelCity"];
            LContrStreet.Text = LStreet.Text = LC.Localizer["CardFiles.LabelStreet"];
            LContrStreetNumber.Text = LStreetNumber.Text = LC.Localizer["CardFiles.LabelStreetNumber"];
            
        }

		/// <summary>
		/// The image list is filled here, not in the designer, and its order is significant. The
		/// geocoding methods set label ImageIndex 0 for a matched field and 4 for an unmatched one,
		/// which are the first and fifth images added below; -1 shows no icon.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e)
		{
            StateImgList.Images.Add(Resources.OKCircle16);
            StateImgList.Images.Add(Resources.ErrorUser16);
            StateImgList.Images.Add(Resources.Car);
            StateImgList.Images.Add(Resources.AreaNotExist16);
            StateImgList.Images.Add(Resources.MapGlobeRed16);
            StateImgList.Images.Add(Resources.AutoGenRep16);
            StateImgList.Images.Add(Resources.ErrorCircle16);

            MapView.MapScaleVisible = true;
            MapView.MapSliderVisible = true;
            // The marker layer must be on the map before SetupContent puts the contractor marker
            // into it.
            MapView.LayersLst.Add(mAreaLayer);

            SetupContent();
        }

        /// <summary>
        /// Saving is not done here. It runs in MapView_OnMapEditorAcceptPts, which the map control
        /// calls through its OnMapEditorAcceptPts event.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            MapView.AcceptEdit();
        }

        /// <summary>
        /// Ignores the incoming event arguments and builds new ones around mNewArea, always as a
        /// modification, so SaveArea's branch for new areas is never taken from here.
        /// </summary>
        void MapView_OnMapEditorAcceptPts(object sender, AreaEditorEventArgs e)
        {
            AreaEditorEventArgs args = new AreaEditorEventArgs();
            args.Area = mNewArea;
            args.ModType = ModTypes.Modify;
            // Replaces the clone's points with the editor's current points before saving.
            args.Area.PointList = MapView.EditorObj.GetPoints();
            SaveArea(args);
        }

        private void OnBtnLocalizeClick(object sender, EventArgs e)
        {
            LocalizeArea();
        }

        /// <summary>
        /// Geocodes the read-only contractor address, marks each field with a status icon and
        /// returns the position for the marker. When the geocoder reports no match, it returns the
        /// fixed point (20.0, 51.0) without touching the icons. On any exception it logs, warns the
        /// user and returns null, and SetupContent then skips the marker.
        /// </summary>
        private LonLat LocalizeContractorArea()
        {
            List<Torlafen.MapInterface.PointToLocalize> pl = new List<Torlafen.MapInterface.PointToLocalize>();
            Torlafen.MapInterface.PointToLocalize p2l = new Torlafen.MapInterface.PointToLocalize();
            // The country is fixed; only the four address parts come from the form.
            p2l.Country = "Polska";
            p2l.Zip = TBoxContrPostCode.Text.Trim();
            p2l.City = TBoxContrCity.Text.Trim();
            p2l.Street = TBoxContrStreet.Text.Trim();
            p2l.StreetNumber = TBoxContrStreetNumber.Text.Trim();
            pl.Add(p2l);

            try
            {
                List<Torlafen.MapInterface.GeocodePositionPoint> gp = Maps.MInf.ModInfo.GetMapDataSource().Geocode(pl, false);
                mGP = gp[0];
                // Information is a set of GeocodeLevel flags, and zero means no level was matched.
                // For each non-empty field the icon is 0 when its flag is set and 4 otherwise. For
                // example, with zip and city filled and only the City flag returned, the post-code
                // label gets 4 and the city label gets 0; an empty street gets -1.
                if (mGP.Information > 0)
                {
                    if (p2l.Zip != string.Empty)
                        LContrPostCode.ImageIndex = (mGP.Information & Torlafen.MapInterface.GeocodeLevel.ZipCode) > 0 ? 0 : 4;
                    else LContrPostCode.ImageIndex = -1;

                    if (p2l.City != string.Empty)
                        LContrCity.ImageIndex = (mGP.Information & Torlafen.MapInterface.GeocodeLevel.City) > 0 ? 0 : 4;
                    else LContrCity.ImageIndex = -1;
                    if (p2l.Street != string.Empty)
                        LContrStreet.ImageIndex = (mGP.Information & Torlafen.MapInterface.GeocodeLevel.Street) > 0 ? 0 : 4;
                    else LContrStreet.ImageIndex = -1;

                    if (p2l.StreetNumber != string.Empty)
                        LContrStreetNumber.ImageIndex = (mGP.Information & Torlafen.MapInterface.GeocodeLevel.StreetNumber) > 0 ? 0 : 4;
                    else LContrStreetNumber.ImageIndex = -1;

                    return new LonLat(mGP.Longitude, mGP.Latitude);
                }
                else
                    return new LonLat(20.0, 51.0);
            }
            catch (Exception ex)
            {
                // Returning null here, not a default point, tells the caller that no marker should
                // be drawn.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.LocalizeError"], LC.Localizer["RoutePlan.Import"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return null;
            }

        }

        /// <summary>
        /// Geocodes the editable address fields, marks them with status icons, and moves the whole
        /// edited area so its centre lands on the found point. When nothing matches, the icons and
        /// the area are left unchanged.
        /// </summary>
        private void LocalizeArea()
        {
            List<Torlafen.MapInterface.PointToLocalize> pl = new List<Torlafen.MapInterface.PointToLocalize>();
            Torlafen.MapInterface.PointToLocalize p2l = new Torlafen.MapInterface.PointToLocalize();
            p2l.Country = "Polska";
            p2l.Zip = TBoxPostCode.Text.Trim();
            p2l.City = TBoxCity.Text.Trim();
            p2l.Street = TBoxStreet.Text.Trim();
            p2l.StreetNumber = TBoxStreetNumber.Text.Trim();
            pl.Add(p2l);

            try
            {
                List<Torlafen.MapInterface.GeocodePositionPoint> gp = Maps.MInf.ModInfo.GetMapDataSource().Geocode(pl, false);
                mGP = gp[0];
                if (mGP.Information > 0)
                {
                    if (p2l.Zip != string.Empty)
                        LPostCode.ImageIndex = (mGP.Information & Torlafen.MapInterface.GeocodeLevel.ZipCode) > 0 ? 0 : 4;
                    else LPostCode.ImageIndex = -1;
                    if (p2l.City != string.Empty)
                        LCity.ImageIndex = (mGP.Information & Torlafen.MapInterface.GeocodeLevel.City) > 0 ? 0 : 4;
                    else LCity.ImageIndex = -1;
                    if (p2l.Street != string.Empty)
                        LStreet.ImageIndex = (mGP.Information & Torlafen.MapInterface.GeocodeLevel.Street) > 0 ? 0 : 4;
                    else LStreet.ImageIndex = -1;
                    if (p2l.StreetNumber != string.Empty)
                        LStreetNumber.ImageIndex = (mGP.Information & Torlafen.MapInterface.GeocodeLevel.StreetNumber) > 0 ? 0 : 4;
                    else LStreetNumber.ImageIndex = -1;
 
                    // Translation, not re-centring point by point: the difference between the
                    // geocoded point and the area's current centre is added to every vertex. For
                    // example, a centre at (20.0, 51.0) and a result at (21.0, 52.2) shift each
                    // point by +1.0 longitude and +1.2 latitude, so the shape and size are kept.
                    LonLat l = MapView.EditedArea.GetMapObject(CacheRefreshType.NoRefresh).GetCenterObject();
                    double df_lon = mGP.Longitude - l.Longitude;
                    double df_lat = mGP.Latitude - l.Latitude;
                    // The points are changed in place on the area the map is editing, so they also
                    // change mNewArea when EditAreaMode has set it as EditedArea.
                    foreach (LonLat p in MapView.EditedArea.PointList)
                    {
                        Torlafen.MapInterface.PositionPoint pp = p as Torlafen.MapInterface.PositionPoint;
                        pp.Latitude += df_lat;
                        pp.Longitude += df_lon;
                    }
                    MapView.MapMoveMode = MapView.MapMoveMode;
                    MapView.EditorWindowVisibile = false;
                    // Updates the address line for the new position and centres the map there at
                    // the current zoom.
                    Degeocode(mGP.Longitude, mGP.Latitude);
                    MapView.MapShowMidPoint(new LonLat(mGP.Longitude, mGP.Latitude), MapView.MapZoomValue);
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.LocalizeError"], LC.Localizer["RoutePlan.Import"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
            }
        }

        /// <summary>
        /// Paints the legend swatch in groupBox2 with the contractor marker's own colours. It draws
        /// only when the contractor has a first area and the marker layer holds exactly the one
        /// marker SetupContent puts there.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            if (mContractor.AreasLst != null && mContractor.AreasLst.Count > 0 && mContractor.AreasLst[0] != null)
            {
                if (mAreaLayer.Count == 1)
                {
                    CircleArea ca = mAreaLayer[0] as CircleArea;
                    DrawCircle(e.Graphics, ca.Color, ca.FillColor);
                }
            }
        }

        /// <summary>
        /// Paints the legend swatch in groupBox4 with fixed colours: a red outline and a grey-blue
        /// fill.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            DrawCircle(e.Graphics, Color.Red, Color.FromArgb(185, 185, 205));
        }

        /// <summary>
        /// Sizes the ellipse from groupBox2 for both swatches, which works because both group boxes
        /// are 50 by 55.
        /// </summary>
        private void DrawCircle(Graphics g, Color border, Color fill)
        {
            using (Brush b = new SolidBrush(fill))
            {
                // With a 50 by 55 box the fill covers 38 by 38 pixels starting at (5, 10), leaving
                // room below the group box caption.
                g.FillEllipse(b, 5, 10, groupBox2.Width - 12, groupBox2.Height - 17);
            }

            using (Pen p = new Pen(border))
            {
                // The outline is one pixel smaller and one pixel further in (37 by 37 at (6, 11)),
                // so it sits on the edge of the fill.
                g.DrawEllipse(p, 6, 11, groupBox2.Width - 13, groupBox2.Height - 18);
            }

        }

        /// <summary>
        /// Reverse-geocodes one position into the one-line address shown at the bottom of the form;
        /// any failure is logged and clears the line.
        /// </summary>
        private void Degeocode(double lon, double lat)
        {
            try
            {
                List<Torlafen.MapInterface.PositionPoint> pp = new List<Torlafen.MapInterface.PositionPoint>();
                pp.Add(new Torlafen.MapInterface.PositionPoint(lon, lat));
                Torlafen.MapInterface.PointDescription pd = Maps.MInf.ModInfo.GetMapDataSource().Degeocode(pp, null)[0];
                // The city, street and house number may be missing from the result; GetName turns
                // them into empty text so the format still succeeds.
                LCrossAddress.Text = string.Format("p.{0}, gm.{1}, {2} {3} {4} {5}", pd.AreaName2, pd.AreaName3, pd.Zip, GetName(pd.City), GetName(pd.Street), GetName(pd.HouseNr));
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                LCrossAddress.Text = "";
            }
        }

        private string GetName(Torlafen.MapInterface.NamedPoint np)
        {
            if (np == null)
                return "";
            else
                return np.Name;

        }

        /// <summary>
        /// Fills both address groups with the contractor's address, prepares the working copy of
        /// the first area and its marker, then enters edit mode.
        /// </summary>
        private void SetupContent()
        {
            if (mContractor == null)
            {
                MapView.MapRefresh();
                return;
            }
        
            // The two name parts are shown on separate lines of the multiline box.
            TBoxName.Text = mContractor.NameP1 + Environment.NewLine + mContractor.NameP2;
            TBoxCity.Text = TBoxContrCity.Text = mContractor.City;
            TBoxPostCode.Text = TBoxContrPostCode.Text = mContractor.PostCode;
            TBoxStreet.Text = TBoxContrStreet.Text = mContractor.StreetAdr;
            TBoxStreetNumber.Text = TBoxContrStreetNumber.Text = mContractor.StreetNumber;

            // wyświetlenie danych uzyskanych w wyniku lokalizacji
            if (mContractor.AreasLst != null && mContractor.AreasLst.Count > 0 && mContractor.AreasLst[0] != null)
            {
                // Edits go to a clone, so the contractor's own area object is changed only through
                // its map object below.
                mNewArea = (BaseArea)mContractor.AreasLst[0].CloneObject();
                // Stored points replace whatever points the clone carried.
                GetAreaPoints();
                LonLat contrLoc = LocalizeContractorArea();
                if (contrLoc != null)
                {
                    // This overload always builds a circle marker at the geocoded point and
                    // assigns it to the contractor's original area object, not to the clone.
                    MapObject mapObj = GetMapObject(mContractor.AreasLst[0], contrLoc);
                    mapObj.DescVisible = false;
                    mapObj.FrameVisible = false;
                    // Clearing first keeps the layer at a single object, which panel1_Paint
                    // expects.
                    mAreaLayer.Clear();
                    mAreaLayer.Add(mapObj);
                }

                // Assigns a map object matching mNewArea's type. It can return null, for a circle
                // with fewer than two points or an unknown type, so the result is checked.
                MapObject mapObj2 = GetMapObject(mNewArea);
                if (mapObj2 != null)
                {
                    mapObj2.DescVisible = false;
                    mapObj2.FrameVisible = false;
                }
                // Zoom 14 centred on the first stored vertex, which for a circle is its centre.
                if (mNewArea.PointList.Count > 0)
                    MapView.MapShowMidPoint(mNewArea.PointList[0], 14);
            }
            else
                OnBtnLocalizeClick(null, null);
            // Without a stored area, mNewArea is still null at this point, so EditAreaMode shows
            // its warning and leaves the map in zoom mode.
            EditAreaMode();
        }

        /// <summary>
        /// Loads the stored vertices of the contractor's first area into mNewArea. Errors are
        /// logged and swallowed, which leaves whatever points had been loaded by then.
        /// </summary>
        private void GetAreaPoints()
        {
            SqlStmt s = null;
            try
            {
                s = new SqlStmt(AGS.SqlConn);
                s.InitQuery();
                // Ordering by idPoint keeps the stored vertex order, which polygons need and which
                // puts a circle's centre before its border point.
                s.AppendFormat(" SELECT idArea, lon, lat FROM AreaPoints WHERE idArea=@idArea ORDER BY idPoint ");
                s.AddParameter("@idArea", System.Data.SqlDbType.Int, mContractor.AreasLst[0].IdArea);
                s.PrepareQuery();
                s.Execute();
                mNewArea.PointList.Clear();
                Int32 idArea;
                Double lon, lat;
                while (s.Read())
                {
                    idArea = s.GetInt32(0);
                    lon = s.GetDouble(1);
                    lat = s.GetDouble(2);
                    mNewArea.PointList.Add(new LonLat(lon, lat));
                }
                s.Close();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (s != null)
                    s.Close();
                Logs.Log(Logs.LogLevel.Error, ex);

            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);

            }
            finally
            {
                if (s != null)
                    s.Close();
            }

        }

        /// <summary>
        /// Builds the contractor's address marker: always a circle centred on the given point,
        /// whatever the area's own type.
        /// </summary>
        private MapObject GetMapObject(BaseArea area, LonLat localization)
        {
            Color afc, lfc;
            // Colour choice: the area's own colour, then the parent colour, then a blue fill with
            // a dark green frame. The frame is the chosen colour with alpha 150.
            if (!area.AreaColor.IsNull)
            {
                lfc = Color.FromArgb(150, Color.FromArgb(area.AreaColor.Value));
                afc = Color.FromArgb(area.AreaColor.Value);
            }
            else if (area.parentColor.HasValue)
            {
                lfc = Color.FromArgb(150, area.parentColor.Value);
                afc = area.parentColor.Value;
            }
            else
            {
                lfc = Color.FromArgb(150, Color.DarkGreen);
                afc = Color.FromArgb(80, Color.Blue);
            }

                CircleArea ca = new CircleArea();
                ca.CenterPoint = localization;
                // The border point lies 0.0015 degrees of latitude south of the centre, giving a
                // fixed radius of roughly 170 metres.
                ca.BorderPoint = new LonLat(localization.Longitude, localization.Latitude - 0.0015);

                ca.FillColor = afc;
                ca.Color = System.Drawing.Color.Red;
                ca.FrameImage = Resources.ObjectRound24;
                area.mMapObj = ca;

            // A null database id is mapped to -1.
            area.mMapObj.IdArea = area.IdArea.IsNull ? -1 : area.IdArea.Value;
            area.mMapObj.Visible = true;
            area.mMapObj.Desc = "fghgfhfghfgh";
            area.mMapObj.DescVisible = true;
            area.mMapObj.Name = LC.Localizer["Common.LabelType"] + ": " + AreaTypesDict.Dict[area.AreaType];
            area.mMapObj.CarRefNr = this.Name;
            area.mMapObj.CarDesc = area.Info;
            area.mMapObj.ColorFrame = lfc;
            return area.mMapObj;

        }

        /// <summary>
        /// Builds the map object for an area from its own point list according to its type, using
        /// the same colour rules as the marker overload. It returns null, leaving mMapObj
        /// unchanged, when it cannot.
        /// </summary>
        public MapObject GetMapObject(BaseArea area)
        {
            Color afc, lfc;
            if (!area.AreaColor.IsNull)
            {
                lfc = Color.FromArgb(150, Color.FromArgb(area.AreaColor.Value));
                afc = Color.FromArgb(area.AreaColor.Value);
            }
            else if (area.parentColor.HasValue)
            {
                lfc = Color.FromArgb(150, area.parentColor.Value);
                afc = area.parentColor.Value;
            }
            else
            {
                lfc = Color.FromArgb(150, Color.DarkGreen);
                afc = Color.FromArgb(80, Color.Blue);
            }
            switch (area.AreaType)
            {
                case AreaTypes.Polygon:
                    PolygonArea pa = new PolygonArea();
                    // The polygon gets the area's point list, so the vertex order loaded from the
                    // database is the drawing order.
                    pa.LonLatList = area.PointList;
                    pa.FillColor = afc;
                    pa.FrameImage = Resources.ObjectPoligon24;
                    pa.Color = System.Drawing.Color.Red;
                    area.mMapObj = pa;
                    break;
                case AreaTypes.PolyLine:
                    PolyLineArea plla = new PolyLineArea();
                    plla.LonLatList = area.PointList;
                    // The area's Tolerance becomes the route width, and the fill colour is used as
                    // the line colour.
                    plla.RouteWidth = area.Tolerance;
                    plla.FrameImage = Resources.Road24;
                    plla.Color = afc;
                    area.mMapObj = plla;
                    break;
                case AreaTypes.Circle:
                    // A circle needs its centre at index 0 and a border point at index 1.
                    if (area.PointList.Count < 2)
                        return null;

                    CircleArea ca = new CircleArea();
                    ca.CenterPoint = area.PointList[0];
                    ca.BorderPoint = area.PointList[1];
                    ca.FillColor = afc;
                    ca.Color = System.Drawing.Color.Red;
                    ca.FrameImage = Resources.ObjectRound24;
                    area.mMapObj = ca;
                    break;
                default:
                    return null;
            }

            area.mMapObj.IdArea = area.IdArea.IsNull ? -1 : area.IdArea.Value;
            area.mMapObj.Visible = true;
            area.mMapObj.Desc = "";
            area.mMapObj.DescVisible = true;
            area.mMapObj.Name = LC.Localizer["Common.LabelType"] + ": " + AreaTypesDict.Dict[area.AreaType];
            area.mMapObj.CarRefNr = this.Name;
            area.mMapObj.CarDesc = area.Info;
            area.mMapObj.ColorFrame = lfc;
            return area.mMapObj;

        }

        /// <summary>
        /// Switches the map into the editor that matches mNewArea's type. Types other than circle,
        /// polygon and polyline fall back to zoom mode with no editor object.
        /// </summary>
        private void EditAreaMode()
        {
            BaseArea ba = mNewArea;
            if (ba == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["TrackAreas.AreaChoice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                MapView.MapMoveMode = MapCtrl.EMoveMouseMapMode.ZoomArea;
                return;
            }
            MapCtrl.EMoveMouseMapMode eMode = MapCtrl.EMoveMouseMapMode.ZoomArea;
            switch (ba.AreaType)
            {
                case AreaTypes.Circle:
                    eMode = MapCtrl.EMoveMouseMapMode.EditorCircle;
                    break;
                case AreaTypes.Polygon:
                    eMode = MapCtrl.EMoveMouseMapMode.EditorPolygon;
                    break;
                case AreaTypes.PolyLine:
                    eMode = MapCtrl.EMoveMouseMapMode.EditorPolyLine;
                    break;
                default:
                    eMode = MapCtrl.EMoveMouseMapMode.ZoomArea; ;
                    break;
            }

            // EditedArea is set before the editor object and the mode, and point editing is
            // explicitly enabled.
            MapView.EditedArea = ba;
            MapView.EditorObj = GetEditorObj(eMode);
            MapView.EditedArea.NoPtsEdit = false;
            MapView.MapMoveMode = eMode;
            MapView.EditorWindowVisibile = false;

        }

        /// <summary>
        /// Maps a mouse mode to a fresh editor. The add and edit variants of a shape share one
        /// editor class, measuring gets a polyline measurer, and every other mode gets null.
        /// </summary>
        private IAreaEditor GetEditorObj(MapCtrl.EMoveMouseMapMode mode)
        {
            IAreaEditor ae = null;
            switch (mode)
            {
                case MapCtrl.EMoveMouseMapMode.AddCircle:
                case MapCtrl.EMoveMouseMapMode.EditorCircle:
                    ae = new CircleEditor();
                    break;
                case MapCtrl.EMoveMouseMapMode.AddPolygon:
                case MapCtrl.EMoveMouseMapMode.EditorPolygon:
                    ae = new PolygonEditor();
                    break;
                case MapCtrl.EMoveMouseMapMode.AddPolyLine:
                case MapCtrl.EMoveMouseMapMode.EditorPolyLine:
                    ae = new PolyLineEditor();
                    break;
                case MapCtrl.EMoveMouseMapMode.StartMeasure:
                    ae = new PolyLineMeasure();
                    break;
                default:
                    ae = null;
                    break;
            }
            return ae;
        }

        /// <summary>
        /// Persists an area and broadcasts a card-file message with its id so other clients can
        /// react. New areas are announced only when Save returns a real id, and modified ones after
        /// Mod.
        /// </summary>
        private void SaveArea(AreaEditorEventArgs e)
        {
            // The own colour is cleared before saving, so when the saved area is drawn again
            // GetMapObject uses the parent colour or the defaults.
            e.Area.AreaColor = SqlInt32.Null;

            if (e.ModType == ModTypes.New)
            // new
            {
                int id = e.Area.Save();
                if (id != SqlStmt.NullInt)
                {
                    AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Area, ModTypes.New, id, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                    e.Area.CloneObject();
                }
            }
            else
            {
                e.Area.Mod();
                AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Area, ModTypes.Modify, e.Area.IdArea.Value, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));

                    e.Area.CloneObject();

            }
        }
    }
}
