/*
 * Hosts the report form: each new report gets its own RokSoDataSet and a table document, and a
 * chart is added when requested, all shown in DocPanel. OnNewReport registers the report, opens
 * its table and applies the default dates. CreateNewChart connects the chart to the same data set
 * before initializing it, then passes the parameters to it. An extra toolbar button asks, through
 * FormMessage, for the area map form to be opened.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Kernel;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Reports.Properties;
using FentaTo.Log;

namespace Torlafen.Reports
{
  public class RokSoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {
    /// <summary>
    /// Static, so an Info value set on one instance is seen by every RokSoForm.
    /// </summary>
    private static FormInfo mFormInfo;
    private System.ComponentModel.IContainer components;

    #region Constructors
    public RokSoForm()
      : base("ROK_SO")
    {
      InitializeComponent();
      Localize();
      ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable |
                    EToolbarItems.BItemPreview | EToolbarItems.BItemPrint |
                    EToolbarItems.BItemDoc | EToolbarItems.BItemExcel |
                    EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel |
                    EToolbarItems.BItemHelp | EToolbarItems.BItemPrintAll |
                    EToolbarItems.BItemExportAll | EToolbarItems.BItemGenerateAll |
                    EToolbarItems.BItemMail | EToolbarItems.BItemCsv | EToolbarItems.BItmemXML1;

      
      BItemAddArea.Visible = true;
      BItemAddArea.Click += new EventHandler(this.BItemAddArea_Click);
    }

    /// <summary>
    /// Returns without a message if the map form is not registered, and with a message if the user
    /// lacks access to it.
    /// </summary>
    private void BItemAddArea_Click(Object sender, EventArgs e)
    {
      FormInfo fi = AGS.GetFormByName("FormClientAreasMap");

      if (fi == null)
        return;

      if (!AGS.Glob.User.HasAccessToForm(fi))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK,
                            MessageBoxIconA.Hand);
        return;
      }      

      int? areaIdTmp = 1;

      // The message id combines EMessages.FormWithParam with the target form's id, and areaIdTmp
      // is passed along as the argument. Nothing is sent when no handler is attached.
      if (FormMessage != null)
        FormMessage(this, new FormMessageArgs(1, EFormMessageType.Selected, Info.IdForm, FormMessageArgs.GetId((ushort) EMessages.FormWithParam, (ushort) fi.IdForm), areaIdTmp));

    }

    public override bool InitContent()
    {
      // The parameter panel is assigned before the base initialization runs.
      ParamPanel = new RokSoParams();

      return base.InitContent();
    }

    public override void Localize()
    {
      base.Localize();

      if (LC.Localizer == null)
        return;

      Text = LC.Localizer["StdReports.RokSoForm"];
    }
    #endregion Constructors

    #region IFormInitialize Members

    public FormInfo Info
    {
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    #endregion

    #region IFormPlugin Members

    public System.Drawing.Icon FormIcon
    {
      get { return Icon; }
    }

    public Dictionary<EFormImage, System.Drawing.Image> FormImages
    {
      // No extra images are supplied, so callers receive null.
      get { return null; }
    }
    #endregion

    protected override void OnNewReport(object sender, EventArgs e)
    {
      ReportElements rep = new ReportElements();
      rep.DataSet = new RokSoDataSet();
      rep.DataSet.Caption = Symbol;
      rep.DataSet.Symbol = Symbol;
      rep.DataSet.Title = null;

      Reports.Add(rep);
      // The report is added to Reports and then gets LastIndex as its Index, which also numbers
      // the tab captions.
      rep.Index = LastIndex;

      ActRepData = rep;

      CreateNewDocument(rep);

      // Default dates are applied only after the table document exists, using the data set's
      // symbol.
      ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

      ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

      base.OnNewReport((object)sender, e);
    }


    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      // Requires the parameters to be a RokSoParamsObj. With any other type, p is null and reading
      // VehicleName throws.
      RokSoParamsObj p = repData.DataSet.Parameters as RokSoParamsObj;

      // zmiana formatu tytulu raportu
      return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + p.VehicleName);
    }


    protected override void CreateNewDocument(Torlafen.Reports.ReportElements rep)
    {
      RokSoTable tbl = new RokSoTable(this);
      // The tab caption is the localized table label followed by the report index, for example the
      // label plus " 2" for the second report.
      tbl.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
      ((RokSoTable)tbl).ReportData = (RokSoDataSet)rep.DataSet;
      tbl.InitContent();
      rep.TableView = tbl;
      tbl.Show(DocPanel);
    }

    protected override void CreateNewChart(Torlafen.Reports.ReportElements rep)
    {
      RokSoChart chrt = new RokSoChart(this);
      chrt.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
      // DataSet must be assigned before InitContent, which binds the chart to its ChartTable.
      // SetContent then fills the chart header from the parameters and binds again.
      chrt.DataSet = (RokSoDataSet)rep.DataSet;
      chrt.InitContent();
      rep.ChartView = chrt;
      chrt.SetContent(rep.DataSet.Parameters);
      chrt.Show(DocPanel);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }


    #region StartupConfiguration
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Torlafen.Reports.RokSoForm));
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(762, 25);
      // 
      // DocPanel
      // 
      this.DocPanel.Size = new System.Drawing.Size(762, 502);
      // 
      // RokSoForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(762, 552);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "RokSoForm";
      this.Text = "RokSoForm";
      this.ResumeLayout(false);

    }
    #endregion StartupConfiguration


  }
}
