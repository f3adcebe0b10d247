/*
 * Shows the fuel tank changes of one vehicle as a table report and lets the user act on single
 * rows. RsltPoParamsObj carries the date range, vehicle and tank options. RsltPoTable builds its
 * columns and context menu in InitContent, then fills rows from ReportData.EntryTable when
 * SetContent receives those parameters, so ReportData must be set before SetContent runs. Selected
 * rows are turned into parameters for follow-up reports or map data, or are accepted or discarded.
 * Accepting or discarding updates the row's tag list and colour in place.
 */
namespace Torlafen.Reports
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  using System;
  using System.Data;
  using System.Drawing;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.ComponentModel;

  using XPTable.Models;
  using XPTable.Renderers;

  using Torlafen.Kernel;
  using Torlafen.Utils;
  using Torlafen.CommonComp;
  using Torlafen.DataTypes;
  using Torlafen.LangTools;
  using Torlafen.Maps;
  using FentaTo;

  using Torlafen.ResData.Properties;
  using Torlafen.ResData;


  /// <summary>
  /// Report parameters for the fuel change table; the default constructor covers today's time, no
  /// vehicle (MOID -1), the main tank only and accepted changes only.
  /// </summary>
  public class RsltPoParamsObj : IReportParameters
  {
    public int IdFuelChange { get; set; } = -1;

    public RsltPoParamsObj()
    {
      DateStart = DateTime.Now;
      DateStop = DateTime.Now;
      VehicleName = "";
      MOID = -1;
      MainTank = true;
      OtherTank = false;
      ViewOptions = FuelViewOptions.optOnlyAccepted;
      IdFuelChange = -1;
    }

    /// <summary>
    /// Copies every field.
    /// </summary>
    public RsltPoParamsObj(RsltPoParamsObj obj)
    {
      DateStart = obj.DateStart;
      DateStop = obj.DateStop;
      RapName = obj.RapName;
      VehicleName = obj.VehicleName;
      MOID = obj.MOID;
      ViewOptions = obj.ViewOptions;
      MainTank = obj.MainTank;
      OtherTank = obj.OtherTank;
      IdFuelChange = obj.IdFuelChange;
    }

    public DateTime DateStart { get; set; }
    public DateTime DateStop { get; set; }
    public string RapName { get; set; }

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

    public int MOID { get; set; }
    public string VehicleName { get; set; }
    public FuelViewOptions ViewOptions { get; set; }
    public bool MainTank { get; set; }
    public bool OtherTank { get; set; }
  }

  public class RsltPoTable : ReportContent
  {
    /// <summary>
    /// Container created in InitializeComponent for designer-owned components such as TableView,
    /// and released in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      RsltPoHead = new RepHeader();
      TableView = new Torlafen.CommonComp.BrwsTableDs(components);
      ((System.ComponentModel.ISupportInitialize)(TableView)).BeginInit();
      SuspendLayout();
      // 
      // RsltPoHead
      // 
      RsltPoHead.BackColor = System.Drawing.Color.White;
      RsltPoHead.Dock = System.Windows.Forms.DockStyle.Top;
      RsltPoHead.Location = new System.Drawing.Point(0, 0);
      RsltPoHead.MainDescName = "Pojazd";
      RsltPoHead.Name = "RsltPoHead";
      RsltPoHead.Size = new System.Drawing.Size(567, 79);
      RsltPoHead.TabIndex = 5;
      // 
      // TableView
      // 
      TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
      TableView.BackSummary = System.Drawing.Color.Beige;
      TableView.Dock = System.Windows.Forms.DockStyle.Fill;
      TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
      TableView.FullRowSelect = true;
      TableView.GridLines = XPTable.Models.GridLines.Both;
      TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      TableView.IndexCol = -1;
      TableView.IndexNameCol = null;
      TableView.Location = new System.Drawing.Point(0, 79);
      TableView.MultiSelect = true;
      TableView.Name = "TableView";
      TableView.NoItemsText = "";
      TableView.ShowSummary = true;
      TableView.Size = new System.Drawing.Size(567, 475);
      TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
      TableView.TabIndex = 6;
      TableView.Text = "brwsTableDs1";
      TableView.KeyDown += new System.Windows.Forms.KeyEventHandler(TableView_KeyDown);
      // 
      // RsltPoTable
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(567, 554);
      Controls.Add(TableView);
      Controls.Add(RsltPoHead);
      DoubleBuffered = true;
      Name = "RsltPoTable";
      ((System.ComponentModel.ISupportInitialize)(TableView)).EndInit();
      ResumeLayout(false);
    }

    #endregion

    private RepHeader RsltPoHead;
    private Torlafen.CommonComp.BrwsTableDs TableView;
   
    /// <summary>
    /// Source of the rows added by SetContent; it must be assigned before that call or EntryTable
    /// is read from null.
    /// </summary>
    public RsltPoDataSet ReportData { get; set; }
    public RsltPoParamsObj Params { get; set; }

    /// <summary>
    /// InitializeComponent must run before Header and Localize, because both use RsltPoHead, which
    /// it creates.
    /// </summary>
    public RsltPoTable(FBaseDockReport parent): base(parent, ContentType.Table)
    {
      InitializeComponent();
			Header = RsltPoHead;
			Localize();
      mCopyColumnsNames = true;
    }

    public RsltPoTable()
    {
      InitializeComponent();
			Header = RsltPoHead;
			Localize();
      mCopyColumnsNames = true;
    }

    /// <summary>
    /// Sets up the columns in a fixed order, because SetHeadersForElectricVehicle and
    /// SetHeadersForCombustionVehicle later address them by position (1 fuel name, 2 start, 4
    /// change value, 5 stop).
    /// </summary>
    public override bool InitContent()
    {
      BrwsTable = TableView;
      Header = RsltPoHead; 

      Column col;
      // Becomes true only when the location column ends up visible; it decides the row height
      // further down.
      bool hasLocationColumnVisible = false;
      col = AddColumn(new TextColumn(LC.Localizer["StdReports.ColWorker"], 180), "WrkNameHtml");
      col.Renderer = new GTextRenderer(true, GTextWrapMode.HTMLFull);
      // Attaches SetDriverHint so that each worker cell gets a tooltip from its data row.
      TableView.ColumnCustomCell(col, SetDriverHint);
      col = AddColumn(new TextColumn(LC.Localizer["StdReports.ColFuelName"], 100), "ParamName");

      col = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColStartTank"], 100), "start", false);
      col.Alignment = ColumnAlignment.Center;
      col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelOnStart"], 100), "levelStart", false, "F1");
      col.Alignment = ColumnAlignment.Center;

      col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelTankVal"], 100), "changeVal", true, "F1");
      col.Alignment = ColumnAlignment.Center;

      col = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColStopTank"], 100), "stop", false);
      col.Alignment = ColumnAlignment.Center;
      col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelOnStop"], 100), "levelStop", false, "F1");
      col.Alignment = ColumnAlignment.Center;

      col = AddColumn(new BoolColumn(LC.Localizer["StdReports.ColWorkState"], 100), "CntEvent", false);
      col.Alignment = ColumnAlignment.Center;
      ((BoolColumn)col).OnValue = "Tak";
      ((BoolColumn)col).OffValue = "Nie";

      col = AddColumn(new BoolColumn(LC.Localizer["StdReports.ColAccepted"], 100), "accepted", false);
      col.Alignment = ColumnAlignment.Center;
      ((BoolColumn)col).OnValue = "Tak";
      ((BoolColumn)col).OffValue = "Nie";

      // Its HTML renderer can wrap the location over several lines, which is why a visible
      // location column makes the rows taller.
      col = AddColumn(new TextColumn(LC.Localizer["GpsReports.ColPozHtml"], 180), "LocationHtml");
      col.Alignment = ColumnAlignment.Left;
      col.Renderer = new GTextRenderer(true, GTextWrapMode.HTMLFull);
      if(col.Visible)
        hasLocationColumnVisible = true;

      AddItemMenu("ASP_PO", true);
      AddItemMenu("RZZIP_PO", false);

      if (AGS.IsMapsModuleLoaded)
        AddItemMenu("FormReportsMap", false);

      // Only these three user levels get the accept and discard entries; their numeric tags reach
      // AfterMenuClik as the special argument.
      if (AGS.Glob.User.UserLevel == EUserRightLevel.FUserMng || AGS.Glob.User.UserLevel == EUserRightLevel.FRegional || AGS.Glob.User.UserLevel == EUserRightLevel.FVehicleMng)
      {
        AddItemMenu("AcceptChange", LC.Localizer["StdReports.LabelItemAcceptFuelTank"], (int)FuelAgregationDefs.AcceptFuelChange.Accept, Resources.OKCircle16);
        AddItemMenu("DiscardChange", LC.Localizer["StdReports.LabelItemDiscardFuelTank"], (int)FuelAgregationDefs.AcceptFuelChange.Discard, Resources.ErrorCircle16);
      }

      if(AGS.IsMapsModuleLoaded && hasLocationColumnVisible)
      {
        // A value of zero means no line count was loaded yet, so it is read once from
        // configuration with 4 as the default.
        if (AGS.HTMLLines == 0)
          AGS.HTMLLines = AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4);
        // One extra line over the HTML line count, at 16 pixels per line; with the default of 4
        // lines a row is 5 × 16 = 80 pixels high.
        int height = AGS.HTMLLines + 1;
        TableView.TableModel.RowHeight = 16*height;
      }
			else
			{
				// Fixed height used when maps are not loaded or the location column is hidden.
				TableView.TableModel.RowHeight = 32;
			}

      TableView.ContextMenuStrip = ContextPopMenu;

      // The row tag lists are read by position in this order elsewhere in the class: 0 object id,
      // 1 start, 2 stop, 3 change value, 4 latitude, 5 longitude, 6 accepted state, 7 fuel change
      // id.
      TableView.IndexNames.Add("idMeasureObject");
      TableView.IndexNames.Add("start");
      TableView.IndexNames.Add("stop");
      TableView.IndexNames.Add("changeVal");
      TableView.IndexNames.Add("latitude");
      TableView.IndexNames.Add("longitude");
      TableView.IndexNames.Add("accepted");
      TableView.IndexNames.Add("idFuelChange");
      ReportElements.SetTableStyle(BrwsTable);

			TableView.RowApperance += new BrwsTableDs.OnRowApperace(OnRowAppearance);
			ContextPopMenu.Opening += new System.ComponentModel.CancelEventHandler(OnPopupMenuOpening);
      
      // Params is still null at this point, so the title contains only the label until SetContent
      // sets it again.
      SetReportTitle();
      ClearContent();
      InitBrwsTableColumnsHints();
      return true;
    }

    private void SetDriverHint(System.Data.DataRow row, Cell cell)
    {
      // Rows with a null source type get no tooltip; any other value is cast to EDriverSourceType
      // for its localized text.
      if (row["sourceType"] != DBNull.Value)
        cell.ToolTipText = ((EDriverSourceType)row["sourceType"]).LocalDescription();
    }

		public override void Localize()
		{
			// With no localizer loaded, the designer text of the header stays in place.
			if(LC.Localizer != null)
			{
				RsltPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
			}
		}

    public override void ClearContent()
    {
      RsltPoHead.ClearContent();
      // Clearing between BeginUpdate and EndUpdate redraws the table once instead of once per row.
      TableView.BeginUpdate();
      TableView.TableModel.Rows.Clear();
      TableView.EndUpdate();
    }

    public override void SetContent(IReportParameters param)
    {
      // A parameters object of another type raises InvalidCastException here.
      Params = (RsltPoParamsObj)param;

      // ToLocalTime treats dates of unspecified kind as UTC, so the header shows local time.
      RsltPoHead.DateFrom = Params.DateStart.ToLocalTime() ;
      RsltPoHead.DateTo = Params.DateStop.ToLocalTime() ;
      RsltPoHead.MainName = Params.VehicleName;
      TableView.BeginUpdate();
      TableView.AddRows(ReportData.EntryTable);
      TableView.EndUpdate();
      SetReportTitle();
    }

    /// <summary>
    /// Builds the parameters of a follow-up report from the tag list of the chosen row; a missing
    /// cache gives null, and other symbols go to the base class.
    /// </summary>
    public override IReportParameters GetParameters(string symbol, object index)
    {
      if (symbol == "ASP_PO")
      {
        if (!(index is System.Collections.IList))
          throw new ArgumentException("Parameter \"index\" is not a IList type.");

        AspPoParamsObj obj = new AspPoParamsObj();
        // The report window is widened by 60 minutes on each side, e.g. a change from 10:00 to
        // 10:30 gives 09:00 to 11:30.
        obj.DateStart = ((DateTime)((System.Collections.IList)index)[1]).AddMinutes(-60);
        obj.DateStop = ((DateTime)((System.Collections.IList)index)[2]).AddMinutes(60);
        obj.MOID = (int)((System.Collections.IList)index)[0];
        MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(CardFiles.fcMeasureObjects) as MeasureObjectsCache;
        if (mCache == null)
          return null;
        obj.VehicleName = mCache.GetItem(obj.MOID).ToString();
        ParametersCache pCache = AGS.CacheMgr.GetCache(CardFiles.fcParameters) as ParametersCache;
        if (pCache == null) return null;
        obj.ParamList = new List<ParameterObjExt>();
        // Only the selected vehicle's fuel level, battery level and virtual fuel level parameters
        // are passed on.
        foreach (ParameterObj p in pCache.Items)
          if (p.IdMObject == obj.MOID)
            if (p.ParamType == ParamTypes.FuelLevelSensor || p.ParamType == ParamTypes.BatteryLevel || p.ParamType == ParamTypes.VirtFuelLevel)
              obj.ParamList.Add(new ParameterObjExt(p));
        obj.IdFuelChange = (int) ((System.Collections.IList) index)[7];
        obj.InitializeParamsLst();
        return obj;
      }
      if (symbol == "RZZIP_PO")
      {
        if (!(index is System.Collections.IList))
          throw new ArgumentException("Parameter \"index\" is not a IList type.");

        RzzipPoParamsObj obj = new RzzipPoParamsObj();
        // Here the window is widened by 20 minutes on each side, e.g. 10:00–10:30 becomes
        // 09:40–10:50, and only fuel level sensors of the vehicle are collected.
        obj.DateStart = ((DateTime)((System.Collections.IList)index)[1]).AddMinutes(-20);
        obj.DateStop = ((DateTime)((System.Collections.IList)index)[2]).AddMinutes(20);
        MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(CardFiles.fcMeasureObjects) as MeasureObjectsCache;
        if (mCache == null)
          return null;
        obj.VehicleName = mCache.GetItem((int)((System.Collections.IList)index)[0]).ToString();
        ParametersCache pCache = AGS.CacheMgr.GetCache(CardFiles.fcParameters) as ParametersCache;
        if (pCache == null) return null;
        obj.ParamList = new List<ParameterObj>();
        foreach (ParameterObj p in pCache.Items)
        {
          if (p.ParamType != ParamTypes.FuelLevelSensor)
            continue;
          if (p.IdMObject != (int)((System.Collections.IList)index)[0])
            continue;
          obj.ParamList.Add(p);
        }
        return obj;
      }
      return base.GetParameters(symbol, index);
    }

    /// <summary>
    /// Turns the selected rows into map points; rows with no tag are skipped without a message.
    /// </summary>
    public override object GetParameters(string symbol, Row[] rows)
    {
      if (symbol == "FormReportsMap")
      {
        RsltPoMapData result = new RsltPoMapData();
        int err = 0;
        foreach (Row r in rows)
        {
          if (r.Tag != null)
          {
            System.Collections.IList l = (System.Collections.IList)r.Tag;
            // Rows missing either coordinate are counted and skipped rather than failing the whole
            // selection.
            if (l[4] == DBNull.Value || l[5] == DBNull.Value)
            {
              err++;
              continue;
            }
            OneFuelChangeParams ch = new OneFuelChangeParams();
            ch.Start = (DateTime)l[1];
            ch.Stop = (DateTime)l[2];
            ch.Value = (float)l[3];
            ch.LonLat.Latitude = (double)l[4];
            ch.LonLat.Longitude = (double)l[5];
            ch.PointName = string.Format(LC.Localizer["StdReports.FuelTankVal"], ch.Value);
            ch.PointDesc = ch.Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm");
            result.ChangeData.Add(ch);
          }
        }

        // One message for all rows without coordinates, shown before the null check, so the user
        // is told even when no point remains.
        if (err > 0)
          TorlafenMessageBox.Show(LC.Localizer["StdReports.EmptyLocalizationForFuel"], LC.Localizer["StdReports.RSLT_PO_Label"]);

        // With no usable point the map gets null instead of an empty result.
        if (result.ChangeData.Count == 0)
          return null;
        result.MOID = Params.MOID;
        result.VehicleName = Params.VehicleName;
        MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(CardFiles.fcMeasureObjects) as MeasureObjectsCache;
        if (mCache == null)
          return null;

        MeasureObjectObj mo = mCache.GetItem(result.MOID);
        result.VehicleRefNr = mo.RefName;
        return result;
      }
      return base.GetParameters(symbol, rows);
    }

    /// <summary>
    /// Acts only when exactly one row is selected and it has a tag; the special value picks accept
    /// or discard.
    /// </summary>
    public override void AfterMenuClik(object special)
    {
      if (BrwsTable.TableModel.Selections.SelectedItems.Length != 1) return;
      Row row = BrwsTable.TableModel.Selections.SelectedItems[0];
      var lst = (System.Collections.IList)row.Tag;
      if (lst == null) return;
      int idFuelChange = (int)lst[7];
      if ((int)special == (int) FuelAgregationDefs.AcceptFuelChange.Accept)
      {
        // The tag and colour change only when the call reports success, so the row stays as it was
        // on failure.
        if (BaseFuelChange.Accept(idFuelChange))
        {
          // Updating position 6 of the tag lets OnPopupMenuOpening and OnRowAppearance see the new
          // state without reloading.
          lst[6] = (byte)4;
          row.ForeColor = SystemColors.WindowText;
        }
      }
      else
      {
        if (BaseFuelChange.Discard(idFuelChange))
        {
          lst[6] = (byte)0;
          row.ForeColor = Color.OrangeRed;
        }
      }
    }

    /// <summary>
    /// Hides the fuel name column and renames the start, value and stop columns for charging.
    /// </summary>
    public void SetHeadersForElectricVehicle()
    {
      BrwsTable.ColumnModel.Columns[1].Visible = false;
      BrwsTable.ColumnModel.Columns[2].Text = LC.Localizer["StdReports.ChargingStart"];
      BrwsTable.ColumnModel.Columns[4].Text = LC.Localizer["StdReports.ChargeValue"];
      BrwsTable.ColumnModel.Columns[5].Text = LC.Localizer["StdReports.ChargingEnd"];
    }

    /// <summary>
    /// Undoes SetHeadersForElectricVehicle by showing the fuel name column and restoring the tank
    /// labels.
    /// </summary>
    public void SetHeadersForCombustionVehicle()
    {
      BrwsTable.ColumnModel.Columns[1].Visible = true;
      BrwsTable.ColumnModel.Columns[2].Text = LC.Localizer["StdReports.ColStartTank"];
      BrwsTable.ColumnModel.Columns[4].Text = LC.Localizer["StdReports.ColFuelTankVal"];
      BrwsTable.ColumnModel.Columns[5].Text = LC.Localizer["StdReports.ColStopTank"];
    }

    #region Private functions

    private void SetReportTitle()
    {
      ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RSLT_PO_Label"], Params != null ? Params.VehicleName : "");
    }

    /// <summary>
    /// Enables Accept for one selected row in the discarded state, Discard for one selected row in
    /// any other state, and neither when no row or several rows are selected.
    /// </summary>
    private void OnPopupMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      bool st = BrwsTable.TableModel.Selections.SelectedItems.Length == 1;
      bool state = true;
      if(st)
      {
        System.Collections.IList lst = (System.Collections.IList)BrwsTable.TableModel.Selections.SelectedItems[0].Tag;
        if(lst != null)
        {
          var acc = (FuelAgregationDefs.AcceptFuelChange)(byte)lst[6];
          state = acc == FuelAgregationDefs.AcceptFuelChange.Discard || (int)acc == -1;
        }
        else
          st = false;
      }
      foreach (ToolStripItem item in ContextPopMenu.Items)
      {
        if (item.Name == "AcceptChange") item.Enabled = st && state;
        else if (item.Name == "DiscardChange") item.Enabled = st && !state;
      }
    }

    private void TableView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // Ctrl+A selects every row of the table.
      if ((e.Control) && (e.KeyCode == System.Windows.Forms.Keys.A))
        BrwsTable.SelectAllRows();
    }

    /// <summary>
    /// Called for each drawn row; discarded changes are coloured orange red, and rows without a tag
    /// are left unchanged.
    /// </summary>
    private void OnRowAppearance(Row r)
    {
      if(r.Tag == null) return;
      var acc = (FuelAgregationDefs.AcceptFuelChange)(byte)((System.Collections.IList)r.Tag)[6];
      if (acc == FuelAgregationDefs.AcceptFuelChange.Discard || (int)acc == -1)
        r.ForeColor = Color.OrangeRed;
    }

    #endregion Private functions
  }
}
