/*
 * A WinForms panel that edits one aggregation period of a fuel parameter: its start, an optional
 * end, an active flag and a linked aggregation value. The host fills the three properties, and
 * then Init copies the stored period into the controls. ReadData later checks the controls, asks
 * yes/no questions where needed and copies the values back into an AggregationParams. The continue
 * checkbox handler switches the start between server time and the stored start. Stored times are
 * UTC, and the controls show local time.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;


namespace Torlafen.Service.Canvas
{
    /// <summary>
    /// Panel for one fuel accounting period of a fuel parameter. Set FuelParameters,
    /// CurrentAggregation and AddMode before calling Init.
    /// </summary>
    internal class FuelAggOptionsCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Init reads only the Name of this object.
        /// </summary>
        FuelParams mParams = null;
        /// <summary>
        /// Defaults to true, so ReadData treats the panel as creating a new period, skips the
        /// start-move question and does not read mCurrentAgg.
        /// </summary>
        bool mAddMode = true;
        /// <summary>
        /// When null, Init fills the controls with new-period defaults instead of stored values.
        /// </summary>
        AggregationParams mCurrentAgg = null;


        public FuelAggOptionsCanv()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the controls that call
            // creates.
            Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            // Without a localizer, the designer texts stay on the labels.
            if (LC.Localizer != null)
            {
                this.ChBoxContinueAggreg.Text = LC.Localizer["Service.LabelContinueAggreg"];
                this.LabelFuelParameter.Text = LC.Localizer["Service.LabelFuelParameter"];
                this.LabelAggregStart.Text = LC.Localizer["Service.LabelAggregStart"];
                this.LabelAggregEnd.Text = LC.Localizer["Service.LabelAggregEnd"];
                this.ChBoxAggregActive.Text = LC.Localizer["Service.LabelAggregActive"];
            }
        }

        #endregion



        #region Methods

        /// <summary>
        /// Fills the controls from the fields set beforehand, so call it after the properties are
        /// assigned.
        /// </summary>
        public void Init()
        {
            TBoxFuelParameter.BackColor = AGS.Const.TextBoxBgColor;
            
            if (mParams != null)
            {
                TBoxFuelParameter.Text = mParams.Name.Value;
            }
            
            // The user-defined values are reloaded before the two fixed entries below are
            // inserted.
            ComboFuelAggVals.RefreshUserDef();

            AggregationValuesCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.AGGREGATION_VALUE) as AggregationValuesCache;

            if (cache != null)
            {
                // The entry from the cache is inserted as returned, without a null check.
                AggregateValueObj value = cache.TryGetItem(AggregateValueObj.SYSTEMID_LAST_VALUE);                

                ComboFuelAggVals.Items.Insert(0, value);

                // dodaj pusta opcję
                value = new AggregateValueObj();
                value.Name = "Brak";
                value.Index = 0;
                value.IsUserDefined = false;
                ComboFuelAggVals.Items.Insert(0, value);               
            }
            

            if (mCurrentAgg != null)
            {
                // The continue option is offered only for a running period: active and with no end
                // time.
                if (mCurrentAgg.Off == false && mCurrentAgg.Off == false && mCurrentAgg.StopTime == null)
                {
                    ChBoxContinueAggreg.Visible = true;                    
                }
                
                // Stored times are UTC and are shown in local time.
                DtStart.Value = mCurrentAgg.StartTime.Value.ToLocalTime();

                if (mCurrentAgg.StopTime != null)
                {
                    // A ticked end box means the period has an end; an unticked one leaves it
                    // open.
                    DtStop.LockUpdateChecked = true;
                    DtStop.Value = mCurrentAgg.StopTime.Value.ToLocalTime();
                }
                else
                {
                    DtStop.LockUpdateChecked = false;
                    // Only a placeholder; ReadData ignores it while the end box is unticked.
                    DtStop.Value = DateTime.Now;                                      
                }
				// Off must hold a value here, or reading Value fails.
				ChBoxAggregActive.Checked = !mCurrentAgg.Off.Value;

                // IdAggValue is a SqlInt32, so the selection is set only when it holds a value;
                // otherwise the combo keeps whatever the refresh left selected.
                if (!mCurrentAgg.IdAggValue.IsNull)
                {
                    ComboFuelAggVals.SelectedID = mCurrentAgg.IdAggValue.Value;
                }
            }
            else
            {
                // nowa agregacja
                DtStart.Value = DateTime.Now;        
                // The end tick box is not touched here, so a new period stays open-ended unless
                // the user ticks it.
                DtStop.Value = DateTime.Now;                                  
                ChBoxAggregActive.Checked = true;
            }
        }

        /// <summary>
        /// Writes into agg only after every check passes, so agg stays untouched whenever this
        /// returns false. With silent set, the yes/no questions count as accepted, but an end not
        /// after the start still fails.
        /// </summary>
        internal bool ReadData(AggregationParams agg, bool silent)
        {
            // Converted to UTC to match the stored times compared below and written into agg.
            DateTime dStart = DtStart.Value.ToUniversalTime();
            // Computed even when the end box is unticked; it is used only when the box is ticked.
            DateTime dStop = DtStop.Value.ToUniversalTime();

            // jeśli data startu agregacji jest w przyszłości...
            if (DtStart.Value > DateTime.Now)
            {
                // Compared in local time against local now. Example: a start set for tomorrow
                // triggers the question, and answering No returns false.
                if (!silent && TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelStartOnFutureQuestion"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                {
                    return false;
                }
            }

            // jeśli nie tworzymy nowej agregacji               
            if (!mAddMode)
            {
                // jeśli nie kontynuujemy
                if (!ChBoxContinueAggreg.Checked && dStart > mCurrentAgg.StartTime.Value)
                {
                    if (!silent && TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelStartMoveQuestion"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                    {
                        return false;
                    }                    
                }
            }

			// zabezpieczenie przed głupotami
			if (DtStop.LockUpdateChecked && DtStop.Value <= DtStart.Value)
			{
				// In silent mode no message is shown, but the call still fails.
				if (silent) { return false; }
				TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelStartStop"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
				return false;
			}

            // jeśli nie jest zaznaczona agregacja aktywna
            if (!ChBoxAggregActive.Checked && mAddMode)
            {
                if (!silent && TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelActiveQuestion"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                {
                    return false;
                }
            }

            // jeśli nie wybrano wartości paliwa z listy
            if (ComboFuelAggVals.SelectedID == null || ComboFuelAggVals.SelectedID == 0)
            {
                if (!silent && TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelAggNedOtherAgg"], LC.Localizer["Service.MsgTitleEventWizard"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                {
                    return false;
                }
            }


            // Writing starts only here, after every check has passed.
            agg.Off = !ChBoxAggregActive.Checked;
            agg.StartTime = dStart;

            // An unticked end box stores a null StopTime, which leaves the period open.
            if (DtStop.LockUpdateChecked)
            {
                agg.StopTime = dStop;
            }
            else
            {
                agg.StopTime = null;
            }

            // Example: a SelectedID of 0 or null stores SqlInt32.Null, and 5 stores 5.
            int? aggId = ComboFuelAggVals.SelectedID;

            // Only a positive id is stored; anything else clears the link.
            if (aggId != null && aggId > 0)
            {
                agg.IdAggValue = aggId.Value;
            }
            else
            {
                agg.IdAggValue = System.Data.SqlTypes.SqlInt32.Null;
            }


            return true;
        }

        #endregion


        #region Events
        /// <summary>
        /// CheckedChanged also fires when Checked is changed from code, not only on a user click.
        /// </summary>
        private void OnContinueCheckChanged(object sender, EventArgs e)
        {
            if (ChBoxContinueAggreg.Checked)
            {                
				// Continuing restarts from server time and locks the start and the value, so
				// neither can be edited.
				DtStart.Value = AGS.Servers.Now;
				// Disabling the controls keeps the server-time start and the current value fixed
				// until the box is unticked again.
				DtStart.Enabled = false;
                ComboFuelAggVals.Enabled = false;
            }
            else
            {                
				// Unticking restores the stored start, which relies on mCurrentAgg being set.
				DtStart.Value = mCurrentAgg.StartTime.Value.ToLocalTime();
				DtStart.Enabled = true;
                ComboFuelAggVals.Enabled = true;
            }
        }

        #endregion


        #region Properties

        /// <summary>
        /// Read only by Init, so a change made after Init shows nowhere until Init runs again.
        /// </summary>
        public FuelParams FuelParameters
        {
            get { return mParams; }
            set { mParams = value; }
        }

        /// <summary>
        /// Init and the unticked path of the continue handler read this field, and ReadData reads
        /// it in edit mode.
        /// </summary>
        public AggregationParams CurrentAggregation
        {
            get { return mCurrentAgg; }
            set { mCurrentAgg = value; }
        }

        /// <summary>
        /// Assign this before ReadData; Init does not read it.
        /// </summary>
        public bool AddMode
        {
            get { return mAddMode; }
            set 
            { 
                mAddMode = value;
            }
        }
        #endregion
        /// <summary>
        /// Explicit ICanvas member that forwards to the control's own Name.
        /// </summary>
        string ICanvas.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LabelAggregEnd;
        private System.Windows.Forms.CheckBox ChBoxAggregActive;
        private System.Windows.Forms.Label LabelAggregStart;
        private System.Windows.Forms.Label LabelFuelParameter;
        private System.Windows.Forms.TextBox TBoxFuelParameter;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtStart;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtStop;
        /// <summary>
        /// This field is public, so the host can read or set the continue box directly.
        /// </summary>
        public System.Windows.Forms.CheckBox ChBoxContinueAggreg;
        private Torlafen.CommonComp.ComboAggregationValues ComboFuelAggVals;
        private System.Windows.Forms.Label LabelAggForAgg;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The continue box starts hidden and is wired to OnContinueCheckChanged. DtStop has
        /// ShowCheckBox set, and that tick box is read through LockUpdateChecked as the has-end
        /// flag.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelAggregEnd = new System.Windows.Forms.Label();
            this.ChBoxAggregActive = new System.Windows.Forms.CheckBox();
            this.LabelAggregStart = new System.Windows.Forms.Label();
            this.LabelFuelParameter = new System.Windows.Forms.Label();
            this.TBoxFuelParameter = new System.Windows.Forms.TextBox();
            this.DtStart = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.DtStop = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.ChBoxContinueAggreg = new System.Windows.Forms.CheckBox();
            this.ComboFuelAggVals = new Torlafen.CommonComp.ComboAggregationValues();
            this.LabelAggForAgg = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DtStop)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelAggregEnd
            // 
            this.LabelAggregEnd.Location = new System.Drawing.Point(12, 102);
            this.LabelAggregEnd.Name = "LabelAggregEnd";
            this.LabelAggregEnd.Size = new System.Drawing.Size(143, 23);
            this.LabelAggregEnd.TabIndex = 246;
            this.LabelAggregEnd.Text = "Koniec agregacji";
            this.LabelAggregEnd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ChBoxAggregActive
            // 
            this.ChBoxAggregActive.AutoSize = true;
            this.ChBoxAggregActive.Location = new System.Drawing.Point(161, 164);
            this.ChBoxAggregActive.Name = "ChBoxAggregActive";
            this.ChBoxAggregActive.Size = new System.Drawing.Size(117, 17);
            this.ChBoxAggregActive.TabIndex = 4;
            this.ChBoxAggregActive.Text = "Agregacja aktywna";
            this.ChBoxAggregActive.UseVisualStyleBackColor = true;
            // 
            // LabelAggregStart
            // 
            this.LabelAggregStart.Location = new System.Drawing.Point(12, 73);
            this.LabelAggregStart.Name = "LabelAggregStart";
            this.LabelAggregStart.Size = new System.Drawing.Size(143, 23);
            this.LabelAggregStart.TabIndex = 243;
            this.LabelAggregStart.Text = "Data agregacji";
            this.LabelAggregStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFuelParameter
            // 
            this.LabelFuelParameter.Location = new System.Drawing.Point(12, 46);
            this.LabelFuelParameter.Name = "LabelFuelParameter";
            this.LabelFuelParameter.Size = new System.Drawing.Size(143, 23);
            this.LabelFuelParameter.TabIndex = 242;
            this.LabelFuelParameter.Text = "Parametr paliwa";
            this.LabelFuelParameter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxFuelParameter
            // 
            this.TBoxFuelParameter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFuelParameter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFuelParameter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxFuelParameter.Location = new System.Drawing.Point(161, 48);
            this.TBoxFuelParameter.MaxLength = 50;
            this.TBoxFuelParameter.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxFuelParameter.Name = "TBoxFuelParameter";
            this.TBoxFuelParameter.ReadOnly = true;
            this.TBoxFuelParameter.Size = new System.Drawing.Size(273, 20);
            this.TBoxFuelParameter.TabIndex = 1;
            this.TBoxFuelParameter.TabStop = false;
            // 
            // DtStart
            // 
            this.DtStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DtStart.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtStart.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtStart.ButtonDropDown.Visible = true;
            this.DtStart.CustomFormat = "\'Od: \'yyyy-MM-dd  HH:mm:ss";
            this.DtStart.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtStart.Location = new System.Drawing.Point(161, 76);
            this.DtStart.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtStart.MonthCalendar.BackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.DisplayMonth = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.DtStart.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtStart.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.TodayButtonVisible = true;
            this.DtStart.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtStart.MonthCalendar.WeekOfYearRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
            this.DtStart.Name = "DtStart";
            this.DtStart.Size = new System.Drawing.Size(273, 20);
            this.DtStart.TabIndex = 2;
            this.DtStart.Value = new System.DateTime(2009, 8, 14, 0, 0, 0, 0);
            // 
            // DtStop
            // 
            this.DtStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DtStop.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtStop.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStop.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtStop.ButtonDropDown.Visible = true;
            this.DtStop.CustomFormat = "\'Do: \'yyyy-MM-dd  HH:mm:ss";
            this.DtStop.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtStop.Location = new System.Drawing.Point(161, 105);
            this.DtStop.LockUpdateChecked = false;
            this.DtStop.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DtStop.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtStop.MonthCalendar.BackgroundStyle.Class = "";
            this.DtStop.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStop.MonthCalendar.DisplayMonth = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.DtStop.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtStop.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtStop.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStop.MonthCalendar.TodayButtonVisible = true;
            this.DtStop.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtStop.MonthCalendar.WeekOfYearRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
            this.DtStop.Name = "DtStop";
            this.DtStop.ShowCheckBox = true;
            this.DtStop.Size = new System.Drawing.Size(273, 20);
            this.DtStop.TabIndex = 3;
            this.DtStop.Value = new System.DateTime(2009, 8, 14, 0, 0, 0, 0);
            // 
            // ChBoxContinueAggreg
            // 
            this.ChBoxContinueAggreg.AutoSize = true;
            this.ChBoxContinueAggreg.Location = new System.Drawing.Point(161, 25);
            this.ChBoxContinueAggreg.Name = "ChBoxContinueAggreg";
            this.ChBoxContinueAggreg.Size = new System.Drawing.Size(176, 17);
            this.ChBoxContinueAggreg.TabIndex = 0;
            this.ChBoxContinueAggreg.Text = "Kontynuacja bierzącej agregacji";
            this.ChBoxContinueAggreg.UseVisualStyleBackColor = true;
            this.ChBoxContinueAggreg.Visible = false;
            this.ChBoxContinueAggreg.CheckedChanged += new System.EventHandler(this.OnContinueCheckChanged);
            // 
            // ComboFuelAggVals
            // 
            this.ComboFuelAggVals.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboFuelAggVals.DisplayMember = "Text";
            this.ComboFuelAggVals.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboFuelAggVals.DropDownHeight = 150;
            this.ComboFuelAggVals.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboFuelAggVals.FormattingEnabled = true;
            this.ComboFuelAggVals.IntegralHeight = false;
            this.ComboFuelAggVals.ItemHeight = 14;
            this.ComboFuelAggVals.Location = new System.Drawing.Point(161, 135);
            this.ComboFuelAggVals.MaxDropDownItems = 25;
            this.ComboFuelAggVals.Name = "ComboFuelAggVals";
            this.ComboFuelAggVals.SelectedID = null;
            this.ComboFuelAggVals.Size = new System.Drawing.Size(273, 20);
            this.ComboFuelAggVals.Sorted = true;
            this.ComboFuelAggVals.TabIndex = 258;
            // 
            // LabelAggForAgg
            // 
            this.LabelAggForAgg.Location = new System.Drawing.Point(12, 134);
            this.LabelAggForAgg.Name = "LabelAggForAgg";
            this.LabelAggForAgg.Size = new System.Drawing.Size(143, 23);
            this.LabelAggForAgg.TabIndex = 257;
            this.LabelAggForAgg.Text = "Rozliczanie paliwa dla";
            this.LabelAggForAgg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FuelAggOptionsCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ComboFuelAggVals);
            this.Controls.Add(this.LabelAggForAgg);
            this.Controls.Add(this.ChBoxContinueAggreg);
            this.Controls.Add(this.DtStop);
            this.Controls.Add(this.DtStart);
            this.Controls.Add(this.TBoxFuelParameter);
            this.Controls.Add(this.LabelAggregEnd);
            this.Controls.Add(this.ChBoxAggregActive);
            this.Controls.Add(this.LabelAggregStart);
            this.Controls.Add(this.LabelFuelParameter);
            this.Name = "FuelAggOptionsCanv";
            this.Size = new System.Drawing.Size(536, 195);
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DtStop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
