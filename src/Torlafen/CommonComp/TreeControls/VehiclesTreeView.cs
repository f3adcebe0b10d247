/*
 * Shows org units with their vehicles, built by Initialize from factory collections that are
 * handed to the base view through SetData. StartRefresh puts refreshers over those same collection
 * instances and subscribes to card-file change notices, sending OrgUnit and Car changes to them,
 * so edits reach the data the view holds. StopRefresh and Dispose undo the subscription. Check
 * changes from the grouped tree control are filtered down to non-group items and raised again as
 * VehicleCheckChanged. Initialize must run before StartRefresh.
 */
using System;
using System.Windows.Forms;
using Torlafen.CommonComp.Properties;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;
using Torlafen.Utils;
using Shared.Communication3;

namespace Torlafen.CommonComp.TreeControls
{
    /// <summary>
    /// Tree of org units with their vehicles that follows server changes once StartRefresh is
    /// called.
    /// </summary>
    public class FilteredVehiclesTreeView : FilteredObjectsTreeView
    {
        /// <summary>
        /// Set only by the first Initialize call and read when the vehicles collection is built.
        /// </summary>
        bool MonitoredOnly = false;
        bool Initialized = false;

        TreeObjectsCollection OrgUnitsCollection;
        TreeObjectsCollection VehiclesCollection;

        /// <summary>
        /// These are non-null only between StartRefresh and StopRefresh, which is the same span in
        /// which CardFileChanged is subscribed.
        /// </summary>
        OrgUnitsTreeCollectionRefresher OrgUnitsRefresher;
        VehiclesTreeCollectionRefresher VehiclesRefresher;

        public event EventHandler<VehicleTreeObjectCheckedEventArgs> VehicleCheckChanged;

        public FilteredVehiclesTreeView()
        {
        }

        /// <summary>
        /// Defaults to all vehicles with checkboxes shown.
        /// </summary>
        public void Initialize()
        {
            Initialize(false, true);
        }

        public void Initialize(bool showMonitoredOnly)
        {
            Initialize(showMonitoredOnly, true);
        }

        public void Initialize(bool showMonitoredOnly, bool showCheckBoxes)
        {
            // Later calls are ignored, so settings passed after the first call have no effect.
            if (Initialized)
                return;

            MonitoredOnly = showMonitoredOnly;

            // Without a localizer the watermark and archived texts keep the base view's values.
            if (LC.Localizer != null)
            {
                GroupsFilterWatermarkText = LC.Localizer["Common.SearchOwners"];
                ObjectsFilterWatermarkText = LC.Localizer["Common.SearchVehicles"];
                ShowArchivedLocalizeText = LC.Localizer["Common.ShowArchived"];
            }

            // Passing false leaves checkbox visibility as the base view set it.
            if (showCheckBoxes)
                SetVisibleCheckBoxes(true);

            // Must be hooked before SetupTree so checks raised while loading reach the handler.
            GroupedTreeControl.ItemCheckChanged += TreeItemCheckChanged;
      
            SetupTree();

            Initialized = true;
        }

        /// <summary>
        /// Call after Initialize; the refreshers need both collections.
        /// </summary>
        public void StartRefresh()
        {
            // These collections are set only by SetupTree, so calling before Initialize throws
            // here.
            if (OrgUnitsCollection == null || VehiclesCollection == null)
                throw new Exception("Please first initialize tree");

            // Each call builds new refreshers and replaces any earlier ones.
            OrgUnitsRefresher = new OrgUnitsTreeCollectionRefresher(OrgUnitsCollection);
            VehiclesRefresher = new VehiclesTreeCollectionRefresher(VehiclesCollection);

            // Calling twice subscribes twice, so each change is applied twice.
            CliConn.CardFilesChangeEvent += CardFileChanged;
        }

        public void StopRefresh()
        {
            OrgUnitsRefresher = null;
            VehiclesRefresher = null;

            CliConn.CardFilesChangeEvent -= CardFileChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // StopRefresh also runs when StartRefresh was never called; it nulls the
                // refreshers and removes the handler.
                StopRefresh();
                GroupedTreeControl.ItemCheckChanged -= TreeItemCheckChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on the thread raising the event; other card files are ignored.
        /// </summary>
        void CardFileChanged(MSG_CardFileMsgPacket cardFileData)
        {
            switch (cardFileData.CardFileID)
            {
                case DataTypes.CardFiles.OrgUnit:
                    // S_RecordID and ModyfiType are passed as they are; the refresher decides
                    // between add, update and remove.
                    OrgUnitsRefresher.Refresh(cardFileData.S_RecordID, cardFileData.ModyfiType);
                    break;
                case DataTypes.CardFiles.Car:
                    VehiclesRefresher.Refresh(cardFileData.S_RecordID, cardFileData.ModyfiType);
                    break;
            }
        }

        void SetupTree()
        {
            // Fresh collections are built on each call and also serve as the refreshers' targets.
            OrgUnitsCollection = TreeObjectsCollectionFactory.GetOrgUnitsCollection();
            VehiclesCollection = TreeObjectsCollectionFactory.GetVehiclesCollection(MonitoredOnly);

            SetData(OrgUnitsCollection, VehiclesCollection);
        }

        void TreeItemCheckChanged(object sender, TreeObjectCheckedEventArgs e)
        {
            // Group checks are not forwarded; only vehicle changes raise VehicleCheckChanged.
            if (!e.IsGroup)
                OnVehicleCheckChanged(e.TreeObject, e.Checked);
        }

        /// <summary>
        /// The vehicle and its new checked state are passed as they came from the grouped tree
        /// control.
        /// </summary>
        protected virtual void OnVehicleCheckChanged(ITreeObject vehicle, bool checkState)
        {
            var handler = VehicleCheckChanged;
            if (handler != null)
                handler(this, new VehicleTreeObjectCheckedEventArgs(vehicle, checkState));
        }
    }

    public class VehicleTreeObjectEventArgs : EventArgs
    {
        public ITreeObject Vehicle { get; private set; }

        public VehicleTreeObjectEventArgs(ITreeObject vehicle) { Vehicle = vehicle; }
    }

    public class VehicleTreeObjectCheckedEventArgs : VehicleTreeObjectEventArgs
    {
        public bool Checked { get; private set; }

        public VehicleTreeObjectCheckedEventArgs(ITreeObject vehicle, bool checkState)
            : base(vehicle) { Checked = checkState; }
    }
}
