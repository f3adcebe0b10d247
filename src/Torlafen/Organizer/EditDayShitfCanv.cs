/*
 * A WinForms user control that edits up to three shifts for one weekday and turns the picked times
 * back into shift records. The constructor builds the controls, localizes them and names each
 * shift row from the schedule task cache. InitCanvas stores three BaseShiftData objects, where
 * null means an absent shift, and SetContent ticks the matching boxes and shows their stored
 * universal times in local time. Ticking a box enables its row through that row's CheckedChanged
 * handler. CheckData reads a row back for a shift number as universal times offset by DayOfWeek
 * and looks up the task id, so DayOfWeek must be set before it is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlTypes;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Torlafen.DataTypes;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.DBTools;


namespace Torlafen.Organizer
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Edits up to three shifts for one weekday. Each shift is toggled by its own checkbox and has
    /// its own start and stop pickers.
    /// </summary>
    public class EditDayShitfCanv : UserControl, ILocalizable, IFormInitialize   
    {
        #region Metody

        #region Konstruktory, inicjowanie, dyspozytor

        public EditDayShitfCanv()
        {
            InitializeComponent();
            Localize();
            ClearContent();
            // Must run after InitializeComponent because it writes into the name labels.
            InitShCols();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are released by the
            // base UserControl through its Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Konstruktory, inicjowanie, dyspozytor

        #region Component Designer generated code

        /// <summary>
        /// Designer defaults are 7:00–15:00, 15:00–23:00 and 23:00–7:00. The third default crosses
        /// midnight, so CheckData moves its stop to the next day.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelStart1 = new System.Windows.Forms.Label();
            this.LabelStop1 = new System.Windows.Forms.Label();
            this.PickerStart1 = new System.Windows.Forms.DateTimePicker();
            this.PickerStop1 = new System.Windows.Forms.DateTimePicker();
            this.LabelX1 = new DevComponents.DotNetBar.LabelX();
            this.LNameVal1 = new System.Windows.Forms.Label();
            this.CBox1 = new System.Windows.Forms.CheckBox();
            this.CBox2 = new System.Windows.Forms.CheckBox();
            this.PickerStop2 = new System.Windows.Forms.DateTimePicker();
            this.PickerStart2 = new System.Windows.Forms.DateTimePicker();
            this.LNameVal2 = new System.Windows.Forms.Label();
            this.LabelStop2 = new System.Windows.Forms.Label();
            this.LabelStart2 = new System.Windows.Forms.Label();
            this.LabelX2 = new DevComponents.DotNetBar.LabelX();
            this.CBox3 = new System.Windows.Forms.CheckBox();
            this.PickerStop3 = new System.Windows.Forms.DateTimePicker();
            this.PickerStart3 = new System.Windows.Forms.DateTimePicker();
            this.LNameVal3 = new System.Windows.Forms.Label();
            this.LabelStop3 = new System.Windows.Forms.Label();
            this.LabelStart3 = new System.Windows.Forms.Label();
            this.LabelX3 = new DevComponents.DotNetBar.LabelX();
            this.LabelDay = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // LabelStart1
            // 
            this.LabelStart1.Enabled = false;
            this.LabelStart1.Location = new System.Drawing.Point(62, 67);
            this.LabelStart1.Name = "LabelStart1";
            this.LabelStart1.Size = new System.Drawing.Size(53, 23);
            this.LabelStart1.TabIndex = 0;
            this.LabelStart1.Text = "Początek";
            this.LabelStart1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelStop1
            // 
            this.LabelStop1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelStop1.Enabled = false;
            this.LabelStop1.Location = new System.Drawing.Point(261, 67);
            this.LabelStop1.Name = "LabelStop1";
            this.LabelStop1.Size = new System.Drawing.Size(48, 23);
            this.LabelStop1.TabIndex = 1;
            this.LabelStop1.Text = "Koniec";
            this.LabelStop1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PickerStart1
            // 
            this.PickerStart1.Enabled = false;
            this.PickerStart1.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.PickerStart1.Location = new System.Drawing.Point(120, 68);
            this.PickerStart1.Name = "PickerStart1";
            this.PickerStart1.ShowUpDown = true;
            this.PickerStart1.Size = new System.Drawing.Size(89, 20);
            this.PickerStart1.TabIndex = 1;
            this.PickerStart1.Value = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
            // 
            // PickerStop1
            // 
            this.PickerStop1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PickerStop1.Enabled = false;
            this.PickerStop1.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.PickerStop1.Location = new System.Drawing.Point(315, 68);
            this.PickerStop1.Name = "PickerStop1";
            this.PickerStop1.ShowUpDown = true;
            this.PickerStop1.Size = new System.Drawing.Size(89, 20);
            this.PickerStop1.TabIndex = 2;
            this.PickerStop1.Value = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
            // 
            // LabelX1
            // 
            this.LabelX1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelX1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX1.BackgroundStyle.BorderBottomWidth = 2;
            this.LabelX1.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.LabelX1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX1.BackgroundStyle.BorderLeftWidth = 2;
            this.LabelX1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX1.BackgroundStyle.BorderRightWidth = 2;
            this.LabelX1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX1.BackgroundStyle.BorderTopWidth = 2;
            this.LabelX1.BackgroundStyle.Class = "";
            this.LabelX1.BackgroundStyle.CornerDiameter = 4;
            this.LabelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.LabelX1.Enabled = false;
            this.LabelX1.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelX1.Location = new System.Drawing.Point(3, 33);
            this.LabelX1.Name = "LabelX1";
            this.LabelX1.Size = new System.Drawing.Size(411, 73);
            this.LabelX1.TabIndex = 9;
            this.LabelX1.Text = "  1";
            // 
            // LNameVal1
            // 
            this.LNameVal1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LNameVal1.Enabled = false;
            this.LNameVal1.Location = new System.Drawing.Point(65, 44);
            this.LNameVal1.Name = "LNameVal1";
            this.LNameVal1.Size = new System.Drawing.Size(339, 23);
            this.LNameVal1.TabIndex = 2;
            this.LNameVal1.Text = "Zmiana 1";
            this.LNameVal1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CBox1
            // 
            this.CBox1.AutoSize = true;
            this.CBox1.Location = new System.Drawing.Point(10, 39);
            this.CBox1.Name = "CBox1";
            this.CBox1.Size = new System.Drawing.Size(15, 14);
            this.CBox1.TabIndex = 10;
            this.CBox1.UseVisualStyleBackColor = true;
            this.CBox1.CheckedChanged += new System.EventHandler(this.CBox1_CheckedChanged);
            // 
            // CBox2
            // 
            this.CBox2.AutoSize = true;
            this.CBox2.Location = new System.Drawing.Point(10, 115);
            this.CBox2.Name = "CBox2";
            this.CBox2.Size = new System.Drawing.Size(15, 14);
            this.CBox2.TabIndex = 18;
            this.CBox2.UseVisualStyleBackColor = true;
            this.CBox2.CheckedChanged += new System.EventHandler(this.CBox2_CheckedChanged);
            // 
            // PickerStop2
            // 
            this.PickerStop2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PickerStop2.Enabled = false;
            this.PickerStop2.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.PickerStop2.Location = new System.Drawing.Point(315, 144);
            this.PickerStop2.Name = "PickerStop2";
            this.PickerStop2.ShowUpDown = true;
            this.PickerStop2.Size = new System.Drawing.Size(89, 20);
            this.PickerStop2.TabIndex = 16;
            this.PickerStop2.Value = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
            // 
            // PickerStart2
            // 
            this.PickerStart2.Enabled = false;
            this.PickerStart2.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.PickerStart2.Location = new System.Drawing.Point(120, 144);
            this.PickerStart2.Name = "PickerStart2";
            this.PickerStart2.ShowUpDown = true;
            this.PickerStart2.Size = new System.Drawing.Size(89, 20);
            this.PickerStart2.TabIndex = 13;
            this.PickerStart2.Value = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
            // 
            // LNameVal2
            // 
            this.LNameVal2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LNameVal2.Enabled = false;
            this.LNameVal2.Location = new System.Drawing.Point(65, 120);
            this.LNameVal2.Name = "LNameVal2";
            this.LNameVal2.Size = new System.Drawing.Size(339, 23);
            this.LNameVal2.TabIndex = 14;
            this.LNameVal2.Text = "Zmiana 2";
            this.LNameVal2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelStop2
            // 
            this.LabelStop2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelStop2.Enabled = false;
            this.LabelStop2.Location = new System.Drawing.Point(261, 143);
            this.LabelStop2.Name = "LabelStop2";
            this.LabelStop2.Size = new System.Drawing.Size(48, 23);
            this.LabelStop2.TabIndex = 12;
            this.LabelStop2.Text = "Koniec";
            this.LabelStop2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelStart2
            // 
            this.LabelStart2.Enabled = false;
            this.LabelStart2.Location = new System.Drawing.Point(62, 143);
            this.LabelStart2.Name = "LabelStart2";
            this.LabelStart2.Size = new System.Drawing.Size(53, 23);
            this.LabelStart2.TabIndex = 11;
            this.LabelStart2.Text = "Początek";
            this.LabelStart2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelX2
            // 
            this.LabelX2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelX2.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX2.BackgroundStyle.BorderBottomWidth = 2;
            this.LabelX2.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.LabelX2.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX2.BackgroundStyle.BorderLeftWidth = 2;
            this.LabelX2.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX2.BackgroundStyle.BorderRightWidth = 2;
            this.LabelX2.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX2.BackgroundStyle.BorderTopWidth = 2;
            this.LabelX2.BackgroundStyle.Class = "";
            this.LabelX2.BackgroundStyle.CornerDiameter = 4;
            this.LabelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.LabelX2.Enabled = false;
            this.LabelX2.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelX2.Location = new System.Drawing.Point(3, 109);
            this.LabelX2.Name = "LabelX2";
            this.LabelX2.Size = new System.Drawing.Size(411, 73);
            this.LabelX2.TabIndex = 17;
            this.LabelX2.Text = "  2";
            // 
            // CBox3
            // 
            this.CBox3.AutoSize = true;
            this.CBox3.Location = new System.Drawing.Point(10, 191);
            this.CBox3.Name = "CBox3";
            this.CBox3.Size = new System.Drawing.Size(15, 14);
            this.CBox3.TabIndex = 26;
            this.CBox3.UseVisualStyleBackColor = true;
            this.CBox3.CheckedChanged += new System.EventHandler(this.CBox3_CheckedChanged);
            // 
            // PickerStop3
            // 
            this.PickerStop3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PickerStop3.Enabled = false;
            this.PickerStop3.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.PickerStop3.Location = new System.Drawing.Point(315, 220);
            this.PickerStop3.Name = "PickerStop3";
            this.PickerStop3.ShowUpDown = true;
            this.PickerStop3.Size = new System.Drawing.Size(89, 20);
            this.PickerStop3.TabIndex = 24;
            this.PickerStop3.Value = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
            // 
            // PickerStart3
            // 
            this.PickerStart3.Enabled = false;
            this.PickerStart3.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.PickerStart3.Location = new System.Drawing.Point(120, 220);
            this.PickerStart3.Name = "PickerStart3";
            this.PickerStart3.ShowUpDown = true;
            this.PickerStart3.Size = new System.Drawing.Size(89, 20);
            this.PickerStart3.TabIndex = 21;
            this.PickerStart3.Value = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
            // 
            // LNameVal3
            // 
            this.LNameVal3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LNameVal3.BackColor = System.Drawing.SystemColors.Control;
            this.LNameVal3.Enabled = false;
            this.LNameVal3.Location = new System.Drawing.Point(65, 196);
            this.LNameVal3.Name = "LNameVal3";
            this.LNameVal3.Size = new System.Drawing.Size(339, 23);
            this.LNameVal3.TabIndex = 22;
            this.LNameVal3.Text = "Zmiana 3";
            this.LNameVal3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelStop3
            // 
            this.LabelStop3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelStop3.Enabled = false;
            this.LabelStop3.Location = new System.Drawing.Point(261, 219);
            this.LabelStop3.Name = "LabelStop3";
            this.LabelStop3.Size = new System.Drawing.Size(48, 23);
            this.LabelStop3.TabIndex = 20;
            this.LabelStop3.Text = "Koniec";
            this.LabelStop3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelStart3
            // 
            this.LabelStart3.Enabled = false;
            this.LabelStart3.Location = new System.Drawing.Point(62, 219);
            this.LabelStart3.Name = "LabelStart3";
            this.LabelStart3.Size = new System.Drawing.Size(53, 23);
            this.LabelStart3.TabIndex = 19;
            this.LabelStart3.Text = "Początek";
            this.LabelStart3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelX3
            // 
            this.LabelX3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelX3.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX3.BackgroundStyle.BorderBottomWidth = 2;
            this.LabelX3.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.LabelX3.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX3.BackgroundStyle.BorderLeftWidth = 2;
            this.LabelX3.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX3.BackgroundStyle.BorderRightWidth = 2;
            this.LabelX3.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelX3.BackgroundStyle.BorderTopWidth = 2;
            this.LabelX3.BackgroundStyle.Class = "";
            this.LabelX3.BackgroundStyle.CornerDiameter = 4;
            this.LabelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.LabelX3.Enabled = false;
            this.LabelX3.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelX3.Location = new System.Drawing.Point(3, 185);
            this.LabelX3.Name = "LabelX3";
            this.LabelX3.Size = new System.Drawing.Size(411, 73);
            this.LabelX3.TabIndex = 25;
            this.LabelX3.Text = "  3";
            // 
            // LabelDay
            // 
            this.LabelDay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelDay.BackgroundStyle.Class = "";
            this.LabelDay.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelDay.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelDay.Location = new System.Drawing.Point(3, 3);
            this.LabelDay.Name = "LabelDay";
            this.LabelDay.Size = new System.Drawing.Size(411, 27);
            this.LabelDay.TabIndex = 27;
            this.LabelDay.Text = "Poniedziałek";
            this.LabelDay.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // EditDayShitfCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelDay);
            this.Controls.Add(this.CBox3);
            this.Controls.Add(this.PickerStop3);
            this.Controls.Add(this.PickerStart3);
            this.Controls.Add(this.LNameVal3);
            this.Controls.Add(this.LabelStop3);
            this.Controls.Add(this.LabelStart3);
            this.Controls.Add(this.LabelX3);
            this.Controls.Add(this.CBox2);
            this.Controls.Add(this.PickerStop2);
            this.Controls.Add(this.PickerStart2);
            this.Controls.Add(this.LNameVal2);
            this.Controls.Add(this.LabelStop2);
            this.Controls.Add(this.LabelStart2);
            this.Controls.Add(this.LabelX2);
            this.Controls.Add(this.CBox1);
            this.Controls.Add(this.PickerStop1);
            this.Controls.Add(this.PickerStart1);
            this.Controls.Add(this.LNameVal1);
            this.Controls.Add(this.LabelStop1);
            this.Controls.Add(this.LabelStart1);
            this.Controls.Add(this.LabelX1);
            this.Name = "EditDayShitfCanv";
            this.Size = new System.Drawing.Size(420, 265);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code

        #region ILocalizable Members

        public void Localize()
        {
            // With no localizer, the designer texts stay.
            if (LC.Localizer != null)
            {
                // Only the first shift's start and stop labels are replaced; the labels of shifts
                // 2 and 3 keep their designer texts even when a localizer exists.
                LabelStart1.Text = LC.Localizer["Organizer.CanvShiftStart"];          // Start
                LabelStop1.Text = LC.Localizer["Organizer.CanvShiftEnd"];             // Stop
            }
        }

        #endregion

        #region DateTimeEditor Members

        [Description("Nazwa dnia tygodnia: poniedziałek, wtorek ...")]
        public string DayName
        {
            // Plain pass-through to the header label; no check ties this text to the DayOfWeek
            // property.
            get { return LabelDay.Text; }
            set { LabelDay.Text = value; }
        }

        /// <summary>
        /// The start and stop properties read and write the pickers directly, so their values are
        /// in local time, unlike SetContent and SetStartDate, which convert from universal time.
        /// </summary>
        [Description("Początek pierwszej zmiany")]
        public DateTime Start1
        {
            get { return (PickerStart1.Value); }
            set { PickerStart1.Value = value; }
        }

        [Description("Początek drugiej zmiany")]
        public DateTime Start2
        {
            get { return (PickerStart2.Value); }
            set { PickerStart2.Value = value; }
        }

        [Description("Początek trzeciej zmiany")]
        public DateTime Start3
        {
            get { return (PickerStart3.Value); }
            set { PickerStart3.Value = value; }
        }

        [Description(" Koniec pierwszej zmiany")]
        public DateTime Stop1
        {
            get { return (PickerStop1.Value); }
            set { PickerStop1.Value = value; }
        }

        [Description(" Koniec drugiej zmiany")]
        public DateTime Stop2
        {
            get { return (PickerStop2.Value); }
            set { PickerStop2.Value = value; }
        }

        [Description(" Koniec trzeciej zmiany")]
        public DateTime Stop3
        {
            get { return (PickerStop3.Value); }
            set { PickerStop3.Value = value; }
        }

        /// <summary>
        /// CheckData does not read these flags, so a caller must test them itself to skip an
        /// inactive shift.
        /// </summary>
        [Description("Zmiana 1 aktywna = true, nieaktywna = false")]
        public bool ActiveSh1		// Czy zmiana 1 jest aktywna? True, False
        {
            get { return (CBox1.Checked); }
            set { CBox1.Checked = value; }
        }

        [Description("Zmiana 2 aktywna = true, nieaktywna = false")]
        public bool ActiveSh2       // Czy zmiana 2 jest aktywna? True, False
        {
            get { return (CBox2.Checked); }
            set { CBox2.Checked = value; }
        }

        [Description("Zmiana 3 aktywna = true, nieaktywna = false")]
        public bool ActiveSh3       // Czy zmiana 3 jest aktywna? True, False
        {
            get { return (CBox3.Checked); }
            set { CBox3.Checked = value; }
        }

        /// <summary>
        /// Drives the day offset added in CheckData. It defaults to Monday.
        /// </summary>
        [Description("Dzień tygodnia")]
        public DayOfWeek DayOfWeek
        {
            get { return mDayOfWeek; }
            set { mDayOfWeek = value; }
        }

        #endregion DateTimeEditor Members
            
        #region InitCanvas

        /// <summary>
        /// A null argument unchecks that shift's box, but its pickers keep whatever times they last
        /// held. The three stored objects are kept for later SetContent calls.
        /// </summary>
        public void InitCanvas(
            BaseShiftData s1,
            BaseShiftData s2, 
            BaseShiftData s3)
        {
            Localize();
            ClearContent();

            mShiftNo1 = s1;
            mShiftNo2 = s2;
            mShiftNo3 = s3;

            SetContent();
        }

        #endregion InitCanvas

        #region SetContent

        /// <summary>
        /// The box is set before the pickers; if the box was already checked, CheckedChanged does
        /// not fire again and the row simply stays enabled.
        /// </summary>
        public void SetContent()
        {
            if (mShiftNo1 != null)
            {
                // Checking the box fires CBox1_CheckedChanged, which enables shift 1's pickers and
                // labels. Stored times are universal and are shown here in local time.
                CBox1.Checked = true;
                PickerStart1.Value = mShiftNo1.StartHour.Value.ToLocalTime();
                PickerStop1.Value = mShiftNo1.StopHour.Value.ToLocalTime();
            }
            else
                CBox1.Checked = false;

            if (mShiftNo2 != null)
            {
                CBox2.Checked = true;
                PickerStart2.Value = mShiftNo2.StartHour.Value.ToLocalTime();
                PickerStop2.Value = mShiftNo2.StopHour.Value.ToLocalTime();
            }
            else
                CBox2.Checked = false;

            if (mShiftNo3 != null)
            {
                CBox3.Checked = true;
                PickerStart3.Value = mShiftNo3.StartHour.Value.ToLocalTime();
                PickerStop3.Value = mShiftNo3.StopHour.Value.ToLocalTime();
            }
            else
                CBox3.Checked = false;

        }
        #endregion SetContent

        #region


        public void SetDate(DateTime start, DateTime stop)
        {
        }

        /// <summary>
        /// Only shift 1's start picker is set; shifts 2 and 3 and all stop pickers are left alone.
        /// </summary>
        public void SetStartDate(DateTime start)
        {
            // The incoming value is expected in universal time and is shown in local time.
            PickerStart1.Value = start.ToLocalTime();
        }


        public void ClearContent()
        { }

        #endregion

        #region CheckData
        
        /// <summary>
        /// Sprawdzenie zmiany o indeksie "shNr".
        /// </summary>
        public bool CheckData(ref Shift shift, int shNr)
        {
            // The start picker supplies the date for both ends of the shift; the stop picker
            // contributes only its time of day.
            DateTimePicker start;                   // Picker dla rozwa¿anej zmiany    
            DateTimePicker stop;

            // Only shifts 1 to 3 exist. Any other number returns false and leaves the shift
            // untouched.
            switch (shNr)
            {
                case 1:
                    start = PickerStart1;
                    stop = PickerStop1;
                    break;
                case 2:
                    start = PickerStart2;
                    stop = PickerStop2;
                    break;
                case 3:
                    start = PickerStart3;
                    stop = PickerStop3;
                    break;
                default:
                    return false;									// Niepoprawny nr zmiany
            }
            // Pickers hold local time; the shift is stored in universal time.
            shift.StartHour = start.Value.ToUniversalTime();
            // For example, a start of 26 Aug 23:00 and a stop picker reading 07:00 on any date
            // give a stop of 26 Aug 07:00 local before the day offsets below, which the next step
            // pushes a day further because 07:00 is not after 23:00.
            shift.StopHour = start.Value.Date.Add(stop.Value.TimeOfDay).ToUniversalTime();
            // Start and stop are compared as times before any weekday offset is added. A stop at
            // or before the start is taken to fall on the next day, so equal times give a 24-hour
            // shift.
            if (start.Value.TimeOfDay >= stop.Value.TimeOfDay)
                shift.StopHour = shift.StopHour.AddDays((int)DayOfWeek + 1);
            else
                shift.StopHour = shift.StopHour.AddDays((int)DayOfWeek);
            // Both values are offset by the DayOfWeek number (Sunday = 0, Monday = 1), added to
            // whatever date the picker value carries. For example, on Tuesday (2), a start of
            // 23:00 gets +2 days and a stop of 07:00 gets +3 days.
            shift.StartHour = shift.StartHour.AddDays((int)DayOfWeek);
			// ShiftNo and OrderNumber both come from the row number, so row 1 always produces
			// order number 1.
			shift.ShiftNo							= (short)shNr;
            shift.OrderNumber						= shNr;
            shift.Breaks							= SqlStmt.NullInt;
            // Reads the task cache on every call; -1 comes back when no task matches or the cache
            // is unavailable.
            shift.IdScheduleTask					= GetScheduleTask(shNr);
            return true;
        }

        /// <summary>
        /// Pobranie identyfikatora zadania wykonywanego w zmianie o podanym numerze.
        /// </summary>
        public int GetScheduleTask(int shNr)
        {
            // The as cast yields null both when no cache is returned and when the returned cache
            // is not a ScheduleTaskCache, and both cases fall into the -1 result.
            ScheduleTaskCache taskCaches = AGS.CacheMgr.GetCache(CardFiles.TScheduleTask, CacheRefreshType.DefaultMode) as ScheduleTaskCache;
            if (taskCaches == null)
                return -1;

            // The first WORK task in cache order whose OrderNumber equals shNr wins. If the cache
            // is missing or nothing matches, the result is -1.
            foreach (ScheduleTaskObj task in taskCaches.Items)
                if (shNr == task.OrderNumber && task.TaskType == (int)ScheduleTaskType.Shift)
                    return task.Index;

            return -1;
        }

        /// <summary>
        /// Sprawdzenie zmiany o indeksie "shNr".
        /// </summary>
        public bool CheckData(ref BaseShiftData baseShiftData, int shNr)
        {
            // A fresh Shift is filled by the overload above and then copied; when the shift number
            // is invalid the passed BaseShiftData is left unchanged and false is returned.
            Shift shift = new Shift();
            if (CheckData(ref shift, shNr))
            {
                // The CLR values are converted to SQL types here, so the start and stop keep the
                // universal times and day offsets computed by the Shift overload.
                baseShiftData.StartHour = (SqlDateTime)shift.StartHour;
                baseShiftData.StopHour = (SqlDateTime)shift.StopHour;
                baseShiftData.OrderNumber = (SqlInt32)shift.OrderNumber;
                // Stored as a byte from 0 (Sunday) to 6 (Saturday).
                baseShiftData.DayOfWeek = (SqlByte)(byte)((int)DayOfWeek);
                // A task id of -1 means no matching task and is stored as a database null rather
                // than -1.
                baseShiftData.IdScheduleTask = (SqlInt32) ((shift.IdScheduleTask < 0) ? SqlInt32.Null : shift.IdScheduleTask);
                return true;
            }
            return false;
        }

        #endregion CheckData

        #region InitContent

        /// <summary>
        /// Inicjacja zawartoœci kontrolki.
        /// </summary>
        public bool InitContent()
        {
            return true;
        }

        /// <summary>
        /// Inicjacja nazw kolumn zmian.
        /// </summary>
        public bool InitShCols()
        {
            // The same cache lookup as GetScheduleTask, so both the row labels and the task ids
            // follow the same OrderNumber-to-row mapping.
            ScheduleTaskCache taskCaches = AGS.CacheMgr.GetCache(CardFiles.TScheduleTask, CacheRefreshType.DefaultMode) as ScheduleTaskCache;
            // Without the cache, the labels keep their designer texts.
            if (taskCaches == null)
                return false;

            // If several WORK tasks share an order number, the last one in the cache sets the
            // label.
            foreach (ScheduleTaskObj task in taskCaches.Items)                    
            {
                // Tasks of other types, and shift tasks whose order number is not 1, 2 or 3, leave
                // every label untouched.
                if (task.TaskType == (int)ScheduleTaskType.Shift)
                {
                    if (task.OrderNumber == 1)
                        LNameVal1.Text = task.Name;
                    if (task.OrderNumber == 2)
                        LNameVal2.Text = task.Name;
                    if (task.OrderNumber == 3)
                        LNameVal3.Text = task.Name;
                }
            }
            return true;
        }
        #endregion InitContent

        #region EventHandlers

        /// <summary>
        /// Every shift control starts disabled in the designer, so this handler is what makes shift
        /// 1 editable. Setting ActiveSh1 from code fires it too.
        /// </summary>
        private void CBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The handler uses the sender rather than CBox1, so a call with a sender that is not a
            // CheckBox changes nothing.
            CheckBox cPicker = (sender as CheckBox);            
            if (cPicker == null)
                return;

            PickerStart1.Enabled = cPicker.Checked;
            PickerStop1.Enabled = cPicker.Checked;
            LNameVal1.Enabled = cPicker.Checked;
            LabelStart1.Enabled = cPicker.Checked;
            LabelStop1.Enabled = cPicker.Checked;
            LabelX1.Enabled = cPicker.Checked;
        }

        /// <summary>
        /// Same as the shift 1 handler, but toggles the six controls of the second row.
        /// </summary>
        private void CBox2_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cPicker = (sender as CheckBox);            
            if (cPicker == null)
                return;

            PickerStart2.Enabled = cPicker.Checked;
            PickerStop2.Enabled = cPicker.Checked;
            LNameVal2.Enabled = cPicker.Checked;
            LabelStart2.Enabled = cPicker.Checked;
            LabelStop2.Enabled = cPicker.Checked;
            LabelX2.Enabled = cPicker.Checked;
        }

        /// <summary>
        /// Same again for the third row; every control in that row follows the box's Checked state.
        /// </summary>
        private void CBox3_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cPicker = (sender as CheckBox);            
            if (cPicker == null)
                return;

            PickerStart3.Enabled = cPicker.Checked;
            PickerStop3.Enabled = cPicker.Checked;
            LNameVal3.Enabled = cPicker.Checked;
            LabelStart3.Enabled = cPicker.Checked;
            LabelStop3.Enabled = cPicker.Checked;
            LabelX3.Enabled = cPicker.Checked;
        }
        #endregion EventHandlers
        #endregion Metody

        #region Kontrolki

        private System.Windows.Forms.Label LabelStart1;
        private System.Windows.Forms.Label LabelStop1;
        private System.Windows.Forms.DateTimePicker PickerStart1;
        private System.Windows.Forms.DateTimePicker PickerStop1;
        private DevComponents.DotNetBar.LabelX LabelX1;
        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LNameVal1;
        private System.Windows.Forms.CheckBox CBox1;
        private System.Windows.Forms.CheckBox CBox2;
        private System.Windows.Forms.DateTimePicker PickerStop2;
        private System.Windows.Forms.DateTimePicker PickerStart2;
        private System.Windows.Forms.Label LNameVal2;
        private System.Windows.Forms.Label LabelStop2;
        private System.Windows.Forms.Label LabelStart2;
        private DevComponents.DotNetBar.LabelX LabelX2;
        private System.Windows.Forms.CheckBox CBox3;
        private System.Windows.Forms.DateTimePicker PickerStop3;
        private System.Windows.Forms.DateTimePicker PickerStart3;
        private System.Windows.Forms.Label LNameVal3;
        private System.Windows.Forms.Label LabelStop3;
        private System.Windows.Forms.Label LabelStart3;
        private DevComponents.DotNetBar.LabelX LabelX3;
        private DevComponents.DotNetBar.LabelX LabelDay;

        #endregion Kontrolki

        #region Dane

        int mShiftNo = SqlStmt.NullInt;
        /// <summary>
        /// Cast to int in CheckData, so Sunday adds 0 days and Saturday adds 6 to the start.
        /// </summary>
        DayOfWeek mDayOfWeek = DayOfWeek.Monday;
        /// <summary>
        /// Set only by InitCanvas and read by SetContent; null means that shift is absent and its
        /// box is cleared.
        /// </summary>
        BaseShiftData mShiftNo1;
        BaseShiftData mShiftNo2;
        BaseShiftData mShiftNo3;
        #endregion Dane
   }
}
