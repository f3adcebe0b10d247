/*
 * Provides a worker list with a search box that filters it, and keeps the chosen worker's id and
 * name. The filter is applied only once at least three trimmed characters are typed. After every
 * filter change the stored id is reselected. Selection changes, whether made by the user or
 * through SelectedWorkerId, are reported through WorkerSelectionChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.DataTypes;

namespace Torlafen.CommonComp
{
    public partial class FilteredWorkerList : UserControl
    {
        /// <summary>
        /// Records whether a filter is active, so that a short text clears the filter only once.
        /// </summary>
        bool Filltered = false;

        public FilteredWorkerList()
        {
            InitializeComponent();
            this.TBoxSearch.ButtonCustom.Image = GraphicProp.GetResizedImage(Torlafen.ResData.Properties.Resources.Searchx18, 15, 15);
        }

        public void Initialize()
        {
            WorkerList.RefreshList(-1);
        }

        public void ClearFilter()
        {
            this.TBoxSearch.Text = string.Empty;
        }

        #region zmiana wyboru w liście
        public event EventHandler WorkerSelectionChanged;
        
        string _SelectedWorkerName = string.Empty;
        [Browsable(false)]
        public string SelectedWorkerName
        {
            get { return _SelectedWorkerName; }
        }

        int _SelectedWorkerId = -1;
        [Browsable(false)]
        public int SelectedWorkerId
        {
            get { return _SelectedWorkerId; }
            // The setter clears the stored name, selects the worker in the list and always raises
            // the event, even if the id is unchanged.
            set
            {
                _SelectedWorkerName = string.Empty;
                _SelectedWorkerId = value;
                WorkerList.SelectedWorker = value;
                if (WorkerSelectionChanged != null)
                    WorkerSelectionChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region zdarzenia zmian list
        private void TBoxSearch_TextChanged(object sender, EventArgs e)
        {
            string filter = TBoxSearch.Text.Trim();
            // Example: "an" does nothing, "ann" filters, and going back to "an" clears the filter;
            // deleting further changes nothing because the flag is then false.
            if (filter.Length >= 3)
            {
                WorkerList.Filter(filter);
                WorkerList.SelectedWorker = _SelectedWorkerId;
                Filltered = true;
            }
            else if (Filltered)
            {
                WorkerList.Filter(string.Empty);
                WorkerList.SelectedWorker = _SelectedWorkerId;
                Filltered = false;
            }
        }

        private void WorkerList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // Ids of 0 or less are ignored, so the stored id and name survive when the list loses
            // its selection.
            if (WorkerList.SelectedWorker > 0)
            {
                _SelectedWorkerId = WorkerList.SelectedWorker;
                _SelectedWorkerName = WorkerList.SelectedWorkerName;
                if (WorkerSelectionChanged != null)
                    WorkerSelectionChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
