/*
 * An abstract parameter panel for area visit reports, holding a one-vehicle selector, a checkable
 * area tree and two checkboxes for visited and not visited areas. Subclasses supply the symbol
 * used for default dates and implement Fill, Read and Current. The Parameters getter validates
 * through CheckData, which hands the form values to Fill, and returns Current only when Fill
 * succeeds. The setter stores the object as Current, then SetContent uses Read to restore the
 * checkboxes and areas and finds the vehicle's owner unit through the measure objects cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.MapControl;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameter panel of the area visit reports (ROK_SO, ROK_SP): the period, one vehicle picked in
    /// the unit tree and vehicle list, the areas (tree with their tags) and whether visited and not
    /// visited areas are listed. The subclasses copy these into their own parameters object.
    /// </summary>
    public abstract class AreaVisitsParams : ReportParamsControl, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        public MObjectSelector ObjectSelector;
        public AreasTreeView AreasTree;
        public CheckBox ChkShowVisited;
        public CheckBox ChkShowNotVisited;
        /// <summary>
        /// Period symbol passed to SetDefaultDates in InitContent.
        /// </summary>
        private readonly string mSymbol;

        protected AreaVisitsParams(string symbol)
        {
            mSymbol = symbol;
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the checkboxes created there.
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            ChkShowVisited.Text = LC.Localizer["StdReports.ColVisited"];
            ChkShowNotVisited.Text = LC.Localizer["RoutePlan.ColNotVisited"];
        }

        public override bool InitContent()
        {
            SetDefaultDates(mSymbol);
            ObjectSelector.InitContent();
            AreasTree.RefreshTree();
            // Every area starts checked; SetContent later replaces this with the saved list.
            AreasTree.CheckAll();
            return true;
        }

        /// <summary>
        /// Copies the panel into the parameters object of the report; false with a warning when no
        /// vehicle is selected.
        /// </summary>
        protected abstract bool Fill(DateTime start, DateTime stop, int moId, string moName, List<int> areas,
            Dictionary<int, List<int>> tags, bool showVisited, bool showNotVisited);

        /// <summary>The chosen vehicle, areas and options of the parameters given to SetContent.</summary>
        protected abstract void Read(IReportParameters par, out int moId, out List<int> areas, out bool showVisited, out bool showNotVisited);

        protected abstract IReportParameters Current { get; set; }

        private bool CheckData()
        {
            int moId = ObjectSelector.SelectedVehicle;
            // A negative id means no vehicle; InitializeComponent starts the selector at -1.
            if (moId < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // The areas go in twice, as a flat list and as a dictionary of areas with their tags;
            // the result of Fill decides whether the getter returns Current.
            return Fill(DtRange.StartUTC, DtRange.StopUTC, moId, ObjectSelector.SelectedMOName, AreasTree.CheckedAreasList(),
                AreasTree.CheckedAreasAndTags(), ChkShowVisited.Checked, ChkShowNotVisited.Checked);
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            int moId;
            List<int> areas;
            bool showVisited, showNotVisited;
            Read(par, out moId, out areas, out showVisited, out showNotVisited);
            ChkShowVisited.Checked = showVisited;
            ChkShowNotVisited.Checked = showNotVisited;
            // A null list keeps the current checks; a list replaces them, which is why everything
            // is unchecked first so that only the listed areas stay checked.
            if (areas != null)
            {
                AreasTree.UncheckAll();
                AreasTree.CheckAreas(areas);
            }
            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            // With no cache or an unknown vehicle, the selector is left as it was.
            MeasureObjectObj mo = moCache == null ? null : moCache.GetItem(moId);
            if (mo == null)
                return;
            // The vehicle's owner unit is selected first and the vehicle after it.
            ObjectSelector.SelectedUnitId = mo.IdOwner;
            ObjectSelector.SelectedVehicle = moId;
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In the designer no check runs, so no message box appears; a failed check yields
                // null.
                if (!DesignMode && CheckData())
                    return Current;
                return null;
            }
            set
            {
                // Current is set even for null, while SetContent returns early on null and leaves
                // the controls unchanged.
                Current = value;
                SetContent(value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ObjectSelector = new MObjectSelector();
            this.AreasTree = new AreasTreeView(this.components);
            this.ChkShowVisited = new CheckBox();
            this.ChkShowNotVisited = new CheckBox();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            this.ChkShowVisited.Dock = DockStyle.Bottom;
            this.ChkShowVisited.Checked = true;
            this.ChkShowVisited.Name = "ChkShowVisited";
            this.ChkShowNotVisited.Dock = DockStyle.Bottom;
            this.ChkShowNotVisited.Name = "ChkShowNotVisited";
            this.AreasTree.Dock = DockStyle.Bottom;
            this.AreasTree.CheckBoxes = true;
            this.AreasTree.Height = 220;
            this.AreasTree.Name = "AreasTree";
            this.ObjectSelector.BackColor = System.Drawing.Color.Transparent;
            this.ObjectSelector.Dock = DockStyle.Fill;
            this.ObjectSelector.Name = "ObjectSelector";
            this.ObjectSelector.SelectedUnitId = -1;
            this.ObjectSelector.SelectedVehicle = -1;
            this.BackPanel.Controls.Add(this.ObjectSelector);
            this.BackPanel.Controls.Add(this.AreasTree);
            this.BackPanel.Controls.Add(this.ChkShowVisited);
            this.BackPanel.Controls.Add(this.ChkShowNotVisited);
            this.ClientSize = new System.Drawing.Size(365, 562);
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
