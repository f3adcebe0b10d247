/*
 * Modal dialog that edits one default-date rule for a report: the report symbol, a relative date
 * option, and a parent report that is used only with the first option (ImportFromReport).
 * InitContent fills the date list, and it must run before SetContent, because SetContent
 * preselects the date option by scanning that list. SetContent also stores the record in Result.
 * Pressing OK runs okCancelLogo1_ClickOk, which validates the inputs and writes them into Result,
 * or into a new record if none was given. Both the parent combo's enabled state and the parent
 * validation depend on the date list's index 0, so the ImportFromReport entry must stay first in
 * FillComboBox.
 */
using System;
using System.Windows.Forms;

namespace Torlafen.Reports {
	/// <summary>
	/// Okno edycji domyślnych dat raportu.
	/// </summary>
	public class FCfgDefDates : Form, LangTools.ILocalizable {

		/// <summary>
		/// Designer container that owns the two ComboReports instances, so disposing it in Dispose
		/// also releases them.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#region Controls
		/// <summary>
		/// Rezultat dialogu [w/w]
		/// </summary>
		public Kernel.ReportDefaultDates Result = null;
		/// <summary>
		/// Ok, anuluj itp.
		/// </summary>
		private CommonComp.OkCancelLogo okCancelLogo1;
		/// <summary>
		/// Podpis obok symbolu raportu
		/// </summary>
		private Label LabelSymbReport;
		/// <summary>
		/// Podpis obok daty
		/// </summary>
		private Label LabelDate;
		/// <summary>
		/// Podpis obok parenta
		/// </summary>
		private Label LabelParent;
		/// <summary>
		/// Symbol raportu
		/// </summary>
		private CommonComp.ComboReports CBReports;
		/// <summary>
		/// Parent
		/// </summary>
		private CommonComp.ComboReports CBParent;
		/// <summary>
		/// Data
		/// </summary>
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBDateDefault;
		#endregion

