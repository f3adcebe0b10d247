/*
 * Hosts the PPWOK PO report in a dockable window and supplies the PpwokPoParams panel. Each new
 * report or series report creates a PpwokPoDataSet, registers it in Reports, makes it active and
 * opens a PpwokPoTable document for it. That table shows a map and is linked to the shared
 * parameter panel. The report header shows the center address taken from the data set's
 * parameters. No chart view is created, and the toolbar is limited to a fixed set of buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.UserReports.Properties;
using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Raport PPWOK PO.
    /// </summary>
    public class PpwokPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Init
        public PpwokPoForm()
            : base("PPWOK_PO", false)
        {
            InitializeComponent();
            this.Icon = Resources.Report;
            Localize();
            // All toolbar items except ACK, CSV and KML.
            ButtonsMask = EToolbarItems.All & ~(EToolbarItems.ACK | EToolbarItems.CSV | EToolbarItems.KML);
        }

        public override bool InitContent()
        {
            // The panel is assigned before base.InitContent runs; OnNewReport and
            // CreateNewDocument use it later.
            ParamPanel = new PpwokPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            // Localize also runs from the constructor; if the localizer is not set yet, the title
            // keeps its designer value.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["UserReports.PpwokPoForm"];
            }
        }
        #endregion

        #region IFormPlugin
        /// <summary>
        /// Static, so every instance of this form shares one FormInfo.
        /// </summary>
        static private FormInfo mFormInfo = null;

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public System.Drawing.Icon FormIcon
        {
            get { return this.Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            // No extra images are supplied.
            get { return null; }
        }
        #endregion

        #region Metody obsługi raportów
        protected override void OnNewReport(Object sender, EventArgs e)
        {
            // The report is added to Reports before its Index is read from LastIndex. It is then
            // made active and given a document, and the parameter panel defaults to today with a
            // one-day period.
            ReportElements rep = new ReportElements();
            rep.DataSet = new PpwokPoDataSet();
            rep.DataSet.Caption = this.Symbol;
            rep.DataSet.Symbol = this.Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);

            rep.Index = LastIndex;
            ActRepData = rep;

            CreateNewDocument(rep);

            ParamPanel.SetDefaultDates(rep.DataSet.Symbol, EReportDefDates.Today, EPeriods.Day);
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            
            base.OnNewReport(sender, e);
        }

        protected override void OnNewSeriesReport(Object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            rep.DataSet = new PpwokPoDataSet();
            rep.DataSet.Caption = this.Symbol;
            rep.DataSet.Symbol = this.Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);

            rep.Index = LastIndex;
            ActRepData = rep;

            // Unlike OnNewReport, this marks the report as a series and uses the one-argument
            // default-date overload, with no explicit day or period.
            rep.SeriesId = 1;

            CreateNewDocument(rep);
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewSeriesReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // Expects the data set's parameters to be a PpwokPoParamsObj, as PpwokPoDataSet stores
            // them; the header is the localized area label followed by the center address.
            PpwokPoParamsObj param = repData.DataSet.Parameters as PpwokPoParamsObj;
            return new RepViewHeader(repData, LC.Localizer["Maps.Area"] + ": " + param.CenterAddr, false);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            PpwokPoTable table = new PpwokPoTable(this);
            // Tab title is the localized table label plus the report index; index 3 gives the
            // label followed by " 3".
            table.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = (PpwokPoDataSet)rep.DataSet;
            table.InitContent();
            rep.TableView = table;
            table.Show(DocPanel);

            // I ustaw bieżącą lokalizację na mapie
            table.MapCtrl.MapShowMidPoint(new Torlafen.MapControl.LonLat(20.30, 52.02), 8);

            // The panel is linked only when it is a PpwokPoParams; otherwise the table is left
            // without one.
            PpwokPoParams ParamPan = ParamPanel as PpwokPoParams;
            if (ParamPan != null)
            {
                table.SetParamPanel(ParamPan);
            }
        }

        /// <summary>
        /// Left empty: this report has no chart view.
        /// </summary>
        protected override void CreateNewChart(ReportElements rep)
        {
        }

        protected override Boolean SetDataToView(ReportElements re)
        {
            // Base work runs first, and its failure stops the method here.
            if (!base.SetDataToView(re))
            {
                return false;
            }

            if (re.TableView != null)
            {
                PpwokPoTable t = (PpwokPoTable)re.TableView;
            }
            return true;
        }

        public override void EnableButtons(bool enable)
        {
            // When disabled, only New stays available, so a new report can still be started.
            if (enable)
            {
                base.EnableButtons(EToolbarItems.New | EToolbarItems.Actualize | EToolbarItems.Save | EToolbarItems.SaveAs | 
                    EToolbarItems.Print | EToolbarItems.Export | EToolbarItems.Close);
            }
            else
            {
                base.EnableButtons(EToolbarItems.New);
            }
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(761, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(761, 502);
            // 
            // PpwokPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 552);
            this.Name = "PpwokPoForm";
            this.Text = "PpwokPoForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
