/*
 * Hosts the RAZ_PO alarm report as a dockable form with a parameter panel, a table document per
 * report and, on request, a chart document. OnNewReport creates a fresh RazPoDataSet, registers it
 * as the active report and opens its table view. CreateNewChart wires a RazPoChart to the same
 * data set and its parameters. The auto-generation button serializes the current parameters and
 * hands them to an auto-report dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dundas.Charting.WinControl;

using WeifenLuo.WinFormsUI.Docking;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Alarms
{
  public class RazPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {

    #region Private DECLARATIONS
    /// <summary>
    /// Static, so every RazPoForm instance shares one FormInfo, and setting Info on one form
    /// changes it for all of them.
    /// </summary>
    static private Torlafen.Plugins.FormInfo mFormInfo = null;
    private System.ComponentModel.IContainer components = null;
    #endregion
    #region CTORS
    public RazPoForm()
      : base("RAZ_PO")
    {
      InitializeComponent();
      Localize();

      BItemAutoGen.Visible = true;
      BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);
    } /* RazPoForm() */

    #endregion
    #region PUBLIC METHODS
    public override bool InitContent()
    {
      // The parameter panel is created before base.InitContent runs, so the base initialization
      // works with this report's panel.
      ParamPanel = new RazPoParams();
      return base.InitContent();
    }
    /// <summary>
    /// Load localized resources.
    /// </summary>
    public override void Localize()
    {
      base.Localize();

      if (LangTools.LC.Localizer != null)
      {
        this.Text = LangTools.LC.Localizer["StdReports.RazPoForm"];
      }
    } /* Localize() */
    #endregion
    #region IFormPlugin
    public Torlafen.Plugins.FormInfo Info
    {
      set { mFormInfo = value; }
      get { return mFormInfo; }
    }
    #endregion
    #region IFormInitialize
    public Icon FormIcon
    {
      get { return this.Icon; }
    }
    public System.Collections.Generic.Dictionary<Torlafen.Plugins.EFormImage, Image> FormImages
    {
      // No extra images are supplied, and callers receive null rather than an empty dictionary.
      get { return null; }
    }
    #endregion
    #region PROTECTED METHODS
    protected override void OnNewReport(object sender, EventArgs e)
    {
      ReportElements rep = new ReportElements();
      rep.DataSet = new RazPoDataSet();
      // The data set's caption and symbol both take the form's symbol, which is also what the
      // parameter panel and the status label use below.
      rep.DataSet.Caption = Symbol;
      rep.DataSet.Symbol = Symbol;
      rep.DataSet.Title = null;
      Reports.Add(rep);

      rep.Index = LastIndex;
      ActRepData = rep;

      // The table document opens at once, while the chart is created separately through
      // CreateNewChart.
      CreateNewDocument(rep);
      ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

      ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
      base.OnNewReport(sender, e);
    } /* OnNewReport() */

    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      IReportParameters param = repData.DataSet.Parameters;

      return new RepViewHeader(repData, "");
    }

    protected override void CreateNewDocument(ReportElements rep)
    {
      RazPoTable tableView = new RazPoTable(this);
      // Tab titles join the localized word with the report index, so the table tab for report 2
      // reads as that word followed by 2.
      tableView.Text = String.Format("{0} {1}", LangTools.LC.Localizer["StdReports.TableTab"], rep.Index);
      tableView.ReportData = (RazPoDataSet)rep.DataSet;
      tableView.InitContent();

      rep.TableView = tableView;

      tableView.Show(DocPanel);
    }
    protected override void CreateNewChart(ReportElements rep)
    {
      RazPoChart chartView = new RazPoChart(this);
      chartView.Text = String.Format("{0} {1}", LangTools.LC.Localizer["StdReports.ChartTab"], rep.Index);

      // Order matters here. The data set is assigned before InitContent binds to its ChartTable,
      // and SetContent comes afterwards to fill the header from the report's parameters and
      // rebind.
      chartView.DataSet = (RazPoDataSet)rep.DataSet;
      chartView.InitContent();

      rep.ChartView = chartView;

      chartView.SetContent(rep.DataSet.Parameters);

      chartView.Show(DocPanel);
    }
    #endregion
    #region PRIVATE METHODS
    private void BItemAutoGen_Click(object sender, EventArgs e)
    {
      // The as-cast yields null if the panel holds another parameter type, and the click then does
      // nothing.
      RazPoParamsObj prms = ParamPanel.Parameters as RazPoParamsObj;

      if (prms == null)
        return;

      FormAutoGenParams dlg = new FormAutoGenParams(prms.Serialize(), Symbol);

      // Only a confirmed dialog passes its settings to AddedRepMessageBox, and any other result
      // discards them.
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        AutoRepParams.AddedRepMessageBox(dlg.AutoRepParams);
      }
    } /* BItemAutoGen_Click() */

    #endregion
    #region Dispose ----------------------------------------------------------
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

    #endregion
    #region Designer code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RazPoForm));
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(765, 25);
      // 
      // RazPoForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(765, 552);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "RazPoForm";
      this.Text = "RazPoForm";
      this.ResumeLayout(false);
    }
    #endregion
  } /* class RazPoForm : FBaseDockReport */
}
