namespace Torlafen.Reports
{
    public class RscpKprTable : ReportContent, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
    {
        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        private RscpKprParamsObj mParams;

        #region Content definition

        private RepHeader RscpKprHead;
        private Torlafen.CommonComp.BrwsTableDs TableView;
        private RscpKprDataSet mReportData;

        #endregion

        public RscpKprTable()
        {
            this.InitializeComponent();
            this.Header = RscpKprHead;
            this.Localize();
        }

        public RscpKprTable(FBaseDockReport parent):base(parent, ContentType.Table)
        {
            this.InitializeComponent();
            this.Header = RscpKprHead;
            this.Localize();
        }

        public RscpKprDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RscpKprParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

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
            this.components = new System.ComponentModel.Container();
            this.RscpKprHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RscpKprHead
            // 
            this.RscpKprHead.BackColor = System.Drawing.Color.White;
            this.RscpKprHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RscpKprHead.Location = new System.Drawing.Point(0, 0);
            this.RscpKprHead.MainDescName = "Pracownik";
            this.RscpKprHead.Name = "RscpKprHead";
            this.RscpKprHead.Size = new System.Drawing.Size(567, 79);
            this.RscpKprHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 79);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(567, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RscpKprTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RscpKprHead);
            this.DoubleBuffered = true;
            this.Name = "RscpKprTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Inicjalizacja komponentu
        /// </summary>
        public override bool InitContent()
        {
            BrwsTable = TableView;
            Header    = RscpKprHead;

            XPTable.Models.Column col;

            col = AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColVehicle"], 150), "Vehicle");
            col = AddColumn(new XPTable.Models.UTCColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColBeginWrkTime"], 130), "WrkStart");
            col = AddColumn(new XPTable.Models.UTCColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColEndWrkTime"], 130), "WrkStop");

            col = AddColumn(new XPTable.Models.TimeSpanColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColWorkTime"], 85), "WorkTime", true);
            col.Alignment = XPTable.Models.ColumnAlignment.Right;

            col = AddColumn(new XPTable.Models.TimeSpanColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColEffEngTime"], 100), "EngineTime", true);
            col.Alignment = XPTable.Models.ColumnAlignment.Right;

            col = AddColumn(new XPTable.Models.DoubleColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColEffWork"], 80), "EffectTime", true, "P2");
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            TableView.ColumnAlgorithm(col, "EngineTime WorkTime /");

            col = AddColumn(new XPTable.Models.DoubleColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColFuelUse"], 60), "FuelUsage", true, "F1");
            col.Alignment = XPTable.Models.ColumnAlignment.Right;

            col = AddColumn(new XPTable.Models.DoubleColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColFuelAvgUse"], 100), "FUsagePH", true, "F1");
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            TableView.ColumnAlgorithm(col, "FuelUsage WorkTime 3600 / /");

            TableView.IndexNames.Add("Vehicle");

            //Styl tabeli
            ReportElements.SetTableStyle(BrwsTable);

            SetReportTitle();
            ClearContent();
            InitBrwsTableColumnsHints();

            return true;
        }

        public override void Localize()
        {
            //Lokalizacja nagłówka raportu
            if (Torlafen.LangTools.LC.Localizer != null)
            {
                RscpKprHead.MainDescName = Torlafen.LangTools.LC.Localizer["StdReports.Worker"];
            }
        }

        public override void ClearContent()
        {
            RscpKprHead.ClearContent();

            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        public override void SetContent(Torlafen.Kernel.IReportParameters param)
        {
            mParams = (RscpKprParamsObj)param;

            //Nagłówek
            RscpKprHead.DateFrom = mParams.DateStart.ToLocalTime();
            RscpKprHead.DateTo = mParams.DateStop.ToLocalTime();
            RscpKprHead.MainName = mParams.WorkerName;

            TableView.BeginUpdate();

            //Content
            TableView.AddRows(mReportData.ResultTable);

            TableView.EndUpdate();

            //Reportname
            SetReportTitle();
        }

        private void SetReportTitle()
        {
            ReportTitle = string.Format("{0} {1}",
                Torlafen.LangTools.LC.Localizer["StdReports.RSCP_KPR_Label"], mParams != null ? mParams.WorkerName : "");
        }

        #endregion
    }
}
