/*
 * Dockable panels for report parameters, centred on a PeriodCanv date-range picker. Default start
 * and stop dates for a report symbol come from AGS.Reports, and SetContent copies the dates from
 * an IReportParameters into the picker. GenerateReport raises GenerateReportRequestEvent so that a
 * subscriber can run the report. ReportParams is the obsolete form of this panel.
 * ReportParamsControl has the same members and a different layout, in which the date panel sizes
 * itself to the picker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Plugins;
using ConciseStorage = System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, object>>;
using System.Xml.Serialization;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using LangTools=Torlafen.LangTools;
using WeifenLuo.WinFormsUI.Docking;
using static Torlafen.Kernel.AGS;

namespace Torlafen.Reports
{
	[Obsolete("Use ReportParamsControl instead")]
	public class ReportParams : WeifenLuo.WinFormsUI.Docking.DockContent, IReportParams, IFormInitialize
	{
		public ReportParams()
		{
			InitializeComponent();
		}

		IContainer components;
		public DevComponents.DotNetBar.PanelEx BackPanelDt;
		public DevComponents.DotNetBar.PanelEx BackPanel;
		public PeriodCanv DtRangeCanv;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region IReports
		/// <summary>
		/// Parametry aktualnego raportu (lub ich zmiana)
		/// </summary>
		public virtual Torlafen.Kernel.IReportParameters Parameters {get;set;}
		/// <summary>
		/// Ustawia domyślne daty do raportu		
		/// </summary>
		/// <param name="symb">symbol raportu</param>
		public virtual void SetDefaultDates(string symb)
		{
			// DtRange reaches through DtRangeCanv to its picker, so both bounds land in the
			// control that the user sees.
			DtRange.StartDateTime = Torlafen.Kernel.AGS.Reports.DefaultStart(symb);
			DtRange.StopDateTime = Torlafen.Kernel.AGS.Reports.DefaultStop(symb);
		}
		/// <summary>
		/// Ustwiawia domyślne daty do raportu i generację dat w raporcie
		/// </summary>
		/// <param name="symb">symbol raportu</param>
		/// <param name="defDates">wymuszenie określonego typu generacji dat raportu</param>
		/// <param name="period">wymuszenie okresu raportu</param>
		public virtual void SetDefaultDates(string symb, EReportDefDates defDates, EPeriods period)
		{
			// The generation type is set on the shared AGS.Reports object, not on this form. It
			// stays in effect after this call and is already in place when SetDefaultDates(symb)
			// asks DefaultStart and DefaultStop for the dates.
			Torlafen.Kernel.AGS.Reports.DefaultDates = defDates;
			DtRangeCanv.PeriodCombo = period;
			SetDefaultDates(symb);
		}
		/// <summary>
		/// Ustawia parametry raportu
		/// </summary>
		/// <param name="par"></param>
		public virtual void SetContent(IReportParameters par)
		{
			// Only the two UTC dates are copied. Parameters is not assigned here, and a null par
			// throws.
			DtRangeCanv.DtRange.StartUTC = par.DateStart;
			DtRangeCanv.DtRange.StopUTC = par.DateStop;
		}
		#endregion
		/// <summary>
		/// A shortcut to the picker held by DtRangeCanv. The setter is private, so outside code can
		/// change the picker's values but cannot replace the picker.
		/// </summary>
		public DateTimeVControl DtRange {
			get { return DtRangeCanv.DtRange; }
			private set { DtRangeCanv.DtRange = value; }
		}
		#region Windows Form Designer generated code
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportParams));
			this.BackPanelDt = new DevComponents.DotNetBar.PanelEx();
			this.DtRangeCanv = new PeriodCanv();
			this.BackPanel = new DevComponents.DotNetBar.PanelEx();
			this.BackPanelDt.SuspendLayout();
			this.SuspendLayout();
			// 
			// BackPanelDt
			// 
			this.BackPanelDt.CanvasColor = System.Drawing.SystemColors.Control;
			this.BackPanelDt.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BackPanelDt.Controls.Add(this.DtRangeCanv);
			this.BackPanelDt.Dock = System.Windows.Forms.DockStyle.Top;
			this.BackPanelDt.Location = new System.Drawing.Point(0, 0);
			this.BackPanelDt.Name = "BackPanelDt";
			this.BackPanelDt.Size = new System.Drawing.Size(288, 130);
			this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackPanelDt.Style.GradientAngle = 90;
			this.BackPanelDt.TabIndex = 0;
			// 
			// DtRangeCanv
			// 
			this.DtRangeCanv.BackColor = System.Drawing.Color.Transparent;
			this.DtRangeCanv.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DtRangeCanv.Location = new System.Drawing.Point(0, 0);
			this.DtRangeCanv.Name = "DtRangeCanv";
			this.DtRangeCanv.PeriodCombo = EPeriods.FullMonth;
			this.DtRangeCanv.ShowOnlyOneDay = false;
			this.DtRangeCanv.ShowTime = true;
			this.DtRangeCanv.Size = new System.Drawing.Size(288, 169);
			this.DtRangeCanv.TabIndex = 0;
			// 
			// BackPanel
			// 
			this.BackPanel.CanvasColor = System.Drawing.SystemColors.Control;
			this.BackPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BackPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BackPanel.Location = new System.Drawing.Point(0, 169);
			this.BackPanel.Name = "BackPanel";
			this.BackPanel.Size = new System.Drawing.Size(288, 433);
			this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackPanel.Style.GradientAngle = 90;
			this.BackPanel.TabIndex = 1;
			// 
			// ReportParams
			// 
			this.AllowEndUserDocking = false;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.ClientSize = new System.Drawing.Size(288, 602);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this.BackPanel);
			this.Controls.Add(this.BackPanelDt);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight));
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ReportParams";
			this.ShowInTaskbar = false;
			this.Text = "ReportParams";
			this.BackPanelDt.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#region IFormInitialize Members
		public virtual bool InitContent()
		{
			// Always reports success. Derived panels override it to load their own content.
			return true;
		}
#endregion
		#region Events
		public event GenerateReportRequestDelegate GenerateReportRequestEvent;
		protected void GenerateReport()
		{
			// With no handler attached, the request is dropped and no report is generated.
			if (GenerateReportRequestEvent!=null)
				GenerateReportRequestEvent();
		}
		#endregion

		/// <summary>
		/// The explicit interface member sends IReportParams.Show to DockContent.Show, which places
		/// the panel in the given DockPanel.
		/// </summary>
		void IReportParams.Show(DockPanel panel)
		{
			base.Show(panel);
		}
    }
	
	
	public class ReportParamsControl : DockContent, IReportParams, IFormInitialize
	{
		/// <summary>
		/// InitializeComponent assigns a new PeriodCanv over this one, so the instance added to the
		/// form is the one created there.
		/// </summary>
		protected PeriodCanv DtRangeCanv = new PeriodCanv();
		public ReportParamsControl()
		{
			// These settings run before InitializeComponent. It later sets DockAreas to left or
			// right, so DockRight alone does not last past construction.
			this.CloseButtonVisible = false;
			this.DockAreas = DockAreas.DockRight;
			InitializeComponent();
		}



		#region IReports
		/// <summary>
		/// Parametry aktualnego raportu (lub ich zmiana)
		/// </summary>
		[Description("")]
        [System.ComponentModel.Browsable(false)]
		public virtual IReportParameters Parameters {get;set;}
		#endregion

		/// <summary>
		/// Ustawia domyślne daty do raportu		
		/// </summary>
		/// <param name="symb">symbol raportu</param>
		public virtual void SetDefaultDates(string symb)
		{
			DtRange.StartDateTime = Torlafen.Kernel.AGS.Reports.DefaultStart(symb);
			DtRange.StopDateTime = Torlafen.Kernel.AGS.Reports.DefaultStop(symb);
		}
		/// <summary>
		/// Ustwiawia domyślne daty do raportu i generację dat w raporcie
		/// </summary>
		/// <param name="symb">symbol raportu</param>
		/// <param name="defDates">wymuszenie określonego typu generacji dat raportu</param>
		/// <param name="period">wymuszenie okresu raportu</param>
		public virtual void SetDefaultDates(string symb, EReportDefDates defDates, EPeriods period)
		{
			Torlafen.Kernel.AGS.Reports.DefaultDates = defDates;
			// The period combo is set before the dates are written, so the dates from DefaultStart
			// and DefaultStop are the last values the picker receives.
			DtRangeCanv.PeriodCombo = period;
			SetDefaultDates(symb);
		}
		/// <summary>
		/// Ustawia parametry raportu
		/// </summary>
		/// <param name="par"></param>
		public virtual void SetContent(IReportParameters par)
		{
			// The dates are written straight into DtRangeCanv's picker. A null par throws.
			DtRangeCanv.DtRange.StartUTC = par.DateStart;
			DtRangeCanv.DtRange.StopUTC = par.DateStop;
		}


		public DateTimeVControl DtRange {
			get { return DtRangeCanv.DtRange; }
			private set { DtRangeCanv.DtRange = value; }
		}
		
		
		#region IFormInitialize Members
		public virtual bool InitContent()
		{
			return true;
		}
#endregion
		#region Events
		/// <summary>
		/// Zdarzenie generowania raportu, zdarzenie musi być obsłużne przez grida sterującego raportami aby raport był generowany
		/// </summary>
		public event GenerateReportRequestDelegate GenerateReportRequestEvent;
		/// <summary>
		/// Powoduje wygenerowanie raportu, używane to obsługi guziczka generującego raport
		/// </summary>
		protected void GenerateReport()
		{
			// Derived panels call this from their generate button. Nothing happens unless a
			// handler is subscribed.
			if (GenerateReportRequestEvent!=null)
				GenerateReportRequestEvent();
		}
		#endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
		#region Windows Form Designer generated code

		void InitializeComponent()
		{
			this.BackPanel = new DevComponents.DotNetBar.PanelEx();
			this.BackDtPanel = new DevComponents.DotNetBar.PanelEx();
			this.DtRangeCanv = new PeriodCanv();
			this.BackDtPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// BackPanel
			// 
			this.BackPanel.CanvasColor = System.Drawing.SystemColors.Control;
			this.BackPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BackPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BackPanel.Location = new System.Drawing.Point(0, 147);
			this.BackPanel.Margin = new System.Windows.Forms.Padding(0);
			this.BackPanel.Name = "BackPanel";
			this.BackPanel.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
			this.BackPanel.Size = new System.Drawing.Size(365, 373);
			this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackPanel.Style.GradientAngle = 90;
			this.BackPanel.TabIndex = 2;
			// 
			// BackDtPanel
			// 
			this.BackDtPanel.AutoSize = true;
			this.BackDtPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackDtPanel.CanvasColor = System.Drawing.SystemColors.Control;
			this.BackDtPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BackDtPanel.Controls.Add(this.DtRangeCanv);
			this.BackDtPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.BackDtPanel.Location = new System.Drawing.Point(0, 0);
			this.BackDtPanel.Margin = new System.Windows.Forms.Padding(0);
			this.BackDtPanel.Name = "BackDtPanel";
			this.BackDtPanel.Padding = new System.Windows.Forms.Padding(2, 5, 2, 0);
			this.BackDtPanel.Size = new System.Drawing.Size(365, 147);
			this.BackDtPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackDtPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackDtPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackDtPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackDtPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackDtPanel.Style.GradientAngle = 90;
			this.BackDtPanel.TabIndex = 1;
			// 
			// DtRangeCanv
			// 
			this.DtRangeCanv.BackColor = System.Drawing.Color.Transparent;
			this.DtRangeCanv.Dock = System.Windows.Forms.DockStyle.Top;
			this.DtRangeCanv.Location = new System.Drawing.Point(2, 5);
			this.DtRangeCanv.Margin = new System.Windows.Forms.Padding(0);
			this.DtRangeCanv.Name = "DtRangeCanv";
			this.DtRangeCanv.PeriodCombo = EPeriods.FullMonth;
			this.DtRangeCanv.ShowOnlyOneDay = false;
			this.DtRangeCanv.ShowTime = true;
			this.DtRangeCanv.Size = new System.Drawing.Size(361, 142);
			this.DtRangeCanv.TabIndex = 0;
			// 
			// ReportParamsControl
			// 
			this.AllowEndUserDocking = false;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.ClientSize = new System.Drawing.Size(365, 520);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this.BackPanel);
			this.Controls.Add(this.BackDtPanel);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight));
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "ReportParamsControl";
			this.ShowInTaskbar = false;
			this.Text = "ReportParamsControl";
			this.BackDtPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		/// <summary>
		/// Explicit interface member that sends IReportParams.Show to DockContent.Show with the
		/// given DockPanel.
		/// </summary>
		void IReportParams.Show(DockPanel panel)
		{
			base.Show(panel);
		}
        private System.ComponentModel.IContainer components;
        public DevComponents.DotNetBar.PanelEx BackPanel;
        public DevComponents.DotNetBar.PanelEx BackDtPanel;
	}
}
