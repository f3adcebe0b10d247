/*
 * Shows a dockable panel listing the map control's layers and the objects of the selected layer,
 * and lets the user change their visibility, delete them, recolor them, zoom to them, and pick how
 * route labels and parking markers are drawn. Edits in the two list views are written straight
 * into Layer and MapObject properties, then MapCtrl1.MapRefresh redraws the map. The frame mode
 * and parking options are read from AGS.Config in the constructor and written back on every change
 * of the radio buttons or check boxes. SetParams stores a vehicle and its time ranges, and
 * ReadData turns one range of GPS rows into a Route added to mRouteLst.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using WeifenLuo.WinFormsUI.Docking;
using FentaTo.Log;

namespace Torlafen.RoutePlanning
{
	public partial class FRoutePlanLayersPanel : DockContent, ILocalizable, IFormInitialize
	{
		#region Declarations

		/// <summary>
		/// Routes built by ReadData; a route is added only when at least one of its points passed
		/// the coordinate filters.
		/// </summary>
		private RoutesList mRouteLst = new RoutesList();
		/// <summary>
		/// True while ShowObjects or ShowLayersInLV refill a list; setting Checked on new items
		/// raises ItemChecked, and this flag makes those handlers return without writing back to
		/// the model or redrawing.
		/// </summary>
		private bool mNoRefresh = false;
		/// <summary>
		/// Seed for GetRandomColor, incremented on each call, so a fresh panel always produces the
		/// same color sequence starting from seed 10.
		/// </summary>
		private int mRndSeed = 10; 

		private MapCtrl MapCtrl1;

		/// <summary>
		/// Vehicle name, reference number, measure object id and time ranges stored by SetParams;
		/// ReadData uses mIdMO to filter the query and copies name and reference into each route.
		/// </summary>
		private string mVehName;
        private string mVehRefNr;
        private int mIdMO;
        private List<OneRouteParams> mDates;

		#endregion Declarations

        #region Delegations

		/// <summary>
		/// Raised with an object's Tag2 when the object is hidden, shown or deleted in ObjectsLV.
		/// </summary>
		public event UnVisibleAreaDelegate OnUnVisibleArea;
		public event VisibleAreaDelegate OnVisibleArea;
		#endregion Delegations

		/// <summary>
		/// MapCtrl1 is assigned before the check boxes and radio buttons are set, because those
		/// changes can raise CheckedChanged handlers that call MapCtrl1 and write the config back.
		/// </summary>
		public FRoutePlanLayersPanel(MapCtrl mapCtrl1)
		{
			InitializeComponent();
			Localize();
			MapCtrl1 = mapCtrl1;
            SetImages();

            ParkingChB.Checked = AGS.Config.GetValue("/Main/RoutePlan/ParkingIcoOn", true);
            NrParkingChB.Checked = AGS.Config.GetValue("/Main/RoutePlan/ParkingNumbers", false);

            // The stored int is cast to the enum with default 2; a value matching no member leaves
            // the designer's default radio button checked but is still passed to SetTags.
            EFrameTypeRoutePlan ftr = (EFrameTypeRoutePlan)AGS.Config.GetValue("/Main/RoutePlan/FramesMode", 2);
            SetFrameType(ftr);

            MapCtrl1.LayersLst.SetTags(ftr);
            MapCtrl1.LayersLst.SetParkingFrames(ParkingChB.Checked, NrParkingChB.Checked);
            MapCtrl1.MapRefresh();
        }

        #region ILocalizable Members

		/// <summary>
		/// Without a localizer the designer's placeholder texts stay in place.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["Maps.LayersPanel"];
				DelAllLayMI.Text = LC.Localizer["Common.DelAll"];
				DelLayMI.Text = LC.Localizer["Common.Button_Del"];
				UnCheckAllLayMI.Text = LC.Localizer["Common.UncheckAll"];
				CheckAllLayMI.Text = LC.Localizer["Common.CheckAll"];
				DelAllObjMI.Text = LC.Localizer["Common.DelAll"];
				DelObjMI.Text = LC.Localizer["Common.Button_Del"];
				UnCheckAllObjMI.Text = LC.Localizer["Common.UncheckAll"];
				CheckAllObjMI.Text = LC.Localizer["Common.CheckAll"];
				ShowLayerOnMapMI.Text = LC.Localizer["Common.ShowOnMap"];
				ShowObjectOnMapMI.Text = LC.Localizer["Common.ShowOnMap"];
                OneColorMI.Text = LC.Localizer["Common.ChoseColor"];
                MultiColorMI.Text = LC.Localizer["Common.MultiColorMI"];

				BLShowFrames.Text = LC.Localizer["Maps.ShowFrames"];
				BLLayers.Text = LC.Localizer["Maps.Layers"];
				BLObjects.Text = LC.Localizer["Maps.Objects"];

				ColHeaderLayerName.Text = LC.Localizer["Common.LabelName"];
				ColHeaderLayerDesc.Text = LC.Localizer["Common.Desc"];

				ColHeaderObjName.Text = LC.Localizer["Common.LabelName"];
				ColHeaderObjDesc.Text = LC.Localizer["Common.Desc"];

                RBNone.Text = LC.Localizer["RoutePlan.LabelMissing"];
                RBNumber.Text = LC.Localizer["RoutePlan.LabelNumber"];
                RBName.Text = LC.Localizer["Common.LabelName"];
                RBNameDesc.Text = LC.Localizer["RoutePlan.LabelNameDesc"];
                RBDetails.Text = LC.Localizer["RoutePlan.LabelDetails"];
			}
		}
        #endregion ILocalizable Members

        #region IFormInitialize Members

		public bool InitContent()
		{
			return true;
		}

		#endregion IFormInitialize Members

		#region Visible area rute

		/// <summary>
		/// Raising is skipped when nobody subscribes.
		/// </summary>
		private void UnVisibleArea(Object data)
		{
			if (OnUnVisibleArea != null)
			{
				OnUnVisibleArea(data);
			}
		}


		private void VisibleArea(Object data)
		{
			if (OnVisibleArea != null)
			{
				OnVisibleArea(data);
			}
		}
		#endregion Visible area rute

		private void SetImages()
		{
			DelAllLayMI.Image = Resources.DeleteAll16;
			DelLayMI.Image = Resources.DeleteOne16;
			UnCheckAllLayMI.Image = Resources.UnCheckAll16;
			CheckAllLayMI.Image = Resources.CheckAll16;
			DelAllObjMI.Image = Resources.DeleteAll16;
			DelObjMI.Image = Resources.DeleteOne16;
			UnCheckAllObjMI.Image = Resources.UnCheckAll16;
			CheckAllObjMI.Image = Resources.CheckAll16;
			ShowLayerOnMapMI.Image = Resources.ShowOnMap16;
            ShowObjectOnMapMI.Image = Resources.ShowOnMap16;
            OneColorMI.Image = Resources.Color16;
        }

		/// <summary>
		/// Wypełnia listviev o nazwie ObjectsLV danymi
		/// </summary>
		/// <param name="layer"></param>
		private void ShowObjects(Layer layer)
		{
			// Each row shows CarRefNr and Desc, and its Tag keeps the MapObject so handlers can
			// map a row back to the object; Checked is set after Add, which raises ItemChecked,
			// hence mNoRefresh.
			mNoRefresh = true;
			ObjectsLV.Items.Clear();
			BLObjects.Text = String.Format("{0}", layer.LayerName);
			BLObjects.Refresh();
			foreach (MapObject ob in layer)
			{
				ListViewItem lvi = new ListViewItem(ob.CarRefNr);
				lvi.SubItems.Add(ob.Desc);
				ObjectsLV.Items.Add(lvi);
				lvi.Tag = ob;
				lvi.Checked = ob.Visible;
			}
			mNoRefresh = false;
		}
		/// <summary>
		/// zapalenie/zgaszenie wszystkich warstw
		/// </summary>
		/// <param name="check">true - zapalenie wszystkich
		/// flase - zgaszenie wszystkich</param>
		private void CheckAllLayers(bool check)
		{
			// Sets LayerVisible on the model and then rebuilds the list from it, so the check
			// boxes follow the model without raising a redraw for each item.
			int count = LayersLV.Items.Count;
			for (int i = 0; i < count; i++)
			{
				Layer layer = LayersLV.Items[i].Tag as Layer;
                if (layer != null)
                {
                    layer.LayerVisible = check;
                }
			}

			ShowLayersInLV();
			MapCtrl1.MapRefresh();
		}

		private void CheckAllObjects(bool check)
		{

			int count = ObjectsLV.Items.Count;
			MapObject mapOb = null;
			for (int i = 0; i < count; i++)
			{
				mapOb = ObjectsLV.Items[i].Tag as MapObject;
				if (mapOb != null)
				{
                    mapOb.Visible = check;
				}
			}
			// mapOb now holds the last row's object; its owning layer is looked up to rebuild the
			// list, and with an empty list only the map is redrawn.
			if (mapOb != null)
			{
				Layer layer = MapCtrl1.LayersLst.FindLayer(mapOb);
				if (layer != null)
				{
					ShowObjects(layer);
				}
			}
			MapCtrl1.MapRefresh();
		}

		/// <summary>
		/// Wypełnia ListView o nazwie LayersLV danymi
		/// </summary>
		private void ShowLayersInLV()
		{
			// Columns are the check box, a color swatch, the name and the description; the first
			// column's text stays empty.
			mNoRefresh = true;
			LayersLV.Items.Clear();			
			foreach (Layer ml in MapCtrl1.LayersLst)
			{
				ListViewItem lvi = new ListViewItem();
				// Needed so the swatch sub-item keeps its own BackColor instead of the row style.
				lvi.UseItemStyleForSubItems = false;
				lvi.SubItems.Add("");
				// The swatch takes the first object's CenterPtColor; an empty layer gets no
				// swatch.
				if (ml.Count > 0)
				{
					lvi.SubItems[1].BackColor = ml[0].CenterPtColor;
				}
				lvi.SubItems.Add(ml.LayerName);
				lvi.SubItems.Add(ml.LayerDesc);
				LayersLV.Items.Add(lvi);
				lvi.Tag = ml;
				lvi.Checked = ml.LayerVisible;
			}
			mNoRefresh = false;
		}

		/// <summary>
		/// Next(0, 255) yields 0 to 254 per channel. When the sum exceeds 500 the color is too
		/// light, so one channel picked by Next(1, 4), that is 1 to 3, is zeroed: (240, 200, 100)
		/// sums to 540 and with i = 2 becomes (240, 0, 100).
		/// </summary>
		private Color GetRandomColor()
		{
			Random rnd = new Random(mRndSeed++);
            int c1 = rnd.Next(0, 255);
			int c2 = rnd.Next(0, 255);
			int c3 = rnd.Next(0, 255);
			if ((c1 + c2 + c3) > 500)
			{
				int i = rnd.Next(1, 4);
				if (i == 1) { c1 = 0; }
				if (i == 2) { c2 = 0; }
				if (i == 3) { c3 = 0; }
			}
			return Color.FromArgb(c1, c2, c3);
		}
        /// <summary>
        /// Ustalenie typu rozkładu wokół pozycji pojazdu
        /// </summary>
        /// <returns></returns>
        private EFrameTypeRoutePlan GetFrameType()
        {
            // The buttons share one panel, so at most one is checked; with none checked the result
            // is None.
            EFrameTypeRoutePlan ft = EFrameTypeRoutePlan.None;
            if (RBNone.Checked) { ft = EFrameTypeRoutePlan.None; }
            if (RBNumber.Checked) { ft = EFrameTypeRoutePlan.Number; }
            if (RBName.Checked) { ft = EFrameTypeRoutePlan.Name; }
            if (RBNameDesc.Checked) { ft = EFrameTypeRoutePlan.NameDesc; }
            if (RBDetails.Checked) { ft = EFrameTypeRoutePlan.Details; }
            return ft;
        }
        /// <summary>
        /// Ustawienie typu rozkładu wokół pozycji pojazdu
        /// </summary>
        /// <param name="ft"></param>
        private void SetFrameType(EFrameTypeRoutePlan ft)
        {
            // Returns on the first match; a value matching no member changes nothing.
            if (ft == EFrameTypeRoutePlan.None) { RBNone.Checked = true; return; }
            if (ft == EFrameTypeRoutePlan.Number) { RBNumber.Checked = true; return; }
            if (ft == EFrameTypeRoutePlan.Name) { RBName.Checked = true; return; }
            if (ft == EFrameTypeRoutePlan.NameDesc) { RBNameDesc.Checked = true; return; }
            if (ft == EFrameTypeRoutePlan.Details) { RBDetails.Checked = true; return; }
        }

        private bool ReadData(OneRouteParams rp)
        {

			SqlStmt stmt = null;
            // The route name is the local start time, and the description holds distance, the Stop
            // minus Start duration and average speed; the frame color is the route color at alpha
            // 160.
            Route rt = new Route();
			rt.DescVisible = true;
			rt.Visible = true;
			rt.CarDesc = mVehName;
            rt.CarRefNr = mVehRefNr;
            rt.Name = rp.Start.ToLocalTime().ToString("yy-MM-dd HH:mm:ss");
            rt.Desc = String.Format("{0:F1} km, {1}, {2:F1} km/h", rp.Distance, rp.Stop - rp.Start, rp.AvgSpeed);
            rt.Color = GetRandomColor();
            rt.ColorFrame = Color.FromArgb(160, rt.Color);
			
			rt.Start = rp.Start;
			rt.Stop = rp.Stop;
			rt.NextStart = rp.NextStart;
            rt.ClearPts();
            try {
				stmt = new SqlStmt(AGS.SqlConn);

				// Rows come in time order within the inclusive start to stop range, so points are
				// added chronologically; the server drops rows with a coordinate of 361 or more.
				stmt.Query =
					" SELECT time, latitude, longitude, speed FROM ValuesGPS " +
					" WHERE idMeasureObject = @idMeasureObject AND time <= @stop AND time >= @start " +
					" AND latitude < 361 AND longitude < 361 ORDER BY time;";
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mIdMO);
				stmt.AddParameter("@start", SqlDbType.DateTime, rp.Start);
				stmt.AddParameter("@stop", SqlDbType.DateTime, rp.Stop);

				stmt.Execute();
				PointInfo pos = null;
				int cntPkt = 0;
				while (stmt.Read())
				{
					pos = new PointInfo();
                    pos.EvtTime = stmt.GetDateTime(0).ToLocalTime();
                    pos.Latitude = stmt.GetDouble(1);
                    pos.Longitude = stmt.GetDouble(2);
                    // A null speed leaves the PointInfo default; otherwise the float is rounded to
                    // an int.
                    if (!stmt.IsNull(3)) 
                    { 
                        pos.Speed = (int)Math.Round(stmt.GetFloat(3)); 
                    }
                    // A second, stricter filter: rows with a coordinate from 350 up to 361 pass
                    // the query but are not added to the route.
                    if ((pos.Latitude < 350.0) && (pos.Longitude < 350.0))
					{ 
                        rt.AddPoint(pos);
                        cntPkt++;
					}
                }
                if (cntPkt > 0) 
                { 
                    mRouteLst.Add(rt);
                }
                stmt.Close();
			}
			catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null) { stmt.Close(); }
			}
			return true;
		}

		/// <summary>
		/// MultiSelect is off, so the first selected item is the only one; when the selection is
		/// cleared the count is zero and the object list keeps its previous contents.
		/// </summary>
		private void LayersLV_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection lvi = LayersLV.SelectedItems;
			if (lvi.Count <= 0) { return; }
			Layer layer = lvi[0].Tag as Layer;
			if (layer != null)
			{
				ShowObjects(layer);
			}
		}

		private void LayersLV_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Ignores checks made while the list is being refilled.
			if (mNoRefresh) { return; }
			Layer layer = e.Item.Tag as Layer;
			if (layer == null) { return; }
			layer.LayerVisible = e.Item.Checked;
			MapCtrl1.MapRefresh();
		}

		private void ObjectsLV_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (mNoRefresh) { return; }
			MapObject mo = e.Item.Tag as MapObject;
			if (mo == null) { return; }
			bool check = e.Item.Checked;
			mo.Visible = check;

			// The area events are raised only when the current database name matches this one,
			// ignoring case; otherwise only visibility changes.
			if (AGS.CurrentDBName.Equals("Torlafen_MARS", StringComparison.CurrentCultureIgnoreCase))
			{
				if (check)
				{
					VisibleArea(mo.Tag2);
				}
				else
				{
					UnVisibleArea(mo.Tag2);
				}
			}
			MapCtrl1.MapRefresh();
		}

		private void ObjectsLV_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void ShowObjectOnMap()
		{
			ListView.SelectedListViewItemCollection lvi = ObjectsLV.SelectedItems;
			if (lvi.Count <= 0) { return; }
			MapObject mo = lvi[0].Tag as MapObject;
			if (mo != null)
			{
				MapCtrl1.ShowObjectOnMap(mo);
			}
		}

		private void ShowLayerOnMap()
		{
			ListView.SelectedListViewItemCollection lvi = LayersLV.SelectedItems;
			if (lvi.Count <= 0) { return; }

			Layer layer = lvi[0].Tag as Layer;
			if (layer != null)
			{
				MapCtrl1.ShowLayerOnMap(layer);
			}
		}

		/// <summary>
		/// Only Color is changed, not CenterPtColor, so the swatch in LayersLV stays as it was.
		/// </summary>
		private void LayerMultiColor(Layer layer)
		{
			foreach (MapObject mp in layer)
			{
				mp.Color = GetRandomColor();
			}
			MapCtrl1.MapRefresh();
		}

		/// <summary>
		/// A cancelled dialog leaves the layer untouched; otherwise every object gets the same
		/// color, center color and a frame color at alpha 160.
		/// </summary>
		private void LayerOneColor(Layer layer)
		{
			ColorDialog f = new ColorDialog();
			if (f.ShowDialog() != DialogResult.OK) {return;}
			Color c = f.Color;
			foreach (MapObject mp in layer)
			{
				mp.Color = c;
                mp.CenterPtColor = c;
                mp.ColorFrame = Color.FromArgb(160, c);
			}
			MapCtrl1.MapRefresh();
		}
	
		#region Event ContextMenu

		private void CheckAllLayMI_Click(object sender, EventArgs e)
		{
			CheckAllLayers(true);
		}

		private void UnCheckAllLayMI_Click(object sender, EventArgs e)
		{
			CheckAllLayers(false);
		}
		/// <summary>
		/// Usuwa zaznaczoną grupę
		/// </summary>
		private void DelLayMI_Click(object sender, EventArgs e)
		{
			// After removal the list is rebuilt, which drops the selection, so the first remaining
			// layer's objects are shown, or the object list is cleared when no layer is left.
			ListView.SelectedListViewItemCollection lvi = LayersLV.SelectedItems;
			if (lvi.Count <= 0) { return; }
			Layer layer = lvi[0].Tag as Layer;
			if (layer != null)
			{
				MapCtrl1.LayersLst.Remove(layer);
			}
			ShowLayersInLV();
			if (LayersLV.Items.Count > 0)
			{
				layer = LayersLV.Items[0].Tag as Layer;
				if (layer != null)
				{
					ShowObjects(layer);
				}
			}
			else
			{
				ObjectsLV.Items.Clear();
			}
			MapCtrl1.MapRefresh();
		}

		/// <summary>
		/// usunięcie wszystkich warstw
		/// </summary>
		private void DelAllLayMI_Click(object sender, EventArgs e)
		{
			// Clears the model and both lists without rebuilding.
			MapCtrl1.LayersLst.Clear();
			LayersLV.Items.Clear();
			ObjectsLV.Items.Clear();
			MapCtrl1.MapRefresh();
		}
		/// <summary>
		/// zaznaczona warstwa w Obszar/Punkt
		/// </summary>
		private void ShowLayerOnMapMI_Click(object sender, EventArgs e)
		{
			ShowLayerOnMap();
		}

		private void OneColorMI_Click(object sender, EventArgs e)
		{
			// The swatch is updated directly from the new color of the first object instead of
			// rebuilding the whole list.
			ListView.SelectedListViewItemCollection lvi = LayersLV.SelectedItems;
			if (lvi.Count <= 0) { return; }
			Layer layer = lvi[0].Tag as Layer;
			if (layer != null)
			{
                LayerOneColor(layer);
				if (layer.Count > 0)
				{
					lvi[0].SubItems[1].BackColor = layer[0].CenterPtColor;
				}
				LayersLV.Invalidate();
			}
		}

		private void MultiColorMI_Click(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection lvi = LayersLV.SelectedItems;
			if (lvi.Count <= 0) { return; }
			Layer layer = lvi[0].Tag as Layer;
			if (layer != null)
			{
				LayerMultiColor(layer);
			}
		}

		private void CheckAllObjMI_Click(object sender, EventArgs e)
		{
			CheckAllObjects(true);
		}

		private void UnCheckAllObjMI_Click(object sender, EventArgs e)
		{
			CheckAllObjects(false);
		}

		private void DelObjMI_Click(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection lvi = ObjectsLV.SelectedItems;
			if (lvi.Count <= 0) { return; }
			MapObject mo = lvi[0].Tag as MapObject;
			if (mo != null)
			{
				// UnVisibleArea is raised here whatever the database name, before the object is
				// removed and the list rebuilt.
				Layer layer = MapCtrl1.LayersLst.FindLayer(mo);
				if (layer != null)
				{
					UnVisibleArea(mo.Tag2);
					layer.Remove(mo);
					ShowObjects(layer);
				}
			}
			MapCtrl1.MapRefresh();
		}

		/// <summary>
		/// Matches by CarRefNr and IdArea, not by reference, and only among rows currently shown;
		/// the first match is selected and the delete handler reuses that selection.
		/// </summary>
		public void DeleteObjectFromMap(MapObject ob)
		{
			int count = ObjectsLV.Items.Count;
			MapObject mo = null;
			for (int i = 0; i < count; i++)
			{
				mo = ObjectsLV.Items[i].Tag as MapObject;
				if (mo != null && mo.CarRefNr.Equals(ob.CarRefNr) && (mo.IdArea == ob.IdArea))
				{
					ObjectsLV.Items[i].Selected = true;
					DelObjMI_Click(null, null);
					break;
				}
			}
		}
		/// <summary>
		/// usunięcie wszystkich obiektów w zaznaczonej warstwie
		/// </summary>
		private void DelAllObjMI_Click(object sender, EventArgs e)
		{
			// The layer is found through the first row's object, then the whole layer is cleared
			// in the model; no area events are raised.
			if (ObjectsLV.Items.Count > 0)
			{
				MapObject mo = ObjectsLV.Items[0].Tag as MapObject;
			
				if (mo != null)
				{
					Layer layer = MapCtrl1.LayersLst.FindLayer(mo);
					if (layer != null)
					{
						layer.Clear();
						ShowObjects(layer);
					}
				}
				MapCtrl1.MapRefresh();
			}
		}

		private void ShowObjectOnMapMI_Click(object sender, EventArgs e)
		{
			ShowObjectOnMap();
		}

		/// <summary>
		/// CheckedChanged fires for both the button losing its check and the one gaining it; only
		/// the checked one goes on, so tags are set and the config written once per switch.
		/// </summary>
		private void RadioBtnsChanged(object sender, EventArgs e)
		{
            RadioButton rb = sender as RadioButton;
            if (rb == null) { return; }
            if (!rb.Checked) { return; }
            EFrameTypeRoutePlan ftr = GetFrameType();
            MapCtrl1.LayersLst.SetTags(ftr);
            MapCtrl1.MapRefresh();

            AGS.Config.PutValue("/Main/RoutePlan/FramesMode", (int)ftr);
		}

		#endregion Event ContextMenu
        /// <summary>
        /// Ustawienia postojów
        /// </summary>
        private void Parking_CheckedChanged(object sender, EventArgs e)
        {
            // Numbering can be changed only while parking icons are on, but its checked state is
            // passed on even while disabled.
            NrParkingChB.Enabled = ParkingChB.Checked;
            MapCtrl1.LayersLst.SetParkingFrames(ParkingChB.Checked, NrParkingChB.Checked);
            MapCtrl1.MapRefresh();

            AGS.Config.PutValue("/Main/RoutePlan/ParkingIcoOn", ParkingChB.Checked);
            AGS.Config.PutValue("/Main/RoutePlan/ParkingNumbers", NrParkingChB.Checked);
        }

        /// <summary>
        /// Reapplies frame mode and parking settings to the current layers; selecting the last
        /// layer raises SelectedIndexChanged, which fills ObjectsLV with its objects.
        /// </summary>
        public void ShowLayers()
        {
            ShowLayersInLV();
            EFrameTypeRoutePlan ftr = GetFrameType();
            MapCtrl1.LayersLst.SetTags(ftr);
            MapCtrl1.LayersLst.SetParkingFrames(ParkingChB.Checked, NrParkingChB.Checked);
            MapCtrl1.MapRefresh();
            int count = LayersLV.Items.Count;
            if (count > 0)
            {
                LayersLV.Items[count - 1].Selected = true;
            }
        }

        /// <summary>
        /// Wywoływanie prysłówki stąd żeby pokazywała z ładnymi parametrami ramek
        /// </summary>
        private void ShowWithFrames()
        {
            // Reads the settings from config rather than from the controls, with the same defaults
            // as the constructor.
            bool pitch = AGS.Config.GetValue("/Main/RoutePlan/ParkingIcoOn", true);
            bool nitch = AGS.Config.GetValue("/Main/RoutePlan/ParkingNumbers", false);
            EFrameTypeRoutePlan ftr = (EFrameTypeRoutePlan)AGS.Config.GetValue("/Main/RoutePlan/FramesMode", 2);
            MapCtrl1.LayersLst.SetTags(ftr);
            MapCtrl1.LayersLst.SetParkingFrames(pitch, nitch);
            MapCtrl1.MapRefresh();
        }

        public void SetParams(int idMO, List<OneRouteParams> dates, string vehName, string vehRefNr)
        {
            mIdMO = idMO;
            // Stores the caller's list itself, not a copy.
            mDates = dates;
            mVehName = vehName;
            mVehRefNr = vehRefNr;
        }

        public void SetParams(int idMO, DateTime start, DateTime stop, string vehName, string vehRef)
        {
            OneRouteParams rp = new OneRouteParams(start, stop);
            mIdMO = idMO;
            // Empties the stored list in place, so a list handed over by the other overload is
            // emptied for its caller too.
            if (mDates != null)
            {
                mDates.Clear();
            }
            else
            {
                mDates = new List<OneRouteParams>();
            }
            mDates.Add(rp);
            mVehName = vehName;
            mVehRefNr = vehRef;
        }

        /// <summary>
        /// Leaves the stored time ranges as they were.
        /// </summary>
        public void SetParams( int idMO, string vehName, string vehRefNr)
        {
            mIdMO = idMO;
            mVehName = vehName;
            mVehRefNr = vehRefNr;
        }
    }

}
