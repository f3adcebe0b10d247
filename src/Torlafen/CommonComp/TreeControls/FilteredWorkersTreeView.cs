/*
 * Specialises the filtered tree for workers, loading organization units as groups and workers as
 * objects. Double clicks on items that are not groups are re-raised as
 * WorkerTreeObjectDoubleClicked. Initialize must be called once, and it can show checkboxes and
 * add an extra entry for an unknown driver.
 */
using System;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CommonComp.TreeControls
{
    public class FilteredWorkersTreeView : FilteredObjectsTreeView
    {
        #region Properties

        /// <summary>
        /// Returns null when nothing is selected, when a group is selected, or when the selection
        /// is not a WorkerTreeObject.
        /// </summary>
        public ITreeObject SelectedWorker
        {
            get
            {
                ITreeObject treeObject = SelectedTreeObject;
                if (treeObject is WorkerTreeObject)
                    return treeObject;
                else
                    return null;
            }
        }

        #endregion

        #region Events

        public event EventHandler<WorkerTreeObjectEventArgs> WorkerTreeObjectDoubleClicked;

        #endregion

        #region Konstruktory

        public FilteredWorkersTreeView()
            : base()
        {

        }

        #endregion

        #region Przeciążone metody

        /// <summary>
        /// Detaches the double click handler that Initialize attached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                GroupedTreeControl.ItemDoubleClicked -= TreeControlItemDoubleClicked;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Initialize

        bool Initialized = false;

        /// <summary>
        /// Defaults to showing checkboxes with auto check on and no unknown worker entry.
        /// </summary>
        public void Initialize()
        {
            Initialize(true);
        }

        public void Initialize(bool showCheckBoxes)
        {
            Initialize(showCheckBoxes, false);
        }

        /// <summary>
        /// The Initialized flag ensures handlers are attached and the tree is loaded only once.
        /// Both watermarks are localized because objects mode stays available here.
        /// </summary>
        public void Initialize(bool showCheckBoxes, bool addUnknowWorker)
        {
            if (Initialized)
                return;

            if (LC.Localizer != null)
            {
                this.GroupsFilterWatermarkText = LC.Localizer["Common.SearchOwners"];
                this.ObjectsFilterWatermarkText = LC.Localizer["Common.SearchWorkers"];
                this.ShowArchivedLocalizeText = LC.Localizer["Common.ShowArchived"];
            }

            if (showCheckBoxes)
                SetVisibleCheckBoxes(true);

            GroupedTreeControl.ItemDoubleClicked += TreeControlItemDoubleClicked;
            SetupTree(addUnknowWorker);
            Initialized = true;
        }

        #endregion

        #region Side-operations

        /// <summary>
        /// The bool from SelectObject is discarded, so the caller cannot tell whether the worker
        /// was found.
        /// </summary>
        public void SelectWorker(int workerId)
        {
            SelectObject(workerId);
        }

        #endregion

        #region Eventy kontrolek

        /// <summary>
        /// Group double clicks are ignored; only item double clicks raise the worker event.
        /// </summary>
        void TreeControlItemDoubleClicked(object sender, TreeObjectEventArgs e)
        {
            if (e.IsGroup == false)
                OnWorkerDoubleClicked(e.TreeObject);
        }

        #endregion

        #region Eventy komponentu

        protected virtual void OnWorkerDoubleClicked(ITreeObject worker)
        {
            EventHandler<WorkerTreeObjectEventArgs> handler = WorkerTreeObjectDoubleClicked;

            if (handler != null)
                handler(this, new WorkerTreeObjectEventArgs(worker));
        }

        #endregion

        #region Prywatne metody

        /// <summary>
        /// The unknown entry uses -1 for both Index and IdOwner. Its name falls back to a fixed
        /// Polish literal when no localizer exists.
        /// </summary>
        private void SetupTree(bool addUnknowWorker)
        {
            var driversGroupCollection = TreeObjectsCollectionFactory.GetOrgUnitsCollection();
            var driversObjectCollection = TreeObjectsCollectionFactory.GetWorkersCollection();
            if (addUnknowWorker)
            {
                string unknownDriverstr = LC.Localizer != null ? LC.Localizer["Common.UnknownDriver"] : "Nieznany kierowca";
                driversObjectCollection.AddObject(new WorkerTreeObject(new WorkerCacheObj() { Index = -1, IdOwner = - 1, Name = unknownDriverstr }));
            }
            SetData(driversGroupCollection, driversObjectCollection);
        }

        #endregion
    }
}
