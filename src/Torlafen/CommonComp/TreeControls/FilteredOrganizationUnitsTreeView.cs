/*
 * Specialises the filtered tree for organization units. The units are loaded as groups with an
 * empty object collection, filtering is locked to groups mode, and the inner tree's ItemAdded is
 * re-raised as OrganizationUnitAdded. Initialize must run once before use. StartRefresh then
 * subscribes to card file change notifications and passes organization unit changes to a refresher
 * bound to the loaded collection. StopRefresh or Dispose detaches it again.
 */
using System;
using System.Linq;
using System.Text;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CommonComp.TreeControls
{
    public class FilteredOrganizationUnitsTreeView : FilteredObjectsTreeView
    {
        #region Enums

        /// <summary>
        /// NoCheckBoxes leaves the checkboxes untouched; the other two options show them, with auto
        /// check on or off.
        /// </summary>
        public enum InitializeOption
        {
            NoCheckBoxes,
            CheckBoxesAutoCheckOn,
            CheckBoxesAutoCheckOff
        }

        #endregion

        #region Properties

        public ITreeObject SelectedOrganizationUnit
        {
            get { return GroupedTreeControl.SelectedTreeObject; }
        }

        #endregion

        #region Events

        public event EventHandler<OrganizationUnitTreeObjectEventArgs> OrganizationUnitAdded;

        #endregion

        #region Variables

        TreeObjectsCollection OrgUnitsCollection;
        OrgUnitsTreeCollectionRefresher OrgUnitsRefresher;

        #endregion

        #region Konstruktory & destruktor

        public FilteredOrganizationUnitsTreeView()
            : base()
        {

        }

        /// <summary>
        /// Makes Initialize run at most once; later calls return without doing anything.
        /// </summary>
        bool Initialized = false;

        public void Initialize(InitializeOption initializeOption)
        {
            if (Initialized)
                return;

            // Localized texts are applied only when a localizer exists; otherwise the existing
            // texts stay.
            if (LC.Localizer != null)
            {
                this.GroupsFilterWatermarkText = LC.Localizer["Common.SearchOwners"];
                this.ShowArchivedLocalizeText = LC.Localizer["Common.ShowArchived"];
            }

            // Only CheckBoxesAutoCheckOff also shows the check all and uncheck all buttons.
            if (initializeOption != InitializeOption.NoCheckBoxes)
            {
                SetVisibleCheckBoxes(initializeOption == InitializeOption.CheckBoxesAutoCheckOn);
                if (initializeOption == InitializeOption.CheckBoxesAutoCheckOff)
                    SetCheckStateManageButtonsVisible();
            }

            // SetupTree creates OrgUnitsCollection, which StartRefresh requires.
            SetupTree();

            DeactivateObjectFilter();

            GroupedTreeControl.ItemAdded += GroupedTreeControl_ItemAdded;
            Initialized = true;
        }

        /// <summary>
        /// Requires Initialize, because only SetupTree creates OrgUnitsCollection. Each call
        /// creates a new refresher.
        /// </summary>
        public void StartRefresh()
        {
            if (OrgUnitsCollection == null)
                throw new Exception("Please first initialize tree");

            OrgUnitsRefresher = new OrgUnitsTreeCollectionRefresher(OrgUnitsCollection);

            Kernel.AGS.CliConn.CardFilesChangeEvent += new ClientConn.ClientConn2.CardFilesChangeDelegate(this.CardFileChanged);
        }

        /// <summary>
        /// Removing a freshly built delegate works because delegates compare equal by target and
        /// method. The refresher is cleared after unsubscribing, so no further change reaches it.
        /// </summary>
        public void StopRefresh()
        {
            Kernel.AGS.CliConn.CardFilesChangeEvent -= new ClientConn.ClientConn2.CardFilesChangeDelegate(this.CardFileChanged);
            OrgUnitsRefresher = null;
        }

        /// <summary>
        /// Joins the display names of the checked groups with ", ", so A, B and C become "A, B, C".
        /// With nothing checked, the result is an empty string.
        /// </summary>
        public string GetCheckedOrganizationUnitsNames()
        {
            var selectedNames = this.GetCheckedGroups().Select(x => x.DisplayName);
            StringBuilder sb = new StringBuilder();

            foreach (string s in selectedNames)
            {
                if (sb.Length > 0)
                    sb.AppendFormat(", {0}", s);
                else
                    sb.Append(s);
            }

            return sb.ToString();
        }
        #endregion

        #region Przeciążone metody

        /// <summary>
        /// StopRefresh is called here even when StartRefresh never ran.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopRefresh();
                GroupedTreeControl.ItemAdded -= GroupedTreeControl_ItemAdded;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Prywatne metody

        /// <summary>
        /// Only changes to the organization unit card file are forwarded, together with the record
        /// ID and the modification type.
        /// </summary>
        private void CardFileChanged(global::Shared.Communication3.MSG_CardFileMsgPacket cardFileData)
        {
            if (cardFileData.CardFileID == Torlafen.DataTypes.CardFiles.CF_ORG_UNIT)
                OrgUnitsRefresher.Refresh(cardFileData.S_RecordID, cardFileData.ModyfiType);
        }

        private void SetupTree()
        {
            OrgUnitsCollection = Torlafen.CommonComp.TreeControls.TreeObjectsCollectionFactory.GetOrgUnitsCollection();
            SetData(OrgUnitsCollection, Torlafen.CommonComp.TreeControls.TreeObjectsCollectionFactory.Empty);
        }
        #endregion

        #region Eventy kontrolki

        private void GroupedTreeControl_ItemAdded(object sender, TreeObjectEventArgs e)
        {
            OnOrganizationUnitAdded(e.TreeObject);
        }

        #endregion

        #region Eventy komponentu

        protected virtual void OnOrganizationUnitAdded(ITreeObject orgUnit)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null reference.
            EventHandler<OrganizationUnitTreeObjectEventArgs> handler = OrganizationUnitAdded;

            if (handler != null)
                handler(this, new OrganizationUnitTreeObjectEventArgs(orgUnit));
        }

        #endregion
    }
}
