/*
 * Builds the KM_POL parameter panel. A unit tree refills the vehicle list, and the panel adds
 * engine capacity, two counter readings and four expense-column editors (mCols). InitContent
 * restores capacity and column visibility from the configuration, and SaveParams writes them back.
 * Reading Parameters runs CheckData, which validates the period and vehicle and copies everything
 * into mReportParams, which is reused across reads. A column editor's change goes out through
 * OnColExpenseDefine. SetExpenseCtrls carries visibility changes in the other direction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Side panel of KM_POL: the period, one vehicle, its engine capacity (which picks the km
    /// rate), the counter readings at the start and the end, and four expense columns, each with
    /// its name, visibility and expense tags. A change of a column's visibility or name is passed
    /// on through OnColExpenseDefine (column numbers 1-4).
    /// </summary>
    public class KmPolParams : ReportParams, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private ComboTreeUnits CBTreeUnits;
        private MObjectList ObjectList;
        private Label LabCapacity;
        private NumericUpDown NumCapacity;
        private Label LabCounters;
        private TextBox TBCounterStart;
        private TextBox TBCounterStop;
        /// <summary>
        /// Holds four editors in display order. Index i is column number i+1 in the configuration
        /// keys, in OnColExpenseDefine and in SetExpenseCtrls.
        /// </summary>
        private ExpenseColDef[] mCols;
        private KmPolParamsObj mReportParams = new KmPolParamsObj();

        public event ColExpenseDefDelegate OnColExpenseDefine;

        public KmPolParams()
        {
            InitializeComponent();
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                LabCapacity.Text = LC.Localizer["Analisys.KmPolEngineCapacity"];
                LabCounters.Text = LC.Localizer["Analisys.KmPolCounters"];
            }
        }

        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();
            SetDefaultDates("KM_POL", EReportDefDates.ActualMonth, EPeriods.FullMonth);
            // Math.Min clamps a stored value above NumCapacity's maximum of 20000, for example
            // 25000 becomes 20000. With nothing stored, the capacity is 900.
            NumCapacity.Value = Math.Min(NumCapacity.Maximum, AGS.Config.GetValue("/Reports/KmPol/EngineCapacity", 900));
            for (int i = 0; i < mCols.Length; i++)
            {
                string col = "Col" + (i + 1);
                mCols[i].RefreshTags();
                mCols[i].Init(col, col);
                // For i = 1 this reads "/Reports/KmPol/Col2/Visible", defaulting to visible.
                mCols[i].ColVisible = AGS.Config.GetValue(string.Format("/Reports/KmPol/{0}/Visible", col), true);
            }
            return true;
        }

        /// <summary>
        /// Keeps the engine capacity and every expense column (name, tags, visibility).
        /// </summary>
        public void SaveParams()
        {
            // The int cast drops any fraction of the decimal value.
            AGS.Config.PutValue("/Reports/KmPol/EngineCapacity", (int)NumCapacity.Value);
            for (int i = 0; i < mCols.Length; i++)
            {
                mCols[i].Save();
                // Uses the same key scheme as InitContent, so the next InitContent restores these
                // values.
                AGS.Config.PutValue(string.Format("/Reports/KmPol/Col{0}/Visible", i + 1), mCols[i].ColVisible);
            }
        }

        /// <summary>
        /// Shows or hides expense column nr (1-4) as the report table asks.
        /// </summary>
        public void SetExpenseCtrls(int nr, bool visible)
        {
            // Numbers outside 1-4, such as 0 or 5, are ignored.
            if (nr >= 1 && nr <= mCols.Length)
                mCols[nr - 1].ColVisible = visible;
        }

        private void Col_Changed(object sender)
        {
            // The zero-based array index becomes the column number, for example mCols[2] gives 3.
            // A sender not in mCols gives -1 + 1 = 0.
            int nr = Array.IndexOf(mCols, sender) + 1;
            ExpenseColDef col = (ExpenseColDef)sender;
            if (OnColExpenseDefine != null)
                OnColExpenseDefine(this, nr, col.ColVisible, col.ColName);
        }

        private static void FillCol(CostColParams cp, ExpenseColDef col)
        {
            cp.Visible = col.ColVisible;
            cp.Name = col.ColName;
            cp.TagsList = col.TagsCol;
        }

        private bool CheckData()
        {
            if (mReportParams == null) mReportParams = new KmPolParamsObj();
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            // A stop before the start is rejected. Equal times pass.
            if (mReportParams.DateStop < mReportParams.DateStart)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.InvalidRangeTime"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // The designer sets SelectedVehicle to -1, which stays negative while no vehicle is
            // chosen.
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            mReportParams.EngineCapacity = (int)NumCapacity.Value;
            // The counters are kept as trimmed text and are not parsed here.
            mReportParams.CounterStart = TBCounterStart.Text.Trim();
            mReportParams.CounterStop = TBCounterStop.Text.Trim();
            // mCols[0..3] map one-to-one onto Col1..Col4, so the params object must expose exactly
            // these four columns.
            FillCol(mReportParams.Col1, mCols[0]);
            FillCol(mReportParams.Col2, mCols[1]);
            FillCol(mReportParams.Col3, mCols[2]);
            FillCol(mReportParams.Col4, mCols[3]);
            return true;
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (!DesignMode && CheckData())
                    return mReportParams;
                return null;
            }
            set
            {
                // A value that is not a KmPolParamsObj leaves the field null. CheckData recreates
                // it on the next read.
                mReportParams = value as KmPolParamsObj;
                if (value != null)
                    base.SetContent(value);
            }
        }

        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // Choosing a unit refills the vehicle list with that unit's vehicles.
            ObjectList.RefreshList(CBTreeUnits.SelectedUnitId, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four expense editors are stacked 110 pixels apart from y = 250, so the fourth starts
        /// at 580. Both their change events go to Col_Changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.CBTreeUnits = new ComboTreeUnits(this.components);
            this.ObjectList = new MObjectList();
            this.LabCapacity = new Label();
            this.NumCapacity = new NumericUpDown();
            this.LabCounters = new Label();
            this.TBCounterStart = new TextBox();
            this.TBCounterStop = new TextBox();
            this.mCols = new ExpenseColDef[] { new ExpenseColDef(), new ExpenseColDef(), new ExpenseColDef(), new ExpenseColDef() };
            ((ISupportInitialize)(this.ObjectList)).BeginInit();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.LabCapacity);
            this.BackPanel.Controls.Add(this.NumCapacity);
            this.BackPanel.Controls.Add(this.LabCounters);
            this.BackPanel.Controls.Add(this.TBCounterStart);
            this.BackPanel.Controls.Add(this.TBCounterStop);
            this.CBTreeUnits.Location = new Point(3, 3);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.Size = new Size(282, 20);
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            this.ObjectList.Location = new Point(3, 27);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.Size = new Size(282, 150);
            this.LabCapacity.Location = new Point(3, 182);
            this.LabCapacity.Name = "LabCapacity";
            this.LabCapacity.Size = new Size(180, 17);
            this.NumCapacity.Location = new Point(190, 180);
            this.NumCapacity.Maximum = 20000;
            this.NumCapacity.Name = "NumCapacity";
            this.NumCapacity.Size = new Size(95, 20);
            this.LabCounters.Location = new Point(3, 206);
            this.LabCounters.Name = "LabCounters";
            this.LabCounters.Size = new Size(282, 17);
            this.TBCounterStart.Location = new Point(3, 225);
            this.TBCounterStart.Name = "TBCounterStart";
            this.TBCounterStart.Size = new Size(138, 20);
            this.TBCounterStop.Location = new Point(147, 225);
            this.TBCounterStop.Name = "TBCounterStop";
            this.TBCounterStop.Size = new Size(138, 20);
            for (int i = 0; i < this.mCols.Length; i++)
            {
                this.mCols[i].Location = new Point(3, 250 + i * 110);
                this.mCols[i].Name = "ExpenseCol" + (i + 1);
                this.mCols[i].Size = new Size(282, 105);
                this.mCols[i].OnCheckedChangedCol += new CheckedChangedDelegate(this.Col_Changed);
                this.mCols[i].OnTextChangedCol += new TextChangedDelegate(this.Col_Changed);
                this.BackPanel.Controls.Add(this.mCols[i]);
            }
            this.Name = "KmPolParams";
            this.Text = "KmPolParams";
            ((ISupportInitialize)(this.ObjectList)).EndInit();
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
