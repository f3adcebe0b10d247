/*
 * Builds a report-parameters form where the user picks a vehicle, one or more events, how those
 * events are combined, an area and a date range. Vehicles are listed either by the unit chosen in
 * the unit tree or by a text search that BFind switches on. Choosing a vehicle refreshes the event
 * list for it. CheckData copies the controls into one RstZzPoParamsObj, which the Parameters
 * getter returns. SetContent and the Parameters setter do the reverse and restore the controls
 * from a saved object. InitContent must run before either direction, because it fills the logic
 * and area combos that both depend on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.ResData.Properties;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using XPTable.Models;
using XPTable.Renderers;
using XPTable.Editors;
using XPTable.Sorting;
using XPTable.Events;

namespace Torlafen.GpsReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// The form keeps one RstZzPoParamsObj in mReportParams. Validation writes the controls into
    /// it, and restoring reads a saved object back out into the controls.
    /// </summary>
    public class RstZzPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        #region - adv tree -

        /// <summary>
        /// Runs whenever the tree selection changes, so the vehicle list always shows the currently
        /// chosen unit.
        /// </summary>
        private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e)
        {
            int idUnit = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(idUnit);
        }

        #endregion

        #region - funkcje prywatne, lista pojazdów -

        /// <summary>
        /// Search mode passes -1 as the unit. MOTypes.None is passed for every unit.
        /// </summary>
        private void FillLViewVehicle(int unit)
        {
            ObjectList.RefreshList(unit, MOTypes.None);
        }

        #endregion



        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The getter hands out this same instance, so each later read overwrites the fields of an
        /// object already returned.
        /// </summary>
        private RstZzPoParamsObj mReportParams = new RstZzPoParamsObj();
        private MObjectList ObjectList;
        private ComboTreeUnits CBTreeUnits;
        private BevelLine BevelLCar;
        private AgregationList AgregationList;
        private BevelLine BLineEvent;
        private ComboBoxEx ComboArea;
        private BevelLine BevelLArea;
        private ComboBoxEx CBoxLogic;
        private TextBoxX TBFind;
        private ButtonX BFind;
        

        /// <summary>
        /// Localize writes to controls that InitializeComponent creates, so these two calls must
        /// stay in this order.
        /// </summary>
        public RstZzPoParams()
        {
            InitializeComponent();            
            Localize();
        }

        /// <summary>
        /// With no localizer, the Polish designer texts stay in place.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                BLineEvent.Text = LC.Localizer["StdReports.RepBLineEvent"];
                BevelLArea.Text = LC.Localizer["StdReports.BevelLArea"];
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        // jest to funkcja która uruchamia całą machinę
        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();
            // The key names the report so the date range gets that report's defaults.
            SetDefaultDates("RST_ZZ_PO");

            CBoxLogic.Items.Add(new EventLogicItem(EEventLogic.eelDisjunction, LC.Localizer["StdReports.EELAlternative"]));
            CBoxLogic.Items.Add(new EventLogicItem(EEventLogic.eelConjunction, LC.Localizer["StdReports.EELConjunction"]));
            // Disjunction is the default combination.
            CBoxLogic.SelectedIndex = 0;

            // Events stay empty until a vehicle is selected and ObjectList_SelectionChanged
            // refreshes the list.
            AgregationList.Items.Clear();
            FillComboArea();

            BFind.Image = Resources.Zoom16;


            return true;
        }

        /// <summary>
        /// Copies the control state into mReportParams and checks it. The order is dates, vehicle,
        /// logic, events, area. It stops at the first missing vehicle or at an empty or null event
        /// list, and returns false after warning the user.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null)
            {
                mReportParams = new RstZzPoParamsObj();
            }

            // Both ends are stored as UTC.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            // pojazd
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // A negative MOID means no vehicle is selected.
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                return false;
            }

            // Logika zwarcia L1, L2,... Ln
            EventLogicItem li = (EventLogicItem)CBoxLogic.SelectedItem;
            mReportParams.EventLogic = li.EventLogic;

            // zdarzena
            mReportParams.Events = AgregationList.CheckedEvents;
            // The null test comes first, so Count is read only when the list exists.
            if ((mReportParams.Events == null) || (mReportParams.Events.Count <= 0))
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedEventsZZ"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                return false;
            }

            // obszar
            object objArea = ComboArea.SelectedItem;
            // Index 0 holds a plain string, not an AreaObj, so choosing it stores IdArea -1 and an
            // empty name.
            if (objArea is AreaObj)
            {
                mReportParams.IdArea = ((AreaObj)objArea).Index;
                mReportParams.AreaName = ((AreaObj)objArea).ToString();
            }
            else
            {
                mReportParams.IdArea = -1;
                mReportParams.AreaName = "";
            }

            return true;
        }

        /// <summary>
        /// Returns at once for null, before mFirstUse or the base state are touched.
        /// </summary>
        public override void SetContent(IReportParameters par)
        {
            if (par == null)
            {
                return;
            }
            // Set before the vehicle is restored, so the first selection that follows reloads
            // events with DATA.
            mFirstUse = true;

            base.SetContent(par);

            // With no measure-object cache, or an unknown MOID, the method returns after
            // base.SetContent. The unit, vehicle, event, area and logic controls then keep their
            // current values.
            MeasureObjectsCache moc = AGS.CacheMgr.GetCache(CardFiles.RstMeasureObjects) as MeasureObjectsCache;
            if (moc == null)
            {
                return;
            }


            // This cast assumes par is an RstZzPoParamsObj. Any other type gives null here and
            // throws.
            MeasureObjectObj mob = moc.GetItem((par as RstZzPoParamsObj).MOID);
            if (mob == null)
            {
                return;
            }


            // jednostka z pojazdem
            CBTreeUnits.SelectedUnitId = mob.IdOwner;
            ObjectList.SelectedVehicle = (par as RstZzPoParamsObj).MOID;

            // zdarzenia
            AgregationList.CheckedEvents = (par as RstZzPoParamsObj).Events;

            // obszar
            if ((par as RstZzPoParamsObj).IdArea == -1)
            {
                ComboArea.SelectedIndex = 0;
            }
            else
            {
                // If no AreaObj has the saved index, the combo keeps its previous selection.
                foreach (object o in ComboArea.Items)
                {
                    AreaObj ao = o as AreaObj;
                    if ((ao != null) && (ao.Index == (par as RstZzPoParamsObj).IdArea))
                    {
                        ComboArea.SelectedItem = o;
                        break;
                    }
                }
            }

            // Any value other than disjunction maps to index 1. This relies on the order in which
            // InitContent adds the items: disjunction first, conjunction second.
            if ((par as RstZzPoParamsObj).EventLogic == EEventLogic.eelDisjunction)
            {
                CBoxLogic.SelectedIndex = 0;
            }
            else
            {
                CBoxLogic.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// The getter runs CheckData every time it is read, which can show a warning box. It
        /// returns null when validation fails, and always returns null in design mode.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            // Callers that read this property more than once also validate, and may warn, more
            // than once.
            get
            {
                if (!this.DesignMode)
                {
                    if (CheckData() == true)
                    {
                        return mReportParams;
                    }
                }
                return null;
            }
            set
            {
                // A null value casts to null and SetContent returns early, so mReportParams is
                // left null until CheckData recreates it. A non-null object of another type makes
                // the cast throw before SetContent runs.
                mReportParams = (RstZzPoParamsObj)value;
                SetContent(value);
            }
        }

        /// <summary>
        /// If the area cache is missing, the method returns without calling EndUpdate, which leaves
        /// the combo empty with no selection.
        /// </summary>
        private void FillComboArea()
        {
            ComboArea.BeginUpdate();
            ComboArea.Items.Clear();

            AreaCache cc = AGS.CacheMgr.GetCache(CardFiles.AreaObjs) as AreaCache;
            if (cc == null)
            {
                return;
            }

            // CheckData and SetContent both treat index 0 as any area, so this string must be
            // added before the areas.
            ComboArea.Items.Add(LC.Localizer["StdReports.RepAnyArea"]);

            foreach (AreaObj ao in cc.Items)
            {
                ComboArea.Items.Add(ao);
            }
            ComboArea.EndUpdate();

            // After a refill, the selection falls back to any area.
            ComboArea.SelectedIndex = 0;
        }

        /// <summary>
        /// Only the first selection after SetContent refreshes the event list with DATA; every
        /// later selection uses FILTER. SetContent re-arms this by setting mFirstUse back to true.
        /// </summary>
        private void ObjectList_SelectionChanged(object sender, SelectionEventArgs e)
        {
            // -1 means no vehicle is selected, so the event list is not refreshed.
            if (ObjectList.SelectedVehicle != -1)
            {
                if (mFirstUse)
                {
                    AgregationList.RefreshList(ObjectList.SelectedVehicle, CacheRefreshType.DATA);
                    mFirstUse = false;
                }
                else
                {
                    AgregationList.RefreshList(ObjectList.SelectedVehicle, CacheRefreshType.FILTER);
                }
            }
        }

        /// <summary>
        /// Starts true, so the first vehicle chosen after the form is built also reloads with DATA.
        /// </summary>
        private bool mFirstUse = true;
        /// <summary>
        /// Checked means search mode. The unit tree is hidden and the list is refilled with unit
        /// -1, then narrowed by TBFind text.
        /// </summary>
        private void BFind_Click(object sender, EventArgs e)
        {
            ButtonX bx = sender as ButtonX;
            // Returns if the click did not come from a ButtonX.
            if (bx == null)
            {
                return;
            }

            // BFind has AutoCheckOnClick set in InitializeComponent, so Checked already holds the
            // state after this click.
            if (bx.Checked == true)
            {
                // Clearing non-empty text raises TBFind_TextChanged, which filters with an empty
                // string before the list is refilled.
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();

                // Unit -1 loads vehicles without a unit restriction, and typed text then narrows
                // them.
                FillLViewVehicle(-1);

                return;
            }

            CBTreeUnits.Focus();
            TBFind.Visible = false;
            CBTreeUnits.Visible = true;

            // When leaving search mode, the vehicle is remembered before the list is refilled for
            // its owner unit, and then selected again, because the refill clears the selection.
            int vehicle = -1;
            // With no vehicle selected, the tree keeps the unit it showed before search mode.
            if (ObjectList.SelectedMOData != null)
            {
                vehicle = ObjectList.SelectedVehicle;
                CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
            }

            int idunit = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(idunit);

            if (vehicle > -1)
            {
                ObjectList.SelectedVehicle = vehicle;
            }
        }

        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The filter is passed lower-cased text.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        private void OnObjectListDblClick(object sender, EventArgs e)
        {
            // This tests for greater than 0, while the selection handler tests for not equal to
            // -1, so vehicle id 0 does not generate a report on double-click.
            if (ObjectList.SelectedVehicle > 0)
            {
                // GenerateReport then reads Parameters, so double-clicking still validates events
                // and may warn.
                GenerateReport();
            }
        }


        #region --- Windows Form Designer generated code ---
        /// <summary>
        /// components owns the controls created with it, such as CBTreeUnits and AgregationList.
        /// The others are disposed through the control tree by base.Dispose.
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
        /// Sets SelectedVehicle and SelectedUnitId to -1 and hides TBFind, so the form starts in
        /// unit mode with nothing selected. Every event handler in this class is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ObjectList = new MObjectList();
            CBTreeUnits = new ComboTreeUnits(components);
            BevelLCar = new BevelLine();
            AgregationList = new AgregationList(components);
            BLineEvent = new BevelLine();
            ComboArea = new ComboBoxEx();
            BevelLArea = new BevelLine();
            CBoxLogic = new ComboBoxEx();
            TBFind = new TextBoxX();
            BFind = new ButtonX();
            ((System.Windows.Forms.Control)BackPanelDt).SuspendLayout();
            ((System.Windows.Forms.Control)BackPanel).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ObjectList).BeginInit();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            ((System.Windows.Forms.Control)BackPanelDt).Size = new System.Drawing.Size(348, 130);
            BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)TBFind);
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)BFind);
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)CBoxLogic);
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)ComboArea);
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)BevelLArea);
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)BLineEvent);
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)AgregationList);
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)ObjectList);
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)CBTreeUnits);
            ((System.Windows.Forms.Control)BackPanel).Controls.Add((System.Windows.Forms.Control)BevelLCar);
            ((System.Windows.Forms.Control)BackPanel).Size = new System.Drawing.Size(348, 513);
            BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            ((System.Windows.Forms.Control)DtRangeCanv).Size = new System.Drawing.Size(348, 130);
            // 
            // ObjectList
            // 
            ((Table)ObjectList).AlternatingRowColor = System.Drawing.Color.FromArgb(244, 244, 244);
            ((System.Windows.Forms.Control)ObjectList).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            ((Table)ObjectList).EnableWordWrap = true;
            ((Table)ObjectList).FullRowSelect = true;
            ((Table)ObjectList).HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            ((Table)ObjectList).HeaderStyle = ColumnHeaderStyle.None;
            ((System.Windows.Forms.Control)ObjectList).Location = new System.Drawing.Point(3, 53);
            ((System.Windows.Forms.Control)ObjectList).Name = "ObjectList";
            ((Table)ObjectList).NoItemsText = "";
            ObjectList.OnlyEPP = false;
            ObjectList.RedCarsList = null;
            ObjectList.RedMode = MObjectList.RedIconEnum.Off;
            ObjectList.SelectedVehicle = -1;
            ((Table)ObjectList).SelectionForeColor = System.Drawing.Color.Black;
            ObjectList.ShowArchived = false;
            ObjectList.ShowCarerMO = true;
            ((System.Windows.Forms.Control)ObjectList).Size = new System.Drawing.Size(342, 251);
            ((System.Windows.Forms.Control)ObjectList).TabIndex = 50;
            ((System.Windows.Forms.Control)ObjectList).Text = "mObjectList1";
            ((Table)ObjectList).UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            ((Table)ObjectList).UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            ((Table)ObjectList).SelectionChanged += new SelectionEventHandler(ObjectList_SelectionChanged);
            ((System.Windows.Forms.Control)ObjectList).DoubleClick += new EventHandler(OnObjectListDblClick);
            // 
            // CBTreeUnits
            // 
            ((System.Windows.Forms.Control)CBTreeUnits).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            ((System.Windows.Forms.Control)CBTreeUnits).BackColor = System.Drawing.SystemColors.Window;
            ((ComboTree)CBTreeUnits).BackgroundStyle.Class = "TextBoxBorder";
            ((ComboTree)CBTreeUnits).BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            ((ComboTree)CBTreeUnits).ButtonDropDown.Visible = true;
            ((ComboTree)CBTreeUnits).ImageIndex = 0;
            ((ComboTree)CBTreeUnits).LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            ((System.Windows.Forms.Control)CBTreeUnits).Location = new System.Drawing.Point(32, 24);
            ((System.Windows.Forms.Control)CBTreeUnits).Name = "CBTreeUnits";
            CBTreeUnits.SelectedUnit = null;
            CBTreeUnits.SelectedUnitId = -1;
            ((System.Windows.Forms.Control)CBTreeUnits).Size = new System.Drawing.Size(313, 23);
            ((System.Windows.Forms.Control)CBTreeUnits).TabIndex = 49;
            ((ComboTree)CBTreeUnits).SelectionChanged += new AdvTreeNodeEventHandler(CBTreeUnits_SelectionChanged);
            // 
            // BevelLCar
            // 
            ((System.Windows.Forms.Control)BevelLCar).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            BevelLCar.Angle = 90;
            ((System.Windows.Forms.Control)BevelLCar).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)BevelLCar).Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            ((System.Windows.Forms.Control)BevelLCar).ForeColor = System.Drawing.Color.DarkBlue;
            ((System.Windows.Forms.Control)BevelLCar).Location = new System.Drawing.Point(7, 1);
            ((System.Windows.Forms.Control)BevelLCar).Name = "BevelLCar";
            ((System.Windows.Forms.Control)BevelLCar).Size = new System.Drawing.Size(338, 18);
            ((System.Windows.Forms.Control)BevelLCar).TabIndex = 48;
            ((System.Windows.Forms.Control)BevelLCar).Text = "Pojazd";
            // 
            // AgregationList
            // 
            ((System.Windows.Forms.Control)AgregationList).Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            AgregationList.CheckedEvents = null;
            ((System.Windows.Forms.CheckedListBox)AgregationList).CheckOnClick = true;
            ((ListControl)AgregationList).FormattingEnabled = true;
            ((System.Windows.Forms.Control)AgregationList).Location = new System.Drawing.Point(3, 352);
            ((System.Windows.Forms.Control)AgregationList).Name = "AgregationList";
            ((System.Windows.Forms.Control)AgregationList).Size = new System.Drawing.Size(342, 109);
            ((System.Windows.Forms.Control)AgregationList).TabIndex = 51;
            // 
            // BLineEvent
            // 
            ((System.Windows.Forms.Control)BLineEvent).Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            BLineEvent.Angle = 90;
            ((System.Windows.Forms.Control)BLineEvent).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)BLineEvent).Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            ((System.Windows.Forms.Control)BLineEvent).ForeColor = System.Drawing.Color.DarkBlue;
            ((System.Windows.Forms.Control)BLineEvent).Location = new System.Drawing.Point(3, 310);
            ((System.Windows.Forms.Control)BLineEvent).Name = "BLineEvent";
            ((System.Windows.Forms.Control)BLineEvent).Size = new System.Drawing.Size(338, 18);
            ((System.Windows.Forms.Control)BLineEvent).TabIndex = 52;
            ((System.Windows.Forms.Control)BLineEvent).Text = "Pojazd";
            // 
            // ComboArea
            // 
            ((System.Windows.Forms.Control)ComboArea).Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            ((ListControl)ComboArea).DisplayMember = "Text";
            ((System.Windows.Forms.ComboBox)ComboArea).DrawMode = DrawMode.OwnerDrawFixed;
            ((System.Windows.Forms.ComboBox)ComboArea).DropDownHeight = 200;
            ((System.Windows.Forms.ComboBox)ComboArea).DropDownStyle = ComboBoxStyle.DropDownList;
            ((ListControl)ComboArea).FormattingEnabled = true;
            ((System.Windows.Forms.ComboBox)ComboArea).IntegralHeight = false;
            ((System.Windows.Forms.ComboBox)ComboArea).ItemHeight = 14;
            ((System.Windows.Forms.Control)ComboArea).Location = new System.Drawing.Point(3, 485);
            ((System.Windows.Forms.Control)ComboArea).Name = "ComboArea";
            ((System.Windows.Forms.Control)ComboArea).Size = new System.Drawing.Size(342, 20);
            ComboArea.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            ((System.Windows.Forms.Control)ComboArea).TabIndex = 54;
            // 
            // BevelLArea
            // 
            ((System.Windows.Forms.Control)BevelLArea).Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            BevelLArea.Angle = 90;
            ((System.Windows.Forms.Control)BevelLArea).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)BevelLArea).Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            ((System.Windows.Forms.Control)BevelLArea).ForeColor = System.Drawing.Color.DarkBlue;
            ((System.Windows.Forms.Control)BevelLArea).Location = new System.Drawing.Point(3, 465);
            ((System.Windows.Forms.Control)BevelLArea).Name = "BevelLArea";
            ((System.Windows.Forms.Control)BevelLArea).Size = new System.Drawing.Size(342, 18);
            ((System.Windows.Forms.Control)BevelLArea).TabIndex = 53;
            ((System.Windows.Forms.Control)BevelLArea).Text = "---Obszar";
            // 
            // CBoxLogic
            // 
            ((System.Windows.Forms.Control)CBoxLogic).Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            ((ListControl)CBoxLogic).DisplayMember = "Text";
            ((System.Windows.Forms.ComboBox)CBoxLogic).DrawMode = DrawMode.OwnerDrawFixed;
            ((System.Windows.Forms.ComboBox)CBoxLogic).DropDownHeight = 200;
            ((System.Windows.Forms.ComboBox)CBoxLogic).DropDownStyle = ComboBoxStyle.DropDownList;
            ((ListControl)CBoxLogic).FormattingEnabled = true;
            ((System.Windows.Forms.ComboBox)CBoxLogic).IntegralHeight = false;
            ((System.Windows.Forms.ComboBox)CBoxLogic).ItemHeight = 14;
            ((System.Windows.Forms.Control)CBoxLogic).Location = new System.Drawing.Point(3, 330);
            ((System.Windows.Forms.Control)CBoxLogic).Name = "CBoxLogic";
            ((System.Windows.Forms.Control)CBoxLogic).Size = new System.Drawing.Size(342, 20);
            CBoxLogic.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            ((System.Windows.Forms.Control)CBoxLogic).TabIndex = 56;
            // 
            // TBFind
            // 
            ((System.Windows.Forms.Control)TBFind).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            TBFind.Border.Class = "TextBoxBorder";
            TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            ((System.Windows.Forms.Control)TBFind).Location = new System.Drawing.Point(32, 25);
            ((System.Windows.Forms.Control)TBFind).Name = "TBFind";
            ((System.Windows.Forms.Control)TBFind).Size = new System.Drawing.Size(312, 20);
            ((System.Windows.Forms.Control)TBFind).TabIndex = 58;
            ((System.Windows.Forms.Control)TBFind).Visible = false;
            TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            TBFind.WatermarkText = "Szukaj pojazdu";
            ((System.Windows.Forms.Control)TBFind).TextChanged += new EventHandler(TBFind_TextChanged);
            // 
            // BFind
            // 
            ((System.Windows.Forms.Control)BFind).AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            BFind.AutoCheckOnClick = true;
            BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            BFind.FocusCuesEnabled = false;
            ((System.Windows.Forms.Control)BFind).Location = new System.Drawing.Point(5, 24);
            ((System.Windows.Forms.Control)BFind).Name = "BFind";
            ((System.Windows.Forms.Control)BFind).Size = new System.Drawing.Size(22, 22);
            ((PopupItemControl)BFind).Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            ((System.Windows.Forms.Control)BFind).TabIndex = 57;
            BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            ((System.Windows.Forms.Control)BFind).Click += new EventHandler(BFind_Click);
            // 
            // RstZzPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 643);
            this.Name = "RstZzPoParams";
            this.Text = "RstZzPoParams";
            ((System.Windows.Forms.Control)BackPanelDt).ResumeLayout(false);
            ((System.Windows.Forms.Control)BackPanel).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ObjectList).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
