/*
 * Runs the dockable fuel report with the symbol "Tank_GS". InitContent creates a TankGSParams
 * panel and subscribes to its filter and percentage events. OnNewReport builds a ReportElements
 * around a new TankGSDataSet and registers it as the active report. CreateNewDocument then opens a
 * TankGSTable for it in DocPanel and remembers that table in mTankGSTable. After that, a filter
 * change reloads the table's data, and a percentage change renames its columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.ResData;
using Torlafen.MapControl;
using Torlafen.DataTypes;
using Torlafen.Maps;

namespace Torlafen.UserReports
{
    public class TankGSForm : FBaseDockReport, ILocalizable, Torlafen.Plugins.IFormPlugin, Torlafen.Plugins.IFormInitialize
    {
        /// <summary>
        /// Holds the table of the most recently created report. Each new report replaces it, so the
        /// panel's events only ever act on the latest table.
        /// </summary>
        TankGSTable mTankGSTable;
        TankGSParams mTankGSParams;

        /// <summary>
        /// Localize runs after InitializeComponent, so the localized title replaces the designer's
        /// Text value.
        /// </summary>
        public TankGSForm()
            : base("Tank_GS")
        {
            InitializeComponent();

            Localize();
            Icon = Torlafen.ResData.Properties.Resources.ReportFuel16_red1;
            ButtonsMask = Torlafen.Reports.FBaseDockReport.EToolbarItems.All;
        }

        public override bool InitContent()
        {
          
            // The panel's events are wired before it becomes ParamPanel. Until OnNewReport has
            // created a table, mTankGSTable is still null.
            TankGSParams p = new TankGSParams();
            if (p != null)
                p.OnFilterChanged += new FilterChangedDelegate(par_OnFilterChanged);
            ParamPanel = p;

            if (p != null)
            {
                mTankGSParams = p;
                p.OnPercentageCfgChanged += new RepCfgChangedDelegate(OnPercentageCfgChanged);
            }
         
            return base.InitContent();
        }

        /// <summary>
        /// Ignores the change when no report table exists yet; otherwise the table's column names
        /// switch between percentage and plain forms.
        /// </summary>
        void OnPercentageCfgChanged(object sender, bool percentage)
        {
            if (mTankGSTable != null)
            {
                mTankGSTable.SetColumnsNames(percentage);
             
            }
        }

        /// <summary>
        /// Runs only when the table already has a main list and the panel has parameters. The table
        /// is cleared first, then the new parameters are copied into its data set. The main list is
        /// refilled and the print table recalculated before SetContent redraws the table from those
        /// same parameters.
        /// </summary>
        void par_OnFilterChanged(object sender, string txt)
        {
            if (mTankGSTable.ReportData.MainList != null && ParamPanel.Parameters != null)
            {
                mTankGSTable.ClearContent();
                mTankGSTable.ReportData.Parameters = ParamPanel.Parameters;
                mTankGSTable.ReportData.FillMainList();
                mTankGSTable.ReportData.RecalcPrintTable();
                mTankGSTable.SetContent(ParamPanel.Parameters);
            }
        }


        #region IReportForm Members

        /// <summary>
        /// Base localization runs first. With no localizer, the designer title "TankGSForm" stays
        /// in place.
        /// </summary>
        public override void Localize()
        {
            base.Localize();


            TorlafenLocalizer Localizer = LC.Localizer;
            if (Localizer == null) return;

            Text = Localizer["StdReports.Tank_GS_Title"];
            
        }

        /// <summary>
        /// Static, so every TankGSForm instance shares one FormInfo.
        /// </summary>
        static Torlafen.Plugins.FormInfo mFormInfo;
        public Torlafen.Plugins.FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public System.Drawing.Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<Torlafen.Plugins.EFormImage, Image> FormImages
        {
            // No extra images are supplied for this form.
            get { return null; }
        }
        #endregion



        /// <summary>
        /// The data set uses the report symbol as both caption and symbol. The report is added to
        /// Reports and given LastIndex before CreateNewDocument, which puts that index in the tab
        /// title. Default dates are set for the symbol after the document exists.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();

            rep.DataSet = new TankGSDataSet();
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
            IReportParameters pars = repData.DataSet.Parameters;
            
            return new RepViewHeader(repData, "", true);
        }

        /// <summary>
        /// The tab title is the localized "StdReports.TableTab" text followed by the index; for
        /// index 2 it reads "&lt;TableTab text&gt; 2". The cast needs rep.DataSet to be a
        /// TankGSDataSet, which OnNewReport always supplies. The table is initialized before it is
        /// stored and shown.
        /// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            TankGSTable rt;
            rt = new TankGSTable(this);
            rt.Text = String.Format("{0} {1}",
                LC.Localizer["StdReports.TableTab"], rep.Index);
            
            rt.ReportData = (TankGSDataSet)rep.DataSet;
            rt.InitContent();
            rep.TableView = rt;
            mTankGSTable = rt;

            rt.Show(DocPanel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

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
            // TankGSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 552);
            this.Name = "TankGSForm";
            this.Text = "TankGSForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
