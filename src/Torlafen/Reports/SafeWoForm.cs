using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;

namespace Torlafen.Reports
{
  /// <summary>
  /// formularz raportu S A F E  -  W O
  /// </summary>
  public class SafeWoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {
    /// <summary>
    /// instancja obiektu z informacją o oknie pluginu
    /// </summary>
    static FormInfo mFormInfo = null;

    /// <summary>
    /// obiekt wyświetlający tabele z danymi raportu
    /// </summary>
    SafeWoTable mSafeWoTable;

    /// <summary>
    /// obiekt do obsługi toolbar-a do wyboru parametrow
    /// </summary>
    SafeWoParams mSafeWoParams;

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// The symbol passed to the base is what OnNewReport copies into the new data set.
    /// </summary>
    public SafeWoForm()
      : base("SAFE_WO")
    {
      // Localize runs after InitializeComponent. The designer sets Text to "SafeWoForm", and
      // Localize replaces it when a localizer exists.
      InitializeComponent();
      Localize();
      this.Icon = Torlafen.ResData.Properties.Resources.ReportFuel16_red1;
      ButtonsMask = FBaseDockReport.EToolbarItems.BItemNew | FBaseDockReport.EToolbarItems.BItemTable |
        FBaseDockReport.EToolbarItems.BItemPreview | FBaseDockReport.EToolbarItems.BItemPrint |
        FBaseDockReport.EToolbarItems.BItemDoc | FBaseDockReport.EToolbarItems.BItemExcel |
        FBaseDockReport.EToolbarItems.BItemGenerate | FBaseDockReport.EToolbarItems.BItemCancel |
        FBaseDockReport.EToolbarItems.BItemHelp | FBaseDockReport.EToolbarItems.BItemPrintAll |
        FBaseDockReport.EToolbarItems.BItemExportAll | FBaseDockReport.EToolbarItems.BItemGenerateAll |
        FBaseDockReport.EToolbarItems.BItemMail | FBaseDockReport.EToolbarItems.BItemCsv |
        FBaseDockReport.EToolbarItems.BItmemXML1;
    }

    #region IFormInitialize Members

    /// <summary>
    /// inicjowanie okna dialogowego raportu
    /// </summary>
    /// <returns>true</returns>
    /// <remarks>
    /// funkcja wywoływana automatycznie przez Dock Managera (odbywa się to w trakcie tworzenia obiektu FBaseDockReport)
    /// </remarks>
    public override bool InitContent()
    {
      // The panel is assigned before base.InitContent runs. mSafeWoParams is set only when the
      // panel is a SafeWoParams.
      ParamPanel = new SafeWoParams();
      SafeWoParams safeWopar = ParamPanel as SafeWoParams;
      if (safeWopar != null)
        mSafeWoParams = safeWopar;
      return base.InitContent();
    }

    /// <summary>
    /// funkcja wywoływana po zmianie ustawień wyświetlania kolumn
    /// </summary>
    private void Par_OnShowHideColumnsBTChanged(bool calcBTCols)
    {
    }

    private void Params_OnUseShiftsChanged(object sender, bool useShifts)
    {
    }

    private void par_OnFilterChanged(object sender, string txt)
    {
    }
    #endregion

    #region ILocalizable Members

    /// <summary>
    /// lokalizacja kontrolek podrzednych
    /// </summary>
    public override void Localize()
    {
      base.Localize();
      if (LC.Localizer != null)
        this.Text = LC.Localizer["StdReports.SAFE_WO_Title"];
    }
    #endregion

    #region IFormPlugin Members

    /// <summary>
    /// zwraca informacje o oknie pluginu
    /// </summary>
    public FormInfo Info
    {
      // The backing field is static, so all instances of the form share the same FormInfo.
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    /// <summary>
    /// zwraca ikonę pluginu
    /// </summary>
    public Icon FormIcon
    {
      get { return this.Icon; }
    }

    /// <summary>
    /// zwraca imagi pluginu
    /// </summary>
    public Dictionary<EFormImage, Image> FormImages
    {
      get
      {
        // This form supplies no extra images and returns null rather than an empty dictionary.
        return null;
      }
    }
    #endregion


    #region //protected
    /// <summary>
    /// funkcja wywoływana przy tworzeniu nowego raportu
    /// </summary>
    /// <param name="sender">obiekt wywołujący</param>
    /// <param name="e"></param>
    protected override void OnNewReport(object sender, EventArgs e)
    {
      // Order matters here. Index is read from LastIndex only after the report is added to
      // Reports. It must be set before CreateNewDocument, which uses it in the tab caption.
      ReportElements re = new ReportElements();
      re.DataSet = new SafeWoDataSet();
      re.DataSet.Caption = this.Symbol;
      re.DataSet.Symbol = this.Symbol;
      re.DataSet.Title = null;
      Reports.Add(re);
      re.Index = LastIndex;
      ActRepData = re;
      CreateNewDocument(re);

      //parametry pobrania raportu (widok korekty dla pojazdow miedzy datami)
      ParamPanel.SetDefaultDates(re.DataSet.Symbol);

      // The status bar shows the report symbol.
      ReportStatus.LabelCodeName.Text = re.DataSet.Symbol;
      base.OnNewReport(sender, e);
    }

    /// <summary>
    /// wypelnienie naglowka raportu
    /// </summary>
    /// <param name="repData"></param>
    /// <returns></returns>
    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      Torlafen.Kernel.IReportParameters p = repData.DataSet.Parameters;
      string descr = "";
      // The header is built with an empty description.
      return new RepViewHeader(repData, descr, true);
    }

    /// <summary>
    /// tworzenie nowego dokumentu na żądanie
    /// </summary>
    /// <param name="rep">obiekt danych raportu</param>
    protected override void CreateNewDocument(ReportElements rep)
    {
      // The data set is cast to SafeWoDataSet, so any other data set type throws
      // InvalidCastException. mSafeWoTable always refers to the last table created.
      SafeWoTable safeWoTable = new SafeWoTable(this);
      safeWoTable.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
      safeWoTable.ReportData = (SafeWoDataSet)rep.DataSet;
      safeWoTable.InitContent();
      rep.TableView = safeWoTable;
      mSafeWoTable = safeWoTable;
      safeWoTable.Show(DocPanel);
    }
    #endregion

    #region Windows Form Designer generated code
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

    /// <summary>
    /// inicjalizacja kontrolki (nie używać pętli)
    /// </summary>
    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(775, 25);
      // 
      // ToolBar
      // 
      this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
      this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
      this.ToolBar.Size = new System.Drawing.Size(775, 36);
      // 
      // DocPanel
      // 
      this.DocPanel.Size = new System.Drawing.Size(775, 491);
      // 
      // SafeWoForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(775, 552);
      this.Name = "SafeWoForm";
      this.Text = "SafeWoForm";
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
