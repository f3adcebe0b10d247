using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Plugins;

namespace Torlafen.Status
{
    /// <summary>
    /// Dockable panel of the status table with the route planned for the selected vehicle: the
    /// mini map's menu plans it from the vehicle's position to the clicked point (the vehicle's
    /// SimpleRoutePlan, which follows the vehicle afterwards), the panel lists the destinations
    /// with distance and arrival hour, and the mini map draws the route from GetRouteLayer.
    /// </summary>
    public class StatusRoutePlan : DockContent, IFormInitialize, ILocalizable
    {
        public const string RouteLayerName = "StatusRoutePlan";

        private readonly MapCtrl mMap;
        private readonly ListView mList = new ListView();
        private readonly Timer mRefreshTimer = new Timer();
        private int mSelectedIndex = -1;

        public StatusRoutePlan(MapCtrl map)
        {
            mMap = map;
            HideOnClose = true;
            mList.Dock = DockStyle.Fill;
            mList.View = View.Details;
            mList.FullRowSelect = true;
            mList.Columns.Add("", 200);
            mList.Columns.Add("", 70);
            mList.Columns.Add("", 60);
            Controls.Add(mList);
            mRefreshTimer.Interval = 1000;
            mRefreshTimer.Tick += (s, e) => RefreshList();
            Localize();
        }

        /// <summary>
        /// Id of the vehicle selected in the status table, -1 for none.
        /// </summary>
        public int SelectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                mSelectedIndex = value;
                RefreshList();
            }
        }

        /// <summary>
        /// True while the selected vehicle has a planned route.
        /// </summary>
        public bool ExistPlanedRoute
        {
            get
            {
                SimpleRoutePlan plan = GetPlan();
                return plan != null && plan.Route != null;
            }
        }

        /// <summary>
        /// Plans a route from the selected vehicle's position to the point; false when no vehicle
        /// with a position and a route plan is selected or the route cannot be calculated.
        /// </summary>
        public bool AddPlanRoute(LonLat dest)
        {
            SimpleRoutePlan plan = GetPlan();
            PositionPoint source = GetPosition();
            if (plan == null || source == null || dest == null)
                return false;
            bool ok = plan.NewRoute(source, new List<PositionPoint> { new PositionPoint(dest.Longitude, dest.Latitude) });
            RefreshList();
            return ok;
        }

        /// <summary>
        /// Drops the selected vehicle's planned route.
        /// </summary>
        public void DeleteRoute()
        {
            SimpleRoutePlan plan = GetPlan();
            if (plan != null)
                plan.ClearRoute();
            RefreshList();
        }

        /// <summary>
        /// The planned route of the selected vehicle as a map layer, or null when there is none.
        /// </summary>
        public Layer GetRouteLayer()
        {
            SimpleRoutePlan plan = GetPlan();
            RouteInformation info = plan == null ? null : plan.Route;
            if (info == null || info.Representation.Count == 0)
                return null;
            Route route = new Route();
            foreach (PositionPoint p in info.Representation)
                route.AddPoint(new LonLat(p.Longitude, p.Latitude));
            route.Width = 3;
            route.Color = System.Drawing.Color.DarkOrange;
            Layer layer = new Layer();
            layer.LayerName = RouteLayerName;
            layer.LayerVisible = true;
            layer.Add(route);
            return layer;
        }

        #region IFormInitialize Members

        public bool InitContent()
        {
            mRefreshTimer.Start();
            return true;
        }

        public void ClearContent()
        {
            mRefreshTimer.Stop();
            mList.Items.Clear();
        }

        #endregion

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["StatusMod.PlannedRoute"];
            mList.Columns[0].Text = LC.Localizer["StatusMod.PlannedRouteDest"];
            mList.Columns[1].Text = LC.Localizer["StatusMod.PlannedRouteDistance"];
            mList.Columns[2].Text = LC.Localizer["StatusMod.PlannedRouteHour"];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                mRefreshTimer.Dispose();
            base.Dispose(disposing);
        }

        private MOInfo GetVehicle()
        {
            MOInfo mo = null;
            if (mSelectedIndex >= 0 && SGP.StatusEngine != null)
                lock (StatusWorker.StatusLocker)
                    SGP.StatusEngine.MOList.TryGetValue(mSelectedIndex, out mo);
            return mo;
        }

        private SimpleRoutePlan GetPlan()
        {
            MOInfo mo = GetVehicle();
            return mo == null ? null : mo.RoutePlan;
        }

        private PositionPoint GetPosition()
        {
            MOInfo mo = GetVehicle();
            return mo == null || mo.Location == null ? null : mo.Location.Location;
        }

        private void RefreshList()
        {
            SimpleRoutePlan plan = GetPlan();
            mList.BeginUpdate();
            mList.Items.Clear();
            if (plan != null && plan.Route != null)
            {
                foreach (TargetPoint target in plan.DestList)
                {
                    ListViewItem item = new ListViewItem(target.Description == null ? "" : target.Description.ToString("{3}, {2}, {Z}, {S}"));
                    item.SubItems.Add(string.Format("{0:F1} km", target.TotalDistance));
                    item.SubItems.Add(plan.RouteEnd ? "" : target.Hour);
                    mList.Items.Add(item);
                }
            }
            mList.EndUpdate();
        }
    }
}
