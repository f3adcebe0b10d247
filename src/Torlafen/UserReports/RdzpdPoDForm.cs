/*
 * Hosts the report in a docking window: the constructor passes the report key "RDZPD_POD" to the
 * base form, and InitContent installs the parameter panel. Each new report gets a fresh
 * RdzpdPoDDataSet wrapped in ReportElements, is registered in Reports and made active, and then
 * opens a table tab bound to that data set. CreateNewChart builds a chart tab the same way.
 */
using Torlafen.DBTools;
using Torlafen.FleetMgr;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Reports.Properties;
using Torlafen.UserReports;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FentaTo.Log;
using WeifenLuo.WinFormsUI.Docking;

namespace Torlafen.UserReports
{
  public class RdzpdPoDForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {
    /// <summary>
    /// Static, so every instance of this form shares one FormInfo.
    /// </summary>
    static FormInfo mFormInfo;
    private System.ComponentModel.IContainer components = null;

    public RdzpdPoDForm()
      : base("RDZPD_POD")
    {
      InitializeComponent();
      Icon = Torlafen.Reports.Properties.Resources.ReportFuel16ico;
      Localize();
    }

    public override bool InitContent()
    {
      ParamPanel = (IReportParams) new RdzpdPoDParams();
      return base.InitContent();
    }

    public override void Localize()
    {
      base.Localize();
      // Without a localizer, the designer title is kept.
      if (LC.Localizer == null)
        return;

      Text = LC.Localizer["StdReports.FReportRdzpdPoD"];
    }

    #region IFormPlugin Members

    public FormInfo Info
    {
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    #endregion

    #region IFormInitialize Members

    public Icon FormIcon
    {
      get { return Icon; }
    }

    public Dictionary<EFormImage, Image> FormImages
    {
      get { return null; }
    }

    protected override void OnNewReport(object sender, EventArgs e)
    {
      ReportElements rep = new ReportElements();
      rep.DataSet = new RdzpdPoDDataSet();
      rep.DataSet.Caption = Symbol;
      rep.DataSet.Symbol = Symbol;
      rep.DataSet.Title = null;
      Reports.Add(rep);
      // The index is assigned after the report is added and is used in the tab captions.
      rep.Index = LastIndex;
      ActRepData = rep;
      CreateNewDocument(rep);

      // Default dates are chosen by the report's symbol before the base handler runs.
      ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
      ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
      base.OnNewReport(sender, e);
    }

    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      // The header shows the vehicle name taken from the report's parameters.
      RdzpdPoDParamsObj param = repData.DataSet.Parameters as RdzpdPoDParamsObj;
      RepViewHeader head = new RepViewHeader(
        repData,
        LC.Localizer["StdReports.Vehicle__"] + param.VehicleName,
        true);

      return head;
    }

    /// <summary>
    /// Создает новый объект таблицы отчета
    /// </summary>
    protected override void CreateNewDocument(ReportElements rep)
    {
      RdzpdPoDTable rdzpdPoD = new RdzpdPoDTable(this);
      rdzpdPoD.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
      rdzpdPoD.ReportData = (RdzpdPoDDataSet)rep.DataSet;
      rdzpdPoD.InitContent();
      rep.TableView = rdzpdPoD;
      rdzpdPoD.Show(DocPanel);
    }

    protected override void CreateNewChart(ReportElements rep)
    {
      RdzpdPoDChart rdzpdPoD = new RdzpdPoDChart(this);
      rdzpdPoD.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
      rdzpdPoD.DataSet = (RdzpdPoDDataSet)rep.DataSet;
      rdzpdPoD.InitContent();
      rep.ChartView = rdzpdPoD;
      // The chart receives the data set's current parameters after InitContent.
      rdzpdPoD.SetContent(rep.DataSet.Parameters);
      rdzpdPoD.Show(DocPanel);
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(753, 25);
      // 
      // DocPanel
      // 
      this.DocPanel.Size = new System.Drawing.Size(753, 502);
      // 
      // RdzpdPoDForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(753, 552);
      this.Name = "RdzpdPoDForm";
      this.Text = "RdzpdPoDForm";
      this.ResumeLayout(false);
    }
  }
}
