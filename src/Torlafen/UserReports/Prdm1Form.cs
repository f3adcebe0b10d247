/*
 * Hosts the PRDM1 report as a dockable report form. InitContent installs a Prdm1Params panel, and
 * each new report pairs a fresh Prdm1DataSet with a Prdm1Table document shown in the dock panel.
 * The parameter panel has to exist before OnNewReport runs, because that method asks it for the
 * report's default dates. The report header adds no extra text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Podsumowanie okresów pracy i postojów
    /// dla wybranych pojazdów. Zestaw Pracy
    /// </summary>
    public class Prdm1Form : Torlafen.Reports.FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        public Prdm1Form()
            : base("PRDM1")
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the localized title replaces the designer's
            // placeholder Text when a localizer is available.
            Localize();

            this.Icon = Torlafen.UserReports.Properties.Resources.Report;
            ButtonsMask = (EToolbarItems)65531;
        }

        public override bool InitContent()
        {
            // The panel is assigned before base.InitContent runs; mPrdmParams keeps a
            // Prdm1Params-typed reference to the same object.
            ParamPanel = new Prdm1Params();
            mPrdmParams = this.ParamPanel as Prdm1Params;
            return base.InitContent();
        }

        /// <summary>
        /// Lokalizacja napisów na formatce wyświetlającej raport
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            // Without a localizer the window title stays as the designer set it.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["UserReports.PRDM1_Title"];
            }
        }

        /// <summary>
        /// Static, so the plugin info set through Info is shared by every Prdm1Form instance.
        /// </summary>
        private static FormInfo mFormInfo;
        /// <summary>
        /// Informacja o pluginie
        /// </summary>
        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }

        /// <summary>
        /// Ikona formatki raportu
        /// </summary>
        public System.Drawing.Icon FormIcon { get { return Icon; } }

        /// <summary>
        /// Ikony obsługujące menu plugina
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages { get { return null; } }

        /// <summary>
        /// Tworzy nowy obiekt danych raportu
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            rep.DataSet = new Prdm1DataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);

            // Index must be set before CreateNewDocument, because the table tab title is built
            // from it, as in the TableTab label followed by 2 for the second report.
            rep.Index = LastIndex;
            ActRepData = rep;
            CreateNewDocument(rep);
            // Relies on ParamPanel, which InitContent creates, so InitContent has to run before
            // any new report is started.
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            // ustawia nazwę w rybonie
            this.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Uzupełnienie nagłówka raportu
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
#pragma warning disable
            Object param = repData.DataSet.Parameters;
#pragma warning restore
            // The header is built with an empty extra text.
            return new RepViewHeader(repData, "", true);
        }

        /// <summary>
        /// Tworzy formatkę z tabela raportu
        /// </summary>
        /// <param name="rep"></param>
        protected override void CreateNewDocument(ReportElements rep)
        {
            Prdm1Table table = new Prdm1Table(this);
            table.Text = string.Format("{0} {1}",
                LC.Localizer["StdReports.TableTab"], rep.Index);
            // The as-cast gives the table null if the dataset is not a Prdm1DataSet.
            table.ReportData = rep.DataSet as Prdm1DataSet;
            table.InitContent();

            rep.TableView = table;
            mPrdm1Table = table;
            table.Show(DocPanel);
        }

        private Prdm1Table mPrdm1Table;
        private Prdm1Params mPrdmParams;

        #region Dispose do wyczyszczenia

        /// <summary>
        /// Designer components are disposed only on an explicit Dispose call; the base then
        /// releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(771, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.Size = new System.Drawing.Size(771, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(771, 502);
            // 
            // Prdm1Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 552);
            this.Name = "Prdm1Form";
            this.Text = "Prdm1Form";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);
        }
        private IContainer components;

        #endregion Windows Form Designer generated code

        #endregion Dispose do wyczyszczenia
    }
}
