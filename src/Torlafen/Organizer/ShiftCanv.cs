/*
 * Shows one work shift in a WinForms user control made of DotNetBar labels. Caption labels
 * (Label*) take their text from the localizer, and value labels (DLabel*) are filled from either a
 * Shift entity or a BaseShiftData record. The constructor builds the controls, then recolors the
 * value labels and localizes the captions. Callers set ShiftNo for the large number box and use
 * SetContent or ClearContent for the other values. The edit button is created disabled and hidden.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Organizer;
using Torlafen.Plugins;
using static Torlafen.Kernel.AGS;
using Torlafen.DataTypes;

namespace Torlafen.Organizer 
{
	/// <summary>
	/// Read-only panel that shows one shift; the fields are only filled by SetContent and emptied
	/// by ClearContent.
	/// </summary>
	public class ShiftCanv : System.Windows.Forms.UserControl, ILocalizable, IFormInitialize
	{
		private IContainer components;
        /// <summary>
        /// Large 50x50 rounded box with a 26.25pt bold font that shows the shift number; only
        /// ShiftNo writes to it at runtime.
        /// </summary>
        private DevComponents.DotNetBar.LabelX DLabelShift;
        private DevComponents.DotNetBar.LabelX LabelName;
        private DevComponents.DotNetBar.LabelX LabelStart;
        private DevComponents.DotNetBar.LabelX LabelEnd;
        /// <summary>
        /// Labels with the D prefix hold values written by SetContent and ClearContent, while the
        /// plain Label fields hold captions written by Localize.
        /// </summary>
        private DevComponents.DotNetBar.LabelX DLabelName;
        private DevComponents.DotNetBar.LabelX LabelBreaks;
        private DevComponents.DotNetBar.LabelX LabelMin;
        private DevComponents.DotNetBar.LabelX LabelBegin;
        private DevComponents.DotNetBar.LabelX LabelRepeat;
        private DevComponents.DotNetBar.LabelX LabelUnit;
        private DevComponents.DotNetBar.LabelX DLabelEnd;
        private DevComponents.DotNetBar.LabelX DLabelStart;
        private DevComponents.DotNetBar.LabelX DLabelBreaks;
        private DevComponents.DotNetBar.LabelX DLabelBegin;
        private DevComponents.DotNetBar.LabelX DLabelRepeat;
        private DevComponents.DotNetBar.LabelX DLabelUnit;
        private Button BtnEditInfo;
        /// <summary>
        /// Backing field for ShiftNo; it starts at 0, yet DLabelShift shows its designer text "3"
        /// until ShiftNo is first assigned.
        /// </summary>
        private short mShiftNo;

        public ShiftCanv()
		{
			InitializeComponent();
			// Must run after InitializeComponent, which creates the labels, and overrides their
			// designer background.
			ChangeColors();
			Localize();
		}

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it can be null here.
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Captions sit right-aligned in a column ending at x 127 and values start at x 130.
		/// DLabelName, DLabelRepeat, DLabelUnit and LabelMin anchor left and right so they stretch
		/// with the control's width, and the button anchors top-right. The Text values set here
		/// stay visible until SetContent or Localize replace them.
		/// </summary>
		private void InitializeComponent()
		{
            this.DLabelShift = new DevComponents.DotNetBar.LabelX();
            this.LabelName = new DevComponents.DotNetBar.LabelX();
            this.LabelStart = new DevComponents.DotNetBar.LabelX();
            this.LabelEnd = new DevComponents.DotNetBar.LabelX();
            this.DLabelName = new DevComponents.DotNetBar.LabelX();
            this.LabelBreaks = new DevComponents.DotNetBar.LabelX();
            this.LabelMin = new DevComponents.DotNetBar.LabelX();
            this.LabelBegin = new DevComponents.DotNetBar.LabelX();
            this.LabelRepeat = new DevComponents.DotNetBar.LabelX();
            this.LabelUnit = new DevComponents.DotNetBar.LabelX();
            this.DLabelEnd = new DevComponents.DotNetBar.LabelX();
            this.DLabelStart = new DevComponents.DotNetBar.LabelX();
            this.DLabelBreaks = new DevComponents.DotNetBar.LabelX();
            this.DLabelBegin = new DevComponents.DotNetBar.LabelX();
            this.DLabelRepeat = new DevComponents.DotNetBar.LabelX();
            this.DLabelUnit = new DevComponents.DotNetBar.LabelX();
            this.BtnEditInfo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // DLabelShift
            // 
            this.DLabelShift.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelShift.BackgroundStyle.BorderBottomWidth = 2;
            this.DLabelShift.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.DLabelShift.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelShift.BackgroundStyle.BorderLeftWidth = 2;
            this.DLabelShift.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelShift.BackgroundStyle.BorderRightWidth = 2;
            this.DLabelShift.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelShift.BackgroundStyle.BorderTopWidth = 2;
            this.DLabelShift.BackgroundStyle.Class = "";
            this.DLabelShift.BackgroundStyle.CornerDiameter = 4;
            this.DLabelShift.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.DLabelShift.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.DLabelShift.Location = new System.Drawing.Point(3, 3);
            this.DLabelShift.Name = "DLabelShift";
            this.DLabelShift.Size = new System.Drawing.Size(50, 50);
            this.DLabelShift.TabIndex = 0;
            this.DLabelShift.Text = "3";
            this.DLabelShift.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // LabelName
            // 
            this.LabelName.BackgroundStyle.Class = "";
            this.LabelName.Location = new System.Drawing.Point(67, 3);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(60, 23);
            this.LabelName.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelName.TabIndex = 1;
            this.LabelName.Text = "Nazwa";
            this.LabelName.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelStart
            // 
            this.LabelStart.BackgroundStyle.Class = "";
            this.LabelStart.Location = new System.Drawing.Point(67, 32);
            this.LabelStart.Name = "LabelStart";
            this.LabelStart.Size = new System.Drawing.Size(60, 23);
            this.LabelStart.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelStart.TabIndex = 2;
            this.LabelStart.Text = "Początek";
            this.LabelStart.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelEnd
            // 
            this.LabelEnd.BackgroundStyle.Class = "";
            this.LabelEnd.Location = new System.Drawing.Point(193, 32);
            this.LabelEnd.Name = "LabelEnd";
            this.LabelEnd.Size = new System.Drawing.Size(60, 23);
            this.LabelEnd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelEnd.TabIndex = 3;
            this.LabelEnd.Text = "Koniec";
            this.LabelEnd.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // DLabelName
            // 
            this.DLabelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DLabelName.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DLabelName.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelName.BackgroundStyle.BorderBottomWidth = 1;
            this.DLabelName.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DLabelName.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelName.BackgroundStyle.BorderLeftWidth = 1;
            this.DLabelName.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelName.BackgroundStyle.BorderRightWidth = 1;
            this.DLabelName.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelName.BackgroundStyle.BorderTopWidth = 1;
            this.DLabelName.BackgroundStyle.Class = "";
            this.DLabelName.BackgroundStyle.TextColor = System.Drawing.SystemColors.ControlText;
            this.DLabelName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DLabelName.Location = new System.Drawing.Point(130, 3);
            this.DLabelName.Name = "DLabelName";
            this.DLabelName.PaddingLeft = 3;
            this.DLabelName.PaddingRight = 3;
            this.DLabelName.Size = new System.Drawing.Size(378, 23);
            this.DLabelName.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DLabelName.TabIndex = 4;
            this.DLabelName.Text = "Zmiana X";
            // 
            // LabelBreaks
            // 
            this.LabelBreaks.BackgroundStyle.Class = "";
            this.LabelBreaks.Location = new System.Drawing.Point(322, 32);
            this.LabelBreaks.Name = "LabelBreaks";
            this.LabelBreaks.Size = new System.Drawing.Size(66, 23);
            this.LabelBreaks.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelBreaks.TabIndex = 5;
            this.LabelBreaks.Text = "Przerwy";
            this.LabelBreaks.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelMin
            // 
            this.LabelMin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelMin.BackgroundStyle.Class = "";
            this.LabelMin.Location = new System.Drawing.Point(438, 32);
            this.LabelMin.Name = "LabelMin";
            this.LabelMin.Size = new System.Drawing.Size(70, 23);
            this.LabelMin.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelMin.TabIndex = 6;
            this.LabelMin.Text = "min.";
            // 
            // LabelBegin
            // 
            this.LabelBegin.BackgroundStyle.Class = "";
            this.LabelBegin.Location = new System.Drawing.Point(3, 61);
            this.LabelBegin.Name = "LabelBegin";
            this.LabelBegin.Size = new System.Drawing.Size(124, 23);
            this.LabelBegin.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelBegin.TabIndex = 7;
            this.LabelBegin.Text = "Obowiązuje od dnia";
            this.LabelBegin.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelRepeat
            // 
            this.LabelRepeat.BackgroundStyle.Class = "";
            this.LabelRepeat.Location = new System.Drawing.Point(213, 61);
            this.LabelRepeat.Name = "LabelRepeat";
            this.LabelRepeat.Size = new System.Drawing.Size(84, 23);
            this.LabelRepeat.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelRepeat.TabIndex = 8;
            this.LabelRepeat.Text = "Powtarzalność";
            this.LabelRepeat.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelUnit
            // 
            this.LabelUnit.BackgroundStyle.Class = "";
            this.LabelUnit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelUnit.Location = new System.Drawing.Point(3, 90);
            this.LabelUnit.Name = "LabelUnit";
            this.LabelUnit.Size = new System.Drawing.Size(124, 23);
            this.LabelUnit.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelUnit.TabIndex = 9;
            this.LabelUnit.Text = "Jednostka organizacyjna";
            this.LabelUnit.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // DLabelEnd
            // 
            this.DLabelEnd.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DLabelEnd.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelEnd.BackgroundStyle.BorderBottomWidth = 1;
            this.DLabelEnd.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DLabelEnd.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelEnd.BackgroundStyle.BorderLeftWidth = 1;
            this.DLabelEnd.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelEnd.BackgroundStyle.BorderRightWidth = 1;
            this.DLabelEnd.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelEnd.BackgroundStyle.BorderTopWidth = 1;
            this.DLabelEnd.BackgroundStyle.Class = "";
            this.DLabelEnd.Location = new System.Drawing.Point(259, 32);
            this.DLabelEnd.Name = "DLabelEnd";
            this.DLabelEnd.PaddingLeft = 3;
            this.DLabelEnd.PaddingRight = 3;
            this.DLabelEnd.Size = new System.Drawing.Size(57, 23);
            this.DLabelEnd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DLabelEnd.TabIndex = 10;
            this.DLabelEnd.Text = "13:59:59";
            // 
            // DLabelStart
            // 
            this.DLabelStart.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DLabelStart.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelStart.BackgroundStyle.BorderBottomWidth = 1;
            this.DLabelStart.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DLabelStart.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelStart.BackgroundStyle.BorderLeftWidth = 1;
            this.DLabelStart.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelStart.BackgroundStyle.BorderRightWidth = 1;
            this.DLabelStart.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelStart.BackgroundStyle.BorderTopWidth = 1;
            this.DLabelStart.BackgroundStyle.Class = "";
            this.DLabelStart.Location = new System.Drawing.Point(130, 32);
            this.DLabelStart.Name = "DLabelStart";
            this.DLabelStart.PaddingLeft = 3;
            this.DLabelStart.PaddingRight = 3;
            this.DLabelStart.Size = new System.Drawing.Size(57, 23);
            this.DLabelStart.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DLabelStart.TabIndex = 11;
            this.DLabelStart.Text = "08:00:00";
            // 
            // DLabelBreaks
            // 
            this.DLabelBreaks.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DLabelBreaks.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelBreaks.BackgroundStyle.BorderBottomWidth = 1;
            this.DLabelBreaks.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DLabelBreaks.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelBreaks.BackgroundStyle.BorderLeftWidth = 1;
            this.DLabelBreaks.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelBreaks.BackgroundStyle.BorderRightWidth = 1;
            this.DLabelBreaks.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelBreaks.BackgroundStyle.BorderTopWidth = 1;
            this.DLabelBreaks.BackgroundStyle.Class = "";
            this.DLabelBreaks.Location = new System.Drawing.Point(394, 32);
            this.DLabelBreaks.Name = "DLabelBreaks";
            this.DLabelBreaks.PaddingLeft = 3;
            this.DLabelBreaks.PaddingRight = 3;
            this.DLabelBreaks.Size = new System.Drawing.Size(38, 23);
            this.DLabelBreaks.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DLabelBreaks.TabIndex = 12;
            this.DLabelBreaks.Text = "200";
            // 
            // DLabelBegin
            // 
            this.DLabelBegin.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DLabelBegin.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelBegin.BackgroundStyle.BorderBottomWidth = 1;
            this.DLabelBegin.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DLabelBegin.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelBegin.BackgroundStyle.BorderLeftWidth = 1;
            this.DLabelBegin.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelBegin.BackgroundStyle.BorderRightWidth = 1;
            this.DLabelBegin.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelBegin.BackgroundStyle.BorderTopWidth = 1;
            this.DLabelBegin.BackgroundStyle.Class = "";
            this.DLabelBegin.Location = new System.Drawing.Point(130, 61);
            this.DLabelBegin.Name = "DLabelBegin";
            this.DLabelBegin.PaddingLeft = 3;
            this.DLabelBegin.PaddingRight = 3;
            this.DLabelBegin.Size = new System.Drawing.Size(74, 23);
            this.DLabelBegin.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DLabelBegin.TabIndex = 13;
            this.DLabelBegin.Text = "2010-04-22";
            // 
            // DLabelRepeat
            // 
            this.DLabelRepeat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DLabelRepeat.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DLabelRepeat.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelRepeat.BackgroundStyle.BorderBottomWidth = 1;
            this.DLabelRepeat.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DLabelRepeat.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelRepeat.BackgroundStyle.BorderLeftWidth = 1;
            this.DLabelRepeat.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelRepeat.BackgroundStyle.BorderRightWidth = 1;
            this.DLabelRepeat.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelRepeat.BackgroundStyle.BorderTopWidth = 1;
            this.DLabelRepeat.BackgroundStyle.Class = "";
            this.DLabelRepeat.Location = new System.Drawing.Point(303, 61);
            this.DLabelRepeat.Name = "DLabelRepeat";
            this.DLabelRepeat.PaddingLeft = 3;
            this.DLabelRepeat.PaddingRight = 3;
            this.DLabelRepeat.Size = new System.Drawing.Size(205, 23);
            this.DLabelRepeat.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DLabelRepeat.TabIndex = 14;
            this.DLabelRepeat.Text = "dni robocze";
            // 
            // DLabelUnit
            // 
            this.DLabelUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DLabelUnit.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DLabelUnit.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelUnit.BackgroundStyle.BorderBottomWidth = 1;
            this.DLabelUnit.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DLabelUnit.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelUnit.BackgroundStyle.BorderLeftWidth = 1;
            this.DLabelUnit.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelUnit.BackgroundStyle.BorderRightWidth = 1;
            this.DLabelUnit.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DLabelUnit.BackgroundStyle.BorderTopWidth = 1;
            this.DLabelUnit.BackgroundStyle.Class = "";
            this.DLabelUnit.Location = new System.Drawing.Point(130, 90);
            this.DLabelUnit.Name = "DLabelUnit";
            this.DLabelUnit.PaddingLeft = 3;
            this.DLabelUnit.PaddingRight = 3;
            this.DLabelUnit.Size = new System.Drawing.Size(378, 23);
            this.DLabelUnit.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DLabelUnit.TabIndex = 15;
            this.DLabelUnit.Text = "Firma Przykładowa";
            // 
            // BtnEditInfo
            // 
            this.BtnEditInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditInfo.Enabled = false;
            this.BtnEditInfo.Image = global::Torlafen.ResData.Properties.Resources.Edit16;
            this.BtnEditInfo.Location = new System.Drawing.Point(482, 32);
            this.BtnEditInfo.Name = "BtnEditInfo";
            this.BtnEditInfo.Size = new System.Drawing.Size(26, 23);
            this.BtnEditInfo.TabIndex = 147;
            this.BtnEditInfo.Tag = "1";
            this.BtnEditInfo.UseVisualStyleBackColor = true;
            this.BtnEditInfo.Visible = false;
            // 
            // ShiftCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.BtnEditInfo);
            this.Controls.Add(this.DLabelUnit);
            this.Controls.Add(this.DLabelRepeat);
            this.Controls.Add(this.DLabelBegin);
            this.Controls.Add(this.DLabelBreaks);
            this.Controls.Add(this.DLabelStart);
            this.Controls.Add(this.DLabelEnd);
            this.Controls.Add(this.LabelUnit);
            this.Controls.Add(this.LabelRepeat);
            this.Controls.Add(this.LabelBegin);
            this.Controls.Add(this.LabelMin);
            this.Controls.Add(this.LabelBreaks);
            this.Controls.Add(this.DLabelName);
            this.Controls.Add(this.LabelEnd);
            this.Controls.Add(this.LabelStart);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.DLabelShift);
            this.DoubleBuffered = true;
            this.Name = "ShiftCanv";
            this.Size = new System.Drawing.Size(515, 120);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Numer zmiany.
        /// </summary>
        public short ShiftNo
        {
            get
            {
                return mShiftNo;
            }
            set
            {
                mShiftNo = value;
                DLabelShift.Text = mShiftNo.ToString();
                // Repaints at once so the new number shows without waiting for the next paint.
                Refresh();
            }
        }

        /// <summary>
        /// Umieszcza w kontrolce informacje z encji <see cref="Shift"/>.
        /// </summary>
        /// <param name="shift"><c>Shift</c></param>
        public void SetContent(Shift shift)
        {
            // The shift must not be null, and its fields are copied without the IsNull checks that
            // the BaseShiftData overload makes.
            DLabelName.Text = shift.Name;
            // Hours are converted to local time before formatting, so the text follows the
            // machine's time zone and culture.
            DLabelEnd.Text = shift.StopHour.ToLocalTime().ToLongTimeString();
            DLabelStart.Text = shift.StartHour.ToLocalTime().ToLongTimeString();
            // Stored breaks are divided by 60 to show minutes next to the "min." caption, e.g.
            // 5400 gives "90" and 90 gives "1.5", with the current culture's decimal separator.
            DLabelBreaks.Text = (shift.Breaks/60.0).ToString();
            DLabelBegin.Text = shift.StartDate.ToLocalTime().ToShortDateString();
            // This overload shows the recurrence's ToString text as is, not a localized caption.
            DLabelRepeat.Text = shift.Recurrenc.ToString();
            DLabelUnit.Text = shift.OwnerName;
        }

        /// <summary>
        /// Umieszcza w kontrolce dane z typu danych <see cref="BaseShiftData"/>.
        /// </summary>
        /// <param name="shift">Dane o zmianie roboczej.</param>
        /// <param name="entityName">Nazwa jednostki organizacyjnej.</param>
        public void SetContent(BaseShiftData shift, string entityName)
        {
            // TaskName, BreakTime and Recurrence are checked with IsNull and become empty text,
            // while StopHour, StartHour and StartDate are read through Value without a check, so
            // those three must be set.
            DLabelName.Text = shift.TaskName.IsNull ? "" : shift.TaskName.Value;
            DLabelEnd.Text = shift.StopHour.Value.ToLocalTime().ToLongTimeString();
            DLabelStart.Text = shift.StartHour.Value.ToLocalTime().ToLongTimeString();
            // A BreakTime of 1800 gives "30", shown beside the "min." caption.
            DLabelBreaks.Text = shift.BreakTime.IsNull ? "" : (shift.BreakTime.Value / 60.0).ToString();
            DLabelBegin.Text = shift.StartDate.Value.ToLocalTime().ToShortDateString();
            if (shift.Recurrence.IsNull)
                DLabelRepeat.Text = "";
            else
            {
                // Only EveryDays and WorkDays get a localized caption; any other value, like a
                // null one, shows an empty field.
                switch ((TaskRepeatType)shift.Recurrence.Value)
                {
                    case TaskRepeatType.EveryDays: DLabelRepeat.Text = LC.Localizer["Organizer.RTAllDays"]; break;
                    case TaskRepeatType.WorkDays: DLabelRepeat.Text = LC.Localizer["Organizer.RTWorkDays"]; break;
                    default: DLabelRepeat.Text = ""; break;
                }
            }
            // The unit name comes from the caller here, not from the shift data as in the other
            // overload.
            DLabelUnit.Text = entityName;
        }

        /// <summary>
        /// Czyści zawartość kontrolek.
        /// </summary>
        public void ClearContent()
        {
            // Leaves the shift number label untouched; ShiftNo is set separately.
            DLabelName.Text = "";
            DLabelEnd.Text = "";
            DLabelStart.Text = "";
            DLabelBreaks.Text = "";
            DLabelBegin.Text = "";
            DLabelRepeat.Text = "";
            DLabelUnit.Text = "";
        }

        #region ILocalizable

        /// <summary>
        /// This only rewrites caption labels and never touches values, so it can run again after
        /// content is set.
        /// </summary>
        public void Localize()
        {
            // Without a localizer the designer captions stay in place.
            if (LC.Localizer != null)
            {
                LabelName.Text = LC.Localizer["Organizer.CanvShiftName"];
                LabelStart.Text = LC.Localizer["Organizer.CanvShiftStart"];
                LabelEnd.Text = LC.Localizer["Organizer.CanvShiftEnd"];
                LabelBreaks.Text = LC.Localizer["Organizer.CanvShiftBreaks"];
                LabelMin.Text = LC.Localizer["Organizer.CanvShiftMin"];
                LabelBegin.Text = LC.Localizer["Organizer.CanvShiftBegin"];
                LabelRepeat.Text = LC.Localizer["Organizer.CanvShiftRepeat"];
                // This caption uses a Common key, unlike the Organizer keys above.
                LabelUnit.Text = LC.Localizer["Common.LabJednOrg"];
            }
        }

        #endregion

        #region IFormInitialize

        /// <summary>
        /// Ustawia zawartość formatki. Metoda wykonywana przez kontener, w którym ładowana jest kontrolka.
        /// </summary>
        public bool InitContent()
        {
            // Nothing to load here; content arrives through SetContent, so initialization always
            // succeeds.
            return true;
        }

        #endregion

        /// <summary>
        /// Only the seven value labels get Const.TextBoxBgColor, which gives them the look of
        /// read-only text boxes; the number box and the captions keep their designer colors.
        /// </summary>
        private void ChangeColors()
        {
            DLabelName.BackColor = Const.TextBoxBgColor;
            DLabelEnd.BackColor = Const.TextBoxBgColor;
            DLabelStart.BackColor = Const.TextBoxBgColor;
            DLabelBreaks.BackColor = Const.TextBoxBgColor;
            DLabelBegin.BackColor = Const.TextBoxBgColor;
            DLabelRepeat.BackColor = Const.TextBoxBgColor;
            DLabelUnit.BackColor = Const.TextBoxBgColor;
        }
	}
}
