/*
 * Lists the documents read by BaseDocList for a date range chosen in two pickers, and can print
 * that list or save it as an .xls file. BtnGet_Click checks the range and calls SetContent, which
 * replaces BDCurrent, refills LvDoc and turns the print and export buttons on or off. Print and
 * export share FillPrintHeader and FillPrintTable, which copy the loaded rows into the reused
 * PrintTable. CreatePrintTableColumns has to run before any print or export, and BDCurrent has to
 * be non-null, so a successful read must come before either.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;

using Torlafen.RoutePlanning.Base;

namespace Torlafen.RoutePlanning.Mars
{
	/// <summary>Summary description for FDocList.</summary>
	public class FDocList : System.Windows.Forms.Form
  {
		/// <summary>
		/// Null whenever no list is loaded; print and export return early on null, and a failed
		/// read puts it back to null.
		/// </summary>
		BaseDocList BDCurrent;
		/// <summary>
		/// Built once, then emptied and refilled on each print or export, so rows never pile up
		/// across repeated clicks.
		/// </summary>
		DataTable PrintTable;

    private bool ResizeStart;

		/// <summary>
		/// Opens with an empty list and, as the designer sets them, both print and export buttons
		/// disabled until a read succeeds.
		/// </summary>
		public FDocList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because Localize writes to controls the designer
			// creates.
			Initialize();
		}

		/// <summary>
		/// Localize does not touch PrintTable, but the table must exist before the first print or
		/// export click reaches FillPrintTable.
		/// </summary>
		private void Initialize()
    {
      Localize();
      CreatePrintTableColumns();
    }

    #region Localization
    /// <summary>Translate interface</summary>
    public void Localize()
    {
      // Without a localizer the designer texts stay, but the default date range below is still
      // set.
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["RoutePlan.SendDocTitle"];

        LabelFrom.Text = LC.Localizer["Common.LabelFrom"];
        LabelTo.Text = LC.Localizer["Common.LabelTo"];

        BevelDate.Text = LC.Localizer["ConfigTools.UserLogBevelDate"];
        BevelList.Text = LC.Localizer["RoutePlan.SendDocDesc"];

        BtnGet.Text = LC.Localizer["StdReports.BItemGenerateTitle"];
        BtnPrint.Text = LC.Localizer["Common.Button_Print"];
        // Icons are assigned only inside this branch, so without a localizer the print and export
        // buttons show no image.
        BtnPrint.Image = Torlafen.ResData.Properties.Resources.Printer16;
        BtnExportXLS.Text = LC.Localizer["Common.Button_Export"];
        BtnExportXLS.Image = Torlafen.ResData.Properties.Resources.ExcelExport16;

        SaveToExcelDlg.Title = LC.Localizer["ConfigTools.SaveDialogTitle"];

        // These indices follow the AddRange order in InitializeComponent; column 8 (client number)
        // keeps its designer text.
        LvDoc.Columns[0].Text = LC.Localizer["RoutePlan.DocNr"];
        LvDoc.Columns[1].Text = LC.Localizer["RoutePlan.HDate"];
        LvDoc.Columns[2].Text = LC.Localizer["StatusMod.SendSMSDate"];
        LvDoc.Columns[3].Text = LC.Localizer["UserReports.ContractorShortName"];
        LvDoc.Columns[4].Text = LC.Localizer["UserReports.ColDriver"];
        LvDoc.Columns[5].Text = LC.Localizer["RoutePlan.Patron"];
        LvDoc.Columns[6].Text = LC.Localizer["RoutePlan.PaymentState"];
        LvDoc.Columns[7].Text = LC.Localizer["RoutePlan.Warnings"];
      }

      // Read once so both ends of the default range come from the same instant, even if midnight
      // passes between the two assignments.
      DateTime dt = DateTime.Now;
      // Whole days from midnight a week back to the last second of today; at 14:30 on the 10th
      // this gives the 3rd 00:00:00 to the 10th 23:59:59.
      DateTimeFrom.Value = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0).AddDays(-7);
      DateTimeTo.Value = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59);
    }
    #endregion Localization

    private void BtnPrint_Click(object sender, EventArgs e)
    {
      // Matches the disabled button state; without it FillPrintTable would dereference a null
      // list.
      if (BDCurrent == null)
        return;

      // The header is built first; FillPrintTable then refills the shared table passed to the
      // viewer.
      MSRepViewHeader Header = FillPrintHeader();

      PrintByMSRepView repview = new PrintByMSRepView();
      repview.Print(FillPrintTable(), Header);
    }

    private void BtnExportXLS_Click(object sender, EventArgs e)
    {
      if (BDCurrent == null)
        return;

      // Suggested name is the fixed prefix followed by the two picker dates in the current
      // culture's short format, joined by " - ".
      SaveToExcelDlg.FileName = "Dokumenty wysłane "+DateTimeFrom.Value.ToShortDateString() + " - " + DateTimeTo.Value.ToShortDateString();

      // On cancel nothing is built or written.
      if (SaveToExcelDlg.ShowDialog(this) == DialogResult.OK)
      {
        MSRepViewHeader Header = FillPrintHeader();

        ExportByMSRepView repview = new ExportByMSRepView();
        repview.Export(FillPrintTable(), ExportType.Xls, SaveToExcelDlg.FileName, Header);
        // Shown as soon as Export returns without throwing.
        TorlafenMessageBox.Show("Dokument został zapisany do formatu .xls", "Stan zapisu", 
          MessageBoxButtons.OK, MessageBoxIconA.Information);
      }
    }

    /// <summary>
    /// Public, so other code may call it; it returns null when no list is loaded, which the two
    /// handlers here never reach.
    /// </summary>
    public MSRepViewHeader FillPrintHeader()
    {
      if (BDCurrent == null)
        return null;

      MSRepViewHeader Header = new MSRepViewHeader();
      // The fields set below come after FillMembers, so they are the values the header keeps.
      Header.FillMembers();
      Header.Landscape = false;
      Header.RepSymbol = "MarsDocument";
      // The range comes from the loaded list, not the pickers, so the header matches the printed
      // rows even if the pickers changed since.
      Header.RepParamsLine1 = String.Format("Okres raportu {0} - {1}", BDCurrent.Start.ToString(), BDCurrent.Stop.ToString());
      // The second parameter line is set to an empty string.
      Header.RepParamsLine2 = "";
      return Header;
    }

    /// <summary>
    /// Needs BDCurrent to be non-null; both callers check it first. Contractor short name is shown
    /// in the list but not copied here.
    /// </summary>
    private DataTable FillPrintTable()
    {
      PrintTable.Rows.Clear();
      // Rows keep the order of the loaded list's DataTable.
      foreach (DataRow dr in BDCurrent.DataTable.Rows)
      {
        DataRow new_row = PrintTable.NewRow();
        // Most columns keep their source names; only CreateTime and SendTime are renamed to
        // CreateDate and SendDate.
        new_row["Number"] = dr["Number"];
        new_row["CreateDate"] = dr["CreateTime"];
        new_row["SendDate"] = dr["SendTime"];
        // DBNull copies over unchanged, because new DataColumns allow nulls by default.
        new_row["ClientID"] = dr["ClientID"];
        new_row["Name"] = dr["Name"];
        new_row["Person"] = dr["Person"];
        new_row["Annotation"] = dr["Annotation"];
        new_row["Desc"] = dr["Desc"];
        PrintTable.Rows.Add(new_row);
      }
      return PrintTable;
    }

    private void CreatePrintTableColumns()
    {
      // Columns are appended in call order, so the printed table differs from LvDoc: it has no
      // contractor column and puts the client number last.
      PrintTable = new DataTable("PrintTable");
      AddColumn(this.PrintTable, "Number", Type.GetType("System.String"));
      AddColumn(this.PrintTable, "CreateDate", Type.GetType("System.DateTime"));
      AddColumn(this.PrintTable, "SendDate", Type.GetType("System.DateTime"));
      AddColumn(this.PrintTable, "Name", Type.GetType("System.String"));
      AddColumn(this.PrintTable, "Person", Type.GetType("System.String"));
      AddColumn(this.PrintTable, "Annotation", Type.GetType("System.String"));
      AddColumn(this.PrintTable, "Desc", Type.GetType("System.String"));
      // Values copied into this column must be Int64 or DBNull.
      AddColumn(this.PrintTable, "ClientID", Type.GetType("System.Int64"));
    }

    /// <summary>
    /// Adding a name that already exists in dt makes DataColumnCollection.Add throw; the returned
    /// column is ignored by the calls here.
    /// </summary>
    public DataColumn AddColumn(DataTable dt, string name, Type typ)
    {
      DataColumn DC = new DataColumn(name, typ);
      dt.Columns.Add(DC);
      return DC;
    }

    private void BtnGet_Click(object sender, EventArgs e)
    {
      // A reversed range is refused before any data is read.
      if (DateTimeFrom.Value > DateTimeTo.Value)
      {
        TorlafenMessageBox.Show(LC.Localizer["ConfigTools.UserLogDatesFail"],
          LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return;
      }

      // The wait cursor covers both the read and the list refill.
      this.Cursor = Cursors.WaitCursor;
      // Full picker values are passed, time of day included, so a range that starts and ends at
      // the same instant is accepted.
      SetContent(DateTimeFrom.Value, DateTimeTo.Value);
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Public, so a caller can pass any range directly and skip the reversed-range check in
    /// BtnGet_Click.
    /// </summary>
    public void SetContent(DateTime start, DateTime stop)
    {
      // A fresh list object is made on every call, whether or not the read succeeds.
      BDCurrent = new BaseDocList();

      if (BDCurrent.ReadData(start, stop))
      {
        // The list is emptied only on a successful read; after a failed read the old rows stay but
        // print and export are disabled.
        LvDoc.Items.Clear();

        foreach (DataRow dr in BDCurrent.DataTable.Rows)
        {
          // DBNull.ToString returns an empty string, so null text fields show as blank cells.
          string Number = dr["Number"].ToString();
          // Creation time is cast directly, so it must never be DBNull; send time and client ID
          // may be DBNull and show as empty.
          string CreateDate = ((DateTime)dr["CreateTime"]).ToShortDateString();
          string SendDate = "";
          if (!DBNull.Value.Equals(dr["SendTime"]))
            SendDate = ((DateTime)dr["SendTime"]).ToShortDateString();
          string ClientID = "";
          if (!DBNull.Value.Equals(dr["ClientID"]))
            ClientID = dr["ClientID"].ToString();
          string Name = dr["Name"].ToString();
          string Person = dr["Person"].ToString();
          string Annotation = dr["Annotation"].ToString();
          string Desc = dr["Desc"].ToString();
          // Read for display only; FillPrintTable does not copy this column.
          string ContractorShortName = dr["ContractorShortName"].ToString();

          // Subitems must be added in the same order as the list view columns.
          ListViewItem item = new ListViewItem();
          item.Text = Number;
          item.SubItems.Add(CreateDate);
          item.SubItems.Add(SendDate);
          item.SubItems.Add(ContractorShortName);
          item.SubItems.Add(Name);
          item.SubItems.Add(Person);
          item.SubItems.Add(Annotation);
          item.SubItems.Add(Desc);
          item.SubItems.Add(ClientID);

          LvDoc.Items.Add(item);
        }
        // Enabled only here, so print and export become available after at least one successful
        // read.
        BtnExportXLS.Enabled = true;
        BtnPrint.Enabled = true;
      }
      else
      {
        BtnExportXLS.Enabled = false;
        BtnPrint.Enabled = false;
        // Disposed and cleared so the print and export guards see that no list is loaded.
        BDCurrent.Dispose();
        BDCurrent = null;
      }
    }

    #region Auto-Generated Code

    /// <summary>
    /// Designer components are released only when disposing is true; the base form is disposed on
    /// both paths.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>Required designer variable.</summary>
		private  System.ComponentModel.Container components = null;

    private Torlafen.Kernel.BevelLine BevelDate;
    private DevComponents.DotNetBar.LabelX LabelTo;
    private DevComponents.DotNetBar.LabelX LabelFrom;
    /// <summary>
    /// The designer value is overwritten by Localize when the form is built.
    /// </summary>
    private DevComponents.Editors.DateTimeAdv.DateTimeInput DateTimeTo;
    private DevComponents.Editors.DateTimeAdv.DateTimeInput DateTimeFrom;
    private System.Windows.Forms.Button BtnExportXLS;
    private System.Windows.Forms.Button BtnPrint;
    private System.Windows.Forms.Button BtnGet;
    private Torlafen.Kernel.BevelLine BevelList;
    private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
    /// <summary>
    /// Shown in details view with nine columns, whose AddRange order sets the indices used in
    /// Localize and the subitem order in SetContent.
    /// </summary>
    private System.Windows.Forms.ListView LvDoc;
    private System.Windows.Forms.ColumnHeader ColNum;
    private System.Windows.Forms.ColumnHeader ColCreate;
    private System.Windows.Forms.ColumnHeader ColSend;
    private System.Windows.Forms.ColumnHeader ColName;
    private System.Windows.Forms.ColumnHeader ColPerson;
    private System.Windows.Forms.ColumnHeader ColAnn;
    /// <summary>
    /// Filter and default extension limit the suggested file to .xls.
    /// </summary>
    private System.Windows.Forms.SaveFileDialog SaveToExcelDlg;
    private System.Windows.Forms.ColumnHeader ColDesc;
    private System.Windows.Forms.ColumnHeader ColClientID;
    private System.Windows.Forms.ColumnHeader ColContractorShort;

		/// <summary> Required method for Designer support - do not modify the
		/// contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FDocList));
      this.LabelTo = new DevComponents.DotNetBar.LabelX();
      this.LabelFrom = new DevComponents.DotNetBar.LabelX();
      this.DateTimeTo = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      this.DateTimeFrom = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      this.BtnExportXLS = new System.Windows.Forms.Button();
      this.BtnPrint = new System.Windows.Forms.Button();
      this.BtnGet = new System.Windows.Forms.Button();
      this.LvDoc = new System.Windows.Forms.ListView();
      this.ColNum = new System.Windows.Forms.ColumnHeader();
      this.ColCreate = new System.Windows.Forms.ColumnHeader();
      this.ColSend = new System.Windows.Forms.ColumnHeader();
      this.ColName = new System.Windows.Forms.ColumnHeader();
      this.ColPerson = new System.Windows.Forms.ColumnHeader();
      this.ColAnn = new System.Windows.Forms.ColumnHeader();
      this.ColDesc = new System.Windows.Forms.ColumnHeader();
      this.ColClientID = new System.Windows.Forms.ColumnHeader();
      this.SaveToExcelDlg = new System.Windows.Forms.SaveFileDialog();
      this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
      this.BevelList = new Torlafen.Kernel.BevelLine();
      this.BevelDate = new Torlafen.Kernel.BevelLine();
      this.ColContractorShort = new System.Windows.Forms.ColumnHeader();
      ((System.ComponentModel.ISupportInitialize)(this.DateTimeTo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DateTimeFrom)).BeginInit();
      this.SuspendLayout();
      // 
      // LabelTo
      // 
      // 
      // 
      // 
      this.LabelTo.BackgroundStyle.Class = "";
      this.LabelTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelTo.Location = new System.Drawing.Point(8, 60);
      this.LabelTo.Name = "LabelTo";
      this.LabelTo.Size = new System.Drawing.Size(33, 19);
      this.LabelTo.TabIndex = 19;
      this.LabelTo.Text = "Do:";
      this.LabelTo.TextAlignment = System.Drawing.StringAlignment.Far;
      // 
      // LabelFrom
      // 
      // 
      // 
      // 
      this.LabelFrom.BackgroundStyle.Class = "";
      this.LabelFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelFrom.Location = new System.Drawing.Point(8, 32);
      this.LabelFrom.Name = "LabelFrom";
      this.LabelFrom.Size = new System.Drawing.Size(33, 19);
      this.LabelFrom.TabIndex = 18;
      this.LabelFrom.Text = "Od:";
      this.LabelFrom.TextAlignment = System.Drawing.StringAlignment.Far;
      // 
      // DateTimeTo
      // 
      // 
      // 
      // 
      this.DateTimeTo.BackgroundStyle.Class = "DateTimeInputBackground";
      this.DateTimeTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.DateTimeTo.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
      this.DateTimeTo.ButtonDropDown.Visible = true;
      this.DateTimeTo.Location = new System.Drawing.Point(47, 60);
      // 
      // 
      // 
      this.DateTimeTo.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
      // 
      // 
      // 
      this.DateTimeTo.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
      this.DateTimeTo.MonthCalendar.BackgroundStyle.Class = "";
      this.DateTimeTo.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeTo.MonthCalendar.ClearButtonVisible = true;
      // 
      // 
      // 
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.Class = "";
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.DateTimeTo.MonthCalendar.DisplayMonth = new System.DateTime(2009, 11, 1, 0, 0, 0, 0);
      this.DateTimeTo.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
      this.DateTimeTo.MonthCalendar.MarkedDates = new System.DateTime[0];
      this.DateTimeTo.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
      // 
      // 
      // 
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.Class = "";
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeTo.MonthCalendar.TodayButtonVisible = true;
      this.DateTimeTo.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
      this.DateTimeTo.Name = "DateTimeTo";
      this.DateTimeTo.ShowUpDown = true;
      this.DateTimeTo.Size = new System.Drawing.Size(102, 20);
      this.DateTimeTo.TabIndex = 17;
      this.DateTimeTo.Value = new System.DateTime(2009, 11, 4, 0, 0, 0, 0);
      // 
      // DateTimeFrom
      // 
      // 
      // 
      // 
      this.DateTimeFrom.BackgroundStyle.Class = "DateTimeInputBackground";
      this.DateTimeFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.DateTimeFrom.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
      this.DateTimeFrom.ButtonDropDown.Visible = true;
      this.DateTimeFrom.Location = new System.Drawing.Point(47, 31);
      // 
      // 
      // 
      this.DateTimeFrom.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
      // 
      // 
      // 
      this.DateTimeFrom.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
      this.DateTimeFrom.MonthCalendar.BackgroundStyle.Class = "";
      this.DateTimeFrom.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeFrom.MonthCalendar.ClearButtonVisible = true;
      // 
      // 
      // 
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.Class = "";
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.DateTimeFrom.MonthCalendar.DisplayMonth = new System.DateTime(2009, 11, 1, 0, 0, 0, 0);
      this.DateTimeFrom.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
      this.DateTimeFrom.MonthCalendar.MarkedDates = new System.DateTime[0];
      this.DateTimeFrom.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
      // 
      // 
      // 
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.Class = "";
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeFrom.MonthCalendar.TodayButtonVisible = true;
      this.DateTimeFrom.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
      this.DateTimeFrom.Name = "DateTimeFrom";
      this.DateTimeFrom.ShowUpDown = true;
      this.DateTimeFrom.Size = new System.Drawing.Size(102, 20);
      this.DateTimeFrom.TabIndex = 16;
      this.DateTimeFrom.Value = new System.DateTime(2009, 11, 4, 0, 0, 0, 0);
      // 
      // BtnExportXLS
      // 
      this.BtnExportXLS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnExportXLS.Enabled = false;
      this.BtnExportXLS.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BtnExportXLS.Location = new System.Drawing.Point(762, 56);
      this.BtnExportXLS.Name = "BtnExportXLS";
      this.BtnExportXLS.Size = new System.Drawing.Size(81, 23);
      this.BtnExportXLS.TabIndex = 22;
      this.BtnExportXLS.Text = "Eksport";
      this.BtnExportXLS.UseVisualStyleBackColor = true;
      this.BtnExportXLS.Click += new System.EventHandler(this.BtnExportXLS_Click);
      // 
      // BtnPrint
      // 
      this.BtnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnPrint.Enabled = false;
      this.BtnPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BtnPrint.Location = new System.Drawing.Point(762, 28);
      this.BtnPrint.Name = "BtnPrint";
      this.BtnPrint.Size = new System.Drawing.Size(81, 23);
      this.BtnPrint.TabIndex = 21;
      this.BtnPrint.Text = "Drukuj";
      this.BtnPrint.UseVisualStyleBackColor = true;
      this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
      // 
      // BtnGet
      // 
      this.BtnGet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnGet.Location = new System.Drawing.Point(675, 28);
      this.BtnGet.Name = "BtnGet";
      this.BtnGet.Size = new System.Drawing.Size(81, 23);
      this.BtnGet.TabIndex = 20;
      this.BtnGet.Text = "Generuj";
      this.BtnGet.UseVisualStyleBackColor = true;
      this.BtnGet.Click += new System.EventHandler(this.BtnGet_Click);
      // 
      // LvDoc
      // 
      this.LvDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LvDoc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColNum,
            this.ColCreate,
            this.ColSend,
            this.ColContractorShort,
            this.ColName,
            this.ColPerson,
            this.ColAnn,
            this.ColDesc,
            this.ColClientID});
      this.LvDoc.FullRowSelect = true;
      this.LvDoc.GridLines = true;
      this.LvDoc.Location = new System.Drawing.Point(12, 115);
      this.LvDoc.Name = "LvDoc";
      this.LvDoc.Size = new System.Drawing.Size(850, 413);
      this.LvDoc.TabIndex = 25;
      this.LvDoc.UseCompatibleStateImageBehavior = false;
      this.LvDoc.View = System.Windows.Forms.View.Details;
      // 
      // ColNum
      // 
      this.ColNum.Text = "Nr. dokumentu";
      this.ColNum.Width = 120;
      // 
      // ColCreate
      // 
      this.ColCreate.Text = "Data utworzenia";
      this.ColCreate.Width = 80;
      // 
      // ColSend
      // 
      this.ColSend.Text = "Data wysłania";
      this.ColSend.Width = 80;
      // 
      // ColName
      // 
      this.ColName.Text = "Kierowca";
      this.ColName.Width = 140;
      // 
      // ColPerson
      // 
      this.ColPerson.Text = "Opiekun";
      this.ColPerson.Width = 110;
      // 
      // ColAnn
      // 
      this.ColAnn.Text = "Froma płatności";
      this.ColAnn.Width = 70;
      // 
      // ColDesc
      // 
      this.ColDesc.Text = "Uwagi";
      this.ColDesc.Width = 80;
      // 
      // ColClientID
      // 
      this.ColClientID.Text = "Nr. klienta";
      // 
      // SaveToExcelDlg
      // 
      this.SaveToExcelDlg.DefaultExt = "xls";
      this.SaveToExcelDlg.Filter = "Excel file (*.xls)|*.xls";
      // 
      // okCancelLogo1
      // 
      this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.okCancelLogo1.Location = new System.Drawing.Point(0, 534);
      this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.okCancelLogo1.Name = "okCancelLogo1";
      this.okCancelLogo1.Size = new System.Drawing.Size(862, 48);
      this.okCancelLogo1.TabIndex = 24;
      // 
      // BevelList
      // 
      this.BevelList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelList.Angle = 90;
      this.BevelList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelList.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelList.Location = new System.Drawing.Point(12, 86);
      this.BevelList.Name = "BevelList";
      this.BevelList.Size = new System.Drawing.Size(855, 23);
      this.BevelList.TabIndex = 23;
      this.BevelList.Text = "Zestawienie wysłanych dokumentów";
      // 
      // BevelDate
      // 
      this.BevelDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelDate.Angle = 90;
      this.BevelDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelDate.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelDate.Location = new System.Drawing.Point(12, 2);
      this.BevelDate.Name = "BevelDate";
      this.BevelDate.Size = new System.Drawing.Size(855, 23);
      this.BevelDate.TabIndex = 15;
      this.BevelDate.Text = "Zakres raportu";
      // 
      // ColContractorShort
      // 
      this.ColContractorShort.Text = "Kontrahent";
      this.ColContractorShort.Width = 80;
      // 
      // FDocList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(862, 582);
      this.Controls.Add(this.LvDoc);
      this.Controls.Add(this.okCancelLogo1);
      this.Controls.Add(this.BevelList);
      this.Controls.Add(this.BtnExportXLS);
      this.Controls.Add(this.BtnPrint);
      this.Controls.Add(this.BtnGet);
      this.Controls.Add(this.LabelTo);
      this.Controls.Add(this.LabelFrom);
      this.Controls.Add(this.DateTimeTo);
      this.Controls.Add(this.DateTimeFrom);
      this.Controls.Add(this.BevelDate);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FDocList";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Dokumenty wysłane";
      ((System.ComponentModel.ISupportInitialize)(this.DateTimeTo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DateTimeFrom)).EndInit();
      this.ResumeLayout(false);

		}


		#endregion  
		#endregion  Auto-Generated Code
	}
}
