/*
 * Hosts the ROPT_PO route planning report as a dockable form. Each new report gets a fresh
 * RoptPoDataSet wrapped in ReportElements, which is added to Reports, made active and shown as a
 * numbered table tab. Chart tabs are built over the same dataset. OnNewReport uses the ParamPanel
 * that InitContent creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;

namespace Torlafen.RoutePlanning {
   public class RoptPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize {
      /// <summary>
      /// Static, so it is shared by every instance: setting Info on one form changes it for all of
      /// them.
      /// </summary>
      static private FormInfo mFormInfo = null;

      public RoptPoForm() : base("ROPT_PO") {
         InitializeComponent();
         this.Icon = Torlafen.Reports.Properties.Resources.ReportEvent16ico;
         Localize();
         // Only the listed toolbar buttons are shown, including the vehicle and chart items.
         ButtonsMask = EToolbarItems.bNew | EToolbarItems.bFile | EToolbarItems.bSave | EToolbarItems.bPrint | EToolbarItems.bView | EToolbarItems.bExp | EToolbarItems.Bvehicle | EToolbarItems.Bcharts;
      }
      // fill
      public override bool InitContent() {
         // The panel is created here rather than in the constructor, and OnNewReport later sets
         // its default dates.
         ParamPanel = new RoptPoParams();
         return base.InitContent();
      }
  
      public override void Localize() {
         base.Localize();
         // The title is replaced only when a localizer exists; otherwise Text keeps whatever it
         // already held.
         if (LC.Localizer != null) {
             Text = LC.Localizer["StdReports.RoptPoForm"];
         }
      }
      #region IFormPlugin Members
      public FormInfo Info {
         get {
            return mFormInfo;
         }
         set {
            mFormInfo = value;
         }
      }

      public System.Drawing.Icon FormIcon {
         get {
            return this.Icon;
         }
      }

      /// <summary>
      /// No extra images are supplied, and callers get null rather than an empty dictionary.
      /// </summary>
      public Dictionary<EFormImage, System.Drawing.Image> FormImages {
         get {
            return null;
         }
      }
      #endregion


      protected override void OnNewReport(object sender, EventArgs e) {
         ReportElements rep = new ReportElements();
         rep.DataSet = new RoptPoDataSet();
         rep.DataSet.Caption = this.Symbol;
         rep.DataSet.Symbol = this.Symbol;
         rep.DataSet.Title = null;
         this.Reports.Add(rep);                        // new raport
         // Index is read from LastIndex after the report has been added to Reports, and
         // CreateNewDocument then uses it in the tab title.
         rep.Index = this.LastIndex;
         this.ActRepData = rep;                        // data
         this.CreateNewDocument(rep);                  // widok raportu
         // The default period is one month with the custom period choice, keyed by the same
         // ROPT_PO symbol that is passed to the base constructor.
         ParamPanel.SetDefaultDates("ROPT_PO", Kernel.EReportDefDates.Month, EPeriods.Custom);  // period raportu
         base.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;       // na "pasku statusu" w lewym rogu, etykieta z nazwami raportów                     
         base.OnNewReport(sender, e);
      }
      // header
      protected override RepViewHeader FillActiveRepHead(ReportElements repData) {    // repData ta definicja jest na pasku statusu
         IReportParameters par = repData.DataSet.Parameters;
         RepViewHeader hrep = new RepViewHeader(repData, string.Empty, true);
         // The header keeps its first line only, because the second parameter line is blanked.
         hrep.RepParamsLine2 = string.Empty;
         return hrep;
      }
      // nowy raport
      protected override void CreateNewDocument(ReportElements rep) {
         RoptPoTable form = new RoptPoTable(this);
         // The tab title joins the localized table label and the report index, so report 2 shows
         // the label followed by 2.
         form.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);              // "Tabela 1" widok raportu
         // The cast throws InvalidCastException if the report's dataset is not a RoptPoDataSet.
         form.ReportData = (RoptPoDataSet)rep.DataSet;
         form.InitContent();
         rep.TableView = form;
         form.Show(DocPanel);
      }
      // widok chartu
      protected override void CreateNewChart(ReportElements rep) {
         RoptPoChart form = new RoptPoChart(this);
         form.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
         form.DataSet = (RoptPoDataSet)rep.DataSet;
         form.InitContent();
         rep.ChartView = form;
         // The chart receives the parameters only after InitContent has run and after it is
         // attached as the report's ChartView.
         form.SetContent(rep.DataSet.Parameters);
         form.Show(DocPanel);

      }

      /// <summary>
      /// Designer components are disposed only on explicit disposal, and then the base form
      /// releases its own resources.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing) {
            if (components != null) {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      #region Kod wygenerowany przez Projektanta składników

      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Designer layout gives a 755 by 552 client area, with the status strip and the document
      /// panel sized inside it.
      /// </summary>
      private void InitializeComponent() {
         this.SuspendLayout();
         // 
         // ReportStatus
         // 
         this.ReportStatus.Size = new System.Drawing.Size(755, 25);
         // 
         // DocPanel
         // 
         this.DocPanel.Size = new System.Drawing.Size(755, 502);
         // 
         // RoptPoForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(755, 552);
         this.Name = "RoptPoForm";
         this.Text = "RoptPoForm";
         this.ResumeLayout(false);

      }
      #endregion

   }
}
