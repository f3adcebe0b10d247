/*
 * Collects the parameters for one report: a date range from the base class, one unit, one vehicle
 * and one shift. The user picks a unit in the tree and the vehicle list is refilled for it.
 * Instead, the find button can swap the tree for a text box that lists vehicles across units and
 * filters them as the user types. InitContent loads the tree and shifts first. After that, reading
 * Parameters copies the control values into mReportParams through CheckData, and setting
 * Parameters pushes stored values back through SetContent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Reports
{
    /// <summary>
    /// params for report RZMP-PO
    /// </summary>
    public class RzmpPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        #region Private variables
        private IContainer components;
        private Torlafen.CommonComp.MObjectList ObjectList;
        private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private Torlafen.Kernel.BevelLine BevelLCar;
        private Torlafen.CommonComp.ComboShifts ComboShifts;
        private Torlafen.Kernel.BevelLine BbevelLShift;
        /// <summary>
        /// The one parameter object handed out. Each successful read of Parameters refills it and
        /// returns this same instance.
        /// </summary>
        private RzmpPoParamsObj mReportParams = new RzmpPoParamsObj();
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;
        #endregion

        #region Constructors
        public RzmpPoParams()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the controls created there.
            // Without a localizer, the designer texts stay.
            Localize();

        }
        #endregion

        private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e)
        {
            // The vehicle list follows the tree: each unit change reloads it with that unit's
            // vehicles.
            int unId = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(unId);   //jak zmienia sie firma to aktualizuj liste pojazdow             
        }

        /// <summary>
        /// Search mode calls this with -1; the tree passes the selected unit id. The kind is always
        /// kUnspecified.
        /// </summary>
        private void FillLViewVehicle(int unit)
        {
            //parametry lisy to unit oraz kind - typ obiektu
            ObjectList.RefreshList(unit, MOTypes.kUnspecified);
        }

        //powiazanie double clicka z metoda odpalajaca raport
        private void OnObjectDblClick(object sender, EventArgs e)
        {
            // Only a positive vehicle id starts the report; otherwise the double-click does
            // nothing.
            if (ObjectList.SelectedVehicle > 0)
            {
                GenerateReport();
            }
        }

        //metoda lokalizujaca
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                // Labels and tooltip come from the localizer's report keys and replace the
                // designer defaults.
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                BbevelLShift.Text = LC.Localizer["StdReports.ColShift"];
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        /// <summary>
        /// Initialize form content cotrols
        /// </summary>
        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();

            //shifts
            ComboShifts.RefreshCombo();
            // Set after RefreshCombo so that shift 0 refers to the freshly loaded items.
            ComboShifts.SelectedShift = 0;

            // Default dates are keyed by this report's code string.
            SetDefaultDates("RZMP_PO");
            BFind.Image = Resources.Zoom16;

            // Always reports success; nothing here can fail the initialisation.
            return true;
        }

        /// <summary>
        /// controll the ReportParams object
        /// </summary>
        private bool CheckData()
        {
            // Covers a null assigned through the Parameters setter.
            if (mReportParams == null) mReportParams = new RzmpPoParamsObj();
            // Dates are taken in UTC from the inherited range control.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            // -1 when the list has no selection, which fails the check below.
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // The unit is stored so that SetContent can restore the tree later.
            mReportParams.IdOwner = CBTreeUnits.SelectedUnitId;
            // The cast throws if no shift is selected; InitContent sets shift 0 so the value is
            // normally present.
            mReportParams.ShiftNr = (int)ComboShifts.SelectedShift;

            // -1 means no vehicle is selected (the list starts at -1), so only negative ids are
            // rejected here and a warning is shown.
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                // False makes the Parameters getter return null after the warning.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Initialize form content
        /// </summary>
        public override void SetContent(IReportParameters par)
        {
            // A null argument is ignored before the base class sees it.
            if (par == null) return;

            // The base class applies the shared content first, then this class restores the unit,
            // vehicle and shift.
            base.SetContent(par);

            // A negative IdOwner means the unit is not stored, so it is taken from the cached
            // owner of the vehicle. If the cache or the vehicle is missing, the unit, vehicle and
            // shift are all left unchanged.
            if (((RzmpPoParamsObj)par).IdOwner < 0)
            {
                MeasureObjectsCache cacheMO = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
                if (cacheMO == null) return;

                // Looks up the stored vehicle id to find the unit that owns it.
                MeasureObjectObj moObj = cacheMO.GetItem(((RzmpPoParamsObj)par).MOID);
                if (moObj == null) return;

                CBTreeUnits.SelectedUnitId = moObj.IdOwner;
            }
            else
                CBTreeUnits.SelectedUnitId = ((RzmpPoParamsObj)par).IdOwner;

            // The vehicle is selected only after the unit, because a unit selection change refills
            // the list.
            ObjectList.SelectedVehicle = ((RzmpPoParamsObj)par).MOID;

            // The shift is restored last and is independent of the unit and vehicle.
            ComboShifts.SelectedShift = ((RzmpPoParamsObj)par).ShiftNr;
        }

        #region IReportParameters Members
        /// <summary>
        /// Get or set report parameters.
        /// </summary>
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // Every read re-collects the values from the controls and may show the warning
                // box; null means design mode or a failed check.
                if (DesignMode)
                    return null;
                if (CheckData())
                    return mReportParams;
                return null;
            }
            set
            {
                // The cast throws for any other parameter type. A null value leaves mReportParams
                // null until CheckData creates a new one.
                mReportParams = (RzmpPoParamsObj)value;
                // A null value returns early inside SetContent, so the controls keep their state.
                SetContent(value);
            }
        }
        #endregion

        private void BFind_Click(object sender, EventArgs e)
        {
            // Only the find toggle is wired here; any other sender is ignored.
            ButtonX bX = sender as ButtonX;
            if (bX == null)
                return;
            //przelaczanie miedzy drzewem z firmami a lista pojazdow z polem TextBox z mozliwoscia wyszukiwania
            if (bX.Checked == true)
            {
                // If the box held text, clearing it raises TextChanged, which filters with an
                // empty string before the list is refilled.
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                // Focus goes to the box so the user can type right away.
                TBFind.Focus();
                // Search mode lists vehicles with unit -1 instead of the tree's unit, so the text
                // filter is not limited to one unit.
                FillLViewVehicle(-1);
            }
            else
            {
                // Focus moves to the tree before the box is hidden.
                CBTreeUnits.Focus();
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;
                // The selection is read before the list is refilled, since the refill would lose
                // it. The tree then moves to the vehicle's own unit.
                int id = -1;
                if (ObjectList.SelectedMOData != null)
                {
                    id = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }
                // Example: vehicle 17 owned by unit 4 was chosen during the search. The tree is
                // set to 4, the list is refilled for unit 4, and then 17 is selected again.
                int unId = CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(unId);
                // Reselect only when a vehicle was chosen during the search.
                if (id > -1)
                    ObjectList.SelectedVehicle = id;
            }
        }

        /// <summary>
        /// Runs on every keystroke and filters whatever list is loaded, which in search mode covers
        /// every unit.
        /// </summary>
        private void TBFind_TextChanged(object sender, EventArgs e)  // dzialanie pola wyszukiwania
        {
            // The search text is lowercased before it is passed to the filter.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds only the tree combo. The other controls are children of the form
            // and are disposed through base.Dispose.
            if (disposing && (components != null))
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
            this.ComboShifts = new Torlafen.CommonComp.ComboShifts();
            this.BbevelLShift = new Torlafen.Kernel.BevelLine();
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
            // 
            // BackPanelDt.Style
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
            this.BackPanel.Controls.Add(this.ComboShifts);
            this.BackPanel.Controls.Add(this.BbevelLShift);
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Size = new System.Drawing.Size(348, 535);
            // 
            // BackPanel.Style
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
            this.DtRangeCanv.ShowTime = false;
            this.DtRangeCanv.Size = new System.Drawing.Size(348, 108);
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
            ObjectList.SelectedVehicle = -1;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(342, 410);
            this.ObjectList.TabIndex = 50;
            this.ObjectList.Text = "mObjectList1";
            this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ObjectList.DoubleClick += new System.EventHandler(this.OnObjectDblClick);
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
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
            CBTreeUnits.SelectedUnit = null;
            CBTreeUnits.SelectedUnitId = -1;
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
            this.BevelLCar.Location = new System.Drawing.Point(7, 0);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(338, 18);
            this.BevelLCar.TabIndex = 48;
            this.BevelLCar.Text = "Pojazd";
            // 
            // ComboShifts
            // 
            this.ComboShifts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboShifts.DisplayMember = "Text";
            this.ComboShifts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboShifts.DropDownHeight = 150;
            this.ComboShifts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboShifts.FormattingEnabled = true;
            this.ComboShifts.IntegralHeight = false;
            this.ComboShifts.ItemHeight = 14;
            this.ComboShifts.Location = new System.Drawing.Point(3, 503);
            this.ComboShifts.MaxDropDownItems = 25;
            this.ComboShifts.Name = "ComboShifts";
            ComboShifts.SelectedShift = null;
            this.ComboShifts.Size = new System.Drawing.Size(342, 20);
            this.ComboShifts.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ComboShifts.TabIndex = 52;
            // 
            // BbevelLShift
            // 
            this.BbevelLShift.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BbevelLShift.Angle = 90;
            this.BbevelLShift.BackColor = System.Drawing.Color.Transparent;
            this.BbevelLShift.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BbevelLShift.ForeColor = System.Drawing.Color.DarkBlue;
            this.BbevelLShift.Location = new System.Drawing.Point(6, 479);
            this.BbevelLShift.Name = "BbevelLShift";
            this.BbevelLShift.Size = new System.Drawing.Size(338, 18);
            this.BbevelLShift.TabIndex = 51;
            this.BbevelLShift.Text = "Zmiana";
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
            this.TBFind.Location = new System.Drawing.Point(31, 25);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(311, 20);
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
            this.BFind.Location = new System.Drawing.Point(4, 24);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BFind.TabIndex = 57;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            // 
            // RzmpPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 643);
            this.Name = "RzmpPoParams";
            this.Text = "RzmpPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
