/*
 * Provides a dockable report window for the RDTP_PO report on top of a base report form, supplying
 * its own parameter panel, dataset type and table view, plus an extra auto-generation toolbar
 * button. Creating a new or series report builds a ReportElements entry, adds it to Reports, makes
 * it active, opens a table document for it, then sets default dates for the symbol. The header
 * text is built from the current vehicle and series info of the active table view. The form info
 * is static, so every instance shares it through the plugin Info property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Utils;

using Torlafen.Kernel;
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
using Torlafen.Reports;

using Torlafen.Plugins;

namespace Torlafen.UserReports {

  public partial class RdtpPoForm: FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize {

    #region private members

    /// <summary>
    /// Static, so a value set through Info on one instance is returned by all instances of this
    /// form.
    /// </summary>
    private static FormInfo mFormInfo = null;

    #endregion

    public RdtpPoForm() : base("RDTP_PO", false) {
      InitializeComponent();
      this.Icon = Properties.Resources.Report;

      Localize();
      // Subtracting the two save flags from 0xffff clears them, which leaves the other toolbar
      // bits set; this works as clearing only because each flag is a single bit inside that mask.
      ButtonsMask = (EToolbarItems)(0xffff - (int)EToolbarItems.ReportSave - (int)EToolbarItems.ReportSaveAs);

      BItemAutoGen.Visible = true;
      BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);
    }

    void BItemAutoGen_Click(object sender, EventArgs e) {
      // If the panel's parameters are not RdtpPoParamsObj, the click does nothing.
      var prms = ParamPanel.Parameters as RdtpPoParamsObj;
      if (prms == null) 
        return;

      // The area flags are read from configuration under the RSLOT_PO path, defaulting to false,
      // and are set before Serialize so the dialog receives them.
      prms.ShowAreas = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false);
      prms.ShowAreasDesc = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreasDesc", false);
      var f = new FormAutoGenParams(prms.Serialize(), Symbol);
      f.ShowDaysAndWeekOnly();
      if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
        // The added auto-report is only announced when the dialog is confirmed with OK.
        AutoRepParams.AddedRepMessageBox(f.AutoRepParams);
      }
    }

    #region Localize

    public override bool InitContent() {
        
      ParamPanel = new RdtpPoParams();

      return base.InitContent();
    }

    public override void Localize() {
      base.Localize();
      if (LC.Localizer != null) {
        this.Text = LC.Localizer["UserReports.RdtpPoForm"];
      }
    }

    #endregion

    #region IFormPlugin

    public FormInfo Info {
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    public System.Drawing.Icon FormIcon {
      get { return this.Icon; }
    }

    public Dictionary<EFormImage, Image> FormImages {
      get { return null; }
    }

    #endregion

    #region Overrides

    #region Обработка событий отчёта

    protected override void OnNewReport(object sender, EventArgs e) {
      var re = new ReportElements();
      re.DataSet = new RdtpPoDataSet();
      re.DataSet.Caption = Symbol;
      re.DataSet.Symbol = this.Symbol;
      re.DataSet.Title = null;

      Reports.Add(re);
      re.Index = LastIndex;
      ActRepData = re;

      // The dataset and Index must already be set, because CreateNewDocument casts DataSet to
      // RdtpPoDataSet and puts Index in the tab caption.
      CreateNewDocument(re);

      ParamPanel.SetDefaultDates(re.DataSet.Symbol);

      ReportStatus.LabelCodeName.Text = re.DataSet.Symbol;
      base.OnNewReport(sender, e);  
    }

    protected override void OnNewSeriesReport(object sender, EventArgs e) {
      var re = new ReportElements();
      re.DataSet = new RdtpPoDataSet();
      re.DataSet.Caption = Symbol;
      re.DataSet.Symbol = this.Symbol;
      re.DataSet.Title = null;

      Reports.Add(re);
      re.Index = LastIndex;
      ActRepData = re;
      // Same steps as OnNewReport, except that SeriesId is set to 1 before the document is
      // created.
      re.SeriesId = 1;

      CreateNewDocument(re);

      ParamPanel.SetDefaultDates(re.DataSet.Symbol);
      ReportStatus.LabelCodeName.Text = re.DataSet.Symbol;
      base.OnNewSeriesReport(sender, e);  
    }

    #endregion

    protected override RepViewHeader FillActiveRepHead(ReportElements repData) {
      IReportParameters prms = repData.DataSet.Parameters;
      var tbl = repData.TableView as RdtpPoTable;
      RepViewHeader hdr = null;
      if (tbl != null) {
        // The placeholders are reordered so the date label comes first, then the series info, then
        // the vehicle label and the current car.
        var s = String.Format("{3}: {2},         {0} {1}", LC.Localizer["StdReports.Vehicle__"],
          tbl.ActCar, tbl.ActSeriesInfo, LC.Localizer["UserReports.HeadLabelDate"]);
        hdr = new RepViewHeader(repData, s, true);
      }
      else {
        // Without an RdtpPoTable view, the header shows only the vehicle label.
        hdr = new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"], true);
      }
      return hdr;
    }

    #region Построение отчётов

    protected override void CreateNewDocument(ReportElements rep) {
      var frm = new RdtpPoTable(this);
      frm.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
      frm.ReportData = (RdtpPoDataSet)rep.DataSet;
      frm.InitContent();
      rep.TableView = frm;
      frm.Show(this.DocPanel);
    }

    /// <summary>
    /// This report builds no chart.
    /// </summary>
    protected override void CreateNewChart(ReportElements rep) {
      
    }

    protected override bool SetDataToView(ReportElements re) {
      // A base failure is passed on as false; otherwise the result is always true, because no
      // further data step is applied to the table.
      if(!base.SetDataToView(re)) return false;

      if (re.TableView != null) {
        var frm = (RdtpPoTable)re.TableView;
      }

      return true;
    }

    #endregion

    public override void EnableButtons(bool enable) {
      // Enabling turns on export, statistics, print, tabs, preview and close; disabling leaves
      // only Close available.
      if(enable)
        base.EnableButtons(EToolbarItems.Excel | EToolbarItems.Statistic | EToolbarItems.Print |
            EToolbarItems.TableTab | EToolbarItems.ChartTab | EToolbarItems.PreView | EToolbarItems.Close);
      else
        base.EnableButtons(EToolbarItems.Close);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Overrides

    #region Designer

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Designer layout sizes the status bar, toolbar and document panel within a 766 by 552 client
    /// area.
    /// </summary>
    private void InitializeComponent() {
        ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
        this.SuspendLayout();
        // 
        // ReportStatus
        // 
        this.ReportStatus.Size = new System.Drawing.Size(766, 25);
        // 
        // ToolBar
        // 
        this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
        this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
        this.ToolBar.Size = new System.Drawing.Size(766, 36);
        // 
        // DocPanel
        // 
        this.DocPanel.Size = new System.Drawing.Size(766, 491);
        // 
        // RdtpPoForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(766, 552);
        this.Name = "RdtpPoForm";
        this.Text = "RdtpPoForm";
        ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
        this.ResumeLayout(false);

      }

      #endregion

  }
}
