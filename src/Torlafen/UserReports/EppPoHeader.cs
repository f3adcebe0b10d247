/*
 * A WinForms user control that lays out a report header: vehicle name, settlement period dates,
 * EPP start and stop dates, the odometer reading at each of these, and a distance difference. Most
 * public properties keep their value in a private field and, when set, also write a formatted
 * string into a matching value label. VehicleName and ReportTitle have no field and read and write
 * their label text directly. ClearContent blanks the value labels, and Localize swaps the caption
 * texts. InitializeComponent builds the layout, and two style helpers give all value boxes one
 * look and all captions another.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Reports;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
    public class EppPoHeader : UserControl, IReportHeader, ILocalizable
    {
        /// <summary>
        /// Settlement period bounds, stored as given; the setters show them converted to local
        /// time.
        /// </summary>
        DateTime mEppPeriodStart;
        DateTime mEppPeriodStop;

        /// <summary>
        /// Optional EPP dates; null is stored as-is and shown as an empty label.
        /// </summary>
        DateTime? mEppStart;
        DateTime? mEppStop;

        float mOdometerStart;
        float mOdometerStop;

        /// <summary>
        /// Optional odometer readings at the EPP dates; null shows an empty label.
        /// </summary>
        float? mOdometerEppStart;
        float? mOdometerEppStop;
        /// <summary>
        /// Set by the caller; nothing here computes it from the other odometer fields.
        /// </summary>
        float mOdometerDiff;

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.LabelX LabelTitle;
        private DevComponents.DotNetBar.LabelX LabelPeriodTo;
        private DevComponents.DotNetBar.LabelX LabelPeriodFrom;
        private DevComponents.DotNetBar.LabelX LabelMainName;
        private DevComponents.DotNetBar.LabelX LName;
        private DevComponents.DotNetBar.LabelX LPeriodStart;
        private DevComponents.DotNetBar.LabelX LEppStart;
        private DevComponents.DotNetBar.LabelX LabelEppTo;
        private DevComponents.DotNetBar.LabelX LEppStop;
        private DevComponents.DotNetBar.LabelX LabelEppFrom;
        private DevComponents.DotNetBar.LabelX LPeriodStop;
        private DevComponents.DotNetBar.LabelX LabelOdometerTo;
        private DevComponents.DotNetBar.LabelX LabelOdometerFrom;
        private DevComponents.DotNetBar.LabelX labelX7;
        private DevComponents.DotNetBar.LabelX labelX8;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX LabelOdometerEppStop;
        private DevComponents.DotNetBar.LabelX LabelOdometerEppStart;
        private DevComponents.DotNetBar.LabelX LDiff;
        private DevComponents.DotNetBar.LabelX LabelOdometerDiff;
        private DevComponents.DotNetBar.LabelX labelX5;

        public EppPoHeader()
        {
            // Must run before any property setter or ClearContent, since those write to label
            // instances this call creates.
            InitializeComponent();
        }

        /// <summary>
        /// Only label text is cleared. The backing fields keep their old values, so after this call
        /// getters such as OdometerStart still return the last set values while the screen shows
        /// blanks. VehicleName reads its label directly, so it does return empty. The title and
        /// caption labels are left untouched.
        /// </summary>
        internal void ClearContent()
        {
            LabelEppFrom.Text = "";
            LabelEppTo.Text = "";
            LabelMainName.Text = "";
            LabelOdometerFrom.Text = "";
            LabelOdometerTo.Text = "";
            LabelPeriodFrom.Text = "";
            LabelPeriodTo.Text = "";
            LabelOdometerEppStart.Text = "";
            LabelOdometerEppStop.Text = "";
            LabelOdometerDiff.Text = "";
        }

        /// <summary>
        /// Designer metadata for the property grid; the title itself lives only in LabelTitle's
        /// text.
        /// </summary>
        [Description("Nazwa raportu"), DefaultValue("")]
        public string ReportTitle
        {
            get { return LabelTitle.Text; }
            set { LabelTitle.Text = value; }
        }

        public void Localize()
        {
            // With no localizer, every caption keeps the Polish text assigned in
            // InitializeComponent.
            if (LC.Localizer != null)
            {
                LEppStart.Text = LC.Localizer["CardFiles.LabelEppStart"];
                LEppStop.Text = LC.Localizer["CardFiles.LabelEppStop"];
                LName.Text = LC.Localizer["UserReports.EppPoLName"];
                LPeriodStart.Text = LC.Localizer["UserReports.EppPoLPeriodStart"];
                LPeriodStop.Text = LC.Localizer["UserReports.EppPoLPeriodStop"];
                LDiff.Text = LC.Localizer["UserReports.EppPoLDiff"];
                LEppStart.Text = LC.Localizer["UserReports.EppPoLEppStart"];
                LEppStop.Text = LC.Localizer["UserReports.EppPoLEppStop"];
            }
        }

        public DateTime EppPeriodStart
        {
            get
            {
                return mEppPeriodStart;
            }
            set
            {
                // ToLocalTime treats a value of Unspecified kind as UTC and leaves a Local value
                // unchanged; the format keeps only the date, dropping the time of day. The label
                // is written before the field is stored.
                LabelPeriodFrom.Text = value.ToLocalTime().ToString("yyyy-MM-dd");
                mEppPeriodStart = value;
            }
        }

        public DateTime EppPeriodStop
        {
            get
            {
                return mEppPeriodStop;
            }
            set
            {
                LabelPeriodTo.Text = value.ToLocalTime().ToString("yyyy-MM-dd");
                mEppPeriodStop = value;
            }
        }

        public DateTime? EppStart
        {
            get
            {
                return mEppStart;
            }
            set
            {
                // A null value blanks the label instead of showing a default date.
                if (value != null)
                    LabelEppFrom.Text = value.Value.ToLocalTime().ToString("yyyy-MM-dd");
                else
                    LabelEppFrom.Text = "";

                mEppStart = value;
            }
        }

        public DateTime? EppStop
        {
            get
            {
                return mEppStop;
            }
            set
            {
                if (value != null)
                    LabelEppTo.Text = value.Value.ToLocalTime().ToString("yyyy-MM-dd");
                else
                    LabelEppTo.Text = "";

                mEppStop = value;
            }
        }

        public string VehicleName
        {
            get
            {
                // No backing field, so the getter reflects whatever is in the label, including the
                // blank left by ClearContent.
                return this.LabelMainName.Text;
            }
            set
            {
                this.LabelMainName.Text = value;
            }
        }

        public float OdometerStart
        {
            get
            {
                return mOdometerStart;
            }
            set
            {
                // F1 gives one decimal place using the current culture, so 12345.67 shows as
                // 12345.7, or 12345,7 under a culture that uses a comma.
                LabelOdometerFrom.Text = value.ToString("F1");
                mOdometerStart = value;
            }
        }

        public float OdometerStop
        {
            get
            {
                return mOdometerStop;
            }
            set
            {
                LabelOdometerTo.Text = value.ToString("F1");
                mOdometerStop = value;
            }
        }
        public float? OdometerEppStart
        {
            get
            {
                return mOdometerEppStart;
            }
            set
            {
                // Same one-decimal format as OdometerStart; null shows an empty box.
                if (value != null)
                {
                    LabelOdometerEppStart.Text = value.Value.ToString("F1");
                }
                else
                {
                    LabelOdometerEppStart.Text = "";
                }
                mOdometerEppStart = value;
            }
        }

        public float? OdometerEppStop
        {
            get
            {
                return mOdometerEppStop;
            }
            set
            {
                if (value != null)
                {
                    LabelOdometerEppStop.Text = value.Value.ToString("F1");
                }
                else
                {
                    LabelOdometerEppStop.Text = "";
                }
                mOdometerEppStop = value;
            }
        }

        public float OdometerDiff
        {
            get
            {
                return mOdometerDiff;
            }
            set
            {
                // Shown with one decimal place; the value is displayed as passed in, so a negative
                // difference shows with its sign.
                LabelOdometerDiff.Text = value.ToString("F1");
                mOdometerDiff = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true and a container
            // exists; base.Dispose then releases the child labels.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared look for every box that shows data: a light background, one-pixel solid borders
        /// on all four sides coloured from the panel border scheme, square corners, and three
        /// pixels of horizontal padding. A change here affects all value boxes at once.
        /// </summary>
        private void SetValueBoxStyle(DevComponents.DotNetBar.LabelX label)
        {
            label.BackColor = System.Drawing.Color.FromArgb(235, 250, 255);
            label.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
            label.BackgroundStyle.BackColor2 = System.Drawing.Color.Transparent;
            label.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            label.BackgroundStyle.BorderBottomWidth = 1;
            label.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            label.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            label.BackgroundStyle.BorderLeftWidth = 1;
            label.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            label.BackgroundStyle.BorderRightWidth = 1;
            label.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            label.BackgroundStyle.BorderTopWidth = 1;
            label.BackgroundStyle.Class = "";
            label.BackgroundStyle.CornerDiameter = 6;
            label.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // A new Font object is created on each call, so each label gets its own instance.
            label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label.PaddingLeft = 3;
            label.PaddingRight = 3;
            label.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
        }

        /// <summary>
        /// Shared look for caption and unit labels: a transparent background so the control's dark
        /// back colour shows through, and three pixels of padding on every side.
        /// </summary>
        private void SetCaptionStyle(DevComponents.DotNetBar.LabelX label)
        {
            label.BackColor = System.Drawing.Color.Transparent;
            label.BackgroundStyle.Class = "";
            label.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            label.PaddingBottom = 3;
            label.PaddingLeft = 3;
            label.PaddingRight = 3;
            label.PaddingTop = 3;
            label.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
        }

        /// <summary>
        /// The layout is suspended while the labels are created and placed, then resumed without
        /// forcing a relayout. The title is docked to the top. The vehicle name stretches between
        /// the left and right edges. The EPP group and its unit labels are anchored top-right, so
        /// they follow the right edge when the control is resized, while the period and odometer
        /// group stays fixed on the left. Caption texts set here are the defaults that Localize may
        /// later replace.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelTitle = new DevComponents.DotNetBar.LabelX();
            this.LabelPeriodTo = new DevComponents.DotNetBar.LabelX();
            this.LabelPeriodFrom = new DevComponents.DotNetBar.LabelX();
            this.LabelMainName = new DevComponents.DotNetBar.LabelX();
            this.LName = new DevComponents.DotNetBar.LabelX();
            this.LPeriodStart = new DevComponents.DotNetBar.LabelX();
            this.LEppStart = new DevComponents.DotNetBar.LabelX();
            this.LabelEppTo = new DevComponents.DotNetBar.LabelX();
            this.LEppStop = new DevComponents.DotNetBar.LabelX();
            this.LabelEppFrom = new DevComponents.DotNetBar.LabelX();
            this.LPeriodStop = new DevComponents.DotNetBar.LabelX();
            this.LabelOdometerTo = new DevComponents.DotNetBar.LabelX();
            this.LabelOdometerFrom = new DevComponents.DotNetBar.LabelX();
            this.labelX7 = new DevComponents.DotNetBar.LabelX();
            this.labelX8 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.LabelOdometerEppStop = new DevComponents.DotNetBar.LabelX();
            this.LabelOdometerEppStart = new DevComponents.DotNetBar.LabelX();
            this.LDiff = new DevComponents.DotNetBar.LabelX();
            this.LabelOdometerDiff = new DevComponents.DotNetBar.LabelX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // LabelTitle
            // 
            this.LabelTitle.BackColor = System.Drawing.Color.FromArgb(235, 250, 255);
            this.LabelTitle.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelTitle.BackgroundStyle.BorderBottomColor = System.Drawing.SystemColors.ControlText;
            this.LabelTitle.BackgroundStyle.BorderBottomWidth = 1;
            this.LabelTitle.BackgroundStyle.Class = "";
            this.LabelTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelTitle.Location = new System.Drawing.Point(0, 0);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(777, 25);
            this.LabelTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelTitle.TabIndex = 8;
            this.LabelTitle.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // LabelPeriodTo
            // 
            SetValueBoxStyle(this.LabelPeriodTo);
            this.LabelPeriodTo.Location = new System.Drawing.Point(133, 81);
            this.LabelPeriodTo.Name = "LabelPeriodTo";
            this.LabelPeriodTo.Size = new System.Drawing.Size(70, 20);
            this.LabelPeriodTo.TabIndex = 12;
            // 
            // LabelPeriodFrom
            // 
            SetValueBoxStyle(this.LabelPeriodFrom);
            this.LabelPeriodFrom.Location = new System.Drawing.Point(133, 56);
            this.LabelPeriodFrom.Name = "LabelPeriodFrom";
            this.LabelPeriodFrom.Size = new System.Drawing.Size(70, 20);
            this.LabelPeriodFrom.TabIndex = 10;
            // 
            // LabelMainName
            // 
            this.LabelMainName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            SetValueBoxStyle(this.LabelMainName);
            this.LabelMainName.Location = new System.Drawing.Point(133, 30);
            this.LabelMainName.Name = "LabelMainName";
            this.LabelMainName.Size = new System.Drawing.Size(606, 20);
            this.LabelMainName.TabIndex = 15;
            // 
            // LName
            // 
            SetCaptionStyle(this.LName);
            this.LName.Location = new System.Drawing.Point(9, 30);
            this.LName.Name = "LName";
            this.LName.Size = new System.Drawing.Size(118, 20);
            this.LName.TabIndex = 14;
            this.LName.Text = "Pojazd";
            this.LName.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LPeriodStart
            // 
            SetCaptionStyle(this.LPeriodStart);
            this.LPeriodStart.Location = new System.Drawing.Point(9, 57);
            this.LPeriodStart.Name = "LPeriodStart";
            this.LPeriodStart.Size = new System.Drawing.Size(118, 20);
            this.LPeriodStart.TabIndex = 16;
            this.LPeriodStart.Text = "Początek okresu rozl.";
            this.LPeriodStart.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LEppStart
            // 
            this.LEppStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            SetCaptionStyle(this.LEppStart);
            this.LEppStart.Location = new System.Drawing.Point(447, 57);
            this.LEppStart.Name = "LEppStart";
            this.LEppStart.Size = new System.Drawing.Size(134, 20);
            this.LEppStart.TabIndex = 20;
            this.LEppStart.Text = "Data rozpoczęcia EPP";
            this.LEppStart.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelEppTo
            // 
            this.LabelEppTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            SetValueBoxStyle(this.LabelEppTo);
            this.LabelEppTo.Location = new System.Drawing.Point(587, 82);
            this.LabelEppTo.Name = "LabelEppTo";
            this.LabelEppTo.Size = new System.Drawing.Size(70, 20);
            this.LabelEppTo.TabIndex = 19;
            // 
            // LEppStop
            // 
            this.LEppStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            SetCaptionStyle(this.LEppStop);
            this.LEppStop.Location = new System.Drawing.Point(447, 81);
            this.LEppStop.Name = "LEppStop";
            this.LEppStop.Size = new System.Drawing.Size(134, 20);
            this.LEppStop.TabIndex = 18;
            this.LEppStop.Text = "Data zakończenia EPP";
            this.LEppStop.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelEppFrom
            // 
            this.LabelEppFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            SetValueBoxStyle(this.LabelEppFrom);
            this.LabelEppFrom.Location = new System.Drawing.Point(587, 56);
            this.LabelEppFrom.Name = "LabelEppFrom";
            this.LabelEppFrom.Size = new System.Drawing.Size(70, 20);
            this.LabelEppFrom.TabIndex = 17;
            // 
            // LPeriodStop
            // 
            SetCaptionStyle(this.LPeriodStop);
            this.LPeriodStop.Location = new System.Drawing.Point(9, 82);
            this.LPeriodStop.Name = "LPeriodStop";
            this.LPeriodStop.Size = new System.Drawing.Size(118, 20);
            this.LPeriodStop.TabIndex = 21;
            this.LPeriodStop.Text = "Koniec okresu rozl.";
            this.LPeriodStop.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelOdometerTo
            // 
            SetValueBoxStyle(this.LabelOdometerTo);
            this.LabelOdometerTo.Location = new System.Drawing.Point(209, 81);
            this.LabelOdometerTo.Name = "LabelOdometerTo";
            this.LabelOdometerTo.Size = new System.Drawing.Size(76, 20);
            this.LabelOdometerTo.TabIndex = 23;
            this.LabelOdometerTo.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelOdometerFrom
            // 
            SetValueBoxStyle(this.LabelOdometerFrom);
            this.LabelOdometerFrom.Location = new System.Drawing.Point(209, 56);
            this.LabelOdometerFrom.Name = "LabelOdometerFrom";
            this.LabelOdometerFrom.Size = new System.Drawing.Size(76, 20);
            this.LabelOdometerFrom.TabIndex = 22;
            this.LabelOdometerFrom.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // labelX7
            // 
            SetCaptionStyle(this.labelX7);
            this.labelX7.Location = new System.Drawing.Point(291, 57);
            this.labelX7.Name = "labelX7";
            this.labelX7.Size = new System.Drawing.Size(30, 20);
            this.labelX7.TabIndex = 25;
            this.labelX7.Text = "km";
            // 
            // labelX8
            // 
            SetCaptionStyle(this.labelX8);
            this.labelX8.Location = new System.Drawing.Point(291, 83);
            this.labelX8.Name = "labelX8";
            this.labelX8.Size = new System.Drawing.Size(30, 20);
            this.labelX8.TabIndex = 24;
            this.labelX8.Text = "km";
            // 
            // labelX1
            // 
            this.labelX1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            SetCaptionStyle(this.labelX1);
            this.labelX1.Location = new System.Drawing.Point(745, 57);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(29, 20);
            this.labelX1.TabIndex = 29;
            this.labelX1.Text = "km";
            // 
            // labelX2
            // 
            this.labelX2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            SetCaptionStyle(this.labelX2);
            this.labelX2.Location = new System.Drawing.Point(745, 84);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(29, 20);
            this.labelX2.TabIndex = 28;
            this.labelX2.Text = "km";
            // 
            // LabelOdometerEppStop
            // 
            this.LabelOdometerEppStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            SetValueBoxStyle(this.LabelOdometerEppStop);
            this.LabelOdometerEppStop.Location = new System.Drawing.Point(663, 83);
            this.LabelOdometerEppStop.Name = "LabelOdometerEppStop";
            this.LabelOdometerEppStop.Size = new System.Drawing.Size(76, 20);
            this.LabelOdometerEppStop.TabIndex = 27;
            this.LabelOdometerEppStop.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelOdometerEppStart
            // 
            this.LabelOdometerEppStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            SetValueBoxStyle(this.LabelOdometerEppStart);
            this.LabelOdometerEppStart.Location = new System.Drawing.Point(663, 56);
            this.LabelOdometerEppStart.Name = "LabelOdometerEppStart";
            this.LabelOdometerEppStart.Size = new System.Drawing.Size(76, 20);
            this.LabelOdometerEppStart.TabIndex = 26;
            this.LabelOdometerEppStart.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LDiff
            // 
            SetCaptionStyle(this.LDiff);
            this.LDiff.Location = new System.Drawing.Point(316, 82);
            this.LDiff.Name = "LDiff";
            this.LDiff.Size = new System.Drawing.Size(51, 20);
            this.LDiff.TabIndex = 30;
            this.LDiff.Text = "Różnica";
            this.LDiff.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelOdometerDiff
            // 
            SetValueBoxStyle(this.LabelOdometerDiff);
            this.LabelOdometerDiff.Location = new System.Drawing.Point(373, 81);
            this.LabelOdometerDiff.Name = "LabelOdometerDiff";
            this.LabelOdometerDiff.Size = new System.Drawing.Size(57, 20);
            this.LabelOdometerDiff.TabIndex = 31;
            this.LabelOdometerDiff.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // labelX5
            // 
            SetCaptionStyle(this.labelX5);
            this.labelX5.Location = new System.Drawing.Point(436, 82);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(29, 20);
            this.labelX5.TabIndex = 32;
            this.labelX5.Text = "km";
            // 
            // EppPoHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.labelX5);
            this.Controls.Add(this.LabelOdometerDiff);
            this.Controls.Add(this.LDiff);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.LabelOdometerEppStop);
            this.Controls.Add(this.LabelOdometerEppStart);
            this.Controls.Add(this.labelX7);
            this.Controls.Add(this.labelX8);
            this.Controls.Add(this.LabelOdometerTo);
            this.Controls.Add(this.LabelOdometerFrom);
            this.Controls.Add(this.LPeriodStop);
            this.Controls.Add(this.LEppStart);
            this.Controls.Add(this.LabelEppTo);
            this.Controls.Add(this.LEppStop);
            this.Controls.Add(this.LabelEppFrom);
            this.Controls.Add(this.LPeriodStart);
            this.Controls.Add(this.LabelMainName);
            this.Controls.Add(this.LName);
            this.Controls.Add(this.LabelPeriodTo);
            this.Controls.Add(this.LabelPeriodFrom);
            this.Controls.Add(this.LabelTitle);
            this.Name = "EppPoHeader";
            this.Size = new System.Drawing.Size(777, 109);
            this.ResumeLayout(false);
        }
    }
}
