/*
 * A parameter panel for a per-vehicle report, in which the user picks an organisational unit in a
 * tree to reload the vehicle list below it, or switches to a text search over the list, and then
 * picks one vehicle. Reading Parameters runs CheckData, which copies the UTC date range, the
 * vehicle id and name and the unit into one held object and returns it only if a vehicle is
 * chosen. Assigning Parameters stores the object and calls SetContent, which looks the vehicle up
 * in the measure-object cache to select its owning unit before the vehicle itself. A double-click
 * on the list starts generation directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.ResData;
namespace Torlafen.UserReports
{
    /// <summary>
    /// Parametry generowania raportu Rozkład pracy zespołu pojazdów
    /// </summary>
    public class RdppArsParams : ReportParams, ILocalizable, IFormInitialize
    {
#pragma warning disable
        /// <summary>
        /// The panel keeps one parameter object and refills it on each read. The data set stores
        /// its own copy.
        /// </summary>
        private RdppArsParamsObj mReportParams = new RdppArsParamsObj();
#pragma warning restore
        public RdppArsParams() : base()
        {
            // Localize must run after InitializeComponent, because it writes into BevelLCar and
            // BFind, which exist only once that call has created them.
            InitializeComponent();
            Localize();
        }

        #region Inicjalizacja formatki

        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // Changing the unit reloads the vehicle list, which can drop the current vehicle
            // selection.
            int selUnitID = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(selUnitID);
        }

        /// <summary>
        /// The unit id is passed through unchanged: search mode passes -1, and tree mode passes the
        /// tree's selected id.
        /// </summary>
        private void FillLViewVehicle(int unit)
        {
            ObjectList.RefreshList(unit, MOTypes.None);
        }

        /// <summary>
        /// Lokalizuje etykiety w okienku parametrycznym raportu
        /// </summary>
        public void Localize()
        {
            // Without a localizer the texts set in the designer stay in place.
            if (LC.Localizer != null)
            {
                this.BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                this.BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        /// <summary>
        /// Inicjalizacja zawartości okienka parametrycznego raportu
        /// Wypełnienie pól
        /// </summary>
        /// <returns></returns>
        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();
            // Default dates are loaded under this report's symbol.
            SetDefaultDates("RDPP_ARS");

            // The search button's image is set here at run time, not in the designer code.
            BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;

            return true;
        }

        #endregion Inicjalizacja formatki

        /// <summary>
        /// Copies the current control state into the parameter object. Returns false, after warning
        /// the user, when no vehicle is selected (MOID below 0).
        /// </summary>
        private bool CheckData()
        {
            // The field can be null after the setter receives null, because casting null succeeds
            // and SetContent then returns early; a fresh object is created in that case.
            if (mReportParams == null)
                mReportParams = new RdppArsParamsObj();

            // Dates are taken in UTC; ReadData converts them back to local days.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            // The designer starts the list with SelectedVehicle set to -1, so until a vehicle is
            // picked the check below fails.
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            mReportParams.IdOwner = CBTreeUnits.SelectedUnitId;

            if (mReportParams.MOID < 0) // Sprawdzenie zaznaczenia pojazdu
            {
                // The fields above have already been overwritten, so a failed check still leaves
                // the new dates and the unchosen vehicle in the held object.
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ustaw parametry raportu w kontrolkach interfejsu
        /// </summary>
        /// <param name="par"></param>
        public override void SetContent(IReportParameters par)
        {
            // The unit must be set before the vehicle, because selecting the unit reloads the list
            // the vehicle is then selected in. If the cache or vehicle is missing, only the base
            // content is restored.
            if (par == null)
                return;
            base.SetContent(par);

            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.CF_MEASURE_OBJECTS)
                as MeasureObjectsCache;
            if (cache == null)
                return;
            // A par that is not RdppArsParamsObj throws at this cast, after the base content has
            // been set.
            MeasureObjectObj mObj = cache.GetItem(((RdppArsParamsObj)par).MOID);
            if (mObj == null)
                return;
            CBTreeUnits.SelectedUnitId = mObj.IdOwner;
            ObjectList.SelectedVehicle = ((RdppArsParamsObj)par).MOID;
        }

        /// <summary>
        /// Obiekt z parametrami raportu przekazywany do silnika raportu
        /// </summary>
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // Returns null in the designer or when validation fails; callers must treat null
                // as "do not generate".
                if (!this.DesignMode)
                {
                    if (this.CheckData())
                    {
                        // The same held object is returned on each read, so it is refilled in
                        // place rather than replaced.
                        return mReportParams;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                // A value that is not RdppArsParamsObj throws here, before the controls are
                // updated.
                mReportParams = (RdppArsParamsObj)value;
                SetContent(value);
            }
        }

        private void BFind_Click(object sender, EventArgs e)
        {
            // The designer sets AutoCheckOnClick, so each click toggles the button, and Checked is
            // used to decide which mode to enter.
            ButtonX btn = sender as ButtonX;
            if (btn == null)
                return;

            // Search mode hides the unit tree, clears the search text and reloads the list with
            // unit -1, ready for text filtering.
            if (btn.Checked)
            {
                // Clearing the text can raise TextChanged, which filters with an empty string
                // before the list is reloaded.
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
                int moID = -1;
                // Leaving search mode moves the unit tree to the selected vehicle's owner. The
                // vehicle is reselected after the reload, because the reload replaces the list
                // contents.
                if (ObjectList.SelectedMOData != null)
                {
                    moID = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }
                int unit = CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(unit);
                // The vehicle is reselected only if one was captured above; otherwise the reloaded
                // list keeps whatever selection the reload gives it.
                if (moID > -1) ObjectList.SelectedVehicle = moID;
            }
        }

        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The search text is lower-cased before it is passed to the list filter.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        private void OnObjectListDblClick(object sender, EventArgs e)
        {
            // A double-click generates the report only for a vehicle id above 0, a stricter check
            // than the one in CheckData.
            if (ObjectList.SelectedVehicle > 0)
                GenerateReport();
        }

        #region Dispose do wyczyszczenia

        /// <summary>
        /// Components held by the container are released only on an explicit dispose, not during
        /// finalisation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Size = new System.Drawing.Size(345, 513);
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
            this.ObjectList.Location = new System.Drawing.Point(3, 55);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.NoItemsText = "";
            this.ObjectList.OnlyEPP = false;
            this.ObjectList.RedCarsList = null;
            this.ObjectList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.NotRed;
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.SelectionForeColor = System.Drawing.Color.Black;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(339, 446);
            this.ObjectList.TabIndex = 50;
            this.ObjectList.Text = "mObjectList1";
            this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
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
            this.CBTreeUnits.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 26);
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
            this.BevelLCar.Location = new System.Drawing.Point(3, 2);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(339, 18);
            this.BevelLCar.TabIndex = 48;
            this.BevelLCar.Text = "Pojazd";
            // 
            // TBFind
            // 
            this.TBFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBFind.Border.Class = "TextBoxBorder";
            this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFind.Location = new System.Drawing.Point(32, 27);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(309, 20);
            this.TBFind.TabIndex = 58;
            this.TBFind.Visible = false;
            this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideOnKeyPress;
            this.TBFind.WatermarkText = "Szukaj pojazdu";
            this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
            // 
            // BFind
            // 
            this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.BFind.AutoCheckOnClick = true;
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new System.Drawing.Point(4, 26);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BFind.TabIndex = 57;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            // 
            // RdppArsParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "RdppArsParams";
            this.Text = "RdppArsParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// CBTreeUnits is constructed with this container, so Dispose releases it together with the
        /// container.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// SelectedVehicle becomes MOID and SelectedMOName becomes VehicleName in CheckData.
        /// </summary>
        private Torlafen.CommonComp.MObjectList ObjectList;
        private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private Torlafen.Kernel.BevelLine BevelLCar;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;
        #endregion Dispose do wyczyszczenia
    }
}
