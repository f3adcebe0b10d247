using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.ResData;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
  /// <summary>
  /// Formularz raportu zdarzeń obiektów pomiarowych jednostki organizacyjnej. 
  /// </summary>
  public class RfOcAcPoForm: FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {
    #region Pola statyczne

    /// <summary>
    /// Informacje formularza
    /// </summary>
    private static FormInfo mFormInfo;

    #endregion Pola statyczne

    #region Pola prywatne

    private System.ComponentModel.IContainer components;

    #endregion Pola prywatne

    #region Konstruktory

    /// <summary>
    /// Konstruktor klasy RfOcAcPoForm
    /// </summary>
    public RfOcAcPoForm() : base("RFOCAC_PO")
    {
      // Localize runs after InitializeComponent has set the default Text.
      InitializeComponent();
      Localize();
    }

    #endregion Konstruktory

    #region Metody publiczne

    /// <summary>
    /// Inicjuje okno raportu.
    /// </summary>
    public override bool InitContent()
    {
      // OnNewReport calls ParamPanel.SetDefaultDates, so the panel must exist before a report is
      // created.
      ParamPanel = new RfOcAcPoParams();
      return base.InitContent();
    }

    /// <summary>
    /// Metoda tłumaczy nazwy prezentowane na kontrolce
    /// </summary>
    public override void Localize()
    {
      base.Localize();
      if (LC.Localizer != null)
      {
        this.Text = LC.Localizer["StdReports.RfOcAcPoForm"];
      }
    }

    #endregion Metody publiczne

    #region IFormPlugin members

    /// <summary>
    /// Informacje o formularzu przypisane w chwili ładowania listy wtyczek
    /// </summary>
    public FormInfo Info
    {
      // Static, so every instance of this form shares the same FormInfo.
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    /// <summary>
    /// Ikona prezentowania obok nazwy w ustawieniach
    /// </summary>
    public Icon FormIcon
    {
      get { return this.Icon; }
    }

    /// <summary>
    /// Obrazy używane publicznie przez wtyczkę (np. na zakładach)
    /// </summary>
    public Dictionary<EFormImage, Image> FormImages
    {
      // This form publishes no images; callers get null.
      get { return null; }
    }

    #endregion IFormPlugin members

    #region Metody wirtualne

    /// <summary>
    /// Dodaje i prezentuje nowy raport (w tym przypadku typ raportu choosen)
    /// </summary>
    protected override void OnNewReport(Object sender, EventArgs e)
    {
      // Each new report gets its own data set, so reports in separate tabs do not share rows.
      ReportElements rep = new ReportElements();
      rep.DataSet = new RfOcAcPoDataSet();
      rep.DataSet.Caption = Symbol;     // Zawsze to samo bo otwierana jest zawsze nowa zakładka
      rep.DataSet.Symbol = Symbol;
      rep.DataSet.Title = null;
      Reports.Add(rep);

      // The index is used in the tab captions, e.g. a table tab caption followed by 2.
      rep.Index = LastIndex;
      ActRepData = rep;

      // Tworzy nowy dokument
      CreateNewDocument(rep);
    	
		// Resets the panel dates for this report symbol.
		ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
      ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
			
      // The base handler runs last, after the document and status bar are set up.
      base.OnNewReport(sender, e);
    }

    /// <summary>
    /// Nagłówek formularza
    /// </summary>
    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      // The as cast yields null for any other parameter type, and the next line then throws.
      RfOcAcPoParamsObj param = repData.DataSet.Parameters as RfOcAcPoParamsObj;
      return new RepViewHeader(repData, LC.Localizer["StdReports.OrgUnit__"] + param.OrgUnitName);
    }

    /// <summary>
    /// Tworzy nowy dokument oraz wiąże go z dokumentem rep
    /// </summary>
    protected override void CreateNewDocument(ReportElements rep)
    {
			// ten typ raportu ma dwie zakładki - pierwsza: tabelka, druga wykres.      
      
			RfOcAcPoTable rt = new RfOcAcPoTable(this);
      // Caption is the localized tab label followed by the report index.
      rt.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
      rt.ReportData = (RfOcAcPoDataSet)rep.DataSet;
      rt.InitContent();

      rep.TableView = rt;

      // Only the table tab is created here; the chart tab comes from CreateNewChart.
      rt.Show(DocPanel);
    }

    /// <summary>
    /// Tworzy nowy wykres (tj. jego zawartość) oraz wiąże go z dokumentem rep
    /// </summary>
    protected override void CreateNewChart(ReportElements rep)
    {
      RfOcAcPoChart rt = new RfOcAcPoChart(this);
      rt.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
      rt.DataSet = (RfOcAcPoDataSet)rep.DataSet;
      // InitContent binds the data source first, so the rebind in SetContent has data to use.
      rt.InitContent();

      rep.ChartView = rt;

      // Fills the chart header with the unit name and local dates.
      rt.SetContent(rep.DataSet.Parameters);
      rt.Show(DocPanel);
    }
    #endregion Metody wirtualne

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Dispose

    #region InitializeComponent

    private void InitializeComponent()
    {
      this.SuspendLayout();

      ReportStatus.Size = new System.Drawing.Size(765, 25);

      //
      // RfOcAcPoForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(765, 552);
      this.Name = "RfOcAcPoForm";
      this.Text = "RfOcAcPoForm";
      this.ResumeLayout(false);

    }
    #endregion
  } // class RfOcAcPoForm
}
