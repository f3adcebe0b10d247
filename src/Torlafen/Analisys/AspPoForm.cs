/*
 * A docked report window for the ASP_PO report. It fixes its toolbar items, uses AspPoParams as
 * its parameter panel, and on each new report builds a ReportElements holding an AspPoDataSet,
 * registers it and opens a chart or a table view for it. The mChart flag records which kind of
 * view was last created or switched to. StopGenerate reads that flag after a successful run to
 * enable the button set that matches that view. The FormInfo is kept in a static field, so every
 * instance shares one value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Klasa okna dla arkusza danych.
    /// </summary>
    public class AspPoForm : FBaseDockReport, LangTools.ILocalizable,
        IFormPlugin, IFormInitialize
    {
        // Static members
        /// <summary>
        /// Object used for passind form informations.
        /// </summary>
        static FormInfo mFormInfo;

        /// <summary>
        /// Flaga wskazujca na to czy aktualnie jest wyswietlane zestawienie wykresowe.
        /// </summary>
        bool mChart;

        /// <summary>
        /// Disposed in Dispose only when disposing is true and it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AspPoForm()
            : base("ASP_PO")
        {
            InitializeComponent();
            Localize();

            // The mask includes both the table and chart items, because OnViewTable and
            // OnViewChart each enable a different subset of them.
            ButtonsMask = EToolbarItems.ttbNew | EToolbarItems.ttbSelectAll
                | EToolbarItems.ttbAdd | EToolbarItems.ttbClear | EToolbarItems.ttbExportPrint
                | EToolbarItems.ttbTable | EToolbarItems.ttbChart | EToolbarItems.ttbPrintDirect
                | EToolbarItems.ttbPageSetup | EToolbarItems.ttbXLS | EToolbarItems.ttbDOC;
        }

        /// <summary>
        /// Inicjalizacja zawartości okna.
        /// </summary>
        /// <returns>Poprawnośc operacji.</returns>
        public override bool InitContent()
        {
            // The panel must exist before base.InitContent runs, and OnNewReport later uses it to
            // set default dates.
            ParamPanel = new AspPoParams();
            return base.InitContent();
        }

        /// <summary>
        /// Localization routine.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LangTools.LC.Localizer != null)
                this.Text = LangTools.LC.Localizer["StdReports.AspPoForm"];
        }

        #region IFormPlugin
        /// <summary>
        /// Information about the form.
        /// </summary>
        public FormInfo Info
        {
            get { return mFormInfo; }
            // The setter writes the static field, so assigning Info on one window changes it for
            // all AspPoForm windows.
            set { mFormInfo = value; }
        }
        /// <summary>
        /// Icon of the form.
        /// </summary>
        public System.Drawing.Icon FormIcon
        {
            get { return this.Icon; }
        }

        /// <summary>
        /// Additional images of the form.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            // Returning null means the form supplies no extra images.
            get { return null; }
        }
        #endregion

        /// <summary>
        /// Akcja przełączająca na widok tabelaryczny.
        /// </summary>
        /// <param name="sender">Obiekt wywołujący akcję.</param>
        /// <param name="e">Parametry.</param>
        protected override void OnViewTable(object sender, EventArgs e)
        {
            base.OnViewTable(sender, e);

            // Table view enables the add, clear, print, page setup and XLS items, none of which
            // the chart view enables.
            EnableButtons(EToolbarItems.ttbAdd | EToolbarItems.ttbClear | EToolbarItems.ttbSelectAll
                | EToolbarItems.ttbTable | EToolbarItems.ttbPrintDirect | EToolbarItems.ttbPageSetup
                | EToolbarItems.ttbXLS | EToolbarItems.ttbExportPrint);

            // StopGenerate reads this flag to choose which button set to enable again.
            mChart = false;
        }

        /// <summary>
        /// Akcja przełączająca na widok graficzny.
        /// </summary>
        /// <param name="sender">Obiekt wywołujący akcję.</param>
        /// <param name="e">Parametry.</param>
        protected override void OnViewChart(object sender, EventArgs e)
        {
            base.OnViewChart(sender, e);

            EnableButtons(EToolbarItems.ttbSelectAll | EToolbarItems.ttbChart
                | EToolbarItems.ttbExportPrint);

            mChart = true;
        }

        /// <summary>
        /// Zatrzymanie wykonywania raportu.
        /// </summary>
        /// <param name="successful">Czy raport wykonał się pomyślnie.</param>
        protected override void StopGenerate(bool successful)
        {
            base.StopGenerate(successful);
            // After a failed run, no buttons are enabled here.
            if (successful)
            {
                if (mChart == false)
                {
                     // The same set as in OnViewTable; if one is changed, the other should be
                     // changed to match.
                     EnableButtons(EToolbarItems.ttbAdd | EToolbarItems.ttbClear | EToolbarItems.ttbSelectAll
                    | EToolbarItems.ttbTable | EToolbarItems.ttbPrintDirect | EToolbarItems.ttbPageSetup
                    | EToolbarItems.ttbXLS | EToolbarItems.ttbExportPrint);
                }
                else
                {
                     // The same set as in OnViewChart.
                     EnableButtons(EToolbarItems.ttbSelectAll | EToolbarItems.ttbChart
                    | EToolbarItems.ttbExportPrint);
                }
            }
        }

        /// <summary>
        /// Metoda wykonywana przy tworzeniu nowego zestawienia.
        /// </summary>
        /// <param name="sender">Obiekt wywołujący metodę.</param>
        /// <param name="e">Parametry.</param>
        protected override void OnNewReport(object sender, EventArgs e)
        {            
            ReportElements repData = new ReportElements();
            repData.DataSet = new AspPoDataSet();

            repData.DataSet.Caption = this.Symbol;
            repData.DataSet.Symbol = this.Symbol;
            // Caption and Symbol both take the form symbol, while Title is left null.
            repData.DataSet.Title = null;
            
            Reports.Add(repData);
            // Reports.Add runs before Index is read from LastIndex, and this order is kept.
            repData.Index = LastIndex;

            // The report becomes active before its view is created.
            this.ActRepData = repData;

            // The default is true, so a chart opens unless the config value at this path is set to
            // false.
            if (AGS.Config.GetValue("/Main/Analisys/ASP_PO/ShowChart", true))
                CreateNewChart(repData);
            else
                CreateNewDocument(repData);
        
            // Default dates are looked up by the data set symbol, which here equals the form
            // symbol.
            ParamPanel.SetDefaultDates(repData.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Stworzenie nowego dokumentu.
        /// </summary>
        /// <param name="rep">Obiekt zawierający wszystkie niezbędne dane.</param>
        protected override void CreateNewDocument(ReportElements rep)
        {
            AspPoTable newColl = new AspPoTable(this);

            // The tab title is the localized label followed by the report index, for example the
            // table label followed by 3 for index 3.
            newColl.Text = String.Format("{0} {1}", LangTools.LC.Localizer["StdReports.TableTab"], rep.Index);
            // The as cast gives null if the data set is not an AspPoDataSet.
            newColl.ReportData = rep.DataSet as AspPoDataSet;
            newColl.InitContent();
            rep.TableView = newColl;

            // This keeps the flag in line with the view that was just created, so StopGenerate
            // enables the table buttons.
            mChart = false;
            newColl.Show(DocPanel);               
        }      

        /// <summary>
        /// Stworzenie nowego wykresu.
        /// </summary>
        /// <param name="rep">Obiekt zawierający wszystkie niezbędne dane.</param>
        protected override void CreateNewChart(ReportElements rep)
        {
            AspPoChart newColl = new AspPoChart(this);

            newColl.Text = String.Format("{0} {1}", LangTools.LC.Localizer["StdReports.ChartTab"], rep.Index);
            newColl.DataSet = rep.DataSet as AspPoDataSet;
            newColl.InitContent();
            rep.ChartView = newColl;
            // The chart receives the data set parameters after InitContent has set it up.
            newColl.SetContent(rep.DataSet.Parameters);

            // Wyswietlanie widoku zestawienia.
            newColl.Show(DocPanel);

            // With this flag set, StopGenerate restores the chart button set.
            mChart = true;
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            AspPoParamsObj p = repData.DataSet.Parameters as AspPoParamsObj;
            // The header is the localized vehicle label joined to the vehicle name, so Parameters
            // is expected to be an AspPoParamsObj.
            return new RepViewHeader(repData, LangTools.LC.Localizer["StdReports.Vehicle__"] + p.VehicleName, false);
        }

        /// <summary>
        /// Dealokacja zasobów.
        /// </summary>
        /// <param name="disposing">Czy dealokowac zasoby zarządzane.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) ) 
            {
                components.Dispose();
            }
            // The base dispose runs whether or not disposing is true.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Location = new System.Drawing.Point(0, 542);
            this.ReportStatus.Size = new System.Drawing.Size(732, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(732, 517);
            // 
            // AspPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 567);
            this.Name = "AspPoForm";
            this.Text = "AspPoForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