		#region .ctor, Dispose
		/// <summary>
		/// Konstruktor
		/// </summary>
		public FCfgDefDates () {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent because it writes into the labels that
			// InitializeComponent creates.
			Localize();
			// Maps Enter and Esc to the buttons of the OK/Cancel strip.
			AcceptButton = this.okCancelLogo1.AcceptButton;
			CancelButton = this.okCancelLogo1.CancelButton;
		}//.ctor
		/// <summary>
		/// Czyszczenie zasobów
		/// </summary>
		/// <param name="disposing">true oznacza zwolnienie zasobów</param>
		protected override void Dispose (bool disposing) {
			if (disposing) {
				// components is null only if InitializeComponent never ran.
				if(components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Localize
		/// <summary>
		/// Lokalizacja
		/// </summary>
		public void Localize () {
			// Without a localizer, the designer's built-in captions remain.
			if (LangTools.LC.Localizer!= null)  {
				this.Text = LangTools.LC.Localizer["StdReports.FCfgDefDates"];
				this.LabelDate.Text = LangTools.LC.Localizer["StdReports.DDtLabelDate"];
				this.LabelParent.Text = LangTools.LC.Localizer["StdReports.DDtLabelParent"];
				this.LabelSymbReport.Text = LangTools.LC.Localizer["StdReports.DDtLabelSymbReport"];
			}
		}//Localize
		#endregion
		#region SetContent
		/// <summary>
		/// Ustawia zawartość
		/// </summary>
		/// <param name="rec">Rekord do edycji</param>
		public void SetContent (Kernel.ReportDefaultDates rec) {
			// Result keeps the caller's reference, so a later successful OK writes the edits into
			// this same record and does not create a copy.
			Result = rec;
			// Reports and parent are selected by symbol through ComboReports. The date option is
			// matched by value below.
			CBReports.SelectItem(rec.ReportSymbol);
			CBParent.SelectItem(rec.Parent);
			// Items are empty until InitContent has filled them, so calling this earlier leaves
			// the date option unselected. If no item matches rec.Dates, the previous selection
			// stays as it was.
			foreach (ReportsCfgCanv.ClassDefDates it in this.CBDateDefault.Items) {
				// Setting SelectedItem raises SelectedIndexChanged, so loading a record also
				// enables or disables CBParent to match.
				if (it.ReportDefDates == rec.Dates)
					this.CBDateDefault.SelectedItem = it;
			}
		}//SetContent
		#endregion
		#region InitContent
		/// <summary>
		/// Wypełnia listę dat
		/// </summary>
		/// <returns></returns>
		public bool InitContent () {
			// Always returns true. The list stays empty when there is no localizer, because
			// FillComboBox returns early.
			FillComboBox();
			return true;
		}//InitContent
		#endregion
		#region TYPES, Events
		#region okCancelLogo1_ClickOk
		/// <summary>
		/// Rezultat = OK
		/// </summary>
		/// <param name="sender">nadawca</param>
		/// <param name="e">argumenty</param>
		private void okCancelLogo1_ClickOk (object sender, EventArgs e) {
			// A null SelectedNode means no report was chosen in CBReports.
			if (CBReports.SelectedNode == null) {
				Kernel.TorlafenMessageBox.Show(LangTools.LC.Localizer["StdReports.DDSymbolError"], LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
				// Setting DialogResult to None keeps the modal dialog open, so the user can
				// correct the input without losing the other fields.
				DialogResult = DialogResult.None;
				return;
			}
			// The list is a drop-down list, so -1 is the only invalid index and means nothing was
			// chosen.
			if (this.CBDateDefault.SelectedIndex < 0) {
				Kernel.TorlafenMessageBox.Show(LangTools.LC.Localizer["StdReports.DDDateError"], LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
				DialogResult = DialogResult.None;
				return;
			}
			// Index 0 is ImportFromReport, the only option that needs a parent report, so only
			// that option requires a parent selection.
			if (this.CBDateDefault.SelectedIndex == 0 && CBParent.SelectedNode == null) {
				Kernel.TorlafenMessageBox.Show(LangTools.LC.Localizer["StdReports.DDParentError"], LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
				DialogResult = DialogResult.None;
				return;
			}
			// Happens when SetContent was never called, so the dialog then produces a new record.
			if (Result == null) Result = new Torlafen.Kernel.ReportDefaultDates();
			Result.ReportSymbol = CBReports.Symbol;
			// CBParent is enabled only while index 0 is selected. For any other option, the parent
			// is stored as an empty string and a leftover selection is dropped.
			Result.Parent = CBParent.Enabled ? CBParent.Symbol : String.Empty;
			// The cast holds because FillComboBox adds only ClassDefDates items.
			Result.Dates = ((ReportsCfgCanv.ClassDefDates)this.CBDateDefault.SelectedItem).ReportDefDates;
			// Stores the item's ToString text next to the enum value.
			Result.DatesStr = this.CBDateDefault.SelectedItem.ToString();
			DialogResult = DialogResult.OK;
		}//okCancelLogo1_ClickOk
		#endregion
		#endregion

		#region FillComboBox
		/// <summary>
		/// Builds one ClassDefDates per EReportDefDates option, paired with its localized caption,
		/// and appends the whole array in one AddRange call.
		/// </summary>
		private void FillComboBox () {
			// Leaves the list empty when there is no localizer, because every caption comes from
			// it.
			if (LangTools.LC.Localizer == null) return;
			System.Windows.Forms.ComboBox.ObjectCollection items = this.CBDateDefault.Items;
			// The array holds 26 entries: ImportFromReport first, then five groups of five
			// (Actual, Last, Next, Present, EndOfPresent), each covering Day, Week, Month,
			// BilMonth and Year. ImportFromReport must stay at index 0 for the index checks
			// elsewhere.
			ReportsCfgCanv.ClassDefDates[] items_c = new Torlafen.Reports.ReportsCfgCanv.ClassDefDates[26] {
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.ImportFromReport, LangTools.LC.Localizer["StdReports.RDDtImportFromReport"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.ActualDay, LangTools.LC.Localizer["StdReports.RDDtActualDay"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.ActualWeek, LangTools.LC.Localizer["StdReports.RDDtActualWeek"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.ActualMonth, LangTools.LC.Localizer["StdReports.RDDtActualMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.ActualBilMonth, LangTools.LC.Localizer["StdReports.RDDtActualBilMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.ActualYear, LangTools.LC.Localizer["StdReports.RDDtActualYear"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.LastDay, LangTools.LC.Localizer["StdReports.RDDtLastDay"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.LastWeek, LangTools.LC.Localizer["StdReports.RDDtLastWeek"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.LastMonth, LangTools.LC.Localizer["StdReports.RDDtLastMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.LastBilMonth, LangTools.LC.Localizer["StdReports.RDDtLastBilMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.LastYear, LangTools.LC.Localizer["StdReports.RDDtLastYear"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.NextDay, LangTools.LC.Localizer["StdReports.RDDtNextDay"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.NextWeek, LangTools.LC.Localizer["StdReports.RDDtNextWeek"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.NextMonth, LangTools.LC.Localizer["StdReports.RDDtNextMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.NextBilMonth, LangTools.LC.Localizer["StdReports.RDDtNextBilMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.NextYear, LangTools.LC.Localizer["StdReports.RDDtNextYear"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.PresentDay, LangTools.LC.Localizer["StdReports.RDDtPresentDay"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.PresentWeek, LangTools.LC.Localizer["StdReports.RDDtPresentWeek"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.PresentMonth, LangTools.LC.Localizer["StdReports.RDDtPresentMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.PresentBilMonth, LangTools.LC.Localizer["StdReports.RDDtPresentBilMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.PresentYear, LangTools.LC.Localizer["StdReports.RDDtPresentYear"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.EndOfPresentDay, LangTools.LC.Localizer["StdReports.RDDtEndOfPresentDay"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.EndOfPresentWeek, LangTools.LC.Localizer["StdReports.RDDtEndOfPresentWeek"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.EndOfPresentMonth, LangTools.LC.Localizer["StdReports.RDDtEndOfPresentMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.EndOfPresentBilMonth, LangTools.LC.Localizer["StdReports.RDDtEndOfPresentBilMonth"]),
																									   new Torlafen.Reports.ReportsCfgCanv.ClassDefDates(Torlafen.Kernel.EReportDefDates.EndOfPresentYear, LangTools.LC.Localizer["StdReports.RDDtEndOfPresentYear"])
																								   };
			// Calling this twice would add the options again, which is why it runs only from
			// InitContent.
			items.AddRange(items_c);
		}//FillComboBox
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent () {
			// Created before the ComboReports controls, which receive it in their constructors.
			this.components = new System.ComponentModel.Container();
			this.LabelSymbReport = new System.Windows.Forms.Label();
			this.LabelDate = new System.Windows.Forms.Label();
			this.LabelParent = new System.Windows.Forms.Label();
			this.CBDateDefault = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			// Passing components to the ComboReports constructor lets Dispose release this control
			// together with the container.
			this.CBReports = new Torlafen.CommonComp.ComboReports(this.components, true);
			this.CBParent = new Torlafen.CommonComp.ComboReports(this.components, true);
			this.SuspendLayout();
			// 
			// LabelSymbReport
			// 
			this.LabelSymbReport.Location = new System.Drawing.Point(21, 18);
			this.LabelSymbReport.Name = "LabelSymbReport";
			this.LabelSymbReport.Size = new System.Drawing.Size(100, 20);
			this.LabelSymbReport.TabIndex = 1;
			this.LabelSymbReport.Text = "Symbol raportu";
			this.LabelSymbReport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelDate
			// 
			this.LabelDate.Location = new System.Drawing.Point(21, 46);
			this.LabelDate.Name = "LabelDate";
			this.LabelDate.Size = new System.Drawing.Size(100, 20);
			this.LabelDate.TabIndex = 2;
			this.LabelDate.Text = "Data początkowa";
			this.LabelDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelParent
			// 
			this.LabelParent.Location = new System.Drawing.Point(21, 74);
			this.LabelParent.Name = "LabelParent";
			this.LabelParent.Size = new System.Drawing.Size(100, 20);
			this.LabelParent.TabIndex = 3;
			this.LabelParent.Text = "Importuj z";
			this.LabelParent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBDateDefault
			// 
			this.CBDateDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CBDateDefault.DisplayMember = "Text";
			this.CBDateDefault.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			// DropDownList prevents free text, so SelectedIndex is either -1 or points at one of
			// the added options.
			this.CBDateDefault.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBDateDefault.FormattingEnabled = true;
			this.CBDateDefault.ItemHeight = 14;
			this.CBDateDefault.Location = new System.Drawing.Point(127, 46);
			this.CBDateDefault.Name = "CBDateDefault";
			this.CBDateDefault.Size = new System.Drawing.Size(316, 20);
			this.CBDateDefault.TabIndex = 1;
			// Keeps CBParent's enabled state in step with the chosen date option.
			this.CBDateDefault.SelectedIndexChanged += new System.EventHandler(this.CBDateDefault_SelectedIndexChanged);
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 113);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(470, 48);
			this.okCancelLogo1.TabIndex = 3;
			// ClickOk, not a plain button click, triggers the validation and the filling of
			// Result.
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
			// 
			// CBReports
			// 
			this.CBReports.BackColor = System.Drawing.SystemColors.Window;
			// 
			// 
			// 
			this.CBReports.BackgroundStyle.Class = "TextBoxBorder";
			this.CBReports.ButtonDropDown.Visible = true;
			this.CBReports.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.CBReports.Location = new System.Drawing.Point(127, 18);
			this.CBReports.Name = "CBReports";
			this.CBReports.Size = new System.Drawing.Size(316, 23);
			this.CBReports.Symbol = "";
			this.CBReports.TabIndex = 4;
			// 
			// CBParent
			// 
			this.CBParent.BackColor = System.Drawing.SystemColors.Window;
			// 
			// 
			// 
			this.CBParent.BackgroundStyle.Class = "TextBoxBorder";
			this.CBParent.ButtonDropDown.Visible = true;
			this.CBParent.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.CBParent.Location = new System.Drawing.Point(127, 74);
			this.CBParent.Name = "CBParent";
			this.CBParent.Size = new System.Drawing.Size(316, 23);
			this.CBParent.Symbol = "";
			this.CBParent.TabIndex = 5;
			// 
			// FCfgDefDates
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(470, 161);
			this.Controls.Add(this.CBParent);
			this.Controls.Add(this.CBReports);
			this.Controls.Add(this.CBDateDefault);
			this.Controls.Add(this.LabelParent);
			this.Controls.Add(this.LabelDate);
			this.Controls.Add(this.LabelSymbReport);
			this.Controls.Add(this.okCancelLogo1);
			// A fixed, centered dialog with no minimize, maximize or taskbar entry, meant to be
			// shown modally over its parent.
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FCfgDefDates";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edycja ustawień początkowych raportu";
			this.ResumeLayout(false);

		}
		#endregion

		private void CBDateDefault_SelectedIndexChanged(object sender, EventArgs e) {
			// Only ImportFromReport at index 0 enables the parent choice. With index -1 (no
			// selection) or any other option, CBParent is disabled.
			this.CBParent.Enabled = this.CBDateDefault.SelectedIndex == 0;
		}
	}//class FCfgDefDates
}//namespace Torlafen.Reports
