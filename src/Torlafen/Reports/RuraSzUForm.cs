/*
 * Dock window for the report-usage statistics of a single user, registered under the symbol
 * `RURASZ_U`. `InitContent` installs the parameter panel. Each new report gets its own
 * `RuraSzUDataSet`, added to the form's report list, and then opens a table document. A chart
 * view, when requested, is bound to the same data set. The header text of the active report is
 * built from the user name in that data set's parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
  /// <summary>
  /// Статистика использования отчетов: отчеты каждого пользователя
  /// </summary>
  public class RuraSzUForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {
    /// <summary>
    /// Static, so all instances of the form share one `FormInfo`.
    /// </summary>
    static FormInfo mFormInfo;
    private IContainer components;

    #region public RuraSzUForm()

    public RuraSzUForm()
      : base("RURASZ_U")
    {
      InitializeComponent();
      Localize();
    }
    #endregion

    public override bool InitContent()
    {
      // `OnNewReport` later calls `SetDefaultDates` on this panel, so `InitContent` must run
      // before any report is created.
      ParamPanel = new RuraSzUParams();
      return base.InitContent();
    }
    #region ILocalizable Members

    public override void Localize()
    {
      base.Localize();
      if (LC.Localizer == null) return;
      Text = LC.Localizer["StdReports.RuraSzUForm"];
    }
    #endregion

    #region IFormPlugin Members

    public FormInfo Info
    {
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    public System.Drawing.Icon FormIcon
    {
      get { return Icon; }
    }

    public Dictionary<EFormImage, Image> FormImages
    {
      get { return null; }
    }
    #endregion
    protected override void OnNewReport(object sender, EventArgs e)
    {
      // The report is registered and set active before `CreateNewDocument`, and the panel's dates
      // are reset afterwards for the new symbol.
      ReportElements rep = new ReportElements();
      rep.DataSet = new RuraSzUDataSet();

      rep.DataSet.Caption = Symbol;
      rep.DataSet.Symbol = Symbol;
      rep.DataSet.Title = null;
      Reports.Add(rep);
      rep.Index = LastIndex;

      ActRepData = rep;
      CreateNewDocument(rep);
      ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

      ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
      base.OnNewReport(sender, e);
    }

    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      // The parameters must be a non-null `RuraSzUParamsObj`; otherwise the `as` gives null and
      // `param.UserName` throws.
      RuraSzUParamsObj param = repData.DataSet.Parameters as RuraSzUParamsObj;
      string head = String.Format("{0}: {1}",
        LC.Localizer["Common.LabUser"],
        param.UserName);

      return new RepViewHeader(repData, head);
    }

    protected override void CreateNewDocument(ReportElements rep)
    {
      RuraSzUTable RuraSzUView = new RuraSzUTable(this);
      RuraSzUView.Text = String.Format("{0} {1}",
        LC.Localizer["StdReports.TableTab"], rep.Index);
      RuraSzUView.ReportData = (RuraSzUDataSet)rep.DataSet;
      RuraSzUView.InitContent();

      rep.TableView = RuraSzUView;
      RuraSzUView.Show(DocPanel);
    }

    protected override void CreateNewChart(ReportElements rep)
    {
      RuraSzUChart RuraSzUDiagram = new RuraSzUChart(this);
      RuraSzUDiagram.Text = String.Format("{0} {1}",
        LC.Localizer["StdReports.ChartTab"], rep.Index);

      // The chart shares the report's data set. `InitContent` binds `ChartTable`, and then
      // `SetContent` fills the header and rebinds.
      RuraSzUDiagram.DataSet = (RuraSzUDataSet)rep.DataSet;
      RuraSzUDiagram.InitContent();

      rep.ChartView = RuraSzUDiagram;
      RuraSzUDiagram.SetContent(rep.DataSet.Parameters);
      RuraSzUDiagram.Show(DocPanel);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuraSzUForm));
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(748, 25);
      // 
      // DocPanel
      // 
      this.DocPanel.Size = new System.Drawing.Size(748, 502);
      // 
      // RuraSzUForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(748, 552);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "RuraSzUForm";
      this.Text = "RuraSzUForm";
      this.ResumeLayout(false);

    }
  }
}
