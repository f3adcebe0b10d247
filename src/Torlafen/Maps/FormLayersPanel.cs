/*
 * Fills a dockable panel with two linked lists: the map's layers on top and, below them, the
 * objects of the layer selected there. Each row is tagged with the Layer or MapObject it shows, so
 * clicks and checkbox changes act on the model directly and then refresh the map. Trip data comes
 * in through SetParams (vehicle, trip periods, frame image). The ShowLayers methods then read each
 * trip's GPS points from the database into Route objects, collect them in mRouteLst, add them to
 * the vehicle's layer and redraw. Stops, events and fuel changes become one-point objects instead,
 * and the mNoRefresh flag keeps list rebuilding from being taken for user checkbox clicks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Data.SqlClient;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Plugins;
using Torlafen.Utils;
using Torlafen.DataTypes;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.Kernel;
using System.Data;

namespace Torlafen.Maps
{
    public partial class FormLayersPanel : DockContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Map whose layer list this panel edits; nearly every change ends with a refresh of it.
        /// </summary>
        MapCtrl MapCtrl1;
        /// <summary>
        /// Vehicle id used in the GPS query; ReadData fills it from the trip when it is zero or
        /// negative.
        /// </summary>
        int mIdMO;
        string mVehName;
        string mVehRefNr;
        Image mFrameImage;

        /// <summary>
        /// True while a list view is being rebuilt, so the ItemChecked handlers ignore the checks
        /// set by code.
        /// </summary>
        bool mNoRefresh = false;

        /// <summary>
        /// Scratch list of the routes built by the latest read; it is cleared at the start of each
        /// ShowLayers call and for each car in GetOneCarRoutes.
        /// </summary>
        RoutesList mRouteLst = new RoutesList();
        /// <summary>
        /// Trip periods set by SetParams or Dates; when null, the trip methods only centre the map.
        /// </summary>
        List<OneRouteParams> mDates;
        /// <summary>
        /// Set to false by every SetParams overload and read back only through DefaultView.
        /// </summary>
        bool mDefaultView = true;

        /// <summary>
        /// Colour per trimmed trip description, kept for the form's life, so equal descriptions
        /// share a colour across calls and vehicles.
        /// </summary>
        Dictionary<string, Color> mDictColors = new Dictionary<string, Color>();

        /// <summary>
        /// Colour source; each GetNextColor call hands out the next colour.
        /// </summary>
        MapObjectsColors Colors = null;

        public FormLayersPanel(MapCtrl mapCtrl1)
        {
            InitializeComponent();

            Localize();

            MapCtrl1 = mapCtrl1;

            Colors = new MapObjectsColors();

            // The switches load their saved state before the handlers are attached, because
            // setting Checked raises CheckedChanged, which would write the config back and refresh
            // the map during construction. Defaults are frames, descriptions and stop icons on,
            // and stop numbers off.
            FrameChB.Checked = AGS.Config.GetValue("/Maps/FramesOn", true);
            DescChB.Checked = AGS.Config.GetValue("/Maps/FramesDescOn", true);
            ParkingChB.Checked = AGS.Config.GetValue("/Maps/ParkingIcoOn", true);
            NrParkingChB.Checked = AGS.Config.GetValue("/Maps/ParkingNumbers", false);
            // One handler serves all five switches, because each change re-sends the whole set.
            ParkingChB.CheckedChanged += new EventHandler(NameChB_CheckedChanged);
            NrParkingChB.CheckedChanged += new EventHandler(NameChB_CheckedChanged);
            NameChB.CheckedChanged += new EventHandler(NameChB_CheckedChanged);
            FrameChB.CheckedChanged += new EventHandler(NameChB_CheckedChanged);
            DescChB.CheckedChanged += new EventHandler(NameChB_CheckedChanged);
        }

        #region ILocalizable Members
        #region Localize
        public void Localize()
        {
            // Without a localizer, the designer texts stay as they are.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["Maps.LayersPanel"];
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
                AnimationMI.Text = LC.Localizer["Maps.Animation1"];
                AnimMI.Text = LC.Localizer["Maps.RouteAnimation"];
                OneColorMI.Text = LC.Localizer["Common.OneColorMI"];
                MultiColorMI.Text = LC.Localizer["Common.MultiColorMI"];
                RouteBeginingMI.Text = LC.Localizer["Maps.RouteBegining"];
                RouteEndMI.Text = LC.Localizer["Maps.RouteEnd"];
                BLShowFrames.Text = LC.Localizer["Maps.ShowFrames"];
                BLLayers.Text = LC.Localizer["Maps.Layers"];
                BLObjects.Text = LC.Localizer["Maps.Objects"];
                FrameChB.Text = LC.Localizer["Maps.Frame"];
                ParkingChB.Text = LC.Localizer["Maps.Layover"];
                DescChB.Text = LC.Localizer["Maps.ObjectsDesc"];
                ColHeaderLayerName.Text = LC.Localizer["Common.LabelName"];
                ColHeaderLayerDesc.Text = LC.Localizer["Common.Desc"];
                ColHeaderObjName.Text = LC.Localizer["Common.LabelName"];
                ColHeaderObjDesc.Text = LC.Localizer["Common.Desc"];
            }

        }
        #endregion
        #endregion

        #region IFormInitialize Members

        /// <summary>
        /// There is nothing to prepare, so initialisation always reports success.
        /// </summary>
        public bool InitContent()
        {
            return true;
        }
        #endregion

        #region ObjectsForLayer
        void ShowObjects(Layer layer)
        {
            // Adding checked rows raises ItemChecked; the flag stops those events from writing
            // back to the objects.
            mNoRefresh = true;

            ObjectsLV.Items.Clear();
            // The header reads like "<Objects> <For> name,desc", built from the localized words
            // and the layer's name and description.
            BLObjects.Text = string.Format("{0} {1} {2},{3}", LC.Localizer["Maps.Objects"],
                LC.Localizer["Common.For"], layer.LayerName, layer.LayerDesc);
            BLObjects.Refresh();
            ListViewItem lvi; 
            foreach (MapObject mo in layer)
            {
                lvi = new ListViewItem();
                // This is needed so the colour cell below can have its own background instead of
                // the row's.
                lvi.UseItemStyleForSubItems = false;
                
                // The first cell stays empty under the checkbox column; sub-item 1 is the colour
                // swatch, followed by name and description.
                lvi.SubItems.Add("");
                lvi.SubItems[1].BackColor = mo.Color;
                lvi.SubItems.Add(mo.Name);
                lvi.SubItems.Add(mo.Desc);
                ObjectsLV.Items.Add(lvi);
                // The Tag links the row to its object; every handler reads the object back from
                // it.
                lvi.Tag = mo;
                lvi.Checked = mo.Visible;
            }
            mNoRefresh = false;
        }
        #endregion

        #region CheckUncheckAll
        void CheckAllLayers(bool check)
        {
            // Only listed layers change, so a layer skipped by ShowLayersInLV keeps its
            // visibility. The list is then rebuilt so its checkboxes show the new state.
            int n = LayersLV.Items.Count;
            for (int i = 0; i < n; i++)
            {
                Layer layer = LayersLV.Items[i].Tag as Layer;
                if (layer != null)
                    layer.LayerVisible = check;
            }
            ShowLayersInLV();
            MapCtrl1.MapRefresh();
        }
        void CheckAllObjects(bool check)
        {
            int n = ObjectsLV.Items.Count;
            MapObject mo = null;
            for (int i = 0; i < n; i++)
            {
                mo = ObjectsLV.Items[i].Tag as MapObject;
                if (mo != null)
                    mo.Visible = check;
            }
            // The layer is found from the last listed object, since every listed object belongs to
            // the one layer shown. An empty list leaves mo null, so only the map is refreshed.
            if (mo != null)
            {
                Layer layer = MapCtrl1.LayersLst.FindLayer(mo);
                if (layer != null)
                    ShowObjects(layer);
            }
            MapCtrl1.MapRefresh();
        }
        #endregion

        #region Layers
        void ShowLayersInLV()
        {
            mNoRefresh = true; 

            // The selection is kept by position, not by layer. Example: with index 2 selected and
            // five layers after the rebuild, index 2 is selected again; if only two layers remain,
            // neither branch below matches and nothing is selected.
            int selectedIndex = -1;
            ListView.SelectedListViewItemCollection coll = LayersLV.SelectedItems;
            if (coll.Count > 0)
                selectedIndex = coll[0].Index;
            LayersLV.Items.Clear();
            foreach (Layer layer in MapCtrl1.LayersLst)
            {
                // Layers with exactly this name are never listed, so they cannot be checked,
                // deleted or selected here.
                if (layer.LayerName == "Obszary")
                    continue;

                ListViewItem lvi = new ListViewItem(layer.LayerName);
                lvi.SubItems.Add(layer.LayerDesc);
                LayersLV.Items.Add(lvi);
                lvi.Tag = layer;
                lvi.Checked = layer.LayerVisible;
            }
            if (selectedIndex > -1 && selectedIndex < LayersLV.Items.Count)
            {
                // Selecting a row also raises SelectedIndexChanged, which lists the objects too.
                // ShowObjects clears mNoRefresh when it returns, before this method does.
                LayersLV.Items[selectedIndex].Selected = true;
                ShowObjects(LayersLV.Items[selectedIndex].Tag as Layer);
            }
            if (selectedIndex == -1 && LayersLV.Items.Count > 0)
            {
                LayersLV.Items[0].Selected = true;
                ShowObjects(LayersLV.Items[0].Tag as Layer);
            }

            mNoRefresh = false;
        }

        private void LayersLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so only the first selected row matters.
            ListView.SelectedListViewItemCollection coll = LayersLV.SelectedItems;
            if (coll.Count > 0)
            {
                Layer layer = coll[0].Tag as Layer;
                if (layer != null)
                    ShowObjects(layer);
            }
        }

        private void LayersLV_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (mNoRefresh)
                return;
            Layer layer = e.Item.Tag as Layer;
            if (layer == null)
                return;
            // Only the layer's own visibility flag changes; its objects keep their flags.
            layer.LayerVisible = e.Item.Checked;
            MapCtrl1.MapRefresh();
        }
        #endregion

        #region Objects
        private void ObjectsLV_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (mNoRefresh)
                return;
            MapObject mo = e.Item.Tag as MapObject;
            if (mo == null)
                return;
            // Only this one object's visibility changes, and its layer's flag stays as it was.
            mo.Visible = e.Item.Checked;        
            MapCtrl1.MapRefresh();
        }

        private void ObjectsLV_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion
        
        #region ShowOnMap
        void ShowObjectOnMap()
        {
            // With single selection, the first selected row is the only one.
            ListView.SelectedListViewItemCollection coll = ObjectsLV.SelectedItems;
            if (coll.Count > 0)
            {
                MapObject mo = coll[0].Tag as MapObject;
                if (mo != null)
                    MapCtrl1.ShowObjectOnMap(mo);
            }
        }

        void ShowLayerOnMap()
        {
            ListView.SelectedListViewItemCollection coll = LayersLV.SelectedItems;
            if (coll.Count > 0)
            {
                Layer layer = coll[0].Tag as Layer;
                if (layer != null)
                    MapCtrl1.ShowLayerOnMap(layer);
            }
        }
        #endregion

        #region Color
        void LayerMultiColor(Layer layer)
        {
            // Each object makes its own GetNextColor call, so a layer of three objects gets three
            // colours and moves the source on by three.
            foreach (MapObject mo in layer)
            {
                mo.Color = Colors.GetNextColor();
            }
            MapCtrl1.MapRefresh();
        }

        void LayerOneColor(Layer layer)
        {
            // One colour is drawn once and shared by every object, moving the source on by one.
            Color color = Colors.GetNextColor();
            foreach (MapObject mo in layer)
            {
                mo.Color = color;
            }
            MapCtrl1.MapRefresh();
        }
        #endregion

        #region Switches
        private void NameChB_CheckedChanged(object sender, EventArgs e)
        {
            // Descriptions only matter with frames, and stop numbers only with stop icons, so
            // those switches are greyed out otherwise.
            DescChB.Enabled = FrameChB.Checked;
            NrParkingChB.Enabled = ParkingChB.Checked;

            // All five flags go to the layer list in one call, but only four are saved; the state
            // of NameChB is not stored.
            MapCtrl1.LayersLst.SetInfoFrames(NameChB.Checked, DescChB.Checked, FrameChB.Checked, ParkingChB.Checked, NrParkingChB.Checked);
            AGS.Config.PutValue("/Maps/FramesOn", FrameChB.Checked);
            AGS.Config.PutValue("/Maps/FramesDescOn", DescChB.Checked);
            AGS.Config.PutValue("/Maps/ParkingIcoOn", ParkingChB.Checked);
            AGS.Config.PutValue("/Maps/ParkingNumbers", NrParkingChB.Checked);
            MapCtrl1.MapRefresh();
        }
        #endregion

        private void CheckAllLayMI_Click(object sender, EventArgs e)
        {
            CheckAllLayers(true);
        }

        private void UnCheckAllLayMI_Click(object sender, EventArgs e)
        {
            CheckAllLayers(false);
        }

        private void DelLayMI_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection coll = LayersLV.SelectedItems;
            if (coll.Count > 0)
            {
                Layer layer = coll[0].Tag as Layer;
                if (layer != null)
                    MapCtrl1.LayersLst.Remove(layer);
                // The rebuild reselects by position, so the row now at the deleted layer's index
                // becomes selected, or nothing if the last row was deleted.
                ShowLayersInLV();
                if (LayersLV.Items.Count > 0)
                {
                    // Falls back to the first layer when the rebuild left nothing selected.
                    Layer nLayer = (LayersLV.SelectedItems.Count > 0 ? LayersLV.SelectedItems[0] : LayersLV.Items[0]).Tag as Layer;
                    if (nLayer != null)
                        ShowObjects(nLayer);
                }
                else
                {
                    // With no layers left, the object list would otherwise still show the deleted
                    // layer's objects.
                    ObjectsLV.Items.Clear();
                }
                MapCtrl1.MapRefresh();
            }
        }

        private void DelAllLayMI_Click(object sender, EventArgs e)
        {
            MapCtrl1.LayersLst.Clear();
            // Both views are emptied directly instead of being rebuilt.
            LayersLV.Items.Clear();
            ObjectsLV.Items.Clear();
            MapCtrl1.MapRefresh();
        }

        private void ShowLayerOnMapMI_Click(object sender, EventArgs e)
        {
            ShowLayerOnMap();
        }

        private void OneColorMI_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection coll = LayersLV.SelectedItems;
            if (coll.Count > 0)
            {
                Layer layer = coll[0].Tag as Layer;
                if (layer != null)
                {
                    LayerOneColor(layer);
                    // Relisting updates the colour swatches in the object list.
                    ShowObjects(layer);
                }
            }
        }

        private void MultiColorMI_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection coll = LayersLV.SelectedItems;
            if (coll.Count > 0)
            {
                Layer layer = coll[0].Tag as Layer;
                if (layer != null)
                {
                    LayerMultiColor(layer);
                    ShowObjects(layer);
                }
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
            ListView.SelectedListViewItemCollection coll = ObjectsLV.SelectedItems;
            if (coll.Count > 0)
            {
                MapObject mo = coll[0].Tag as MapObject;
                if (mo != null)
                {
                    // The object is removed from the layer that holds it, found through the map's
                    // layer list, and that layer is then relisted.
                    Layer layer = MapCtrl1.LayersLst.FindLayer(mo);
                    if (layer != null)
                    {
                        layer.Remove(mo);
                        ShowObjects(layer);
                    }
                }
                MapCtrl1.MapRefresh();
            }
        }

        private void DelAllObjMI_Click(object sender, EventArgs e)
        {
            if (ObjectsLV.Items.Count > 0)
            {
                // All rows belong to one layer, so the first row's object identifies the layer to
                // empty.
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

        private void animacjaTrasyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection coll = ObjectsLV.SelectedItems;
            if (coll.Count > 0)
            {
                // Only Route objects can be animated; a selected object of any other kind does
                // nothing.
                Route route = coll[0].Tag as Route;
                if (route != null)
                {
                    // Earlier animation points are dropped, the route's points are added in list
                    // order, and then playback starts.
                    MapCtrl1.AnimPtsList.ClearPts();
                    MapCtrl1.AnimationPanelVisible = true;
                    int i = 0;
                    foreach (PointInfo pt in route.PointsLst)
                    {
                        MapCtrl1.AnimPtsList.AddPoint(pt);
                        i++;
                    }
                    MapCtrl1.PlayAnimation();
                }
            }
        }

        private void AnimationMI_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection coll = LayersLV.SelectedItems;
            if (coll.Count > 0)
            {
                Layer layer = coll[0].Tag as Layer;
                if (layer != null)
                {
                    MapCtrl1.AnimPtsList.ClearPts();
                    MapCtrl1.AnimationPanelVisible = true;
                    // Points of all visible routes in the layer are appended one after another in
                    // layer order, so playback runs through them as one sequence. Hidden objects
                    // and non-route objects add nothing.
                    foreach (MapObject mo in layer)
                    {
                        if (!mo.Visible)
                            continue;
                        Route route = mo as Route;
                        if (route != null)
                        {
                            int i = 0;
                            foreach (PointInfo pt in route.PointsLst)
                            {
                                MapCtrl1.AnimPtsList.AddPoint(pt);
                                i++;
                            }
                        }
                    }

                    MapCtrl1.PlayAnimation();
                }
            }
        }

        #region ObjectsPopUpMenu
        private void ContextPopMenuObjects_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The route start and end items appear only when the selected object is a Route; with
            // no selection they are hidden too.
            ListView.SelectedListViewItemCollection coll = ObjectsLV.SelectedItems;
            if (coll.Count > 0)
            {
                Route route = coll[0].Tag as Route;
                if (route != null)
                {
                    RouteBeginingMI.Visible = true;
                    RouteEndMI.Visible = true;
                }
                else
                {
                    RouteBeginingMI.Visible = false;
                    RouteEndMI.Visible = false;
                }
            }
            else
            {
                RouteBeginingMI.Visible = false;
                RouteEndMI.Visible = false;
            }
        }

        private void RouteBeginingMI_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection coll = ObjectsLV.SelectedItems;
            if (coll.Count > 0)
            {
                Route route = coll[0].Tag as Route;
                if (route != null)
                {
                    // Zooms to level 15 around the first GPS point; a route with no points does
                    // nothing. LonLat takes longitude first.
                    if (route.PointsLst.Count > 0)
                        MapCtrl1.MapShowMidPoint(new LonLat(route.PointsLst[0].Longitude, route.PointsLst[0].Latitude), 15);
                }
            }
        }

        private void RouteEndMI_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection coll = ObjectsLV.SelectedItems;
            if (coll.Count > 0)
            {
                Route route = coll[0].Tag as Route;
                if (route != null)
                {
                    // The last point is at n - 1; for example, 40 points give index 39.
                    int n = route.PointsLst.Count;
                    if (n > 0)
                        MapCtrl1.MapShowMidPoint(new LonLat(route.PointsLst[n - 1].Longitude, route.PointsLst[n - 1].Latitude), 15);
                }
            }
        }
        #endregion


    #region ShowMapObjects

    public Layer ShowLayers()
        {
            // Plain trip view: each trip gets its own next colour, with no event naming.
            return ShowLayers(false, false);
        }

        public void RefreshLayers()
        {
            // Lets callers relist the layers after changing the layer list elsewhere.
            ShowLayersInLV();
        }

    public Layer ShowLayersArea()
    {
        // Builds routes the same way as ShowLayers(false, false), but returns the layer without
        // listing it, applying the switches or drawing it.
        mRouteLst.Clear();
            
        if (mDates == null)
            {
                // With no trip periods set, the map is centred on a fixed point at zoom 6 and no
                // layer is made.
                MapCtrl1.MapShowMidPoint(new LonLat(20, 52), 6);
                return null;
            }

            foreach (OneRouteParams routeP in mDates)
            {
                // Each trip makes one GetNextColor call, so consecutive trips differ in colour.
                ReadData(routeP, Colors.GetNextColor());
            }

            Layer layer = MapCtrl1.LayersLst.FindLayer(mVehName);
            if (layer == null)
            {
                layer = new Layer();
                layer.LayerName = mVehName;
                layer.LayerDesc = mVehRefNr;
                layer.LayerVisible = true;
                MapCtrl1.LayersLst.Add(layer);
            }

            foreach (var route in mRouteLst)
            {
                // Routes that FindMapObject reports as already in the layer are not added twice.
                if (!layer.FindMapObject(route))
                    layer.Add(route);
            }
            return layer;
        }

        /// <summary>
        /// Draws the trips set by SetParams in the vehicle's layer and shows them. With
        /// routeEvents each trip is coloured by its description (ReadDataRouteEvents), and
        /// descForAlarms names the trips as alarms in their frame colour; otherwise every trip
        /// takes the next colour.
        /// </summary>
        public Layer ShowLayers(bool routeEvents, bool descForAlarms)
        {
            // mRouteLst is emptied first, so only routes from this call are added.
            mRouteLst.Clear();
            if (mDates == null)
            {
                MapCtrl1.MapShowMidPoint(new LonLat(20, 52), 6);
                return null;
            }
            foreach (OneRouteParams routeP in mDates)
            {
                // Event mode reuses colours by description; plain mode takes a new colour for each
                // trip.
                if (routeEvents)
                    ReadDataRouteEvents(routeP, descForAlarms);
                else
                    ReadData(routeP, Colors.GetNextColor());
            }
            // A trip whose read failed or returned no points is simply missing here, so the layer
            // can stay empty.
            Layer layer = GetLayer(mVehName, mVehRefNr);
            foreach (var route in mRouteLst)
            {
                if (!layer.FindMapObject(route))
                    layer.Add(route);
            }
            ShowLayerDrawn(layer);
            return layer;
        }

        /// <summary>The stops of a vehicle, one point each, named by their time.</summary>
        public Layer ShowLayers(RslpoPoMapData mapData)
        {
            // Draws the stops as red points through ShowLayoverPoints.
            return ShowLayoverPoints(mapData, Color.Red);
        }

        /// <summary>The places of the events of a vehicle.</summary>
        public Layer ShowLayersLokZda(RslpoPoMapData mapData)
        {
            // Drawn like stops, but in dark orange.
            return ShowLayoverPoints(mapData, Color.DarkOrange);
        }

        /// <summary>The GPS fixes of a vehicle.</summary>
        public Layer ShowLayersPersonal(RslpoPoMapData mapData)
        {
            // Drawn like stops, but in blue.
            return ShowLayoverPoints(mapData, Color.Blue);
        }

        /// <summary>The fuel level changes of a vehicle, one point each with its value.</summary>
        public Layer ShowLayers(RsltPoMapData mapData)
        {
            Layer layer = GetLayer(mVehName, mVehRefNr);
            foreach (OneFuelChangeParams fc in mapData.ChangeData)
            {
                Points pts = new Points();
                // Without a given name, the value is shown with one decimal, so -12.34 gives
                // "-12.3". Without a given description, start and stop appear in local "yy-MM-dd
                // HH:mm:ss" form.
                pts.Name = fc.PointName ?? string.Format("{0:F1}", fc.Value);
                pts.Desc = fc.PointDesc ?? string.Format("{0} - {1}",
                    fc.Start.ToLocalTime().ToString("yy-MM-dd HH:mm:ss"), fc.Stop.ToLocalTime().ToString("yy-MM-dd HH:mm:ss"));
                pts.CarDesc = mVehName;
                pts.CarRefNr = mVehRefNr;
                // Negative values are red, while zero and positive values are green; the frame
                // uses the same colour at alpha 160 out of 255.
                pts.Color = fc.Value < 0 ? Color.Red : Color.Green;
                pts.ColorFrame = Color.FromArgb(160, pts.Color);
                pts.DescVisible = true;
                // Each change is its own one-point object, placed at the change's position and
                // stamped with its start time.
                PointInfo pi = pts.AddPoint();
                pi.Longitude = fc.LonLat.Longitude;
                pi.Latitude = fc.LonLat.Latitude;
                pi.EvtTime = fc.Start;
                pi.Desc = pts.Desc;
                layer.Add(pts);
            }
            ShowLayerDrawn(layer);
            return layer;
        }

        /// <summary>One place of a vehicle at a moment.</summary>
        public Layer ShowLayersAspPoint(AspPoMapData mapData)
        {
            Layer layer = GetLayer(mVehName, mVehRefNr);
            Points pts = new Points();
            // Named by the point's local time; the point's Desc repeats that name.
            pts.Name = mapData.LPoint.DateTimeReal.ToLocalTime().ToString("yy-MM-dd HH:mm:ss");
            pts.Desc = mVehName;
            pts.CarDesc = mVehName;
            pts.CarRefNr = mVehRefNr;
            pts.DescVisible = true;
            PointInfo pi = pts.AddPoint();
            pi.Longitude = mapData.LPoint.Longitude;
            pi.Latitude = mapData.LPoint.Latitude;
            pi.EvtTime = mapData.LPoint.DateTimeReal;
            pi.Desc = pts.Name;
            layer.Add(pts);
            ShowLayerDrawn(layer);
            return layer;
        }

        /// <summary>The trips of several vehicles, a layer each.</summary>
        public void ShowLayersCarsRoutes(RslotPoMapDataList mapData)
        {
            ShowCars(mapData, false);
        }

        /// <summary>The event trips of several vehicles, coloured by event, a layer each.</summary>
        public void ShowLayersCarsEvents(RslotPoMapDataList mapData)
        {
            ShowCars(mapData, true);
        }

        void ShowCars(RslotPoMapDataList mapData, bool routeEvents)
        {
            Layer last = null;
            foreach (RslotPoMapData car in mapData)
            {
                // SetParams replaces the per-vehicle fields, frame image included, before this
                // car's routes are read, so each car's routes carry its own name, id and image.
                SetParams(car.MOID, car.RouteData, car.VehicleName, car.VehicleRefNr, car.FrameImage);
                GetOneCarRoutes(car, routeEvents);
                // A car with no routes gets no layer.
                if (mRouteLst.Count == 0)
                    continue;
                // Layers are found by vehicle name, so two cars with the same name share one
                // layer.
                last = GetLayer(mVehName, mVehRefNr);
                foreach (var route in mRouteLst)
                {
                    if (!last.FindMapObject(route))
                        last.Add(route);
                }
            }
            ShowLayersInLV();
            // The map is asked to show the visible route and point objects only when at least one
            // car produced routes.
            if (last != null)
                MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Rout, MapObjType.Points });
            MapCtrl1.MapRefresh();
        }

        Layer ShowLayoverPoints(RslpoPoMapData mapData, Color color)
        {
            Layer layer = GetLayer(mVehName, mVehRefNr);
            // Null stop data still lists and draws the layer, leaving it unchanged.
            if (mapData.LayoverData != null)
            {
                foreach (OneLayoverParams lp in mapData.LayoverData)
                {
                    Points pts = new Points();
                    pts.Name = lp.Start.ToLocalTime().ToString("yy-MM-dd HH:mm:ss");
                    // With a positive duration, the description starts with the time span: start
                    // 10:00:00, stop 10:25:00 and info "x" give "00:25:00, x". Otherwise it is
                    // just the info.
                    pts.Desc = lp.Stop > lp.Start ? string.Format("{0}, {1}", lp.Stop - lp.Start, lp.Info) : lp.Info;
                    pts.CarDesc = mVehName;
                    pts.CarRefNr = mVehRefNr;
                    pts.Number = lp.Id;
                    pts.Color = color;
                    pts.ColorFrame = Color.FromArgb(160, color);
                    pts.DescVisible = true;
                    PointInfo pi = pts.AddPoint();
                    pi.Longitude = lp.LonLat.Longitude;
                    pi.Latitude = lp.LonLat.Latitude;
                    pi.EvtTime = lp.Start;
                    // The point's own description joins the time name and the description built
                    // above.
                    pi.Desc = pts.Name + " " + pts.Desc;
                    layer.Add(pts);
                }
            }
            ShowLayerDrawn(layer);
            return layer;
        }

        /// <summary>The layer of this name, added to the map when it is not there yet.</summary>
        Layer GetLayer(string name, string desc)
        {
            // Lookup is by name only, so an existing layer keeps its old description and
            // visibility.
            Layer layer = MapCtrl1.LayersLst.FindLayer(name);
            if (layer == null)
            {
                layer = new Layer();
                layer.LayerName = name;
                layer.LayerDesc = desc;
                layer.LayerVisible = true;
                MapCtrl1.LayersLst.Add(layer);
            }
            return layer;
        }

        /// <summary>Lists the layers, applies the panel's frame switches and shows the layer.</summary>
        void ShowLayerDrawn(Layer layer)
        {
            // Applied here so newly added objects follow the current switch state.
            MapCtrl1.LayersLst.SetInfoFrames(NameChB.Checked, DescChB.Checked, FrameChB.Checked, ParkingChB.Checked, NrParkingChB.Checked);
            ShowLayersInLV();
            // An empty layer has nothing to show, so the map is only refreshed.
            if (layer.Count > 0)
                MapCtrl1.ShowLayerOnMap(layer);
            else
                MapCtrl1.MapRefresh();
        }
        #endregion
        void GetOneCarRoutes(RslotPoMapData routes, bool routeEvents)
        {
            // Cleared for each car, so the previous car's routes are not added again.
            mRouteLst.Clear();
            // These are the car's own trip periods; when null, mRouteLst stays empty.
            if (routes.RouteData == null)
                return;
            foreach (OneRouteParams routeP in routes.RouteData)
            {
                // Event routes for cars are never named as alarms.
                if (routeEvents)
                    ReadDataRouteEvents(routeP, false);
                else
                    ReadData(routeP, Colors.GetNextColor());
            }
        }


        public void SetParams(int idMO, List<OneRouteParams> dates, string vehName, string vehRefNr, Image frameImage = null)
        {
            mDefaultView = false;
            mIdMO = idMO;
            mDates = dates;
            mVehName = vehName;
            mVehRefNr = vehRefNr;
            // Omitting frameImage clears any earlier image, because the default null is stored.
            mFrameImage = frameImage;
        }

        public void SetParams(int idMO, List<OneRouteParams> dates, string vehName, string vehRefNr, bool clearLayers)
        {
            // This overload always passes no frame image; clearLayers empties the map's layers
            // before new ones are built.
            SetParams(idMO, dates, vehName, vehRefNr);
            if(clearLayers)
                MapCtrl1.LayersLst.Clear();
        }

        public void SetParams(int idMO, string vehName, string vehRefNr)
        {
            // Leaves mDates and mFrameImage as they were, so a later ShowLayers uses the earlier
            // trip periods and image.
            mDefaultView = false;
            mIdMO = idMO;
            mVehName = vehName;
            mVehRefNr = vehRefNr;
        }

        /// <summary>
        /// Lets callers replace the trip periods without touching the vehicle fields.
        /// </summary>
        public List<OneRouteParams> Dates
        { get { return mDates; } set { mDates = value; } }

     public bool DefaultView
        { 
            get { return mDefaultView; } 
            set { mDefaultView = value; } 
        }

        bool ReadDataRouteEvents(OneRouteParams rp, bool descForAlarms)
        {
            Color color;
            // Trimmed so descriptions that differ only by surrounding spaces, like "A" and " A ",
            // share a colour; a description seen for the first time takes the next colour.
            string locTxt = rp.Desc.Trim();
            if (!mDictColors.TryGetValue(locTxt, out color))
            {
                color = Colors.GetNextColor();
                mDictColors.Add(locTxt, color);
            }

            Route r = new Route();
            r.DescVisible = true;
            r.Visible = true;
            r.CarDesc = mVehName;
            r.CarRefNr = mVehRefNr;
            if (mFrameImage != null)
                r.FrameImage = mFrameImage;
            r.Start = rp.Start;
            r.Stop = rp.Stop;
            r.NextStart = rp.NextStart;
            r.ParkingInArea = rp.InArea;

            List<PointInfo> ptsLst;

            // Alarm mode names the route "Alarm: start - stop" and colours it with the trip's own
            // FrameColor, so the dictionary colour found above goes unused for this route.
            if (descForAlarms)
            {
                r.Name = string.Format("Alarm: {0} - {1}"
                    , rp.Start.ToLocalTime().ToString("yy-MM-dd HH:mm:ss")
                    , rp.Stop.ToLocalTime().ToString("yy-MM-dd HH:mm:ss"));
                r.Desc = string.Format("{0}"
                    , rp.Desc);
                r.Color = rp.FrameColor;
                r.ColorFrame = Color.FromArgb(160, rp.FrameColor); ;
            }
            else
            {
                // Otherwise the name is the description plus the local start time, and the
                // description gives distance, duration and average speed, for example "12.3 km,
                // 01:15:00, 45.0 km/h".
                r.Name = string.Format("{0} {1}", rp.Desc
                    , rp.Start.ToLocalTime().ToString("yy-MM-dd HH:mm:ss"));
                r.Desc = string.Format("{0:F1} km, {1}, {2:F1} km/h",
                    rp.Distance,
                    rp.Stop - rp.Start,
                    rp.AvgSpeed);
                r.Color = color;
                r.ColorFrame = Color.FromArgb(160, color);
            }

            r.ClearPts();
            // Uses mIdMO as it stands; unlike ReadData, there is no fallback to the trip's own id.
            ptsLst = ReadGPSData(mIdMO, rp.Start, rp.Stop);
            // A failed read drops the trip and returns false; a successful read with no points
            // also drops it but returns true.
            if (ptsLst == null)
                return false;
            r.AddPointsRange(ptsLst);
            if (r.PointsLst.Count > 0)
                mRouteLst.Add(r);
            return true;
        }

        /// <summary>
        /// Read route points from data base
        /// </summary>
        bool ReadData(OneRouteParams rp, Color color)
        {
            Route r = new Route();
            r.DescVisible = true;
            r.Visible = true;
            r.CarDesc = mVehName;
            r.CarRefNr = mVehRefNr;
            if (mFrameImage != null)
                r.FrameImage = mFrameImage;
            // Named by the local start time; the trip's Desc goes into LocationTxt instead.
            r.Name = rp.Start.ToLocalTime().ToString("yy-MM-dd HH:mm:ss");
            r.Desc = string.Format("{0:F1} km, {1}, {2:F1} km/h",
                rp.Distance,
                rp.Stop - rp.Start,
                rp.AvgSpeed);
            r.LocationTxt = rp.Desc;
            r.Color = color;
            r.ColorFrame = Color.FromArgb(160, r.Color);
            r.Start = rp.Start;
            r.Stop = rp.Stop;
            r.NextStart = rp.NextStart;
            r.ParkingInArea = rp.InArea;

            r.ClearPts();
            // The trip's id is stored in the field, so later trips in the same run also use it,
            // even if they carry a different IdMo.
            if (mIdMO <= 0)
                mIdMO = rp.IdMo;
            List<PointInfo> ptsLst = ReadGPSData(mIdMO, rp.Start, rp.Stop);
            if (ptsLst == null) 
                return false;
            r.AddPointsRange(ptsLst);
            if (r.PointsLst.Count > 0)
                mRouteLst.Add(r);
            return true;
        }


        List<PointInfo> ReadGPSData(int idMO, DateTime start, DateTime stop)
        {
            List<PointInfo> ptsLst = new List<PointInfo>();

            SqlDataReader dataReaderGPS = null;
            SqlConnection conn = null;

            try
            {
                // The connection comes from the shared AGS.SqlConn and is handed back through
                // SqlConnMgr.Unlock in finally, on success and on error alike.
                conn = AGS.SqlConn;
                StringBuilder SQL = new StringBuilder();
                SQL.Append(" SELECT time, latitude, longitude, speed ");
                SQL.Append(" FROM ValuesGPS ");
                SQL.Append(" WHERE idMeasureObject = @idMeasureObject ");
                // Both ends of the period are inclusive, and ORDER BY time returns the points in
                // travel order.
                SQL.Append(" AND time <= @stop ");
                SQL.Append(" AND time >= @start ");
                // Rows with a latitude or longitude of 361 or more are left out.
                SQL.Append(" AND latitude < 361 ");
                SQL.Append(" AND longitude < 361 ");
                SQL.Append(" ORDER BY time ");

                SqlCommand cmGPS = conn.CreateCommand();
                cmGPS.CommandText = SQL.ToString();
                // Id and period go in as typed parameters, not as query text.
                cmGPS.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = idMO;
                cmGPS.Parameters.Add("@start", SqlDbType.DateTime).Value = start;
                cmGPS.Parameters.Add("@stop", SqlDbType.DateTime).Value = stop;

                dataReaderGPS = cmGPS.ExecuteReader();

                PointInfo pt = null;
                while (dataReaderGPS.Read())
                {
                    pt = new PointInfo();
                    // Times are converted to local time as they are read.
                    pt.EvtTime = ((DateTime)dataReaderGPS["time"]).ToLocalTime();
                    pt.Latitude = (double)dataReaderGPS["latitude"];
                    pt.Longitude = (double)dataReaderGPS["longitude"];
                    // A null speed leaves Speed at its default; otherwise the float is rounded, so
                    // 47.6 becomes 48.
                    if (dataReaderGPS["speed"] != DBNull.Value)
                        pt.Speed = (int)Math.Round((float)dataReaderGPS["speed"]);

                    ptsLst.Add(pt);
                }
                dataReaderGPS.Close();
                // Nulling the reader after closing it keeps finally from closing it a second time.
                dataReaderGPS = null;
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                // Returning null, not an empty list, tells callers that the read failed.
                return null;
            }
            finally
            {
                if (dataReaderGPS != null) dataReaderGPS.Close();
                AGS.SqlConnMgr.Unlock(conn);
            }

            return ptsLst;
        }

        /// <summary>
        /// Read trailer routes
        /// </summary>
        bool ReadTrailerData(OneRouteParams rp )
        {
            string NameTrailer = "";
            try
            {
                // The trailer's name comes from the measure-object cache by the trip's IdMo. A
                // missing cache returns false, and any lookup error is logged and returns false.
                MeasureObjectsCache MOCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.cfMeasureObjects) as MeasureObjectsCache;
                if (MOCache == null) 
                    return false;
                MeasureObjectObj MOnew;
                MOnew = MOCache.GetItem(rp.IdMo);
                NameTrailer = MOnew.Name;
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                return false;
            }

            Route r = new Route();
            r.DescVisible = true;
            r.Visible = true;
            r.CarDesc = mVehName;
            r.CarRefNr = mVehRefNr;
            if (mFrameImage != null)
                r.FrameImage = mFrameImage;
            // Named with a four-digit year, unlike ReadData; the description reads like "trailer -
            // 12.3 km, 01:15:00".
            r.Name = rp.Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
            r.Desc = string.Format("{0} - {1:F1} km, {2}",
                NameTrailer,
                rp.Distance,
                rp.Stop - rp.Start);
            r.Distance = rp.Distance;
            // Each trailer trip takes a fresh colour.
            r.Color = Colors.GetNextColor();
            r.ColorFrame = Color.FromArgb(160, r.Color);
            r.Start = rp.Start;
            r.Stop = rp.Stop;
            r.NextStart = rp.NextStart;
            r.ParkingInArea = rp.InArea;

            r.ClearPts();
            // Points are read for the trailer's own id rather than mIdMO.
            List<PointInfo> ptsLst = ReadGPSData(rp.IdMo, rp.Start, rp.Stop);
            if (ptsLst == null)
                return false;
            r.AddPointsRange(ptsLst);
            if (r.PointsLst.Count > 0)
                mRouteLst.Add(r);
            return true;

        }

    }
}
