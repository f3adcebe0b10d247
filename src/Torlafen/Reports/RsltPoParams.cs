/*
 * Collects the settings for one report run: a vehicle chosen from a unit tree or a text search, a
 * date range, tank flags and a view option, all checked and copied into an RsltPoParamsObj.
 * InitContent fills the unit tree, default dates and the view list, restores saved choices from
 * configuration, and reads every vehicle's fuel type from the database into vehicleEngineTypes.
 * When the list selection moves between an electric and a non-electric vehicle, the panel raises
 * EngineTypeChangedToElectric and enables or disables the tank checkboxes. Reading Parameters runs
 * CheckData, and assigning Parameters restores the controls through SetContent.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils;
using Torlafen.DataTypes;

namespace Torlafen.Reports
{
    /// <summary>
    /// Formularz ustawień parametrów dla raportu "Bilans paliwa"
    /// </summary>
    public partial class RsltPoParams : Torlafen.Reports.ReportParams, ILocalizable
    {
        /// <summary>
        /// The one object that Parameters returns. CheckData refills it in place, so each valid
        /// read returns the same instance; only the Parameters setter replaces it.
        /// </summary>
        private RsltPoParamsObj mReportParams = new RsltPoParamsObj();
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Raised only when the engine type of the selected vehicle differs from the previous one;
        /// true means electric.
        /// </summary>
        public event Action<bool> EngineTypeChangedToElectric;

        public RsltPoParams()
        {
            InitializeComponent();
            // Localize has to run after InitializeComponent because it sets text on controls
            // created there; when LC.Localizer is null, the designer texts stay.
            Localize();

            // Attached after InitializeComponent because ObjectList is created there.
            ObjectList.SelectionChanged +=SelectionChanged;
        }
        /// <summary>
        /// Zmiana węzła w drzewie jednostek wywołuje wypełnienie listy modlu
        /// </summary>
        private void CBTreeUnits_SelectionChanged(object sender,
            DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // Each unit picked in the tree reloads the vehicle list with that unit's vehicles,
            // which drops the current list selection.
            int id = CBTreeUnits.SelectedUnitId;

            FillLViewVehicle(id);
        }

        /// <summary>
        /// Do listy wczytaj pojazdy należące do jednostki
        /// </summary>
        private void FillLViewVehicle(int unit)
        {
            // Search mode in BFind_Click calls this with unit -1, and the tree handler calls it
            // with the selected unit id.
            ObjectList.RefreshList(unit, MOTypes.NONE);
        }

        public void Localize()
        {
            if (null != LC.Localizer)
            {
                BevelLUser.Text = LC.Localizer["StdReports.RepBevelLCar"];
                BevelLOptions.Text = LC.Localizer["StdReports.RepBevelLOptions"];
                ChBoxMainTank.Text = LC.Localizer["StdReports.LabelMainTank"];
                ChBoxOtherTank.Text = LC.Localizer["StdReports.LabelOtherTank"];
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        public override bool InitContent()
        {
            // The tree is refreshed first so that the unit selection made later by SetContent or
            // BFind_Click can find its node.
            CBTreeUnits.RefreshTree();

            SetDefaultDates("RSLT_PO", EReportDefDates.MONTH, EPeriods.FullMonth);

            CBoxShowOptions.Items.Add(LC.Localizer["StdReports.FuelAllChanges"]);
            CBoxShowOptions.Items.Add(LC.Localizer["StdReports.FuelOnlyAccepted"]);
            CBoxShowOptions.Items.Add(LC.Localizer["StdReports.FuelOnlyDiscard"]);
            // The item order above must match FuelViewOptions, because the selected index is cast
            // to that enum when reading and writing parameters. The default 1 selects the "only
            // accepted" entry.
            CBoxShowOptions.SelectedIndex = (Int32)AGS.Config.GetValue("/Reports/RSLT_PO/ViewOptions", 1);

            // The config values are unboxed directly, so each stored value must be a bool. Without
            // a stored value, only the main tank starts checked.
            ChBoxMainTank.Checked = (bool)AGS.Config.GetValue("/Reports/RSLT_PO/MainTank", true);
            ChBoxOtherTank.Checked = (bool)AGS.Config.GetValue("/Reports/RSLT_PO/OtherTank", false);
            BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;

            // Runs last, so engine types are known before the user first changes the vehicle
            // selection.
            LoadEngineTypes();

            return true;
        }

        /// <summary>
        /// Reads the fuel type (MOVehicles.idFuel) of every vehicle that has one into
        /// vehicleEngineTypes, which SelectionChanged looks the selected vehicle up in.
        /// </summary>
        private void LoadEngineTypes()
        {
            // Cleared first so a second load replaces the map instead of merging stale entries
            // into it.
            vehicleEngineTypes.Clear();
            Torlafen.DBTools.SqlStmt sql = null;
            try
            {
                sql = new Torlafen.DBTools.SqlStmt(AGS.SqlConn);
                // Vehicles with a null idFuel get no entry, and SelectionChanged then ignores
                // them.
                sql.Query = "SELECT idMeasureObject, idFuel FROM MOVehicles WHERE idFuel IS NOT NULL";
                sql.PrepareQuery();
                System.Data.SqlClient.SqlDataReader rd = sql.Execute();
                // idFuel is read as a 16-bit value and cast to EFuelType. A repeated
                // idMeasureObject keeps the value from the last row read.
                while (rd.Read())
                    vehicleEngineTypes[rd.GetInt32(0)] = (EFuelType)rd.GetInt16(1);
            }
            catch (Exception exc)
            {
                // Failures are only logged. The map may then be empty or partly filled, and
                // InitContent still returns true.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, exc);
            }
            finally
            {
                // sql is still null if the SqlStmt constructor threw, so Close runs only on a
                // statement that was created.
                if (sql != null)
                    sql.Close();
            }
        }

        /// <summary>
        /// Returns false after showing one warning box, testing in order: a vehicle, a view option,
        /// then at least one tank. For example, with a vehicle selected, no tanks checked and view
        /// index 1, the dates and vehicle are stored, the tank warning appears, and ViewOptions
        /// keeps its earlier value.
        /// </summary>
        bool CheckData()
        {
            // Dates and vehicle are written before validation, so a failed check still leaves them
            // updated; tank flags and view options are written only once every check passes.
            if (mReportParams == null)
                mReportParams = new RsltPoParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;

            // A negative id means no vehicle is selected; the designer starts the list at -1.
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"],
                                LC.Localizer["Messages.Warning"],
                                MessageBoxButtons.OK,
                                MessageBoxIconA.Warning);

                return false;
            }

            // SelectedIndex -1 means no entry is chosen in the view list.
            if (CBoxShowOptions.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedViewOptions"],
                                LC.Localizer["Messages.Warning"],
                                MessageBoxButtons.OK,
                                MessageBoxIconA.Warning);

                return false;
            }

            // At least one tank type is required. Checkboxes disabled for an electric vehicle
            // still count with their current state.
            if (!ChBoxMainTank.Checked && !ChBoxOtherTank.Checked)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedTankType"],
                                LC.Localizer["Messages.Warning"],
                                MessageBoxButtons.OK,
                                MessageBoxIconA.Warning);

                return false;
            }
            mReportParams.MainTank = ChBoxMainTank.Checked;
            mReportParams.OtherTank = ChBoxOtherTank.Checked;
            // For example, index 2, the third item added in InitContent, becomes the
            // FuelViewOptions value 2.
            mReportParams.ViewOptions = (FuelViewOptions)CBoxShowOptions.SelectedIndex;

            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            // A null is ignored; any type other than RsltPoParamsObj makes the cast throw.
            if (par == null) return;

            base.SetContent(par);

            RsltPoParamsObj mpo = (RsltPoParamsObj)par;

            // The cache is used only to find the vehicle's owner unit, so the tree can show the
            // unit that holds the vehicle.
            MeasureObjectsCache mc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MEAS_OBJECTS) as MeasureObjectsCache;
            // If the cache or the vehicle is missing, the method returns before tank flags and
            // view options are restored.
            if (mc == null) return;

            MeasureObjectObj mob = mc.GetItem(mpo.MOID);
            if (mob == null) return;

            // The owner unit is set before the vehicle so the vehicle is picked within its own
            // unit.
            CBTreeUnits.SelectedUnitId = mob.IdOwner;
            ObjectList.SelectedVehicle = mpo.MOID;

            ChBoxMainTank.Checked = mpo.MainTank;
            ChBoxOtherTank.Checked = mpo.OtherTank;
            CBoxShowOptions.SelectedIndex = (int)mpo.ViewOptions;
        }

        /// <summary>
        /// Hides the property from the designer's Properties window.
        /// </summary>
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // Validation and its message boxes run only at run time; in the designer the
                // getter returns null.
                if (!DesignMode)
                {
                    // Every read validates again and may show a warning, returning null when input
                    // is invalid.
                    if (!CheckData())
                    {
                        return null;
                    }

                    return mReportParams;
                }
                return null;
            }
            set
            {
                // The object passed in becomes the one CheckData later fills in; a null is
                // replaced there.
                mReportParams = (RsltPoParamsObj)value;
                // For a null value, SetContent returns at once and the controls keep their state,
                // while CheckData later creates a fresh object.
                SetContent(value);
            }
        }

        private void BFind_Click(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.ButtonX button = sender as DevComponents.DotNetBar.ButtonX;
            // Only a ButtonX sender is handled, because the Checked state read below belongs to
            // that type.
            if (button == null) return;

            // Checked selects search mode: the unit tree is hidden and the list is reloaded for
            // unit -1.
            if (button.Checked == true)
            {
                // Clearing the text raises TextChanged, which resets the list filter before the
                // list is reloaded.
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

                // Reloading the list drops the selection, so the vehicle is remembered, the tree
                // is moved to its owner unit, and the vehicle is selected again after the reload.
                int oldSelection = -1;
                if (ObjectList.SelectedMOData != null)
                {
                    oldSelection = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }
                int id = CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(id);
                if (oldSelection > -1) ObjectList.SelectedVehicle = oldSelection;
            }
        }

        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The text is lowercased before each filter call, which runs on every change of the
            // search text.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        private void OnObjectListDblClick(object sender, EventArgs e)
        {
            // Double-click needs an id above 0, while CheckData rejects only ids below 0.
            if (ObjectList.SelectedVehicle > 0)
                this.GenerateReport();
        }

        private void SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // The handler returns when no vehicle data is selected, so clearing the selection
            // keeps the last engine state.
            if (ObjectList.SelectedMOData == null)
            {
                return;
            }

            // Vehicles without a known engine type leave the headers and tank checkboxes
            // unchanged.
            if (!vehicleEngineTypes.ContainsKey(ObjectList.SelectedMOData.IdMO))
            {
                return;
            }

            // Only ELECTRIC_ENERGY counts as electric, and every other known fuel type uses the
            // combustion headers.
            var isElectricVehicle = vehicleEngineTypes[ObjectList.SelectedMOData.IdMO] == EFuelType.ELECTRIC_ENERGY;

            // The flag starts false, so selecting a combustion vehicle first raises nothing and
            // the combustion headers stay in place.
            if (isElectricVehicle != isCurrentlySelectedElectricVehicle)
            {
                isCurrentlySelectedElectricVehicle = isElectricVehicle;
                // Subscribers are notified before the checkboxes change. The form's handler
                // retitles every open table at this point.
                EngineTypeChangedToElectric?.Invoke(isCurrentlySelectedElectricVehicle);

                // Tank choice does not apply to electric vehicles, so both checkboxes are disabled
                // while one is selected.
                ChBoxMainTank.Enabled = !isElectricVehicle;
                ChBoxOtherTank.Enabled = !isElectricVehicle;
            }
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Designer-created controls. ObjectList and CBTreeUnits start at -1, which means nothing
        /// is selected.
        /// </summary>
        private Torlafen.CommonComp.MObjectList ObjectList;
        private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private Torlafen.Kernel.BevelLine BevelLUser;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxShowOptions;
        private Torlafen.Kernel.BevelLine BevelLOptions;
        private Torlafen.Kernel.BevelLine bevelLine1;
        private CheckBox ChBoxOtherTank;
        private CheckBox ChBoxMainTank;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;
        /// <summary>
        /// Engine type of the last selected vehicle whose type is known. It stays set when the list
        /// is reloaded or filtered.
        /// </summary>
        private bool isCurrentlySelectedElectricVehicle;
        /// <summary>
        /// Maps a measure-object id to its fuel type. The reference is readonly, and
        /// LoadEngineTypes replaces the contents.
        /// </summary>
        private readonly Dictionary<int, EFuelType> vehicleEngineTypes = new Dictionary<int, EFuelType>();

        /// <summary>
        /// This method is required by the Designer. Do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ObjectList = new Torlafen.CommonComp.MObjectList();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits();
            this.BevelLUser = new Torlafen.Kernel.BevelLine();
            this.BevelLOptions = new Torlafen.Kernel.BevelLine();
            this.CBoxShowOptions = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
            this.ChBoxMainTank = new System.Windows.Forms.CheckBox();
            this.ChBoxOtherTank = new System.Windows.Forms.CheckBox();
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
            // 
            // 
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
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
            this.BackPanel.Controls.Add(this.BevelLUser);
            this.BackPanel.Size = new System.Drawing.Size(345, 513);
            // 
            // 
            // 
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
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
            this.ObjectList.Location = new System.Drawing.Point(3, 55);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.NoItemsText = "";
            this.ObjectList.OnlyEPP = false;
            this.ObjectList.RedCarsList = null;
            this.ObjectList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.None;
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.SelectionForeColor = System.Drawing.Color.Black;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(339, 360);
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
            // 
            // 
            // 
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 26);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(310, 23);
            this.CBTreeUnits.TabIndex = 49;
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // BevelLUser
            // 
            this.BevelLUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLUser.Angle = 90;
            this.BevelLUser.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUser.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUser.Location = new System.Drawing.Point(3, 2);
            this.BevelLUser.Name = "BevelLUser";
            this.BevelLUser.Size = new System.Drawing.Size(339, 18);
            this.BevelLUser.TabIndex = 48;
            this.BevelLUser.Text = "Pojazd";
            // 
            // BevelLOptions
            // 
            this.BevelLOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLOptions.Angle = 90;
            this.BevelLOptions.BackColor = System.Drawing.Color.Transparent;
            this.BevelLOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLOptions.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLOptions.Location = new System.Drawing.Point(3, 421);
            this.BevelLOptions.Name = "BevelLOptions";
            this.BevelLOptions.Size = new System.Drawing.Size(339, 18);
            this.BevelLOptions.TabIndex = 51;
            this.BevelLOptions.Text = "Opcje wyświetlania";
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
            this.CBoxShowOptions.Location = new System.Drawing.Point(3, 445);
            this.CBoxShowOptions.Name = "CBoxShowOptions";
            this.CBoxShowOptions.Size = new System.Drawing.Size(339, 20);
            this.CBoxShowOptions.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxShowOptions.TabIndex = 52;
            // 
            // bevelLine1
            // 
            this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine1.Angle = 90;
            this.bevelLine1.BackColor = System.Drawing.Color.Transparent;
            this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine1.Location = new System.Drawing.Point(3, 472);
            this.bevelLine1.Name = "bevelLine1";
            this.bevelLine1.Size = new System.Drawing.Size(339, 18);
            this.bevelLine1.TabIndex = 51;
            this.bevelLine1.Text = "Opcje wyświetlania";
            // 
            // ChBoxMainTank
            // 
            this.ChBoxMainTank.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ChBoxMainTank.AutoSize = true;
            this.ChBoxMainTank.Checked = true;
            this.ChBoxMainTank.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChBoxMainTank.Location = new System.Drawing.Point(12, 480);
            this.ChBoxMainTank.Name = "ChBoxMainTank";
            this.ChBoxMainTank.Size = new System.Drawing.Size(80, 17);
            this.ChBoxMainTank.TabIndex = 53;
            this.ChBoxMainTank.Text = "checkBox1";
            this.ChBoxMainTank.UseVisualStyleBackColor = true;
            // 
            // ChBoxOtherTank
            // 
            this.ChBoxOtherTank.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ChBoxOtherTank.AutoSize = true;
            this.ChBoxOtherTank.Location = new System.Drawing.Point(138, 480);
            this.ChBoxOtherTank.Name = "ChBoxOtherTank";
            this.ChBoxOtherTank.Size = new System.Drawing.Size(80, 17);
            this.ChBoxOtherTank.TabIndex = 54;
            this.ChBoxOtherTank.Text = "checkBox2";
            this.ChBoxOtherTank.UseVisualStyleBackColor = true;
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
            this.TBFind.Location = new System.Drawing.Point(31, 27);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(310, 20);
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
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new System.Drawing.Point(4, 26);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BFind.TabIndex = 57;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            // 
            // RsltPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "RsltPoParams";
            this.Text = "RsltPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a call with disposing set to true releases the components container, and the
            // base class is disposed on every path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
