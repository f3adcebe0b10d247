/*
 * Builds the parameter panel for one report run: a date range from the base class, one vehicle, a
 * set of checked alarm types and an or/and logic choice. The user finds the vehicle either through
 * the unit tree or, when BFind is toggled on, through free text search over the whole vehicle
 * list. InitContent fills the logic combo and the alarm list once, and reading Parameters runs
 * CheckData, which copies the control state into mReportParams. Going the other way, the
 * Parameters setter and SetContent put a stored RastPoParamsObj back into the controls, with the
 * unit chosen before the vehicle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;
using System.ComponentModel;
using Torlafen.DataTypes;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Parametry raportu Rast po
    /// </summary>
    public class RastPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Holds CBTreeUnits and AlarmTypeList, which are created with it in InitializeComponent,
        /// and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private MObjectList ObjectList;
        private ComboTreeUnits CBTreeUnits;
        private BevelLine BevelLCar;
        private BevelLine BLineAlarm;
        private AlarmList AlarmTypeList;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxLogic;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;
        /// <summary>
        /// Shared between CheckData, which fills it, and Parameters, which returns it or replaces
        /// it; the setter can leave it null.
        /// </summary>
        private RastPoParamsObj mReportParams = new RastPoParamsObj();

        public RastPoParams()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because the designer assigns fixed texts to these
            // same controls and would otherwise overwrite the localized ones.
            this.Localize();
        }

        private void CBTreeUnits_SelectionChanged(object sender,
            DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // A change of unit reloads the vehicle list with only that unit's vehicles.
            int unit = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(unit);
        }

        private void FillLViewVehicle(int unit)
        {
            // The unit id is passed on unchanged; BFind_Click passes -1 to list every vehicle.
            ObjectList.RefreshList(unit, MOTypes.None);
        }

        #region ILocalizable Members

        public void Localize()
        {
            // With no localizer, the texts set in InitializeComponent stay as they are.
            if (LC.Localizer != null)
            {
                this.BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                this.BLineAlarm.Text = LC.Localizer["AlarmMod.RepBLineAlarms"];
                this.BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        #endregion

        /// <summary>
        /// Runs once the panel is created; the exclusions below must be added before Items.Clear
        /// and RefreshList, because the list is rebuilt from the cache and skips the excluded alarm
        /// types only at that point.
        /// </summary>
        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();
            // The base class sets the starting date range, with a one-day period preselected.
            SetDefaultDates("RAST_PO", EReportDefDates.CurrentDayLongAgo, EPeriods.OneDay);
            BFind.Image = Resources.Zoom16;
            CBoxLogic.Items.Add(new EventLogicItem(EEventLogic.Alternative, LC.Localizer["AlarmMod.EELAlternative"]));
            CBoxLogic.Items.Add(new EventLogicItem(EEventLogic.Conjunction, LC.Localizer["AlarmMod.EELConjunction"]));
            // Index 0 is Alternative ("or") and index 1 is Conjunction ("and"); SetContent relies
            // on this same order.
            CBoxLogic.SelectedIndex = 0;
            AlarmTypeList.ExcludedAlarms.Add((int)AlarmTypes.At_Depo);
            AlarmTypeList.ExcludedAlarms.Add((int)AlarmTypes.At_Last_Place_To_Bed);
            AlarmTypeList.ExcludedAlarms.Add((int)AlarmTypes.Crew_Not_Exist);
            AlarmTypeList.ExcludedAlarms.Add((int)AlarmTypes.Crew_Way_List_Problem);
            AlarmTypeList.ExcludedAlarms.Add((int)AlarmTypes.IMEI_Incorrect);
            AlarmTypeList.ExcludedAlarms.Add((int)AlarmTypes.IMEI_Not_Exist);
            AlarmTypeList.ExcludedAlarms.Add((int)AlarmTypes.KD_And_HM_Too_Far_From_Last_Waypoint);
            AlarmTypeList.ExcludedAlarms.Add((int)AlarmTypes.Lack_Of_Transmission_To_Director_For_Longer_Than_Hour);
            AlarmTypeList.ExcludedAlarms.Add((int)AlarmTypes.Lack_Of_Transmission_To_Director_For_Longer_Than_Two_Cycles);
            AlarmTypeList.Items.Clear();
            AlarmTypeList.RefreshList(FentaTo.CacheRefreshType.All);
            return true;
        }

        /// <summary>
        /// Copies the control state into mReportParams and checks it; returns false after warning
        /// the user when no vehicle is chosen (MOID below 0) or no alarm type is checked.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null) mReportParams = new RastPoParamsObj();
            // Both dates are taken as UTC from the base range control, whatever the user's local
            // time zone.
            mReportParams.DateStart = base.DtRange.StartUTC;
            mReportParams.DateStop = base.DtRange.StopUTC;
            // ObjectList starts with SelectedVehicle -1 in InitializeComponent, so if the user
            // picks nothing the MOID check below fails.
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"],
                             LC.Localizer["Messages.Warning"],
                             MessageBoxButtons.OK,
                             MessageBoxIconA.Warning);
                return false;
            }
            // Cast is valid because the combo only ever holds EventLogicItem entries and its
            // selection is set in InitContent.
            mReportParams.EventLogic = ((EventLogicItem)CBoxLogic.SelectedItem).EventLogic;
            // The vehicle is checked before the alarms, so the user sees at most one warning per
            // read; the fields above stay written even when false is returned.
            mReportParams.Alarms = AlarmTypeList.CheckedAlarmTypes;
            if (mReportParams.Alarms == null || mReportParams.Alarms.Count <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.NotSelectedAlarmType"],
                             LC.Localizer["Messages.Warning"],
                             MessageBoxButtons.OK,
                             MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Puts stored parameters back into the controls. If the vehicle cache or the vehicle
        /// itself cannot be found, it stops after the base part and the vehicle, alarm and logic
        /// controls keep their old state.
        /// </summary>
        public override void SetContent(IReportParameters par)
        {
            // Values of any other type are ignored completely, including the date part handled by
            // the base class.
            if (!(par is RastPoParamsObj))
                return;
            base.SetContent(par);
            
            MeasureObjectsCache cache =
                AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (cache == null)
                return;

            MeasureObjectObj mo = cache.GetItem(((RastPoParamsObj)par).MOID);

            if (mo == null)
                return;
            // The unit is selected before the vehicle because changing the unit reloads
            // ObjectList; selecting the vehicle first would be lost in that reload.
            CBTreeUnits.SelectedUnitId = mo.IdOwner;
            ObjectList.SelectedVehicle = ((RastPoParamsObj)par).MOID;
            // The stored alarm list is handed to the control as it is; a null list is passed
            // through the same way.
            AlarmTypeList.CheckedAlarmTypes = ((RastPoParamsObj)par).Alarms;
            // Every value other than Alternative selects index 1, Conjunction.
            if (((RastPoParamsObj)par).EventLogic == EEventLogic.Alternative)
                CBoxLogic.SelectedIndex = 0;
            else
                CBoxLogic.SelectedIndex = 1;
        }

        /// <summary>
        /// Reading this property validates the input and can show message boxes; it returns null
        /// when the input is invalid and always null in design mode.
        /// </summary>
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In design mode CheckData is never called, so the designer shows no message
                // boxes.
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
                // A value of another type leaves mReportParams null; CheckData creates a fresh
                // object when needed.
                mReportParams = value as RastPoParamsObj;
                // SetContent is called even for a value of another type, but it returns at once
                // for such values.
                this.SetContent(value);
            }
        }

        private void ObjectList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {     
            
        }

        /// <summary>
        /// BFind is a toggle. When checked, the unit tree gives way to free text search over all
        /// vehicles (unit -1). When unchecked, it goes back to the tree and keeps the selected
        /// vehicle.
        /// </summary>
        private void BFind_Click(object sender, EventArgs e)
        {
            // The handler acts only when raised by a ButtonX; any other sender leaves the panel
            // unchanged.
            DevComponents.DotNetBar.ButtonX btn = sender as DevComponents.DotNetBar.ButtonX;
            if (btn == null)
                return;
            if (btn.Checked)
            {
                // Clearing the text raises TBFind_TextChanged, which filters with an empty string
                // before the list is refilled with all vehicles.
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                FillLViewVehicle(-1);
            }
            else
            {
                CBTreeUnits.Focus();
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;
                // The selected vehicle is noted first because moving the tree to its owner unit
                // and refilling the list clears the selection; it is reselected afterwards.
                int vehicleId = -1;
                if (ObjectList.SelectedMOData != null)
                {
                    vehicleId = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }
                // If no vehicle was selected, the tree keeps its current unit and the list is
                // refilled for that unit.
                int unit = CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(unit);

                if (vehicleId > -1)
                    ObjectList.SelectedVehicle = vehicleId;
            }
        }

        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The filter text is lowercased, so matching in ObjectList.Filter does not depend on
            // the case typed.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        private void OnObjectListDblClick(object sender, EventArgs e)
        {
            // A double-click runs the report at once, but only when the selected vehicle id is
            // positive.
            if (ObjectList.SelectedVehicle > 0)
                GenerateReport();
        }

        /// <summary>
        /// The component container is disposed before the base class, and only when disposing is
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the panel. The texts set here are replaced by Localize when a
        /// localizer exists. It wires the unit tree selection, the list double-click, the search
        /// text change and the BFind click to the handlers above. Every SuspendLayout and BeginInit
        /// call is matched by ResumeLayout or EndInit at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.ObjectList = new MObjectList();
            this.CBTreeUnits = new ComboTreeUnits(this.components);
            this.BevelLCar = new BevelLine();
            this.AlarmTypeList = new AlarmList(this.components);
            this.BLineAlarm = new BevelLine();
            this.CBoxLogic = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFind = new DevComponents.DotNetBar.ButtonX();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            ((ISupportInitialize)(this.ObjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new Size(348, 130);
            this.BackPanelDt.Style.Alignment = StringAlignment.Center;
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
            this.BackPanel.Controls.Add(this.CBoxLogic);
            this.BackPanel.Controls.Add(this.BLineAlarm);
            this.BackPanel.Controls.Add(this.AlarmTypeList);
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Size = new Size(348, 513);
            this.BackPanel.Style.Alignment = StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.PeriodCombo = EPeriods.OneDay;
            this.DtRangeCanv.Size = new Size(348, 130);
            // 
            // ObjectList
            // 
            this.ObjectList.AlternatingRowColor = Color.FromArgb(244, 244, 244);
            this.ObjectList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ObjectList.EnableWordWrap = true;
            this.ObjectList.FullRowSelect = true;
            this.ObjectList.HeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.ObjectList.HeaderStyle = ColumnHeaderStyle.None;
            this.ObjectList.Location = new Point(3, 53);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.NoItemsText = "";
            this.ObjectList.OnlyEPP = false;
            this.ObjectList.RedCarsList = null;
            this.ObjectList.RedMode = default(MObjectList.RedIconEnum);
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.SelectionForeColor = Color.Black;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new Size(342, 251);
            this.ObjectList.TabIndex = 50;
            this.ObjectList.Text = "mObjectList1";
            this.ObjectList.UnfocusedSelectionBackColor = SystemColors.Highlight;
            this.ObjectList.UnfocusedSelectionForeColor = SystemColors.HighlightText;
            this.ObjectList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.ObjectList_SelectionChanged);
            this.ObjectList.DoubleClick += new EventHandler(this.OnObjectListDblClick);
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.CBTreeUnits.BackColor = SystemColors.Window;
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBTreeUnits.Location = new Point(32, 24);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new Size(316, 23);
            this.CBTreeUnits.TabIndex = 49;
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // BevelLCar
            // 
            this.BevelLCar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.BevelLCar.Angle = 90;
            this.BevelLCar.BackColor = Color.Transparent;
            this.BevelLCar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.BevelLCar.ForeColor = Color.DarkBlue;
            this.BevelLCar.Location = new Point(7, 1);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new Size(338, 18);
            this.BevelLCar.TabIndex = 48;
            this.BevelLCar.Text = "Pojazd";
            // 
            // AlarmTypeList
            // 
            this.AlarmTypeList.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.AlarmTypeList.CheckedAlarmTypes = null;
            this.AlarmTypeList.CheckOnClick = true;
            this.AlarmTypeList.FormattingEnabled = true;
            this.AlarmTypeList.Location = new Point(3, 352);
            this.AlarmTypeList.Name = "AlarmTypeList";
            this.AlarmTypeList.Size = new Size(342, 154);
            this.AlarmTypeList.TabIndex = 51;
            // 
            // BLineAlarm
            // 
            this.BLineAlarm.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.BLineAlarm.Angle = 90;
            this.BLineAlarm.BackColor = Color.Transparent;
            this.BLineAlarm.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.BLineAlarm.ForeColor = Color.DarkBlue;
            this.BLineAlarm.Location = new Point(3, 310);
            this.BLineAlarm.Name = "BLineAlarm";
            this.BLineAlarm.Size = new Size(338, 18);
            this.BLineAlarm.TabIndex = 52;
            this.BLineAlarm.Text = "Pojazd";
            // 
            // CBoxLogic
            // 
            this.CBoxLogic.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.CBoxLogic.DisplayMember = "Text";
            this.CBoxLogic.DrawMode = DrawMode.OwnerDrawFixed;
            this.CBoxLogic.DropDownHeight = 200;
            this.CBoxLogic.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBoxLogic.FormattingEnabled = true;
            this.CBoxLogic.IntegralHeight = false;
            this.CBoxLogic.ItemHeight = 14;
            this.CBoxLogic.Location = new Point(3, 330);
            this.CBoxLogic.Name = "CBoxLogic";
            this.CBoxLogic.Size = new Size(342, 20);
            this.CBoxLogic.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxLogic.TabIndex = 56;
            // 
            // TBFind
            // 
            this.TBFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TBFind.Border.Class = "TextBoxBorder";
            this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFind.Location = new Point(32, 25);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new Size(313, 20);
            this.TBFind.TabIndex = 58;
            this.TBFind.Visible = false;
            this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBFind.WatermarkText = "Szukaj pojazdu";
            this.TBFind.TextChanged += new EventHandler(this.TBFind_TextChanged);
            // 
            // BFind
            // 
            this.BFind.AccessibleRole = AccessibleRole.CheckButton;
            this.BFind.AutoCheckOnClick = true;
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new Point(5, 24);
            this.BFind.Name = "BFind";
            this.BFind.Size = new Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BFind.TabIndex = 57;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new EventHandler(this.BFind_Click);
            // 
            // RastPoParams
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(348, 643);
            this.Name = "RastPoParams";
            this.Text = "RastPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
