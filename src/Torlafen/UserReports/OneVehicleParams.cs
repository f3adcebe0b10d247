/*
 * Provides the base panel for reports run on one vehicle: a unit tree chooses which vehicles the
 * list shows, an optional aggregation combo sits below, and a flow panel holds the options that
 * subclasses add through AddOption and AddText. Changing the unit reloads the list, and
 * double-clicking a picked vehicle starts report generation. InitContent refreshes the car-list
 * cache, the unit tree and the default dates for the report symbol, and it loads the aggregation
 * combo only when the panel was built with one. The symbol also forms the localizer keys of the
 * option labels.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>
    /// Parameter panel of the reports run for one vehicle picked from a unit's list (as in
    /// RsdpPoParams), optionally with an event aggregate. The reports' own options go into Options.
    /// </summary>
    public class OneVehicleParams : ReportParams, ILocalizable, IFormInitialize
    {
        private IContainer components;
        protected MObjectList ObjectList;
        protected ComboTreeUnits CBTreeUnits;
        private BevelLine BevelLCar;
        private BevelLine BevelAggregParam;
        /// <summary>Event aggregate; shown only when the report has one.</summary>
        protected ComboAggregationValues CBAggreg;
        /// <summary>Holds the options of the report, under the vehicle list.</summary>
        protected FlowLayoutPanel Options;
        private readonly string mSymbol;
        private readonly bool mWithAggreg;

        /// <summary>
        /// Uses an empty symbol and no aggregate, so option keys take the form "UserReports._"
        /// followed by the name.
        /// </summary>
        public OneVehicleParams()
            : this("", false)
        {
        }

        public OneVehicleParams(string symbol, bool withAggreg)
        {
            mSymbol = symbol;
            mWithAggreg = withAggreg;
            InitializeComponent();
            // Visibility is set after InitializeComponent, because the controls exist only from
            // that point.
            BevelAggregParam.Visible = withAggreg;
            CBAggreg.Visible = withAggreg;
            // Localize is virtual, so an override in a subclass runs here, before that subclass's
            // own constructor body.
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ObjectList = new Torlafen.CommonComp.MObjectList();
            CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(components);
            BevelLCar = new Torlafen.Kernel.BevelLine();
            CBAggreg = new Torlafen.CommonComp.ComboAggregationValues();
            BevelAggregParam = new Torlafen.Kernel.BevelLine();
            Options = new System.Windows.Forms.FlowLayoutPanel();
            BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ObjectList).BeginInit();
            SuspendLayout();
            // 
            // BackPanel
            // 
            BackPanel.Controls.Add(Options);
            BackPanel.Controls.Add(BevelAggregParam);
            BackPanel.Controls.Add(CBAggreg);
            BackPanel.Controls.Add(ObjectList);
            BackPanel.Controls.Add(CBTreeUnits);
            BackPanel.Controls.Add(BevelLCar);
            BackPanel.Size = new System.Drawing.Size(348, 535);
            // 
            // BevelLCar
            // 
            BevelLCar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            BevelLCar.Angle = 90;
            BevelLCar.BackColor = System.Drawing.Color.Transparent;
            BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
            BevelLCar.Location = new System.Drawing.Point(3, 0);
            BevelLCar.Name = "BevelLCar";
            BevelLCar.Size = new System.Drawing.Size(342, 18);
            BevelLCar.Text = "Pojazd";
            // 
            // CBTreeUnits
            // 
            CBTreeUnits.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            CBTreeUnits.Location = new System.Drawing.Point(6, 22);
            CBTreeUnits.Name = "CBTreeUnits";
            CBTreeUnits.Size = new System.Drawing.Size(336, 23);
            CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(CBTreeUnits_SelectionChanged);
            // 
            // ObjectList
            // 
            ObjectList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ObjectList.Location = new System.Drawing.Point(6, 50);
            ObjectList.Name = "ObjectList";
            ObjectList.Size = new System.Drawing.Size(336, 250);
            ObjectList.DoubleClick += ObjectList_DoubleClick;
            // 
            // BevelAggregParam
            // 
            BevelAggregParam.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            BevelAggregParam.Angle = 90;
            BevelAggregParam.BackColor = System.Drawing.Color.Transparent;
            BevelAggregParam.ForeColor = System.Drawing.Color.DarkBlue;
            BevelAggregParam.Location = new System.Drawing.Point(3, 305);
            BevelAggregParam.Name = "BevelAggregParam";
            BevelAggregParam.Size = new System.Drawing.Size(342, 18);
            BevelAggregParam.Text = "Parametr agregacji";
            // 
            // CBAggreg
            // 
            CBAggreg.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            CBAggreg.Location = new System.Drawing.Point(6, 327);
            CBAggreg.Name = "CBAggreg";
            CBAggreg.Size = new System.Drawing.Size(336, 21);
            CBAggreg.SelectedID = null;
            // 
            // Options
            // 
            Options.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            Options.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            Options.Location = new System.Drawing.Point(6, 352);
            Options.Name = "Options";
            Options.Size = new System.Drawing.Size(336, 180);
            Options.WrapContents = false;
            // 
            // OneVehicleParams
            // 
            ClientSize = new System.Drawing.Size(348, 643);
            Name = "OneVehicleParams";
            BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ObjectList).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Without a localizer the texts set in InitializeComponent stay.
        /// </summary>
        public virtual void Localize()
        {
            if (LC.Localizer != null)
            {
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                BevelAggregParam.Text = LC.Localizer["StdReports.RepBevelAgParam"];
            }
        }

        public override bool InitContent()
        {
            // The vehicle list itself is not filled here; it is filled only when the tree's
            // selection changes.
            AGS.CacheMgr.RefreshCache(CardFiles.AkCarList);
            CBTreeUnits.RefreshTree();
            SetDefaultDates(mSymbol);
            if (mWithAggreg)
                CBAggreg.RefreshCombo(true);
            return true;
        }

        /// <summary>Adds a check box of the report's options.</summary>
        protected CheckBox AddOption(string name, bool isChecked)
        {
            CheckBox cb = new CheckBox();
            cb.AutoSize = true;
            cb.Name = name;
            // For the symbol "PRDM1" and the name "WorkIdle" the key is
            // "UserReports.PRDM1_WorkIdle"; without a localizer the raw name becomes the text.
            cb.Text = LC.Localizer != null ? LC.Localizer["UserReports." + mSymbol + "_" + name] : name;
            cb.Checked = isChecked;
            Options.Controls.Add(cb);
            return cb;
        }

        /// <summary>Adds a labelled text field of the report's options.</summary>
        protected TextBox AddText(string name, string text)
        {
            // The label and its text box share their own auto-sized row panel, so the pair stays
            // together inside Options.
            FlowLayoutPanel row = new FlowLayoutPanel();
            row.AutoSize = true;
            Label lab = new Label();
            lab.AutoSize = true;
            lab.Text = LC.Localizer != null ? LC.Localizer["UserReports." + mSymbol + "_" + name] : name;
            TextBox tb = new TextBox();
            tb.Name = name;
            tb.Width = 150;
            tb.Text = text;
            row.Controls.Add(lab);
            row.Controls.Add(tb);
            Options.Controls.Add(row);
            return tb;
        }

        /// <summary>
        /// The picked vehicle's id; -1 after a warning when none is picked.
        /// </summary>
        protected int GetSelectedVehicle()
        {
            int id = ObjectList.SelectedVehicle;
            // Any negative id counts as no vehicle; the id is returned all the same, so callers
            // must test for a value below 0 themselves.
            if (id < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                       MessageBoxButtons.OK, MessageBoxIconA.Warning);
            }
            return id;
        }

        /// <summary>Shows saved parameters' vehicle: its unit first, so the list holds it.</summary>
        protected void SetSelectedVehicle(int idMo)
        {
            var cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            // A missing cache or an id that the cache does not know leaves both the tree and the
            // list unchanged.
            if (cache == null)
                return;
            var mo = cache.GetItem(idMo);
            if (mo == null)
                return;
            CBTreeUnits.SelectedUnitId = mo.IdOwner;
            ObjectList.SelectedVehicle = idMo;
        }

        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // Each unit change reloads the list from scratch for the newly selected unit.
            ObjectList.RefreshList(CBTreeUnits.SelectedUnitId, Torlafen.DataTypes.MOTypes.Undefined);
        }

        private void ObjectList_DoubleClick(object sender, EventArgs e)
        {
            // Only a positive id starts a report; a double-click with no vehicle picked does
            // nothing.
            if (ObjectList.SelectedVehicle > 0)
                GenerateReport();
        }
    }
}
