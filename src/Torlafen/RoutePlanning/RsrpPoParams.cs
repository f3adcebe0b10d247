/*
 * Collects the parameters for one report: a date range from the base panel, one vehicle, and a
 * stop-time filter with a direction. The vehicle list is filled either from the unit chosen in the
 * unit tree or, after BFind switches modes, from a name search typed into TBFind. Reading
 * Parameters runs CheckData, which copies the controls into a single reused RsrpPoParamsObj.
 * SetContent does the reverse and pushes a stored object back into the controls. The stop-time
 * controls are created with Visible false, but StopTime and Greater are still read from them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.ResData.Properties;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using Torlafen.CommonComp;



namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Report parameter panel. It keeps one RsrpPoParamsObj in mReportParams and hands that same
    /// instance out on every successful read of Parameters.
    /// </summary>
    public class RsrpPoParams : ReportParams , ILocalizable, IFormInitialize
    {
        #region Zmienne prywatne

        private System.ComponentModel.IContainer components;
        private MObjectList ObjectList;
        private ComboTreeUnits CBTreeUnits;
        private BevelLine BevelLCar;
        private System.Windows.Forms.Label LMin1;
        private BevelLine BevelFiltr1;
        private DevComponents.DotNetBar.Controls.TextBoxX TBSmaller;
        private System.Windows.Forms.Label LMin2;
        private System.Windows.Forms.RadioButton RBSmaller;
        private System.Windows.Forms.RadioButton RBBigger;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFiltr1;
        private DevComponents.DotNetBar.Controls.TextBoxX TBBigger;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;
        /// <summary>
        /// The Parameters setter replaces this with the caller's object, so later CheckData calls
        /// write into that caller-supplied instance rather than a private copy.
        /// </summary>
        private RsrpPoParamsObj mReportParams = new RsrpPoParamsObj();

        
		#endregion
			
        public RsrpPoParams()
        {
            // InitializeComponent must run first, because Localize writes text into the controls
            // that it creates.
            InitializeComponent();
            Localize();
        }

        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // Changing the unit reloads the vehicle list with the vehicles of that unit.
            int unit = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(unit);
        }

        private void FillLViewVehicle(int unit)
        {
            // Only vehicle objects are listed. BFind_Click passes -1 here when it switches to name
            // search.
            ObjectList.RefreshList(unit, MOTypes.otVehicle);
        }


        #region Publiczne
      
        /// <summary>
        /// Stop-time filter in seconds, read from whichever box matches the selected direction. For
        /// example, "15" gives 900. Text that does not parse gives 0 and is rewritten as "0" in the
        /// box. MaxLength 6 caps input at 999999, so the result is at most 59,999,940 and fits in
        /// an int. Negative input is passed on unchanged.
        /// </summary>
        public int StopTime
        {
            get
            {
               int  filtr = 0;
               // Only the box for the selected direction is parsed; the other box is ignored, even
               // if it holds text.
               if (Greater)
               {
                   if (!Int32.TryParse(TBBigger.Text.Trim(), out filtr))
                      TBBigger.Text = "0";
                   return filtr * 60;
               }
               else
               {
                   if (!Int32.TryParse(TBSmaller.Text.Trim(), out filtr))
                       TBSmaller.Text = "0";
                   return filtr * 60;
               }
            }
        }
        public bool Greater
        {
            get
            {
                // Only RBBigger is read. The result relies on the two radio buttons excluding each
                // other, so an unchecked RBBigger is taken as the "smaller" direction.
                return RBBigger.Checked?true :false;
            }
        }

        public void Localize()
        {
            // With no localizer, the designer texts stay in place.
            if (LC.Localizer != null)
            {
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                RBBigger.Text = LC.Localizer["RoutePlan.RBBigger"];
                RBSmaller.Text = LC.Localizer["RoutePlan.RBSmaller"];
                LMin1.Text = LC.Localizer["RoutePlan.Minutes"];
                LMin2.Text = LC.Localizer["RoutePlan.Minutes"];
                BevelFiltr1.Text = LC.Localizer["RoutePlan.FiltrTimeStop"];
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }
        public override bool InitContent()
		{
            // The unit tree is reloaded each time the content is initialised. The vehicle list is
            // filled later, when a unit selection raises CBTreeUnits_SelectionChanged.
            CBTreeUnits.RefreshTree();
            // Sets the default date range for this report ("RSRP_PO") to the last month, with a
            // monthly period.
            SetDefaultDates("RSRP_PO", EReportDefDates.rddLastMonth, EPeriods.FullMonth);
            // The search button image is assigned here at run time; the designer sets no image.
            BFind.Image = Resources.Zoom16;
			return true;
		}

        /// <summary>
        /// sprawdza czy mozna odpalic raport
        /// </summary>
        private bool CheckData()
        {
            // mReportParams becomes null when the Parameters setter is given null, because that
            // cast succeeds for null. It is recreated here so the field writes below do not fail.
            if (mReportParams == null)
                mReportParams = new RsrpPoParamsObj();
            // Both dates are taken as UTC from the base class range control.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC; 
       
            // SelectedVehicle is -1 when nothing is selected, which matches the designer default.
            // The check on it comes after all fields are copied, so a rejected call still leaves
            // mReportParams overwritten.
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // Reading StopTime can also rewrite an unparsable box to "0" as a side effect.
            mReportParams.FiltrStopTime = StopTime;
            mReportParams.Greater = Greater;
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                // The warning is shown before false is returned, and Parameters then returns null
                // to its caller.
                return false;
            }
            return true;
        }


        public override void SetContent( IReportParameters par )
        {
            // A null value leaves the panel unchanged; the base values are applied first.
            if( par == null ) return;
            base.SetContent(par);

            // The vehicle cache is looked up by the stored MOID to find its owner unit, so the
            // unit tree can be positioned before the vehicle is selected.
            MeasureObjectsCache moc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MOCardFile) as MeasureObjectsCache;
             // If the cache or the vehicle is missing, the method returns here, so the unit,
             // vehicle and stop-time filter keep their current values.
             if (moc == null) return; 
             // This cast, and each later one, throws if par is not a RsrpPoParamsObj.
             MeasureObjectObj m = moc.GetItem(((RsrpPoParamsObj)par).MOID);
             if (m == null) return;
                // Unlike BFind_Click, no explicit FillLViewVehicle call follows. Any refill of the
                // list before the vehicle is selected depends on the unit change raising
                // SelectionChanged.
                CBTreeUnits.SelectedUnitId = m.IdOwner;
                ObjectList.SelectedVehicle = ((RsrpPoParamsObj)par).MOID;
  
            // FiltrStopTime holds seconds and the text boxes show minutes, so 900 becomes "15";
            // integer division drops any remainder, so 930 also shows "15".
            string minutesText = (((RsrpPoParamsObj)par).FiltrStopTime / 60).ToString();
            // Only the box for the active direction gets the stored value; the other is reset to
            // "0".
            TBBigger.Text = ((RsrpPoParamsObj)par).Greater ? minutesText : "0";
            TBSmaller.Text = ((RsrpPoParamsObj)par).Greater ? "0" : minutesText;
            // Setting RBBigger.Checked raises RBBigger_CheckedChanged, which enables the box that
            // matches the restored direction.
            RBBigger.Checked = ((RsrpPoParamsObj)par).Greater ? true : false;
            RBSmaller.Checked = ((RsrpPoParamsObj)par).Greater ? false : true;
        }

        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // Reading this property validates the input and can show a message box, so it is
                // skipped in the designer. It returns null when no vehicle is selected.
                if (this.DesignMode == false)
                {
                    // Each read runs CheckData again, so it re-reads the controls and may show the
                    // warning again.
                    return CheckData() ? mReportParams : null;
                }                  
                return null;
            }
            set
            {
                // The cast throws if the value is not a RsrpPoParamsObj. SetContent handles a null
                // value.
                mReportParams = (RsrpPoParamsObj)value;
                SetContent(value);
            }
        }

        
        #endregion


        /// <summary>
        /// Only RBBigger is wired to this handler. Both radio buttons share a container, so
        /// checking RBSmaller clears RBBigger and still raises this event. The handler enables the
        /// box and label that belong to the active direction and disables the other pair.
        /// </summary>
        private void RBBigger_CheckedChanged(object sender, EventArgs e)
        {
            // These states match the designer start: RBBigger is checked and TBSmaller and LMin2
            // begin disabled, so they stay consistent before any click.
            if (RBBigger.Checked)
            {
                TBSmaller.Enabled = false;
                LMin2.Enabled = false;
                TBBigger.Enabled = true;
                LMin1.Enabled = true;
            }
            else
            {
                TBSmaller.Enabled = true;
                LMin2.Enabled = true;
                TBBigger.Enabled = false;
                LMin1.Enabled = false;
            }
        }

        private void ObjectList_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-clicking a vehicle starts the report directly, which goes through the same
            // Parameters check.
            GenerateReport(); 
        }
        #region "Wyszukiwanie pojazdu"
        /// <summary>
        /// przycisk do wyszukiwania pojazdu
        /// </summary>
       
        private void BFind_Click(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.ButtonX b = sender as DevComponents.DotNetBar.ButtonX;
            if (b == null) return;
            // AutoCheckOnClick is set, so Checked already holds the new state here. When checked,
            // the panel switches to name search and the unit tree is hidden.
            if (b.Checked)// szykanie pojedynczego pojazdu
            {
                // If the box held text, clearing it raises TBFind_TextChanged with an empty filter
                // before the box is shown.
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                // -1 is passed instead of the tree's unit, because the tree is hidden while search
                // mode is on.
                FillLViewVehicle(-1);
            }
            else// szukanie pojazdu w odpowiedniej grupie
            {
                CBTreeUnits.Focus();
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;
                int moid = -1;
                // The owner unit is restored before the list is refilled, so the previously
                // selected vehicle is in the rebuilt list and can be selected again.
                if (ObjectList.SelectedMOData != null) // bylo cos zaznaczone pszed wyszukiwaniem
                {
                    moid = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }
                int unit = CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(unit);      
                // Reselect after the refill, because the refill rebuilds the list.
                if (moid >-1)
                    ObjectList.SelectedVehicle = moid;
            }
        }
        /// <summary>
        /// zdarzenie wystepujace przy zmianie zawartości textboxu szybkiego wyszukiwania 
        /// -uaktualnia liste ObjectList o pojazdy zawierające podaną nazwe
        /// </summary>
        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The search text is lowercased before it is passed to the list filter.
            ObjectList.Filter(TBFind.Text.ToLower());
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose call. base.Dispose runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.LMin1 = new System.Windows.Forms.Label();
            this.BevelFiltr1 = new Torlafen.Kernel.BevelLine();
            this.LMin2 = new System.Windows.Forms.Label();
            this.TBSmaller = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.RBBigger = new System.Windows.Forms.RadioButton();
            this.RBSmaller = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.TBFiltr1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.TBBigger = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFind = new DevComponents.DotNetBar.ButtonX();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            this.BackPanelDt.Size = new System.Drawing.Size(348, 130);
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.TBFind);
            this.BackPanel.Controls.Add(this.BFind);
            this.BackPanel.Controls.Add(this.TBBigger);
            this.BackPanel.Controls.Add(this.TBSmaller);
            this.BackPanel.Controls.Add(this.RBSmaller);
            this.BackPanel.Controls.Add(this.RBBigger);
            this.BackPanel.Controls.Add(this.LMin2);
            this.BackPanel.Controls.Add(this.LMin1);
            this.BackPanel.Controls.Add(this.BevelFiltr1);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            this.BackPanel.Size = new System.Drawing.Size(348, 329);
            // 
            // DtRangeCanv
            // 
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
            this.ObjectList.OnlyEPP = false;
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(342, 273);
            this.ObjectList.TabIndex = 50;
            this.ObjectList.Text = "mObjectList1";
            this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ObjectList.DoubleClick += new System.EventHandler(this.ObjectList_DoubleClick);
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
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 23);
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
            this.BevelLCar.Location = new System.Drawing.Point(7, 0);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(338, 18);
            this.BevelLCar.TabIndex = 48;
            this.BevelLCar.Text = "Pojazd";
            // 
            // LMin1
            // 
            this.LMin1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LMin1.AutoSize = true;
            this.LMin1.Location = new System.Drawing.Point(223, 284);
            this.LMin1.Name = "LMin1";
            this.LMin1.Size = new System.Drawing.Size(32, 13);
            this.LMin1.TabIndex = 60;
            this.LMin1.Text = "minut";
            this.LMin1.Visible = false;
            // 
            // BevelFiltr1
            // 
            this.BevelFiltr1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelFiltr1.Angle = 90;
            this.BevelFiltr1.BackColor = System.Drawing.Color.Transparent;
            this.BevelFiltr1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelFiltr1.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelFiltr1.Location = new System.Drawing.Point(8, 259);
            this.BevelFiltr1.Name = "BevelFiltr1";
            this.BevelFiltr1.Size = new System.Drawing.Size(328, 17);
            this.BevelFiltr1.TabIndex = 58;
            this.BevelFiltr1.Text = "Filtr czasu postoju";
            this.BevelFiltr1.Visible = false;
            // 
            // LMin2
            // 
            this.LMin2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LMin2.AutoSize = true;
            this.LMin2.Enabled = false;
            this.LMin2.Location = new System.Drawing.Point(223, 302);
            this.LMin2.Name = "LMin2";
            this.LMin2.Size = new System.Drawing.Size(32, 13);
            this.LMin2.TabIndex = 60;
            this.LMin2.Text = "minut";
            this.LMin2.Visible = false;
            // 
            // TBSmaller
            // 
            this.TBSmaller.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TBSmaller.Border.Class = "";
            this.TBSmaller.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBSmaller.Enabled = false;
            this.TBSmaller.HideSelection = false;
            this.TBSmaller.Location = new System.Drawing.Point(194, 299);
            this.TBSmaller.MaxLength = 6;
            this.TBSmaller.Name = "TBSmaller";
            this.TBSmaller.Size = new System.Drawing.Size(30, 20);
            this.TBSmaller.TabIndex = 59;
            this.TBSmaller.Text = "0";
            this.TBSmaller.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TBSmaller.Visible = false;
            // 
            // RBBigger
            // 
            this.RBBigger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBBigger.AutoSize = true;
            this.RBBigger.Checked = true;
            this.RBBigger.Location = new System.Drawing.Point(8, 282);
            this.RBBigger.Name = "RBBigger";
            this.RBBigger.Size = new System.Drawing.Size(181, 17);
            this.RBBigger.TabIndex = 62;
            this.RBBigger.TabStop = true;
            this.RBBigger.Text = "Pokazuj tylko  większe lub równe";
            this.RBBigger.UseVisualStyleBackColor = true;
            this.RBBigger.Visible = false;
            this.RBBigger.CheckedChanged += new System.EventHandler(this.RBBigger_CheckedChanged);
            // 
            // RBSmaller
            // 
            this.RBSmaller.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBSmaller.AutoSize = true;
            this.RBSmaller.Location = new System.Drawing.Point(8, 299);
            this.RBSmaller.Name = "RBSmaller";
            this.RBSmaller.Size = new System.Drawing.Size(183, 17);
            this.RBSmaller.TabIndex = 62;
            this.RBSmaller.Text = "Pokazuj tylko  mniejsze lub równe";
            this.RBSmaller.UseVisualStyleBackColor = true;
            this.RBSmaller.Visible = false;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(225, 511);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 60;
            this.label3.Text = "minut";
            // 
            // TBFiltr1
            // 
            this.TBFiltr1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TBFiltr1.Border.Class = "TextBoxBorder";
            this.TBFiltr1.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFiltr1.HideSelection = false;
            this.TBFiltr1.Location = new System.Drawing.Point(197, 488);
            this.TBFiltr1.MaxLength = 6;
            this.TBFiltr1.Name = "TBFiltr1";
            this.TBFiltr1.Size = new System.Drawing.Size(29, 20);
            this.TBFiltr1.TabIndex = 59;
            this.TBFiltr1.Text = "0";
            this.TBFiltr1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBBigger
            // 
            this.TBBigger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TBBigger.Border.Class = "TextBoxBorder";
            this.TBBigger.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBBigger.HideSelection = false;
            this.TBBigger.Location = new System.Drawing.Point(194, 277);
            this.TBBigger.MaxLength = 6;
            this.TBBigger.Name = "TBBigger";
            this.TBBigger.Size = new System.Drawing.Size(30, 20);
            this.TBBigger.TabIndex = 63;
            this.TBBigger.Text = "0";
            this.TBBigger.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TBBigger.Visible = false;
            // 
            // TBFind
            // 
            this.TBFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBFind.Border.Class = "TextBoxBorder";
            this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFind.Location = new System.Drawing.Point(31, 24);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(312, 20);
            this.TBFind.TabIndex = 65;
            this.TBFind.Visible = false;
            this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBFind.WatermarkText = "Szukaj pojazdu";
            this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
            // 
            // BFind
            // 
            this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.BFind.AutoCheckOnClick = true;
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new System.Drawing.Point(4, 23);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.BFind.TabIndex = 64;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            // 
            // RsrpPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 437);
            this.Name = "RsrpPoParams";
            this.Text = "RsrpPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        
    }



/// <summary>
/// Plain holder for the report settings. The panel fills it in CheckData and reads it back in
/// SetContent.
/// </summary>
public class RsrpPoParamsObj:IReportParameters
{
    #region Konstruktory i zmienne
    /// <summary>
    /// The defaults mean no vehicle selected (MOID -1) and a "greater or equal" filter of 0
    /// seconds.
    /// </summary>
    public RsrpPoParamsObj()
    {
        // Both dates default to local time. CheckData later overwrites them with UTC values from
        // the date range.
        mDateStart = System.DateTime.Now;
        mDateStop = System.DateTime.Now;
        mVehicleName = "";
        mMOID = -1;
        mGreater = true;
        mFiltrStopTime = 0;
    }
    /// <summary>
    /// Copies every field except mRapName.
    /// </summary>
    public RsrpPoParamsObj(RsrpPoParamsObj obj)
    {
        mDateStart = obj.mDateStart;
        mDateStop = obj.mDateStop;
        mRapName = obj.mRapName;
        mVehicleName = obj.mVehicleName;
        mMOID = obj.mMOID;
        mGreater = obj.mGreater;
        mFiltrStopTime = obj.mFiltrStopTime;
    }

    private DateTime mDateStart;
    private DateTime mDateStop;
    private string mRapName;
    /// <summary>
    /// -1 means no vehicle. CheckData rejects any negative value and shows a warning.
    /// </summary>
    private int mMOID;
    private string mVehicleName;
    /// <summary>
    /// In seconds, which is minutes from the panel multiplied by 60.
    /// </summary>
    private int mFiltrStopTime;
    private bool mGreater = true;

    #endregion
    #region Properties
    public DateTime DateStart
    {
        get { return mDateStart; }
        set { mDateStart = value; }
    }
    public DateTime DateStop
    {
        get { return mDateStop; }
        set { mDateStop = value; }
    }
    #endregion
    #region IReportParameters

    public string RapName
    {
        get { return mRapName; }
        set { mRapName = value; }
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
    #region Publiczne

    public int MOID
    {
        get { return mMOID; }
        set { mMOID = value; }
    }
    public string VehicleName
    {
        get { return mVehicleName; }
        set { mVehicleName = value; }
    }
    /// <summary>
    /// true selects the RBBigger direction, and SetContent uses it to decide which text box
    /// receives the stored minutes.
    /// </summary>
    public bool Greater
    {
        get { return mGreater; }
        set { mGreater = value; }
    }
    /// <summary>
    /// Holds seconds, not minutes. SetContent divides it by 60 for display, so 930 shows as "15",
    /// and reading that back through StopTime gives 900.
    /// </summary>
    public int FiltrStopTime
    {
        get { return mFiltrStopTime; }
        set { mFiltrStopTime = value; }
    }

    #endregion
}
}
