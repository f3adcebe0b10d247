/*
 * Lets the user pick a vehicle and some of its parameters as input for a report. Picking a unit in
 * the tree fills the vehicle list for that unit. Picking a vehicle rebuilds the parameter list and
 * checks again the parameter types checked before. Reading Parameters copies the dates, vehicle
 * and checked parameters into mReportParams, which the Parameters setter and SetContent also write
 * to. The search button switches between unit filtering and text search, and a double-click on a
 * vehicle starts the report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.ResData.Properties;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Side panel for the report: the vehicle is picked from the unit tree or by search, with up to
    /// seven of its parameters.
    /// </summary>
    public class AspPoParams : ReportParams, LangTools.ILocalizable, IFormInitialize
    {
        // Declarations
        /// <summary>
        /// Parametry identyfikacujące wybrany pojazd.
        /// </summary>
        AspPoParamsObj mReportParams = new AspPoParamsObj();
        /// <summary>
        /// Holds the components created with it in InitializeComponent, so that Dispose can release
        /// them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        ParametersList ObjParamList;
        BevelLine bevelLine2;
        MObjectList ObjectList;
        /// <summary>
        /// Lista parametrów na której działa użytkownik.
        /// </summary>                        
        List<ParameterObjExt> mLastParams = new List<ParameterObjExt>();
        
        /// <summary>
        /// CBTreeUnits and TBFind sit at almost the same place, and BFind_Click keeps only one of
        /// them visible at a time.
        /// </summary>
        private ComboTreeUnits CBTreeUnits;
        private BevelLine bevelLine1;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;


        /// <summary>
        /// Konstruktor.
        /// </summary>
        public AspPoParams()
        {
            // Must run before Localize, which writes to controls created here.
            InitializeComponent();
            
            Localize();
        }


        /// <summary>
        /// Each unit change refills the vehicle list with that unit's vehicles.
        /// </summary>
        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            int unit = this.CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(unit);
        }


        /// <summary>
        /// Carries the checked parameter types from one vehicle over to the next one.
        /// </summary>
        private void ObjectList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // Updates params list
            if (e.OldSelectedIndicies.Length == 1) // Wcześniej był zaznaczony jakiś pojazd
            {
                // The saved list is replaced only when exactly one vehicle was selected before, so
                // selecting from an empty selection keeps the older saved types.
                mLastParams.Clear();
                if (ObjParamList.CheckedParamsExt != null)
                    mLastParams.AddRange(ObjParamList.CheckedParamsExt);
            }
            if (e.NewSelectedIndicies.Length > 0)
            {
                // The parameter list is rebuilt for the new vehicle. Items with a ParamType that
                // was checked before are checked again.
                ObjParamList.RefreshList2(ObjectList.SelectedVehicle);

                // Restore
                for (int i = 0; i < ObjParamList.Items.Count; i++)
                {
                    ParameterObjExt newPar = (ParameterObjExt)ObjParamList.Items[i];
                    // Matching is by ParamType. If vehicle A had speed and fuel checked, selecting
                    // vehicle B checks B's items of those two types.
                    foreach (ParameterObjExt oldPar in mLastParams)
                    {
                        if (oldPar.ParamType == newPar.ParamType)
                        {
                            ObjParamList.SetItemChecked(i, true);
                            // One match is enough to check the item, so the search for this item
                            // stops here.
                            break;
                        }
                    }
                }
            }
           
        }

        private void OnObjectListDblClick(object sender, EventArgs e)
        {
            // Only a positive vehicle id starts the report.
            if (ObjectList.SelectedVehicle > 0)
                GenerateReport();
        }

        /// <summary>
        /// BFind_Click passes -1 here in search mode.
        /// </summary>
        private void FillLViewVehicle(int unit)
        {
            ObjectList.RefreshList(unit, 0);
        }

        #region ILocalizable
        /// <summary>
        /// Localization function.
        /// </summary>
        public void Localize()
        {
            // Without a localizer the designer texts stay in place.
            if (LangTools.LC.Localizer != null)
            {
                bevelLine2.Text = LangTools.LC.Localizer["StdReports.VehicleParams"];
                bevelLine1.Text = LangTools.LC.Localizer["StdReports.Vehicle"];
                BFind.Tooltip = LangTools.LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }
        #endregion
        #region IFormInitialize
        /// <summary>
        /// Inicjalizacja zawartości formy.
        /// </summary>
        /// <returns>Czy operacja powiodła się.</returns>
        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();
            
            // Default period is yesterday. The parameter list stays empty until a vehicle is
            // selected.
            SetDefaultDates("ASP_PO", EReportDefDates.rdtUpdate, EPeriods.FullDay);
            ObjParamList.Items.Clear();

            BFind.Image = Resources.Zoom16;

            return true;
        }

        /// <summary>
        /// Copies the control values into mReportParams and checks the parameter list, showing a
        /// warning and returning false when the list is not accepted.
        /// </summary>
        private bool CheckData()
        {
            // mReportParams is null after the Parameters setter was given null, so it is created
            // again here.
            if (mReportParams == null)
                mReportParams = new AspPoParamsObj();

            // Every read of Parameters refills these fields from the controls. FuelChangeInfo and
            // IdFuelChange are reset each time.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // ParamList is whatever the list control returns, and may be null.
            mReportParams.ParamList = ObjParamList.CheckedParamsExt;
            
            mReportParams.FuelChangeInfo = null;
            mReportParams.IdFuelChange = -1;
            

            // No checked parameters, or more than seven, shows a warning, and Parameters returns
            // null.
            if (mReportParams.ParamList == null)
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["StdReports.EmptyParamList"], LangTools.LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // With eight parameters checked, for example, the warning is shown and false is
            // returned.
            if (mReportParams.ParamList.Count > 7)
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["StdReports.ParamsLimitCout"], LangTools.LC.Localizer["Messages.Warning"],
                MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // Called only after the list passed both checks.
            mReportParams.InitializeParamsLst();

            return true;
        }

        /// <summary>
        /// A null argument returns before the base content is applied. Any type other than
        /// AspPoParamsObj fails at the cast below.
        /// </summary>
        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;

            base.SetContent(par);

            AspPoParamsObj newPar = (AspPoParamsObj)par;
            // The first parameter's measure object decides the unit and vehicle. An empty list
            // leaves the selection unchanged.
            if (newPar.ParamList.Count <= 0)
                return;
            ParameterObjExt param = newPar.ParamList[0];


            // If the cache is missing or of another type, only the base content is applied, and
            // the unit, vehicle and checked parameters stay as they were.
            MeasureObjectsCache objCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects)
                    as MeasureObjectsCache;
            if (objCache == null)
                return;

            MeasureObjectObj obj = objCache.GetItem(param.IdMObject);
            if (obj == null)
                return;

            // The unit is set before the vehicle, because the vehicle list is filled per unit.
            CBTreeUnits.SelectedUnitId = obj.IdOwner;
            ObjectList.SelectedVehicle = obj.Index;

            // Reached only when the cached object was found. Otherwise the checked parameters are
            // not restored either.
            ObjParamList.CheckedParamsExt = newPar.ParamList;
        }
        /// <summary>
        /// Parametry.
        /// </summary>
         [Browsable(false)]
        public override IReportParameters Parameters
        {
            // Each read runs CheckData again, so it rebuilds mReportParams from the controls and
            // may show a message box.
            get
            {
                // Returns null in the designer and when CheckData fails, so callers must handle
                // null.
                if (!DesignMode)
                {
                    if (CheckData())
                        return mReportParams;
                    else return null;
                }
                else return null;
            }
            set
            {
                // Stored first, then shown in the controls. The cast fails for any other parameter
                // type.
                mReportParams = (AspPoParamsObj)value;
                SetContent(value);
            }
        }
        #endregion

        /// <summary>
        /// Wyszukiwanie pojazdu (używana również do filtrowania).
        /// </summary>
        /// <param name="sender">Obiekt wywołujący akcje.</param>
        /// <param name="e">Parametry argumentu.</param>
        private void BFind_Click(object sender, System.EventArgs e)
        {
            // The handler does nothing unless the sender is a ButtonX.
            DevComponents.DotNetBar.ButtonX bBox = sender as DevComponents.DotNetBar.ButtonX;
            if (bBox == null)
                return;

            // Checked means search mode: the text is cleared, the tree is hidden, and the list is
            // filled with -1 instead of a unit id.
            if (bBox.Checked)// filtrowanie
            {
                // Clearing a non-empty text raises TextChanged, which runs the filter with an
                // empty string.
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                // The list is filled with -1 so that the search covers all vehicles, not one unit.
                FillLViewVehicle(-1);
            }
            else
            {
                CBTreeUnits.Focus();

                TBFind.Visible = false;
                CBTreeUnits.Visible = true;

                // Leaving search, the tree switches to the selected vehicle's owner unit, the list
                // is refilled, and the vehicle is selected again.
                int objId = -1;
                // With no vehicle data selected, objId stays -1 and the tree keeps its current
                // unit.
                if(ObjectList.SelectedMOData != null)
                {
                    objId = this.ObjectList.SelectedVehicle;
                    this.CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }


                // This reads the unit after the possible switch above, so the list is filled for
                // the vehicle's owner unit.
                int unit = this.CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(unit);


                // The vehicle is selected only after the list has been refilled, so that it is in
                // the list.
                if (objId > -1)
                    ObjectList.SelectedVehicle = objId;
            }
            
        }

        /// <summary>
        /// Every key press filters the list again.
        /// </summary>
        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The search text is lowercased before it is passed to the filter.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Dekonstruktor.
        /// </summary>
        /// <param name="disposing">Czy usuwać zasoby zarządzane.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ObjParamList = new Torlafen.Reports.ParametersList(this.components);
            this.bevelLine2 = new Torlafen.Kernel.BevelLine();
            this.ObjectList = new Torlafen.CommonComp.MObjectList();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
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
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.TBFind);
            this.BackPanel.Controls.Add(this.BFind);
            this.BackPanel.Controls.Add(this.ObjParamList);
            this.BackPanel.Controls.Add(this.bevelLine2);
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.bevelLine1);
            this.BackPanel.Size = new System.Drawing.Size(345, 535);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
            // 
            // ObjParamList
            // 
            this.ObjParamList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ObjParamList.CheckedParams = null;
            this.ObjParamList.CheckedParamsExt = null;
            this.ObjParamList.CheckOnClick = true;
            this.ObjParamList.FormattingEnabled = true;
            this.ObjParamList.Location = new System.Drawing.Point(3, 339);
            this.ObjParamList.Name = "ObjParamList";
            this.ObjParamList.Size = new System.Drawing.Size(339, 184);
            this.ObjParamList.Sorted = true;
            this.ObjParamList.TabIndex = 52;
            // 
            // bevelLine2
            // 
            this.bevelLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine2.Angle = 90;
            this.bevelLine2.BackColor = System.Drawing.Color.Transparent;
            this.bevelLine2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine2.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine2.Location = new System.Drawing.Point(0, 315);
            this.bevelLine2.Name = "bevelLine2";
            this.bevelLine2.Size = new System.Drawing.Size(339, 18);
            this.bevelLine2.TabIndex = 51;
            this.bevelLine2.Text = "Parametry pojazdu";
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
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(339, 256);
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
            // 
            // 
            // 
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 23);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(307, 23);
            this.CBTreeUnits.TabIndex = 49;
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // bevelLine1
            // 
            this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine1.Angle = 90;
            this.bevelLine1.BackColor = System.Drawing.Color.Transparent;
            this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine1.Location = new System.Drawing.Point(3, 0);
            this.bevelLine1.Name = "bevelLine1";
            this.bevelLine1.Size = new System.Drawing.Size(339, 18);
            this.bevelLine1.TabIndex = 48;
            this.bevelLine1.Text = "Pojazd";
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
            this.TBFind.Location = new System.Drawing.Point(32, 24);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(307, 20);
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
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new System.Drawing.Point(5, 23);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.BFind.TabIndex = 57;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);		
            // 
            // AspPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "AspPoParams";
            this.Text = "AspPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
