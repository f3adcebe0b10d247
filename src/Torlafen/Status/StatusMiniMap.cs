/*
 * Shows the selected vehicle's latest position and its recent journeys on a dockable mini map.
 * InitContent builds the map control only when the maps module is loaded, and it starts a
 * one-second timer. On each tick, while the parent form is active, RefreshData copies the
 * vehicle's name, ignition state, position and routes out of the status engine under
 * StatusWorker.StatusLocker. It redraws through DrawOnMap only when something has changed.
 * DrawOnMap rebuilds a "Routes" layer and adds the planned-route layer of any StatusRoutePlan
 * given through SetRoutePlan. Menu items and map buttons toggle route planning, speed colouring
 * and day routes, and one button opens the position in an external web map.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using Torlafen.BaseForms;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.Plugins;
using Torlafen.LangTools;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.MapControl;
using DevComponents.DotNetBar;
using System.Xml.XPath;
using BradeZa.VehicleEvent;
using Torlafen.MapInterface;
using Torlafen.Utils;
using static Torlafen.Maps.MInf;

namespace Torlafen.Status
{
    /// <summary>
    /// Dock content window hosting the mini map; SelectedIndex chooses which entry of the status
    /// engine's MOList is shown, and values of zero or below mean nothing is selected.
    /// </summary>
    public class StatusMiniMap : DockContent, IFormInitialize, ILocalizable
    {
        /// <summary>
        /// Main form; IsOnTop activates it, and the timer tick pauses data refresh while it is
        /// inactive.
        /// </summary>
        private CFBaseForm mParentForm;
        private DevComponents.DotNetBar.PanelEx PanelMap;
        private bool mExpandableSplitterRefresh;

        /// <summary>
        /// Zoom of the fallback view that ClearContent shows when there is nothing to draw.
        /// </summary>
        const int EmptyMapZoom = 5;
        /// <summary>
        /// Default for the /Status/StartZoom config value, used when a vehicle is picked after
        /// having no selection.
        /// </summary>
        const int VehicleDefaultZoom = 13;
        /// <summary>
        /// The journeys layer is created under this name in DrawOnMap and looked up by it in
        /// RoutesChanged and ItemSpeedColor_Click.
        /// </summary>
        const string RoutesLayerName = "Routes";
        const string DeviceObsoleteWebsiteUrl = "https://network-upgrade.example/";
        /// <summary>
        /// Index drawn on the previous refresh; it starts at -1 so the first refresh with any
        /// selection counts as a change and forces a full redraw.
        /// </summary>
        int LastSelectedIndex = -1;
        int SelectedIndexValue = -1;
        private System.Windows.Forms.Timer RefreshTimer;
        /// <summary>
        /// Lets the first timer tick that has a map control force one map view refresh before the
        /// normal data refresh.
        /// </summary>
        bool mRefreshFlag = true;
        bool mOnTop = false;
        /// <summary>
        /// Created in InitContent only when the maps module is loaded, and stays null otherwise.
        /// </summary>
        public MapControl.MapCtrl MapCtrl1;
        /// <summary>
        /// Map coordinates last under the mouse, updated on every map mouse move; ItemAdd_Click
        /// hands them to the route plan as the planning start.
        /// </summary>
        LonLat mCursorPos = new LonLat();
        /// <summary>
        /// Position and ignition state of the last draw; RefreshData compares fresh data against
        /// them to skip redraws, and LastPosition also stands in when the vehicle has no valid
        /// current location.
        /// </summary>
        private PointInfo LastPosition = null;
        bool? LastIgnitionState = false;
        /// <summary>
        /// Colour of the newest route, also the base colour handed to MapObjectsColors.
        /// </summary>
        System.Drawing.Color LastRouteColor = System.Drawing.Color.FromArgb(0, 191, 0);
        private ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Set once the map panel's handle is destroyed, so later resize events no longer touch the
        /// map.
        /// </summary>
        bool mCloseForm = false;
        private ToolStripMenuItem ItemAdd;
        /// <summary>
        /// Set through SetRoutePlan; while it is null the planning menu item is hidden and no plan
        /// layer is drawn.
        /// </summary>
        StatusRoutePlan mStatusRoutePlan = null;
        private ToolStripMenuItem ItemSpeedColor;
        /// <summary>
        /// Speed colouring flag; CreateRoute copies it into new routes and ItemSpeedColor_Click
        /// applies it to routes already drawn.
        /// </summary>
        bool RoutesColoredBySpeed = false;
        ColorScaleBar SpeedColorScaleBar;
        /// <summary>
        /// True draws all of the vehicle's routes, false only its last route; persisted under
        /// /Status/ShowDayRoutes.
        /// </summary>
        bool ShowDayRoutes = false;
        private IDynamicButton GotoExternalMapButton;
        private IDynamicButton ShowDayRoutesButton;
        MapObjectsColors Colors;
        private Panel PanelDeviceOutdatedWarning;
        private LinkLabel LinkOutdatedDeviceWarning;
        private Label LabelOutdatedDeviceWarning;

        public int SelectedIndex
        {
            get { return SelectedIndexValue; }
            // The map buttons need a real selection, so they are enabled only for indices above
            // zero; they are null until InitContent creates them.
            set
            {
                SelectedIndexValue = value;
                if (GotoExternalMapButton != null)
                    GotoExternalMapButton.Enabled = SelectedIndexValue > 0;
                if (ShowDayRoutesButton != null)
                    ShowDayRoutesButton.Enabled = SelectedIndexValue > 0;
            }
        }

        bool ShowDeviceOutdatedWarningValue;
        /// <summary>
        /// 1 when the Routes layer holds only the one-point placeholder built from the current
        /// position, otherwise 0; RoutesChanged subtracts it so the placeholder is not counted as a
        /// journey.
        /// </summary>
        private int EmptyRoutesCount;

        public bool ShowDeviceOutdatedWarning
		{
            get { return ShowDeviceOutdatedWarningValue; }
            set
			{
                // Visibility is changed only when the value actually changes.
                if (value == ShowDeviceOutdatedWarningValue)
                    return;

                ShowDeviceOutdatedWarningValue = value;
                if (PanelDeviceOutdatedWarning != null)
                    PanelDeviceOutdatedWarning.Visible = ShowDeviceOutdatedWarningValue;
			}
		}

		/// <summary>
		/// Localize runs before the map buttons exist, so at this point it sets only the form and
		/// menu texts; InitContent sets the button tooltips.
		/// </summary>
		public StatusMiniMap(CFBaseForm pform)
        {
            InitializeComponent();
            Localize();

            mParentForm = pform;
            this.Icon = Torlafen.Status.Properties.Resources.StatusMapIco;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Without the maps module no map control is made, MapCtrl1 stays null and the timer tick
        /// returns early, though the timer is still started. The buttons' enabled state follows the
        /// same rule as the SelectedIndex setter, and ClearContent shows the empty view before any
        /// vehicle is chosen.
        /// </summary>
        public virtual bool InitContent()
        {
            if (AGS.IsMapsModuleLoaded == true)
            {
                MapCtrl1 = new MapControl.MapCtrl();
                PanelMap.SuspendLayout();
                MapCtrl1.SetMapSource(ModInfo.GetMapDataSource());
                this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
                this.MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.MapCtrl1.Location = new System.Drawing.Point(0, 0);
                this.MapCtrl1.Name = "MapCtrl1";
                this.MapCtrl1.Size = new System.Drawing.Size(256, 256);
                this.MapCtrl1.TabIndex = 1;
                MapCtrl1.MapZoomBkgColor = Color.Transparent;
                MapCtrl1.MapZoomBorder = eStyleBorderType.None;
                MapCtrl1.MapFocusOnComplete = true;
                MapCtrl1.MapScaleVisible = true;
                MapCtrl1.ContextMenuStrip = contextMenuStrip1;
                MapCtrl1.OnMapMouseMove += MapCtrl1_OnMapMouseMove;
                PanelMap.Controls.Add(this.MapCtrl1);
                PanelMap.ResumeLayout(false);
                // Restores the mode saved by OnShowDayRouteButtonClick, defaulting to showing only
                // the last route.
                this.ShowDayRoutes = AGS.Config.GetValue("/Status/ShowDayRoutes", false);
                this.ShowDayRoutesButton = MapCtrl1.AddButton(string.Empty, Torlafen.ResData.Properties.Resources.Road16, OnShowDayRouteButtonClick);
                this.GotoExternalMapButton = MapCtrl1.AddButton(string.Empty, Torlafen.ResData.Properties.Resources.GoToMap16, OnExternalMapButtonClick);
                this.ShowDayRoutesButton.Enabled = SelectedIndex > 0;
                this.ShowDayRoutesButton.Checked = this.ShowDayRoutes;
                this.ShowDayRoutesButton.Tooltip = ShowDayRoutes ? LC.Localizer["StatusMod.ShowLastRoute"] : LC.Localizer["StatusMod.ShowDayRoutes"];
                this.GotoExternalMapButton.Enabled = SelectedIndex > 0;
                this.GotoExternalMapButton.Tooltip = LC.Localizer["StatusMod.ShowOnExtMap"];
                ClearContent();
                // Palette for journey colours built from the last-route colour; DrawOnMap picks
                // from it by the layer's current count.
                this.Colors = new MapObjectsColors(LastRouteColor);
            }
            RefreshTimer.Start();
            return true;
        }

        void MapCtrl1_OnMapMouseMove(object sender, LonLatEventArgs e)
        {
            mCursorPos.SetLonLat(e.LL);
        }

        /// <summary>
        /// Button tooltips are updated only once the buttons exist, and the day-routes tooltip
        /// names the mode a click would switch to.
        /// </summary>
        public void Localize()
        {
            if (null != LC.Localizer)
            {
                Text = LC.Localizer["StatusMod.FStatusMiniMapTitle"];
                ItemAdd.Text = LC.Localizer["StatusMod.PlanRouteFromThisPlace"];
                LabelOutdatedDeviceWarning.Text = LC.Localizer["StatusMod.OutdatedDeviceWarning"];
                LinkOutdatedDeviceWarning.Text = LC.Localizer["StatusMod.OutdatedDeviceWarningLink"];

                //ExternalMap Button Tool Tip
                if (this.GotoExternalMapButton != null)
                    this.GotoExternalMapButton.Tooltip = LC.Localizer["StatusMod.ShowOnExtMap"];
                //ShowDayRoutesButton Button Tool Tip
                if (this.ShowDayRoutesButton != null)
                    this.ShowDayRoutesButton.Tooltip = ShowDayRoutes ? LC.Localizer["StatusMod.ShowLastRoute"] : LC.Localizer["StatusMod.ShowDayRoutes"];
            }
        }
        
		#region "Designer generated code"
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the panel, the hidden device warning panel, the hidden speed scale bar, a 1000 ms
        /// refresh timer and the two-item context menu; the map control is added to the panel later
        /// in InitContent.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PanelMap = new DevComponents.DotNetBar.PanelEx();
            this.PanelDeviceOutdatedWarning = new System.Windows.Forms.Panel();
            this.LinkOutdatedDeviceWarning = new System.Windows.Forms.LinkLabel();
            this.LabelOutdatedDeviceWarning = new System.Windows.Forms.Label();
            this.SpeedColorScaleBar = new Torlafen.MapControl.ColorScaleBar();
            this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemSpeedColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PanelMap.SuspendLayout();
            this.PanelDeviceOutdatedWarning.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelMap
            // 
            this.PanelMap.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelMap.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PanelMap.Controls.Add(this.PanelDeviceOutdatedWarning);
            this.PanelMap.Controls.Add(this.SpeedColorScaleBar);
            this.PanelMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelMap.Location = new System.Drawing.Point(0, 0);
            this.PanelMap.Name = "PanelMap";
            this.PanelMap.Padding = new System.Windows.Forms.Padding(1);
            this.PanelMap.Size = new System.Drawing.Size(797, 628);
            this.PanelMap.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.PanelMap.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelMap.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelMap.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.PanelMap.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PanelMap.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.PanelMap.Style.GradientAngle = 90;
            this.PanelMap.TabIndex = 3;
            this.PanelMap.SizeChanged += new System.EventHandler(this.PanelMap_SizeChanged);
            this.PanelMap.HandleDestroyed += new System.EventHandler(this.PanelMap_HandleDestroyed);
            // 
            // PanelDeviceOutdatedWarning
            // 
            this.PanelDeviceOutdatedWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelDeviceOutdatedWarning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(242)))), ((int)(((byte)(244)))));
            this.PanelDeviceOutdatedWarning.Controls.Add(this.LinkOutdatedDeviceWarning);
            this.PanelDeviceOutdatedWarning.Controls.Add(this.LabelOutdatedDeviceWarning);
            this.PanelDeviceOutdatedWarning.Location = new System.Drawing.Point(159, 566);
            this.PanelDeviceOutdatedWarning.Margin = new System.Windows.Forms.Padding(150, 3, 150, 3);
            this.PanelDeviceOutdatedWarning.Name = "PanelDeviceOutdatedWarning";
            this.PanelDeviceOutdatedWarning.Size = new System.Drawing.Size(479, 50);
            this.PanelDeviceOutdatedWarning.TabIndex = 4;
            this.PanelDeviceOutdatedWarning.Visible = false;
            this.PanelDeviceOutdatedWarning.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelDeviceObsoleteWarning_Paint);
            // 
            // LinkOutdatedDeviceWarning
            // 
            this.LinkOutdatedDeviceWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LinkOutdatedDeviceWarning.LinkColor = System.Drawing.Color.Firebrick;
            this.LinkOutdatedDeviceWarning.Location = new System.Drawing.Point(324, 3);
            this.LinkOutdatedDeviceWarning.Margin = new System.Windows.Forms.Padding(0, 3, 20, 3);
            this.LinkOutdatedDeviceWarning.Name = "LinkOutdatedDeviceWarning";
            this.LinkOutdatedDeviceWarning.Size = new System.Drawing.Size(135, 44);
            this.LinkOutdatedDeviceWarning.TabIndex = 1;
            this.LinkOutdatedDeviceWarning.TabStop = true;
            this.LinkOutdatedDeviceWarning.Text = "Zobacz jak temu zapobiec";
            this.LinkOutdatedDeviceWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LinkOutdatedDeviceWarning.VisitedLinkColor = System.Drawing.Color.Firebrick;
            this.LinkOutdatedDeviceWarning.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkObsoleteDeviceWarning_LinkClicked);
            // 
            // LabelOutdatedDeviceWarning
            // 
            this.LabelOutdatedDeviceWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelOutdatedDeviceWarning.Location = new System.Drawing.Point(20, 3);
            this.LabelOutdatedDeviceWarning.Margin = new System.Windows.Forms.Padding(20, 3, 0, 3);
            this.LabelOutdatedDeviceWarning.Name = "LabelOutdatedDeviceWarning";
            this.LabelOutdatedDeviceWarning.Size = new System.Drawing.Size(304, 44);
            this.LabelOutdatedDeviceWarning.TabIndex = 0;
            this.LabelOutdatedDeviceWarning.Text = "To urządzenie przestanie działać w krajach Europy Zachodniej w grudniu 2025 po wyłą" +
    "czeniu sieci 2G.";
            this.LabelOutdatedDeviceWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SpeedColorScaleBar
            // 
            this.SpeedColorScaleBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SpeedColorScaleBar.BackColor = System.Drawing.Color.White;
            this.SpeedColorScaleBar.Location = new System.Drawing.Point(654, 588);
            this.SpeedColorScaleBar.Name = "SpeedColorScaleBar";
            this.SpeedColorScaleBar.Size = new System.Drawing.Size(139, 36);
            this.SpeedColorScaleBar.TabIndex = 0;
            this.SpeedColorScaleBar.Visible = false;
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Interval = 1000;
            this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemAdd,
            this.ItemSpeedColor});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(291, 48);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // ItemAdd
            // 
            this.ItemAdd.Name = "ItemAdd";
            this.ItemAdd.Size = new System.Drawing.Size(290, 22);
            this.ItemAdd.Text = "---Zaplanuj trasę do wskazanego miejsca";
            this.ItemAdd.Click += new System.EventHandler(this.ItemAdd_Click);
            // 
            // ItemSpeedColor
            // 
            this.ItemSpeedColor.Name = "ItemSpeedColor";
            this.ItemSpeedColor.Size = new System.Drawing.Size(290, 22);
            this.ItemSpeedColor.Text = "---Pokaż prędkość";
            this.ItemSpeedColor.Click += new System.EventHandler(this.ItemSpeedColor_Click);
            // 
            // StatusMiniMap
            // 
            this.AutoHidePortion = 270D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(797, 628);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.PanelMap);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "StatusMiniMap";
            this.ShowInTaskbar = false;
            this.Text = "StatusParams";
            this.PanelMap.ResumeLayout(false);
            this.PanelDeviceOutdatedWarning.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public bool SpeedColor
        {
            get
            {
                return RoutesColoredBySpeed;
            }
        }
        /// <summary>
        /// Setting true activates this window and then the parent form, so the parent ends up
        /// active, which is the state the timer needs to keep refreshing data.
        /// </summary>
        public bool IsOnTop
        {
            get
            {
                return mOnTop;
            }
            set
            {
                mOnTop = value;
                if (mOnTop == true)
                {
                    this.Activate();
                    mParentForm.Activate();
                }
            }
        }

        public void SetRoutePlan(StatusRoutePlan routePlan)
        {
            this.mStatusRoutePlan = routePlan;
        }

        /// <summary>
        /// Name and position are copied under the status lock and the address is built outside it.
        /// Nothing opens when the entry is missing or its coordinates fail LonLat.CorectCoordinate.
        /// </summary>
        private void OnExternalMapButtonClick()
        {
            string name = null;
            PositionPoint pos = null;
            lock (StatusWorker.StatusLocker)
            {
                if (!SGP.StatusEngine.MOList.TryGetValue(SelectedIndex, out MOInfo mo))
                    return;
                if (mo.Location == null || LonLat.CorectCoordinate(mo.Location.Location) == false)
                    return;

                name = mo.Name;
                pos = mo.Location.Location;
            }

            // The en-US number format forces a dot as the decimal separator, with five decimals,
            // so 52.2297 becomes 52.22970. Round brackets in the name become curly ones because
            // the query wraps the name in encoded round brackets.
            string extMap = String.Format(new CultureInfo("en-US", false).NumberFormat,
                "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl", pos.Latitude, pos.Longitude, 
                    name.Replace('(', '{').Replace(')', '}'));

            ProcessStartInfo si = new ProcessStartInfo(extMap);
            si.UseShellExecute = true;
            // A failed launch is only logged at debug level.
            try
            {
                Process.Start(si);
            }
            catch (Exception a)
            {
                Logs.Log(Logs.LogLevel.Debug, a);
            }
        }

        /// <summary>
        /// The mode is toggled and saved, then RefreshData runs at once instead of waiting for the
        /// next tick.
        /// </summary>
        private void OnShowDayRouteButtonClick()
        {
            ShowDayRoutes = !ShowDayRoutes;
            AGS.Config.PutValue("/Status/ShowDayRoutes", ShowDayRoutes);
            RefreshData();
            this.ShowDayRoutesButton.Checked = ShowDayRoutes;
            this.ShowDayRoutesButton.Tooltip = ShowDayRoutes ? LC.Localizer["StatusMod.ShowLastRoute"] : LC.Localizer["StatusMod.ShowDayRoutes"];
        }

        /// <summary>
        /// A change of selection resets the remembered position and ignition and forces a full
        /// redraw. Coming from no selection, the zoom is read from /Status/StartZoom; otherwise the
        /// current map zoom is kept. For example, going from 0 to 7 loads the start zoom, while
        /// going from 7 to 9 keeps the user's zoom.
        /// </summary>
        private void RefreshData()
        {
            bool clearMap = false;
            int zoom = MapCtrl1.MapZoomValue;
            if (SelectedIndex != LastSelectedIndex)
            {
                if (LastSelectedIndex <= 0)
                {
                    zoom = AGS.Config.GetValue("/Status/StartZoom", VehicleDefaultZoom);
                }

                LastSelectedIndex = SelectedIndex;
                LastPosition = null;
                LastIgnitionState = null;
                clearMap = true;

                // With no selection the map is cleared; LastSelectedIndex is already updated, so
                // later ticks do not repeat this branch.
                if (SelectedIndex <= 0)
                {
                    ClearContent();
                    return;
                }
            }
            PointInfo lastPosition = null;
            bool? ignition = null;
            IEnumerable<IVehicleEvent> routes = null;
            string moName = null;

            // Everything needed is read under the lock, and the routes go into a new list so that
            // drawing works on its own list instead of the engine's collection.
            lock (StatusWorker.StatusLocker)
            {
                if (!SGP.StatusEngine.MOList.TryGetValue(SelectedIndex, out MOInfo mo))
                    return;
                moName = mo.Name;
                ignition = mo.IgnitionOn;
                if (mo.Location != null && LonLat.CorectCoordinate(mo.Location.Location))
                {
                    lastPosition = new PointInfo() { EvtTime = mo.Location.Time, Latitude = mo.Location.Location.Latitude, Longitude = mo.Location.Location.Longitude };
                }
                else
                {
                    // Without a valid location the last drawn position is reused; after a
                    // selection change that is null, so the map is cleared below.
                    lastPosition = LastPosition;
                }

                if (ShowDayRoutes)
                    routes = new List<IVehicleEvent>(mo.Routes);
                else
                    routes = mo.LastRoute != null ? new List<IVehicleEvent>() { mo.LastRoute } : new List<IVehicleEvent>();
            }
            if (lastPosition == null)
            {
                ClearContent();
                return;
            }
            // A redraw is skipped only when the selection is unchanged, the ignition matches, the
            // position time is unchanged and the route count is the same.
            if (clearMap == false && ignition == LastIgnitionState && LastPosition != null
                && lastPosition.EvtTime == LastPosition.EvtTime && !RoutesChanged(routes))
            {
                return;
            }
            DrawOnMap(moName, lastPosition, ignition, routes, zoom);
            LastIgnitionState = ignition;
            LastPosition = lastPosition;
        }

        /// <summary>
        /// Compares counts only: drawn routes minus the placeholder against routes with at least
        /// one point. Three drawn journeys against four non-empty routes returns true; a layer
        /// holding just the placeholder (count 1, EmptyRoutesCount 1) against no non-empty routes
        /// gives 0 == 0 and returns false. A missing layer counts as changed.
        /// </summary>
        bool RoutesChanged(IEnumerable<IVehicleEvent> routes)
        {
            Layer layer = MapCtrl1.LayersLst.FindLayer(RoutesLayerName);
            if (layer == null)
                return true;

            if (layer.Count - EmptyRoutesCount != routes.Count(r => r.PositionPoints.Any()))
                return true;

            return false;
        }

        /// <summary>
        /// Rebuilds all layers from scratch. Journeys without points are skipped, each drawn
        /// journey takes the next palette colour, and the previous journey is marked to show its
        /// parking with the next start time. The last drawn route, or a placeholder at the current
        /// position when none has points, gets the ignition icon and the last-route colour,
        /// replacing its palette colour.
        /// </summary>
        private void DrawOnMap(string moName, PointInfo currentPosition, bool? currentIgnistionState, IEnumerable<IVehicleEvent> routes, int zoom)
        {
            MapCtrl1.LayersLst.Clear();
            Layer routesDescr = new Layer();
            routesDescr.LayerName = RoutesLayerName;
            routesDescr.LayerVisible = true;
            routesDescr.FramesVisibility(MapObjType.Points, false, false);
            Route route = null;
            // Add journeys
            foreach (IVehicleEvent veJourney in routes)
            {
                if (veJourney.PositionPoints.Any())
                {
                    Route journey = CreateRoute(moName);
                    // The index wraps around the palette; with 4 colours the fifth journey (layer
                    // count 4) gets colour 0.
                    int colorIdx = routesDescr.Count % Colors.Count;
                    journey.Color = Colors[colorIdx];
                    journey.Start = veJourney.StartTime;
                    journey.Stop = veJourney.StopTime;
                    // A missing distance becomes 0, and values are rounded to one decimal, so
                    // 12.46 becomes 12.5.
                    journey.Distance = Math.Round(veJourney.Distance.GetValueOrDefault(), 1);

                    journey.AddPointsRange(GetPoints(veJourney.PositionPoints));

                    routesDescr.Add(journey);
                    if (route != null)
                    {
                        route.ParkingVisible = true;
                        route.NextStart = veJourney.StartTime;
                    }
                    route = journey;
                }
            }
            // Add current route
            if (route == null)
            {
                route = CreateRoute(moName);
                route.AddPoint(currentPosition);
                routesDescr.Add(route);
                EmptyRoutesCount = 1;
            }
            else
                EmptyRoutesCount = 0;

            // Only a definite true shows the ignition-on image; false or unknown shows the other
            // one.
            route.LastPointImage = currentIgnistionState == true ? Torlafen.ResData.Properties.Resources.StatusMap1
                : Torlafen.ResData.Properties.Resources.StatusMap2;
            route.Color = LastRouteColor;
            MapCtrl1.LayersLst.Add(routesDescr);
            // The planned route layer is added after the routes when the plan supplies one.
            if (mStatusRoutePlan != null)
            {
                Layer routePlanLayer = mStatusRoutePlan.GetRouteLayer();
                if (routePlanLayer != null)
                    MapCtrl1.LayersLst.Add(routePlanLayer);
            }
            // LonLat takes longitude first, so the arguments are swapped relative to the point's
            // order.
            MapCtrl1.MapShowMidPoint(new LonLat(currentPosition.Longitude, currentPosition.Latitude), zoom);
        }

        /// <summary>
        /// Converts vehicle points to map points one by one, turning a missing speed into 0 before
        /// the cast to int.
        /// </summary>
        private List<PointInfo> GetPoints(IEnumerable<BradeZa.Vehicle.VehiclePositionPoint> points)
        {
            List<BradeZa.Vehicle.VehiclePositionPoint> vehiclePoints = points.ToList();
            List<PointInfo> mapPoints = new List<PointInfo>(vehiclePoints.Count());
            foreach (BradeZa.Vehicle.VehiclePositionPoint vehiclePoint in vehiclePoints)
            {
                mapPoints.Add(new PointInfo
                {
                    EvtTime = vehiclePoint.Time,
                    Latitude = vehiclePoint.Latitude,
                    Longitude = vehiclePoint.Longitude,
                    Speed = (int)(vehiclePoint.Speed ?? 0)
                });
            }

            return mapPoints;
        }

        /// <summary>
        /// Hides frames and descriptions, copies the current speed colouring flag, and tags the
        /// route with the selected index and the vehicle name as its tooltip heading; the frame
        /// colour is the route's initial colour at alpha 160.
        /// </summary>
        private Route CreateRoute(string moName)
        {
            Route route = new Route();
            route.FrameVisible = false;
            route.DescVisible = false;
            route.Visible = true;
            route.SpeedColor = RoutesColoredBySpeed;
            route.ColorFrame = Color.FromArgb(160, route.Color);
            route.IdMO = SelectedIndex;
            route.ToolTipHeading = moName;

            return route;
        }

        /// <summary>
        /// Removes every layer, the planned route included, and centres on longitude 20, latitude
        /// 52 at EmptyMapZoom.
        /// </summary>
        private void ClearContent()
        {
            MapCtrl1.LayersLst.Clear();
            MapCtrl1.MapShowMidPoint(new MapControl.LonLat(20, 52), EmptyMapZoom);
        }

        /// <summary>
        /// No resize redraw happens after the panel handle is gone, while
        /// mExpandableSplitterRefresh is set, or before the map control exists.
        /// </summary>
        private void PanelMap_SizeChanged(object sender, EventArgs e)
        {
            if (AGS.IsMapsModuleLoaded == true)
            {
                if (mCloseForm == true)
                    return;
                // Mono scales the panel in InitializeComponent, before MapCtrl1 is made.
                if (mExpandableSplitterRefresh == false && MapCtrl1 != null)
                {
                    MapCtrl1.RefreshMapView();
                }
            }
        }

        private void PanelMap_HandleDestroyed(object sender, EventArgs e)
        {
            mCloseForm = true;
        }

        /// <summary>
        /// Runs every second. The first tick with a map forces one view refresh, and data is
        /// refreshed only while the parent form is active or when no parent was given.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            if (AGS.IsMapsModuleLoaded == false || MapCtrl1 == null)
                return;

            if (mRefreshFlag == true)
            {
                MapCtrl1.RefreshMapView();
                mRefreshFlag = false;
            }
            
            if (mParentForm != null && mParentForm.IsActive == false)
                return;

            RefreshData();
        }


        /// <summary>
        /// Works as a toggle, deleting an existing planned route or otherwise planning one from the
        /// last cursor position; contextMenuStrip1_Opening sets the matching item text.
        /// </summary>
        private void ItemAdd_Click(object sender, EventArgs e)
        {
            if (mStatusRoutePlan == null)
                return;

            if(mStatusRoutePlan.ExistPlanedRoute == true)
            {
                mStatusRoutePlan.DeleteRoute();
            }
            else
            {
                mStatusRoutePlan.AddPlanRoute(mCursorPos);
            }    
        }

        /// <summary>
        /// Hides the plan item when there is no route plan, and labels both items with the action a
        /// click would take.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if(mStatusRoutePlan != null)
            {
                ItemAdd.Enabled = true;
                ItemAdd.Visible = true;
                if (mStatusRoutePlan.ExistPlanedRoute == true)
                {
                    ItemAdd.Text = LC.Localizer["StatusMod.DeletePlannedRoute"];
                }
                else
                {
                    ItemAdd.Text = LC.Localizer["StatusMod.PlanRouteFromThisPlace"];
                }
            }
            else
            {
                ItemAdd.Enabled = false;
                ItemAdd.Visible = false;
            }
            if(RoutesColoredBySpeed)
                ItemSpeedColor.Text = LC.Localizer["StatusMod.ColorSpeedOff"];
            else
                ItemSpeedColor.Text = LC.Localizer["StatusMod.ColorSpeedOn"];
        }

        /// <summary>
        /// Applies the flipped flag to every route already in the Routes layer, so the change shows
        /// with a view refresh instead of a rebuild, and shows the scale bar to match.
        /// </summary>
        private void ItemSpeedColor_Click(object sender, EventArgs e)
        {
            RoutesColoredBySpeed = !RoutesColoredBySpeed;
            Layer layer = MapCtrl1.LayersLst.FindLayer(RoutesLayerName);
            if(layer != null)
            {
                foreach (Route mo in layer)
                {
                    mo.SpeedColor = RoutesColoredBySpeed;
                }
            }
            this.SpeedColorScaleBar.Visible = RoutesColoredBySpeed;
            MapCtrl1.RefreshMapView();
        }

        /// <summary>
        /// Opens DeviceObsoleteWebsiteUrl when the warning link is clicked.
        /// </summary>
        private void LinkObsoleteDeviceWarning_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(DeviceObsoleteWebsiteUrl);
        }

        /// <summary>
        /// Draws a 2-pixel red frame inset by one pixel inside the repainted area.
        /// </summary>
        private void PanelDeviceObsoleteWarning_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(new Pen(Color.Red, 2), new Rectangle(e.ClipRectangle.Location.X + 1, e.ClipRectangle.Location.Y + 1, e.ClipRectangle.Width - 2, e.ClipRectangle.Height - 2));
        }
    }
}
