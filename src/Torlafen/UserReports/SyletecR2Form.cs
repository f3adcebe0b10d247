/*
 * Provides a dockable report form for the SYLETEC_R2 symbol. Each new report creates a
 * SyletecR2DataSet and registers it with the form. It then opens a SyletecR2Table document showing
 * that data set and sets default dates in the SyletecR2Params panel. The view header shows the
 * period held in the data set's parameters.
 */
namespace Torlafen.UserReports
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.Reports;
  using Torlafen.Plugins;

  public class SyletecR2Form : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {
    #region Attributes

    /// <summary>
    /// This field is static, so one FormInfo is shared by every instance of this form.
    /// </summary>
    private static FormInfo mFormInfo;

    private System.ComponentModel.IContainer components;

    #endregion Attributes

    public SyletecR2Form()
      : base("SYLETEC_R2")
    {
      InitializeComponent();
      this.Icon = Torlafen.UserReports.Properties.Resources.Report;
      Localize();
      // Only the export, print and cancel toolbar buttons are enabled.
      ButtonsMask = (FBaseDockReport.EToolbarItems.Export | FBaseDockReport.EToolbarItems.Print | FBaseDockReport.EToolbarItems.Cancel);
    }

    public override bool InitContent()
    {
      // The parameter panel is created before base.InitContent runs.
      ParamPanel = new SyletecR2Params();
      return base.InitContent();
    }

    public override void Localize()
    {
      base.Localize();
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["UserReports.FReportSyletecR2"];
      }
    }

    #region IFormPlugin Members

    public FormInfo Info
    {
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    public Icon FormIcon
    {
      get { return this.Icon; }
    }

    public Dictionary<EFormImage, Image> FormImages
    {
      get { return null; }
    }

    #endregion // IFormPlugin Members

    protected override void OnNewReport(object sender, EventArgs e)
    {
      ReportElements lRepElems = new ReportElements();
      lRepElems.DataSet = new SyletecR2DataSet();
      lRepElems.DataSet.Caption = Symbol;
      lRepElems.DataSet.Symbol = Symbol;
      lRepElems.DataSet.Title = null;
      Reports.Add(lRepElems);
      // The index is read from LastIndex after the report is added to Reports, and
      // CreateNewDocument puts it into the tab title.
      lRepElems.Index = LastIndex;
      ActRepData = lRepElems;
      CreateNewDocument(lRepElems);
      ParamPanel.SetDefaultDates(lRepElems.DataSet.Symbol);
      ReportStatus.LabelCodeName.Text = lRepElems.DataSet.Symbol;
      base.OnNewReport(sender, e);
    }

    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      // Parameters of another type give null here and a NullReferenceException below; the period
      // shows dates only, in local time.
      SyletecR2ParamsObj lParam = repData.DataSet.Parameters as SyletecR2ParamsObj;   
      return new RepViewHeader(repData, LC.Localizer["UserReports.Period__"] + lParam.DateStart.ToLocalTime().ToString("yyyy-MM-dd") + " --- " + lParam.DateStop.ToLocalTime().ToString("yyyy-MM-dd"), true);
    }

    protected override void CreateNewDocument(ReportElements rep)
    {
      SyletecR2Table lTableContent = new SyletecR2Table(this);
      lTableContent.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
      lTableContent.ReportData = (SyletecR2DataSet)rep.DataSet;
      // The columns are built before rep.TableView is stored and before the document is shown.
      lTableContent.InitContent();
      rep.TableView = lTableContent;

      lTableContent.Show(DocPanel);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyletecR2Form));
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Location = new System.Drawing.Point(0, 525);
      this.ReportStatus.Size = new System.Drawing.Size(765, 25);
      // 
      // DocPanel
      // 
      this.DocPanel.Size = new System.Drawing.Size(765, 500);
      // 
      // SyletecR2Form
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(765, 550);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "SyletecR2Form";
      this.Text = "SyletecR2Form";
      this.ResumeLayout(false);
    }
  }
}
