/*
 * A settings page for report dates. It edits the billing-month start day and the default
 * start-date choice, both kept in AGS.Config, and the per-report default dates kept in
 * AGS.Reports.ReportDatesList. InitContent fills the combo boxes and must run before SetContent,
 * because SetContent selects combo items by index and by searching their items. GetContent writes
 * only the two combo selections back to configuration. The add, modify and delete buttons change
 * ReportDatesList and the table directly, and each table row's Tag holds the ReportDefaultDates
 * entry it shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils;
using XPTable.Models;

namespace Torlafen.Reports
{
	/// <summary>
	/// Summary description for ReportsCfgCanv.
	/// </summary>
	public class ReportsCfgCanv : UserControl, IConfigCanvas, ILocalizable
	{
		/// <summary>
		/// Pairs an EReportDefDates value with its display text. ToString returns that text so the
		/// combo box shows it, while SetContent and GetContent read ReportDefDates to match or
		/// store the enum value.
		/// </summary>
		internal class ClassDefDates
		{
			private string mName;
			private EReportDefDates mReportDefDates;

			public ClassDefDates(EReportDefDates dates, string name)
			{
				mName = name;
				mReportDefDates = dates;
			}

			public override string ToString()
			{
				return mName;
			}

			public EReportDefDates ReportDefDates
			{
				get { return mReportDefDates; }
			}
		} 
	
		private Torlafen.Kernel.BevelLine BevelDefault;
		private System.Windows.Forms.Label LabelDateFrom;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBDateDefault;
		private Torlafen.Kernel.BevelLine BevelMonth;
		private Torlafen.Kernel.BevelLine BevelDetails;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBFirstDay;
		private System.Windows.Forms.Label LabelFirstDay;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBLastDay;
		private System.Windows.Forms.Label LabelLastDay;
		private XPTable.Models.Table TableDetails;
		private XPTable.Models.ColumnModel columnModel1;
		private XPTable.Models.TableModel tableModel1;
		private System.Windows.Forms.Button ButDel;
		private System.Windows.Forms.Button ButAdd;
		private System.Windows.Forms.Button ButMod;
		private XPTable.Models.TextColumn ColReport;
		private XPTable.Models.TextColumn ColParent;
		private XPTable.Models.TextColumn ColDatesT;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructor, Dispose, InitializeComponent
		/// <summary>
		/// Localize runs after InitializeComponent because it sets Text on the controls created
		/// there. If LC.Localizer is null it returns early and the designer texts stay.
		/// </summary>
		public ReportsCfgCanv()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Localize();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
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
			this.LabelDateFrom = new System.Windows.Forms.Label();
			this.CBDateDefault = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.CBFirstDay = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.LabelFirstDay = new System.Windows.Forms.Label();
			this.CBLastDay = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.LabelLastDay = new System.Windows.Forms.Label();
			this.TableDetails = new XPTable.Models.Table();
			this.columnModel1 = new XPTable.Models.ColumnModel();
			this.ColReport = new XPTable.Models.TextColumn();
			this.ColDatesT = new XPTable.Models.TextColumn();
			this.ColParent = new XPTable.Models.TextColumn();
			this.tableModel1 = new XPTable.Models.TableModel();
			this.ButDel = new System.Windows.Forms.Button();
			this.ButAdd = new System.Windows.Forms.Button();
			this.ButMod = new System.Windows.Forms.Button();
			this.BevelDetails = new Torlafen.Kernel.BevelLine();
			this.BevelMonth = new Torlafen.Kernel.BevelLine();
			this.BevelDefault = new Torlafen.Kernel.BevelLine();
			((System.ComponentModel.ISupportInitialize)(this.TableDetails)).BeginInit();
			this.SuspendLayout();
			// 
			// LabelDateFrom
			// 
			this.LabelDateFrom.Location = new System.Drawing.Point(28, 32);
			this.LabelDateFrom.Name = "LabelDateFrom";
			this.LabelDateFrom.Size = new System.Drawing.Size(108, 16);
			this.LabelDateFrom.TabIndex = 19;
			this.LabelDateFrom.Text = "Data początkowa";
			// 
			// CBDateDefault
			// 
			this.CBDateDefault.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.CBDateDefault.DisplayMember = "Text";
			this.CBDateDefault.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBDateDefault.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBDateDefault.FormattingEnabled = true;
			this.CBDateDefault.ItemHeight = 14;
			this.CBDateDefault.Location = new System.Drawing.Point(142, 29);
			this.CBDateDefault.Name = "CBDateDefault";
			this.CBDateDefault.Size = new System.Drawing.Size(299, 20);
			this.CBDateDefault.TabIndex = 0;
			// 
			// CBFirstDay
			// 
			this.CBFirstDay.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBFirstDay.DisplayMember = "Text";
			this.CBFirstDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBFirstDay.FormattingEnabled = true;
			this.CBFirstDay.ItemHeight = 14;
			this.CBFirstDay.Location = new System.Drawing.Point(93, 79);
			this.CBFirstDay.Name = "CBFirstDay";
			this.CBFirstDay.Size = new System.Drawing.Size(85, 20);
			this.CBFirstDay.TabIndex = 1;
			this.CBFirstDay.SelectedIndexChanged += new System.EventHandler(this.CBFirstDay_SelectedIndexChanged);
			// 
			// LabelFirstDay
			// 
			this.LabelFirstDay.Location = new System.Drawing.Point(28, 82);
			this.LabelFirstDay.Name = "LabelFirstDay";
			this.LabelFirstDay.Size = new System.Drawing.Size(59, 16);
			this.LabelFirstDay.TabIndex = 25;
			this.LabelFirstDay.Text = "Początek";
			// 
			// CBLastDay
			// 
			this.CBLastDay.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.CBLastDay.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBLastDay.DisplayMember = "Text";
			this.CBLastDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBLastDay.FormattingEnabled = true;
			this.CBLastDay.ItemHeight = 14;
			this.CBLastDay.Location = new System.Drawing.Point(250, 79);
			this.CBLastDay.Name = "CBLastDay";
			this.CBLastDay.Size = new System.Drawing.Size(191, 20);
			this.CBLastDay.TabIndex = 2;
			this.CBLastDay.Visible = false;
			// 
			// LabelLastDay
			// 
			this.LabelLastDay.Location = new System.Drawing.Point(195, 82);
			this.LabelLastDay.Name = "LabelLastDay";
			this.LabelLastDay.Size = new System.Drawing.Size(49, 16);
			this.LabelLastDay.TabIndex = 27;
			this.LabelLastDay.Text = "Koniec";
			this.LabelLastDay.Visible = false;
			// 
			// TableDetails
			// 
			this.TableDetails.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.TableDetails.ColumnModel = this.columnModel1;
			this.TableDetails.EnableWordWrap = true;
			this.TableDetails.FullRowSelect = true;
			this.TableDetails.GridLines = XPTable.Models.GridLines.Both;
			this.TableDetails.Location = new System.Drawing.Point(16, 129);
			this.TableDetails.Name = "TableDetails";
			this.TableDetails.NoItemsText = "";
			this.TableDetails.Size = new System.Drawing.Size(425, 207);
			this.TableDetails.TabIndex =3;
			this.TableDetails.TableModel = this.tableModel1;
			this.TableDetails.Text = "table1";
			// 
			// columnModel1
			// 
			this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
																			   this.ColReport,
																			   this.ColDatesT,
																			   this.ColParent});
			// 
			// ColReport
			// 
			this.ColReport.Text = "Raport";
			this.ColReport.Width = 160;
			// 
			// ColDatesT
			// 
			this.ColDatesT.Text = "Data początkowa";
			this.ColDatesT.Width = 175;
			// 
			// ColParent
			// 
			this.ColParent.Text = "Importuj z";
			// 
			// tableModel1
			// 
			this.tableModel1.RowHeight = 18;
			// 
			// ButDel
			// 
			this.ButDel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this.ButDel.Image = global::Torlafen.Reports.Properties.Resources.Delete16;
			this.ButDel.Location = new System.Drawing.Point(415, 342);
			this.ButDel.Name = "ButDel";
			this.ButDel.Size = new System.Drawing.Size(26, 26);
			this.ButDel.TabIndex = 6;
			this.ButDel.UseVisualStyleBackColor = true;
			this.ButDel.Click += new System.EventHandler(this.ButDel_Click);
			// 
			// ButAdd
			// 
			this.ButAdd.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this.ButAdd.Image = global::Torlafen.Reports.Properties.Resources.Add16;
			this.ButAdd.Location = new System.Drawing.Point(351, 342);
			this.ButAdd.Name = "ButAdd";
			this.ButAdd.Size = new System.Drawing.Size(26, 26);
			this.ButAdd.TabIndex = 4;
			this.ButAdd.UseVisualStyleBackColor = true;
			this.ButAdd.Click += new System.EventHandler(this.ButAdd_Click);
			// 
			// ButMod
			// 
			this.ButMod.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this.ButMod.Image = global::Torlafen.Reports.Properties.Resources.ContactEdit16;
			this.ButMod.Location = new System.Drawing.Point(383, 342);
			this.ButMod.Name = "ButMod";
			this.ButMod.Size = new System.Drawing.Size(26, 26);
			this.ButMod.TabIndex = 5;
			this.ButMod.UseVisualStyleBackColor = true;
			this.ButMod.Click += new System.EventHandler(this.ButMod_Click);
			// 
			// BevelDetails
			// 
			this.BevelDetails.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.BevelDetails.Angle = 90;
			this.BevelDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.BevelDetails.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelDetails.Location = new System.Drawing.Point(16, 105);
			this.BevelDetails.Name = "BevelDetails";
			this.BevelDetails.Size = new System.Drawing.Size(425, 18);
			this.BevelDetails.TabIndex = 24;
			this.BevelDetails.Text = "Ustawienia szczegółowe";
			// 
			// BevelMonth
			// 
			this.BevelMonth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.BevelMonth.Angle = 90;
			this.BevelMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.BevelMonth.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelMonth.Location = new System.Drawing.Point(16, 55);
			this.BevelMonth.Name = "BevelMonth";
			this.BevelMonth.Size = new System.Drawing.Size(425, 18);
			this.BevelMonth.TabIndex = 23;
			this.BevelMonth.Text = "Miesiąc rozliczeniowy";
			// 
			// BevelDefault
			// 
			this.BevelDefault.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.BevelDefault.Angle = 90;
			this.BevelDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.BevelDefault.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelDefault.Location = new System.Drawing.Point(16, 3);
			this.BevelDefault.Name = "BevelDefault";
			this.BevelDefault.Size = new System.Drawing.Size(425, 18);
			this.BevelDefault.TabIndex = 18;
			this.BevelDefault.Text = "Ustawienia ogólne";
			// 
			// ReportsCfgCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ButMod);
			this.Controls.Add(this.ButAdd);
			this.Controls.Add(this.ButDel);
			this.Controls.Add(this.TableDetails);
			this.Controls.Add(this.CBLastDay);
			this.Controls.Add(this.LabelLastDay);
			this.Controls.Add(this.CBFirstDay);
			this.Controls.Add(this.LabelFirstDay);
			this.Controls.Add(this.BevelDetails);
			this.Controls.Add(this.BevelMonth);
			this.Controls.Add(this.CBDateDefault);
			this.Controls.Add(this.LabelDateFrom);
			this.Controls.Add(this.BevelDefault);
			this.Name = "ReportsCfgCanv";
			this.Size = new System.Drawing.Size(456, 377);
			((System.ComponentModel.ISupportInitialize)(this.TableDetails)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IConfigCanvas Members

		public string MenuItemName
		{
			get
			{
				return LC.Localizer["StdReports.StdReportsCfgName"];
			}
		}

		/// <summary>
		/// Fills the combo boxes. Call it before SetContent, which selects from these items.
		/// </summary>
		public void InitContent()
		{
			FillComboBoxes();
		}

		public void SetContent()
		{
			// The stored value is a 1-based day, so it is shifted to a 0-based index. For example,
			// a stored 15 gives index 14, the item "15". When the key is missing, the default 1
			// gives index 0. Valid stored values are 1 to 28, matching the 28 items.
			CBFirstDay.SelectedIndex = AGS.Config.GetValue("/Reports/BillingMonth/Start", 1) - 1;
			// When the key is missing, the default is LastMonth. The stored int is cast back to
			// the enum.
			EReportDefDates defDate = (EReportDefDates) AGS.Config.GetValue("/Reports/DefaultStartDate",
				(int)EReportDefDates.LastMonth);
			// The items are ClassDefDates wrappers, so the match is found by comparing each
			// wrapped enum value. If nothing matches, the current selection is left as it was.
			foreach (var item in CBDateDefault.Items)
			{
				if (((ClassDefDates) item).ReportDefDates == defDate)
				{
					CBDateDefault.SelectedItem = item;
					break;
				}
			}

			// Rebuilds the table from the list. Entries whose Dates is NotDefined stay in the list
			// but get no row, and DatesStr is recomputed from Dates so the text follows the
			// current localization.
			TableDetails.TableModel.Rows.Clear();
			foreach (var item in AGS.Reports.ReportDatesList.Values)
			{
				if (item.Dates != EReportDefDates.NotDefined)
				{
					item.DatesStr = GetDatesStr(item.Dates);
					Row row = new Row();
					row.Cells.AddRange(new[]
					                   	{
					                   		new Cell(item.ReportName), new Cell(item.DatesStr), 
					                   		new Cell(item.Parent)
					                   	});
					// The Tag links the row to its list entry. RefreshRow, ButMod_Click and
					// ButDel_Click all rely on it.
					row.Tag = item;
					row.Editable = false;
					TableDetails.TableModel.Rows.Add(row);
				}
			}
		}
		
		/// <summary>
		/// Writes the day back as 1-based, so index 14 is stored as 15. With no selection, an empty
		/// string is stored instead. The per-report entries are not written here, and the method
		/// returns true in every case.
		/// </summary>
		public bool GetContent()
		{
			
			if (CBFirstDay.SelectedIndex >= 0)
				AGS.Config.PutValue("/Reports/BillingMonth/Start", CBFirstDay.SelectedIndex + 1);
			else
				AGS.Config.PutValue("/Reports/BillingMonth/Start", "");

			if (CBDateDefault.SelectedIndex >= 0)
				AGS.Config.PutValue("/Reports/DefaultStartDate", (int)((ClassDefDates)CBDateDefault.SelectedItem).ReportDefDates);
			else
				AGS.Config.PutValue("/Reports/DefaultStartDate", "");

			return true;
		}

		/// <summary>
		/// The object-based overloads throw NotSupportedException. Only the parameterless
		/// SetContent and GetContent pair does work.
		/// </summary>
		public void SetContent(object cnt)
		{
			throw new NotSupportedException();
		}

		public bool GetContent(ref object cnt)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region ILocalizable Members

		public void Localize()
		{
		    if (LC.Localizer == null) return;
			LabelDateFrom.Text = LC.Localizer["StdReports.DDtLabelDateFrom"];
			LabelFirstDay.Text = LC.Localizer["StdReports.DDtLabelFirstDay"];
			LabelLastDay.Text = LC.Localizer["StdReports.DDtLabelLastDay"];
			BevelDefault.Text = LC.Localizer["StdReports.DDtBDefault"];
			BevelDetails.Text = LC.Localizer["StdReports.DDtBDetails"];
			BevelMonth.Text = LC.Localizer["StdReports.DDtBMonth"];
			ColReport.Text = LC.Localizer["StdReports.DDtColReport"];
			ColDatesT.Text = LC.Localizer["StdReports.DDtColDatesT"];
			ColParent.Text = LC.Localizer["StdReports.DDtColParent"];			
		}

		#endregion

		/// <summary>
		/// Offers every EReportDefDates value that GetDatesStr names except ImportFromReport. The
		/// texts use the same localizer keys as GetDatesStr, so the combo and the table show the
		/// same wording.
		/// </summary>
		private void FillComboBoxes()
		{
			CBDateDefault.Items.Clear();
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.ActualDay, 
				LC.Localizer["StdReports.RDDtActualDay"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.ActualWeek,
				LC.Localizer["StdReports.RDDtActualWeek"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.ActualMonth,
				LC.Localizer["StdReports.RDDtActualMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.ActualBilMonth,
				LC.Localizer["StdReports.RDDtActualBilMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.ActualYear,
				LC.Localizer["StdReports.RDDtActualYear"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.LastDay,
				LC.Localizer["StdReports.RDDtLastDay"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.LastWeek,
				LC.Localizer["StdReports.RDDtLastWeek"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.LastMonth,
				LC.Localizer["StdReports.RDDtLastMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.LastBilMonth,
				LC.Localizer["StdReports.RDDtLastBilMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.LastYear,
				LC.Localizer["StdReports.RDDtLastYear"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.NextDay,
				LC.Localizer["StdReports.RDDtNextDay"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.NextWeek,
				LC.Localizer["StdReports.RDDtNextWeek"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.NextMonth,
				LC.Localizer["StdReports.RDDtNextMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.NextBilMonth,
				LC.Localizer["StdReports.RDDtNextBilMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.NextYear,
				LC.Localizer["StdReports.RDDtNextYear"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.PresentDay,
				LC.Localizer["StdReports.RDDtPresentDay"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.PresentWeek,
				LC.Localizer["StdReports.RDDtPresentWeek"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.PresentMonth,
				LC.Localizer["StdReports.RDDtPresentMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.PresentBilMonth,
				LC.Localizer["StdReports.RDDtPresentBilMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.PresentYear,
				LC.Localizer["StdReports.RDDtPresentYear"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.EndOfPresentDay,
				LC.Localizer["StdReports.RDDtEndOfPresentDay"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.EndOfPresentWeek,
				LC.Localizer["StdReports.RDDtEndOfPresentWeek"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.EndOfPresentMonth,
				LC.Localizer["StdReports.RDDtEndOfPresentMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.EndOfPresentBilMonth,
				LC.Localizer["StdReports.RDDtEndOfPresentBilMonth"]));
			CBDateDefault.Items.Add(new ClassDefDates(EReportDefDates.EndOfPresentYear,
				LC.Localizer["StdReports.RDDtEndOfPresentYear"]));

			CBFirstDay.Items.Clear();
			// Only days 1 to 28 are offered, and each of them exists in every month. Item index i
			// holds day i + 1, which SetContent and GetContent depend on.
			for (int i = 1; i <= 28; i++)
				CBFirstDay.Items.Add(i.ToString());
			CBFirstDay.SelectedIndex = 0;

			// The first item is the localized last-day-of-month entry, followed by days 1 to 28,
			// so index i > 0 means day i. This combo is hidden, and nothing in this class reads
			// it.
			CBLastDay.Items.Clear();
			CBLastDay.Items.Add(LC.Localizer["StdReports.LastMonthDay"]);
			for (int i = 1; i <= 28; i++)
				CBLastDay.Items.Add(i.ToString());
			CBLastDay.SelectedIndex = 0;


		}

		/// <summary>
		/// Maps a date choice to its localized text. NotDefined and any value not listed fall to
		/// the default branch and return an empty string.
		/// </summary>
		private string GetDatesStr(EReportDefDates ddt)
		{
			switch (ddt)
			{
				case EReportDefDates.ImportFromReport:
					return LC.Localizer["StdReports.RDDtImportFromReport"];
				case EReportDefDates.ActualDay:
					return LC.Localizer["StdReports.RDDtActualDay"];
				case EReportDefDates.ActualWeek:
					return LC.Localizer["StdReports.RDDtActualWeek"];
				case EReportDefDates.ActualMonth: 
					return LC.Localizer["StdReports.RDDtActualMonth"];
				case EReportDefDates.ActualBilMonth:
					return LC.Localizer["StdReports.RDDtActualBilMonth"];
				case EReportDefDates.ActualYear:
					return LC.Localizer["StdReports.RDDtActualYear"];
				case EReportDefDates.LastDay: 
					return LC.Localizer["StdReports.RDDtLastDay"];
				case EReportDefDates.LastWeek:
					return LC.Localizer["StdReports.RDDtLastWeek"];
				case EReportDefDates.LastMonth:
					return LC.Localizer["StdReports.RDDtLastMonth"];
				case EReportDefDates.LastBilMonth:
					return LC.Localizer["StdReports.RDDtLastBilMonth"];
				case EReportDefDates.LastYear:
					return LC.Localizer["StdReports.RDDtLastYear"];
				case EReportDefDates.NextDay:
					return LC.Localizer["StdReports.RDDtNextDay"];
				case EReportDefDates.NextWeek: 
					return LC.Localizer["StdReports.RDDtNextWeek"];
				case EReportDefDates.NextMonth:
					return LC.Localizer["StdReports.RDDtNextMonth"];
				case EReportDefDates.NextBilMonth:
					return LC.Localizer["StdReports.RDDtNextBilMonth"];
				case EReportDefDates.NextYear:
					return LC.Localizer["StdReports.RDDtNextYear"];
				case EReportDefDates.PresentDay:
					return LC.Localizer["StdReports.RDDtPresentDay"];
				case EReportDefDates.PresentWeek: 
					return LC.Localizer["StdReports.RDDtPresentWeek"];
				case EReportDefDates.PresentMonth: 
					return LC.Localizer["StdReports.RDDtPresentMonth"];
				case EReportDefDates.PresentBilMonth: 
					return LC.Localizer["StdReports.RDDtPresentBilMonth"];
				case EReportDefDates.PresentYear: 
					return LC.Localizer["StdReports.RDDtPresentYear"];
				case EReportDefDates.EndOfPresentDay: 
					return LC.Localizer["StdReports.RDDtEndOfPresentDay"];
				case EReportDefDates.EndOfPresentWeek: 
					return LC.Localizer["StdReports.RDDtEndOfPresentWeek"];
				case EReportDefDates.EndOfPresentMonth: 
					return LC.Localizer["StdReports.RDDtEndOfPresentMonth"];
				case EReportDefDates.EndOfPresentBilMonth: 
					return LC.Localizer["StdReports.RDDtEndOfPresentBilMonth"];
				case EReportDefDates.EndOfPresentYear: 
					return LC.Localizer["StdReports.RDDtEndOfPresentYear"];
				default: return "";
			}
		}


		/// <summary>
		/// Handles three cases after an OK dialog. If the symbol exists with defined dates, the
		/// user is asked before the existing entry is overwritten and its row refreshed. If the
		/// symbol exists but its Dates is NotDefined, it has no row yet, so the entry is filled in
		/// and a row added. If the symbol is absent, form.Result itself becomes the new list entry.
		/// </summary>
		private void ButAdd_Click(object sender, EventArgs e)
		{
			FCfgDefDates form = new FCfgDefDates();
			form.InitContent();
			if (form.ShowDialog() == DialogResult.OK)
			{
				if (AGS.Reports.ReportDatesList.ContainsKey(form.Result.ReportSymbol))
				{
					ReportDefaultDates rdd = AGS.Reports.ReportDatesList[form.Result.ReportSymbol];
					if (rdd.Dates != EReportDefDates.NotDefined)
					{
						if (TorlafenMessageBox.Show(
							String.Format(LC.Localizer["StdReports.CfgReportExists"], form.Result.ReportSymbol),
							LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo,
							MessageBoxIconA.Question) == DialogResult.Yes)
						{
							// Copies fields into the existing entry instead of replacing it, so
							// the row whose Tag references rdd stays linked. Only Dates, Parent
							// and DatesStr are copied, and ReportName is kept.
							rdd.Dates = form.Result.Dates;
							rdd.Parent = form.Result.Parent;
							rdd.DatesStr = form.Result.DatesStr;
							RefreshRow(rdd);
						}
					}
					else
					{
						rdd.Dates = form.Result.Dates;
						rdd.Parent = form.Result.Parent;
						rdd.DatesStr = form.Result.DatesStr;
						AddRow(rdd);
					}
				}
				else
				{
					AGS.Reports.ReportDatesList.Add(form.Result.ReportSymbol, form.Result);
					AddRow(form.Result);
				}
			}
			// Runs whether or not the dialog returned OK.
			form.Dispose();
		}

		/// <summary>
		/// Uses the same cell layout as SetContent: report name, date text, parent. The Tag keeps
		/// the entry so the row can be found again.
		/// </summary>
		private void AddRow(ReportDefaultDates result)
		{
			Row row = new Row();
			row.Cells.AddRange(new[]
			                   	{
			                   		new Cell(result.ReportName), new Cell(result.DatesStr), new Cell(result.Parent)
			                   	});
			row.Tag = result;
			row.Editable = false;
			TableDetails.TableModel.Rows.Add(row);
		}

		/// <summary>
		/// Finds the row by reference equality on its Tag and rewrites all three cells. If no row
		/// holds this entry, nothing changes.
		/// </summary>
		void RefreshRow(ReportDefaultDates result)
		{
			foreach (Row item in TableDetails.TableModel.Rows)
			{
				if ((ReportDefaultDates) item.Tag == result)
				{
					item.Cells[0].Text = result.ReportName;
					item.Cells[1].Text = result.DatesStr;
					item.Cells[2].Text = result.Parent;
					TableDetails.Refresh();
					return;
				}
			}
		}

		/// <summary>
		/// Edits the single selected row. If no row or more than one is selected, it returns
		/// without opening the dialog. After OK, the cells are refreshed from form.Result, and
		/// ReportDatesList is not touched here.
		/// </summary>
		private void ButMod_Click(object sender, EventArgs e)
		{
			FCfgDefDates form = new FCfgDefDates();
			form.InitContent();
			if ( (TableDetails.SelectedItems.Length == 0) || (TableDetails.SelectedItems.Length > 1) ) return;
			Row row = TableDetails.SelectedItems[0];
			if (row == null) return;
			ReportDefaultDates rdd = (ReportDefaultDates) row.Tag;
			form.SetContent(rdd);
			if (form.ShowDialog() == DialogResult.OK)
			{
				row.Cells[0].Text = form.Result.ReportName;
				row.Cells[1].Text = form.Result.DatesStr;
				row.Cells[2].Text = form.Result.Parent;
				TableDetails.Refresh();
			}
			form.Dispose();
		}

		/// <summary>
		/// Works only on a single selected row. It removes the entry from ReportDatesList by its
		/// ReportSymbol and then removes the row itself.
		/// </summary>
		private void ButDel_Click(object sender, EventArgs e)
		{
			if ((TableDetails.SelectedItems.Length == 0) || (TableDetails.SelectedItems.Length > 1)) return;
			Row row = TableDetails.SelectedItems[0];
			if (row == null) return;
			AGS.Reports.ReportDatesList.Remove(((ReportDefaultDates) row.Tag).ReportSymbol);
			TableDetails.TableModel.Rows.Remove(row);
			TableDetails.Refresh();
		}


		private void CBFirstDay_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

        /// <summary>
        /// Maps the interface's Name to the control's own Name property.
        /// </summary>
        string IConfigCanvas.Name
        {
            get { return Name; }
            set { Name = value; }
        }
	}
}
