/*
 * Collects the report's parameters: a date range from the base panel, one vehicle picked from a
 * unit-filtered or text-searched list, and the checked alarm types. InitContent loads the unit
 * tree, the default dates and the alarm types. Changing the unit, or leaving search mode, reloads
 * the vehicle list. Reading Parameters runs CheckData, which fills the single mReportParams object
 * from the controls and returns it, or returns null after a warning. Assigning Parameters stores
 * the object and pushes its values back into the controls through SetContent.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.Utils;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.ResData;
using DevComponents.DotNetBar;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Parameter panel for the report: a date range, one vehicle chosen through the unit tree or
    /// search, and a set of checked alarm types.
    /// </summary>
    public class RasPoParams : ReportParams, ILocalizable, IFormInitialize
    {      
        /// <summary>
        /// The object returned by Parameters is this field itself, so every later read rewrites the
        /// same instance that was handed out before.
        /// </summary>
        RasPoParamsObj mReportParams = new RasPoParamsObj();
        private IContainer components;
        private MObjectList ObjectList;
        private ComboTreeUnits CBTreeUnits;
        private BevelLine BevelLCar;
        private BevelLine BLineAlarm;
        private AlarmList AlarmTypeList;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private ButtonX BFind;

        #region Constructors
        public RasPoParams()
        {
            // Localize runs after InitializeComponent so that the localized texts replace the
            // designer defaults.
            InitializeComponent();
            Localize();
        }
        #endregion

        #region Methods
        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // Each tree selection change reloads the vehicle list for the newly selected unit id.
            int unit = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(unit);
        }

        /// <summary>
        /// Called with a unit id from tree mode and with -1 from search mode.
        /// </summary>
        private void FillLViewVehicle(int unit)
        {
            ObjectList.RefreshList(unit, 0);
        }

        public void Localize()
        {
            // With no localizer, the designer texts stay. Both bevel lines carry the same designer
            // text until this runs.
            if (LC.Localizer != null)
            {
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                BLineAlarm.Text = LC.Localizer["AlarmMod.RepBLineAlarms"];
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        public override bool InitContent()
        {
            // The tree is refreshed first, so a later SetContent can select a unit within it.
            CBTreeUnits.RefreshTree();
            BFind.Image = global::Torlafen.ResData.Properties.Resources.Zoom16;
            // This uses the same symbol the form uses for its default dates.
            SetDefaultDates("RAS_PO");
            // The list is emptied first and then reloaded with a full cache refresh.
            AlarmTypeList.Items.Clear();
            AlarmTypeList.RefreshList(CacheRefreshType.Full);
            return true;
        }

        /// <summary>
        /// Copies the control values into mReportParams. On failure it shows one warning and
        /// returns false, and the vehicle is checked before the alarm types.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new RasPoParamsObj(); 
            // Both dates are taken in UTC from the base panel's range control.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = ObjectList.SelectedVehicle;
            // The form's report header shows VehicleName after a localized vehicle label.
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // true is passed as the default when the config key has no value.
            mReportParams.WithDays = AGS.Config.GetValue("/Reports/ShowDays", true);
            // A negative id means no vehicle is selected, and -1 is the list's initial value.
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // Alarms is assigned only after the vehicle check passes. A failed vehicle check
            // leaves the previous Alarms value in place.
            mReportParams.Alarms = AlarmTypeList.CheckedAlarmTypes;
            // Both a null list and an empty list count as no alarm type selected.
            if (mReportParams.Alarms == null || mReportParams.Alarms.Count <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.NotSelectedAlarmType"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Restores saved parameters into the controls: first the base content (such as the dates),
        /// then the unit, the vehicle and the alarm checks.
        /// </summary>
        public override void SetContent(IReportParameters par)
        {         
            // A null input is ignored entirely, and the base content is not applied either.
            if (par == null)
                return;
            base.SetContent(par);
            // The vehicle is looked up to find its owning unit. If the cache or the vehicle is
            // missing, only the base content is applied.
            MeasureObjectsCache moc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
            if (moc == null)
            	return;
	        // The direct cast throws for any parameter type other than RasPoParamsObj, and
	        // base.SetContent has already run by then.
	        MeasureObjectObj vehicle = moc.GetItem(((RasPoParamsObj)par).MOID);
	        if (vehicle == null)
		        return;
            // The unit is set before the vehicle so that the vehicle is selected within that
            // unit's list.
            CBTreeUnits.SelectedUnitId = vehicle.IdOwner;
	        ObjectList.SelectedVehicle = ((RasPoParamsObj)par).MOID;
            // Reached only when the vehicle was found in the cache. Otherwise the alarm checks
            // keep their current state.
            AlarmTypeList.CheckedAlarmTypes= ((RasPoParamsObj)par).Alarms;
        }


        //PROPERTIES
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            // Every read validates the input again and may show a message box. The result is null
            // in the designer or when validation fails.
            get
            {
                // In the designer no validation runs, so no message box can appear while the panel
                // is being edited there.
                if (!DesignMode)
                {
                    if (CheckData())
                        return mReportParams;
                    return null;
                }
                return null;
            }
            set
            {
                // Any other parameter type throws on this cast. A null value clears the field, and
                // SetContent then returns early.
                mReportParams = (RasPoParamsObj)value;
                SetContent(value);
            }
        }
        #endregion

        #region Events
        private void ObjectList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
        }

        /// <summary>
        /// BFind toggles between unit-tree filtering and text search. Its Checked state has already
        /// flipped by the time Click runs.
        /// </summary>
        private void BFind_Click(object sender, EventArgs e)
        {
            // Only a ButtonX sender is handled. Any other sender returns without changing the
            // mode.
            if (!(sender is ButtonX bt)) return;
            if (bt.Checked)
            {
                // Search mode starts from empty text and loads the list with -1 instead of a unit
                // id.
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                FillLViewVehicle(-1);
            }
            else
            {
                // Focus is moved to the tree before the search box is hidden.
                CBTreeUnits.Focus();
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;
                // Leaving search remembers the selected vehicle, switches the tree to its owner
                // unit, reloads the list and reselects the vehicle. ou stays -1 when nothing was
                // selected.
                int ou = -1;
                if(ObjectList.SelectedMOData != null)
                {
                    // The vehicle id is saved before the list reload below, so it can be selected
                    // again afterwards.
                    ou = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }
                // When no vehicle was selected in search mode, this is whatever unit the tree
                // already held.
                int unit = CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(unit);
                // Reselecting after the reload keeps the vehicle chosen during search selected in
                // tree mode.
                if (ou > -1)
                    ObjectList.SelectedVehicle = ou; 
            }
        }

        /// <summary>
        /// ToLower uses the current culture. For example, typing "ABC" filters with "abc".
        /// </summary>
        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The filter always receives lowercase text.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        /// <summary>
        /// For example, an id of 0 passes CheckData but does not start generation here.
        /// </summary>
        private void OnObjectListDblClick(object sender, EventArgs e)
        {
            // Double-click generates only for ids above 0, while CheckData rejects only negative
            // ones.
            if (ObjectList.SelectedVehicle > 0)
                GenerateReport();
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ObjectList = new Torlafen.CommonComp.MObjectList();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.BevelLCar = new Torlafen.Kernel.BevelLine();
            this.BLineAlarm = new Torlafen.Kernel.BevelLine();
            this.AlarmTypeList = new AlarmList(this.components);
            this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFind = new DevComponents.DotNetBar.ButtonX();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(348, 130);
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
            this.BackPanel.Controls.Add(this.BLineAlarm);
            this.BackPanel.Controls.Add(this.AlarmTypeList);
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Size = new System.Drawing.Size(348, 518);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(348, 130);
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
            this.ObjectList.NoItemsText = null;
            this.ObjectList.OnlyEPP = false;
            this.ObjectList.RedCarsList = null;
            this.ObjectList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.None;
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.SelectionForeColor = System.Drawing.Color.Black;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(342, 268);
            this.ObjectList.TabIndex = 50;
            this.ObjectList.Text = "mObjectList1";
            this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ObjectList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.ObjectList_SelectionChanged);
            this.ObjectList.DoubleClick += new System.EventHandler(this.OnObjectListDblClick);
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 24);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(313, 23);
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
            this.BevelLCar.Location = new System.Drawing.Point(7, 1);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(338, 18);
            this.BevelLCar.TabIndex = 48;
            this.BevelLCar.Text = "Pojazd";
            // 
            // BLineAlarm
            // 
            this.BLineAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineAlarm.Angle = 90;
            this.BLineAlarm.BackColor = System.Drawing.Color.Transparent;
            this.BLineAlarm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineAlarm.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineAlarm.Location = new System.Drawing.Point(3, 327);
            this.BLineAlarm.Name = "BLineAlarm";
            this.BLineAlarm.Size = new System.Drawing.Size(338, 18);
            this.BLineAlarm.TabIndex = 52;
            this.BLineAlarm.Text = "Pojazd";
            // 
            // AlarmTypeList
            // 
            this.AlarmTypeList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AlarmTypeList.CheckedAlarmTypes = null;
            this.AlarmTypeList.CheckOnClick = true;
            this.AlarmTypeList.FormattingEnabled = true;
            this.AlarmTypeList.Location = new System.Drawing.Point(3, 346);
            this.AlarmTypeList.Name = "AlarmTypeList";
            this.AlarmTypeList.Size = new System.Drawing.Size(342, 169);
            this.AlarmTypeList.TabIndex = 51;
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
            this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBFind.WatermarkText = "Szukaj pojazdu";
            this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
            // 
            // BFind
            // 
            this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.BFind.AutoCheckOnClick = true;
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new System.Drawing.Point(5, 24);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.BFind.TabIndex = 57;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            // 
            // RasPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 648);
            this.Name = "RasPoParams";
            this.Text = "RasPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
  
}
