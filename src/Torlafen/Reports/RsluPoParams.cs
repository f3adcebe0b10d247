/*
 * Builds a report parameter panel where the user picks a vehicle, a date range, which tanks to
 * include and which fuel changes to show, and carries those choices in RsluPoParamsObj.
 * InitContent fills the view combo and restores the stored defaults. Picking a unit in the tree
 * refills the vehicle list, and BFind swaps the tree for a text filter over the same list. Reading
 * Parameters validates the controls and writes them into the one mReportParams instance. Setting
 * Parameters stores the given instance and pushes its values back into the controls through the
 * measure object cache.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Windows;

using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.CommonComp;
using Torlafen.Utils;
using Torlafen.Log;
using Torlafen.Plugins;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Torlafen.ResData;

namespace Torlafen.Reports
{
    public class RsluPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private BevelLine BevelLCar;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxShowOptions;
        private BevelLine BevelLOptions;
        private CheckBox ChBoxOtherTank;
        private CheckBox ChBoxMainTank;
        private MObjectList ObjectList;
        private ComboTreeUnits CBTreeUnits;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private ButtonX BFind;

        /// <summary>
        /// The only parameter object the panel works with: Parameters hands this same instance out
        /// and replaces it, and CheckData writes into it.
        /// </summary>
        private RsluPoParamsObj mReportParams = new RsluPoParamsObj();

        /// <summary>
        /// Localize needs the controls that InitializeComponent creates, and it replaces the
        /// designer's placeholder texts with localized ones.
        /// </summary>
        public RsluPoParams()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// Each unit change in the tree rebuilds the vehicle list for that unit.
        /// </summary>
        private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e)
        {
            int unit = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(unit);
        }

        /// <summary>
        /// Both the tree handler and BFind_Click go through here. BFind_Click passes -1 when search
        /// mode starts.
        /// </summary>
        private void FillLViewVehicle(int unit)
        {
            ObjectList.RefreshList(unit, MOTypes.optAll);
        }

        public void Localize()
        {
            // Without a localizer, the designer texts and tooltip stay in place.
            if (LC.Localizer != null)
            {
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                BevelLOptions.Text = LC.Localizer["StdReports.RepBevelLOptions"];
                ChBoxMainTank.Text = LC.Localizer["StdReports.LabelMainTank"];
                ChBoxOtherTank.Text = LC.Localizer["StdReports.LabelOtherTank"];
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        public override bool InitContent()
        { 
            CBTreeUnits.RefreshTree(); 

            SetDefaultDates("RSLU_PO", EReportDefDates.DefaultFill, EPeriods.FullMonth);

            // These three items fix the index that CheckData casts and SetContent sets.
            CBoxShowOptions.Items.Add(LC.Localizer["StdReports.FuelAllChanges"]);
            CBoxShowOptions.Items.Add(LC.Localizer["StdReports.FuelOnlyAccepted"]);
            CBoxShowOptions.Items.Add(LC.Localizer["StdReports.FuelOnlyDiscard"]);

            // The default of 1 selects the second item added above, only accepted. A stored value
            // outside 0..2 makes the SelectedIndex setter throw.
            CBoxShowOptions.SelectedIndex = Kernel.AGS.Config.GetValue("/Reports/RSLU_PO/ViewOptions", 1);

            ChBoxMainTank.Checked = Kernel.AGS.Config.GetValue("/Reports/RSLU_PO/MainTank", true);
            ChBoxOtherTank.Checked = Kernel.AGS.Config.GetValue("/Reports/RSLU_PO/OtherTank", false);

            BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;

            return true;
        }

        /// <summary>
        /// Dates, vehicle id and name are written into mReportParams before any check runs, so a
        /// failed check still leaves them updated. The tank flags and view option are written only
        /// after all three checks pass.
        /// </summary>
        private bool CheckData()
        {
            // The Parameters setter can store null, because casting null gives null and SetContent
            // then returns early.
            if (mReportParams == null)
                mReportParams = new RsluPoParamsObj();
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // A negative id means no vehicle is chosen. Both the designer and the RsluPoParamsObj
            // constructor start at -1.
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // With a DropDownList the index is -1 only before an item has been chosen.
            if (CBoxShowOptions.SelectedIndex == -1)
            { 
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedViewOptions"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;                 
            }

            // At least one tank type must be included, otherwise the report would cover no tank.
            if (!ChBoxMainTank.Checked && !ChBoxOtherTank.Checked)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedTankType"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            mReportParams.MainTank = ChBoxMainTank.Checked;
            mReportParams.OtherTank = ChBoxOtherTank.Checked;

            // The cast works only while the items added in InitContent stay in the same order as
            // the FuelViewOptions values. Index 0 is all changes, 1 is only accepted and 2 is only
            // rejected.
            mReportParams.ViewOptions = (FuelViewOptions)CBoxShowOptions.SelectedIndex;

            return true;
        }

        /// <summary>
        /// The cache lookup needs the vehicle's MOID to find its owning unit, and that unit is then
        /// selected in the tree.
        /// </summary>
        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            // This cast throws if any other IReportParameters implementation is passed in.
            RsluPoParamsObj par1 = (RsluPoParamsObj)par;

            // The vehicle's owning unit comes from the cache. If the cache or the vehicle is
            // missing, only the base content is applied and the tank boxes keep their state.
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
            if (cache == null)
                return;

            MeasureObjectObj mo = cache.GetItem(par1.MOID);
            
            if (mo == null)
                return;

            CBTreeUnits.SelectedUnitId = mo.IdOwner;
            // The vehicle is set after the unit, which is the same order BFind_Click uses when it
            // reapplies a found vehicle.
            ObjectList.SelectedVehicle = par1.MOID;

            ChBoxMainTank.Checked = par1.MainTank;
            ChBoxOtherTank.Checked = par1.OtherTank;
            // Reverses the cast in CheckData. Enum value 2 becomes item index 2, the third combo
            // item.
            CBoxShowOptions.SelectedIndex = (int)par1.ViewOptions;
        }

        /// <summary>
        /// Hidden from the designer's property grid, because reading it runs validation that can
        /// show message boxes.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (!DesignMode)
                {
                    // Each read runs the checks again and can show a message box. On success it
                    // returns the same mReportParams instance, not a copy. It returns null when a
                    // check fails or in the designer.
                    if (CheckData()) 
                        return mReportParams;
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                // The passed instance itself is kept, and later reads of Parameters write into it.
                mReportParams = (RsluPoParamsObj)value;
                SetContent(value);
            }
        }
        /// <summary>
        /// A toggle between choosing by unit tree and searching by text. Both inputs sit at the
        /// same position, and only one is visible at a time.
        /// </summary>
        private void BFind_Click(object sender, EventArgs e)
        {
            ButtonX bt = sender as ButtonX;
            if (bt == null)
                return;
            // AutoCheckOnClick has already toggled Checked, so true here means search mode was
            // just switched on.
            if (bt.Checked)
            {
                // Clears the previous search term, so the list starts unfiltered for the new
                // search.
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                // The -1 passed here is the same no-unit value the tree starts with in the
                // designer.
                FillLViewVehicle(-1);
            }
            else
            {
                CBTreeUnits.Focus();
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;
                // The vehicle is saved before the refill and reapplied after it, so a vehicle
                // found by searching stays selected after returning to the tree.
                int vehicle = -1;
                // With no vehicle selected, vehicle stays -1, the tree keeps its current unit and
                // nothing is reselected after the refill.
                if (ObjectList.SelectedMOData != null)
                {
                    vehicle = ObjectList.SelectedVehicle;
                    // The tree jumps to the unit that owns the vehicle found by searching.
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }
                int unit = CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(unit);
                // With a vehicle id of 7 saved, the list is refilled for the owner's unit and 7 is
                // selected again. With -1 the selection is left as the refill made it.
                if (vehicle > -1)
                    ObjectList.SelectedVehicle = vehicle;
            }
        }

        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // Lowercasing uses the current culture.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        /// <summary>
        /// CheckData rejects only ids below zero, so an id of 0 passes validation but does not
        /// start the report here.
        /// </summary>
        private void OnObjectListDblClick(object sender, EventArgs e)
        {
            // Report generation starts only for a vehicle id above zero.
            if (ObjectList.SelectedVehicle > 0)
                GenerateReport();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // CBTreeUnits is created with this container in InitializeComponent, so it is disposed
            // through components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize

        /// <summary>
        /// Designer layout. BFind has AutoCheckOnClick set, so its Checked state flips before the
        /// Click handler reads it. TBFind starts hidden over the tree's area. Both the tree's unit
        /// id and the list's vehicle id start at -1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ObjectList = new Torlafen.CommonComp.MObjectList();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.BevelLCar = new Torlafen.Kernel.BevelLine();
            this.CBoxShowOptions = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.BevelLOptions = new Torlafen.Kernel.BevelLine();
            this.ChBoxOtherTank = new System.Windows.Forms.CheckBox();
            this.ChBoxMainTank = new System.Windows.Forms.CheckBox();
            this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFind = new DevComponents.DotNetBar.ButtonX();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
            // 
            // BackPanelDt.Panel
            // 
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.TBFind);
            this.BackPanel.Controls.Add(this.BFind);
            this.BackPanel.Controls.Add(this.ChBoxOtherTank);
            this.BackPanel.Controls.Add(this.ChBoxMainTank);
            this.BackPanel.Controls.Add(this.CBoxShowOptions);
            this.BackPanel.Controls.Add(this.BevelLOptions);
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Size = new System.Drawing.Size(345, 513);
            // 
            // BackPanel.Panel
            // 
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(345, 130);
            // 
            // ObjectList
            // 
            this.ObjectList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ObjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ObjectList.EnableWordWrap = true;
            this.ObjectList.FullRowSelect = true;
            this.ObjectList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ObjectList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ObjectList.Location = new System.Drawing.Point(3, 53);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.NoItemsText = "";
            this.ObjectList.OnlyEPP = false;
            this.ObjectList.RedCarsList = null;
            this.ObjectList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.RedIconNever;
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.SelectionForeColor = System.Drawing.Color.Black;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(339, 371);
            this.ObjectList.TabIndex = 50;
            this.ObjectList.Text = "mObjectList1";
            this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ObjectList.DoubleClick += new System.EventHandler(this.OnObjectListDblClick);
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top  
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 24);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(310, 23);
            this.CBTreeUnits.TabIndex = 49;
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // BevelLCar
            // 
            this.BevelLCar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLCar.Angle = 90;
            this.BevelLCar.BackColor = System.Drawing.Color.Transparent;
            this.BevelLCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLCar.Location = new System.Drawing.Point(3, 0);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(339, 18);
            this.BevelLCar.TabIndex = 48;
            this.BevelLCar.Text = "Pojazd";
            // 
            // CBoxShowOptions
            // 
            this.CBoxShowOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxShowOptions.DisplayMember = "Text";
            this.CBoxShowOptions.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxShowOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxShowOptions.FormattingEnabled = true;
            this.CBoxShowOptions.ItemHeight = 14;
            this.CBoxShowOptions.Location = new System.Drawing.Point(3, 454);
            this.CBoxShowOptions.Name = "CBoxShowOptions";
            this.CBoxShowOptions.Size = new System.Drawing.Size(339, 20);
            this.CBoxShowOptions.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.CBoxShowOptions.TabIndex = 54;
            // 
            // BevelLOptions
            // 
            this.BevelLOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLOptions.Angle = 90;
            this.BevelLOptions.BackColor = System.Drawing.Color.Transparent;
            this.BevelLOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLOptions.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLOptions.Location = new System.Drawing.Point(3, 430);
            this.BevelLOptions.Name = "BevelLOptions";
            this.BevelLOptions.Size = new System.Drawing.Size(339, 18);
            this.BevelLOptions.TabIndex = 53;
            this.BevelLOptions.Text = "Opcje wyświetlania";
            // 
            // ChBoxOtherTank
            // 
            this.ChBoxOtherTank.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ChBoxOtherTank.AutoSize = true;
            this.ChBoxOtherTank.Location = new System.Drawing.Point(138, 484);
            this.ChBoxOtherTank.Name = "ChBoxOtherTank";
            this.ChBoxOtherTank.Size = new System.Drawing.Size(80, 17);
            this.ChBoxOtherTank.TabIndex = 56;
            this.ChBoxOtherTank.Text = "checkBox2";
            this.ChBoxOtherTank.UseVisualStyleBackColor = true;
            // 
            // ChBoxMainTank
            // 
            this.ChBoxMainTank.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ChBoxMainTank.AutoSize = true;
            this.ChBoxMainTank.Checked = true;
            this.ChBoxMainTank.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChBoxMainTank.Location = new System.Drawing.Point(12, 484);
            this.ChBoxMainTank.Name = "ChBoxMainTank";
            this.ChBoxMainTank.Size = new System.Drawing.Size(80, 17);
            this.ChBoxMainTank.TabIndex = 55;
            this.ChBoxMainTank.Text = "checkBox1";
            this.ChBoxMainTank.UseVisualStyleBackColor = true;
            // 
            // TBFind
            // 
            this.TBFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.TBFind.Border.Class = "TextBoxBorder";
            this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFind.Location = new System.Drawing.Point(32, 25);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(309, 20);
            this.TBFind.TabIndex = 58;
            this.TBFind.Visible = false;
            this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideOnFocus;
            this.TBFind.WatermarkText = "Szukaj pojazdu";
            this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
            // 
            // BFind
            // 
            this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.BFind.AutoCheckOnClick = true;
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new System.Drawing.Point(5, 24);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BFind.TabIndex = 57;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            // 
            // RsluPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "RsluPoParams";
            this.Text = "RsluPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
    /// <summary>
    /// This holds the report choices. A new instance has both dates set to now, no vehicle (-1),
    /// the main tank only and only accepted changes, which match the panel's config defaults.
    /// </summary>
    public class RsluPoParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        /// <summary>
        /// No code here or in the panel assigns this apart from the copy constructor, so a new
        /// instance holds null.
        /// </summary>
        private string mRapName;
        /// <summary>
        /// -1 means no vehicle. The panel rejects negative ids before handing the object out.
        /// </summary>
        private int mMOID;
        private string mVehicleName;
        /// <summary>
        /// Its numeric value doubles as the index of the panel's view combo.
        /// </summary>
        private FuelViewOptions mViewOptions;

        private bool mMainTank;
        private bool mOtherTank;

        /// <summary>
        /// DateTime.Now gives local times. The panel replaces both dates with the UTC values from
        /// DtRange before returning the object.
        /// </summary>
        public RsluPoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mVehicleName = "";
            mMOID = -1;
            mMainTank = true;
            mOtherTank = false;
            mViewOptions = FuelViewOptions.optOnlyAccepted;
        }

        /// <summary>
        /// A null argument throws here.
        /// </summary>
        public RsluPoParamsObj(RsluPoParamsObj obj)
        {
            // All eight fields are copied one by one, including RapName. The strings are shared
            // between both instances.
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mVehicleName = obj.mVehicleName;
            mMOID = obj.mMOID;
            mViewOptions = obj.ViewOptions;
            mMainTank = obj.mMainTank;
            mOtherTank = obj.mOtherTank;
        }

        #region IReportParameters Members
        public DateTime DateStart
        {
            get
            {
                return mDateStart;
            }
            set
            {
                mDateStart = value;
            }
        }

        public DateTime DateStop
        {
            get
            {
                return mDateStop;
            }
            set
            {
                mDateStop = value;
            }
        }

        public string RapName
        {
            get
            {
                return mRapName;
            }
            set
            {
                mRapName = value;
            }
        }

        public string Serialize()
        {
            return "";
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }


        public void Deserialize(string xml)
        {

        }
        #endregion

        /// <summary>
        /// Read by SetContent to find the vehicle in the measure object cache, so an id missing
        /// from the cache leaves the tree and list unchanged.
        /// </summary>
        public int MOID
        {
            get
            {
                return mMOID;
            }
            set
            {
                mMOID = value;
            }
        }
        public string VehicleName
        {
            get
            {
                return mVehicleName;
            }
            set
            {
                mVehicleName = value;
            }
        }
        public FuelViewOptions ViewOptions
        {
            get 
            { 
                return mViewOptions; 
            }
            set 
            {
                mViewOptions = value; 
            }
        }

        /// <summary>
        /// When the object comes from the panel's Parameters getter, at least one of the two tank
        /// flags is true. SetContent applies both flags as given, even when both are false.
        /// </summary>
        public bool MainTank
        {
            get
            {
                return mMainTank;
            }
            set
            {
                mMainTank = value; 
            }
        }

        public bool OtherTank
        {
            get
            {
                return mOtherTank;
            }
            set
            {
                mOtherTank = value;
            }
        }
    }
}
