/*
 * Builds the SPEED_D report window. InitContent creates a SpeedDParams panel and subscribes to its
 * OnOverLimitChanged event. The handler stores the 20 km/h choice in the configuration and renames
 * the columns of the newest table. Each new report adds a SpeedDDataSet and opens a SpeedDTable
 * tab for it. FillActiveRepHead puts the chosen speed limit into the report header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    /// <summary>
    /// The speed excess report by vehicles or drivers with the vehicle and driver pairs (SPEED_D),
    /// made as SPEED_PP's window: its panel (SpeedDParams), its data set and table.
    /// </summary>
    public class SpeedDForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every SpeedDForm instance shares the FormInfo stored through Info.
        /// </summary>
        static private FormInfo mFormInfo;

        /// <summary>
        /// Only the most recently created table is held here. Older tabs keep their column names
        /// when the threshold changes later.
        /// </summary>
        SpeedDTable mSpeedDTable;

        public SpeedDForm()
            : base("SPEED_D")
        {
            InitializeComponent();
            Localize();

            // Set after InitializeComponent, so this resource icon is the one FormIcon returns.
            Icon = Torlafen.ResData.Properties.Resources.ReportFuel16_red1;
            // Bit flags combined with OR that select the toolbar buttons this window offers.
            this.ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable | EToolbarItems.BItemPreview |
                               EToolbarItems.BItemPrint | EToolbarItems.BItemDoc | EToolbarItems.BItemExcel |
                               EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel | EToolbarItems.BItemHelp |
                               EToolbarItems.BItemPrintAll | EToolbarItems.BItemExportAll | EToolbarItems.BItemGenerateAll |
                               EToolbarItems.BItemMail |
                               EToolbarItems.BItemCsv | EToolbarItems.BItmemXML1;
        }

        /// <summary>
        /// The threshold chosen in the panel names the table's columns and is kept where the table
        /// reads it (/Reports/SpeedD/Over20Limit).
        /// </summary>
        public override bool InitContent()
        {
            SpeedDParams panel = new SpeedDParams();
            // Attached before base.InitContent, so any change the panel raises during that call
            // already reaches the handler.
            panel.OnOverLimitChanged += Params_OnOverLimitChanged;
            ParamPanel = panel;
            return base.InitContent();
        }

        void Params_OnOverLimitChanged(object sender, bool twenty, bool vehicles)
        {
            // The value is stored even before any table exists, for example before the first new
            // report.
            AGS.Config.PutValue("/Reports/SpeedD/Over20Limit", twenty);
            // mSpeedDTable stays null until CreateNewDocument has run once.
            if (mSpeedDTable != null)
                mSpeedDTable.SetColumnsNames(twenty, vehicles);
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
                this.Text = LC.Localizer["StdReports.Speed_D_Title"];
        }

        #region IFormPlugin

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements re = new ReportElements();
            re.DataSet = new SpeedDDataSet();
            re.DataSet.Caption = Symbol;
            re.DataSet.Symbol = Symbol;
            re.DataSet.Title = null;

            Reports.Add(re);
            re.Index = LastIndex;
            ActRepData = re;

            CreateNewDocument(re);

            ParamPanel.SetDefaultDates(re.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = re.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            SpeedDParamsObj c = repData.DataSet.Parameters as SpeedDParamsObj;
            RepViewHeader header = new RepViewHeader(repData, "", true);
            // Only RouteLimit.Over20kmh gives "20". Every other RouteLimit value gives "50".
            header.OtherParams.Add("RepSpeedLimit", c.SpeedRouteLimit == RouteLimit.Over20kmh ? "20" : "50");
            return header;
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            SpeedDTable view = new SpeedDTable(this);
            view.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            view.ReportData = (SpeedDDataSet)rep.DataSet;

            view.InitContent();

            rep.TableView = view;
            // Replaces the previous reference, so later threshold changes rename only this table.
            mSpeedDTable = view;
            view.Show(DocPanel);
        }

        /// <summary>
        /// Nothing here assigns it, so Dispose skips it while it stays null.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the inherited toolbar, document panel and status bar. The document area starts
        /// below the 36-pixel toolbar and ends at 36 + 490 = 526, where the 25-pixel status bar
        /// begins, giving 551 in all.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            this.ReportStatus.Location = new System.Drawing.Point(0, 526);
            this.ReportStatus.Size = new System.Drawing.Size(771, 25);
            this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
            this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
            this.ToolBar.Size = new System.Drawing.Size(771, 36);
            this.DocPanel.Location = new System.Drawing.Point(0, 36);
            this.DocPanel.Size = new System.Drawing.Size(771, 490);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 551);
            this.Name = "SpeedDForm";
            this.Text = "SpeedDForm";
            ((ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
