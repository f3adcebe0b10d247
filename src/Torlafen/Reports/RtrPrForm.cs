/*
 * Hosts the per-driver mileage report as a dockable report form. Creating a new report builds an
 * RtrPrDataSet, registers it in Reports and opens an RtrPrTable document bound to it. Before the
 * report header is built, RecalcPrintTable rebuilds the data set's ResultTable from the rows
 * currently in the active grid, so printing and export follow what the grid shows. mRtrPrTable
 * tracks the most recently created table and receives filter text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using DevComponents.DotNetBar.Controls;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Reports.Properties;
using System.Data;

namespace Torlafen.Reports
{
    public partial class RtrPrForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so Info reads and writes one value shared by every instance of the form.
        /// </summary>
        private static FormInfo mFormInfo;
        private RtrPrTable mRtrPrTable;
        private RtrPrParams mRtrPrParams;

        public RtrPrForm()
            : base("RTR_PR")
        {
            InitializeComponent();
            Localize();

            Icon = Resources.ReportMix16ico;

            ButtonsMask =
              EToolbarItems.BItemNew |
              EToolbarItems.BItemTable |
              EToolbarItems.BItemPreview |
              EToolbarItems.BItemPrint |
              EToolbarItems.BItemDoc |
              EToolbarItems.BItemExcel |
              EToolbarItems.BItemGenerate |
              EToolbarItems.BItemCancel |
              EToolbarItems.BItemHelp |
              EToolbarItems.BItemPrintAll |
              EToolbarItems.BItemExportAll |
              EToolbarItems.BItemGenerateAll |
              EToolbarItems.BItemMail |
              EToolbarItems.BItemCsv |
              EToolbarItems.BItmemXML1;

        }

        #region Инициализация

        /// <summary>Инициализация контента</summary>
        public override bool InitContent()
        {
            ParamPanel = new RtrPrParams();

            if (ParamPanel is RtrPrParams)
            {
                mRtrPrParams = (RtrPrParams)ParamPanel;
            }

            return base.InitContent();
        }
        #endregion


        #region Внутренние методы
        
        /// <summary>
        /// Does nothing until a table has been created; after that it filters only the latest
        /// table.
        /// </summary>
        void par_OnFilterChanged(object sender, string txt)
        {
            if (mRtrPrTable != null)
                mRtrPrTable.FilterData(txt);
        }

        public override void Localize()
        {
            base.Localize();
            // Without a localizer, the title stays as InitializeComponent set it.
            if (LC.Localizer != null) Text = LC.Localizer["Analisys.FReportRtrPr"];
        }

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

        protected override void OnNewReport(object sender, EventArgs e)
        {
            // Инициализация первоначальных свойств нового отчета
            ReportElements repData = new ReportElements();

            repData.DataSet = new RtrPrDataSet();
            repData.DataSet.Caption = this.Symbol;
            repData.DataSet.Symbol = this.Symbol;
            repData.DataSet.Title = null;

            this.Reports.Add(repData);

            // Index is set before CreateNewDocument because that method puts it into the table tab
            // caption.
            repData.Index = LastIndex;

            ActRepData = repData;
            CreateNewDocument(repData);

            // Установка даты
            ParamPanel.SetDefaultDates(repData.DataSet.Symbol);

            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>Заполнение шапки активного отчета</summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // Rebuilds ResultTable before the header is returned, so the print output matches the
            // grid.
            RecalcPrintTable();

            IReportParameters param = repData.DataSet.Parameters;

            return new RepViewHeader(repData, "");
        }

        void RecalcPrintTable()
        {
            // Assumes the active document is a ReportContent; the cast throws otherwise. If it is
            // not an RtrPrTable, the latest table's data set is refilled instead.
            ReportContent activeDoc = (ReportContent)this.DocPanel.ActiveDocument;
            DataGridViewX mtable = activeDoc.GridTable;
            RtrPrTable printTable = activeDoc as RtrPrTable ?? mRtrPrTable;
            printTable.ReportData.ResultTable.Clear();

            // Walks the grid rows in their current order and skips rows whose Tag is not an
            // RtrPrData.
            foreach (DataGridViewRow row in mtable.Rows)
            {
                RtrPrData data = row.Tag as RtrPrData;

                if (data == null)
                    continue;

                DataRow nr = printTable.ReportData.ResultTable.NewRow();

                nr["RowType"] = (int) data.RowType;

                // Empty separator rows carry only RowType, and worker info rows add only name and
                // owner. All other rows get every numeric and time column, with dates converted to
                // local time and missing values written as DBNull or an empty string.
                if (data.RowType != ERowType.Empty)
                {
                    nr["RowName"] = data.RowName;

                    if (data.RowType != ERowType.WorkerInfo)
                    {
                        nr["Distance"] = data.Distance;
                        nr["StopsTime"] = data.StopsTime != null ? AGS.TimeSpanFormat(data.StopsTime.Value, true) : "";
                        nr["RoutesTime"] = AGS.TimeSpanFormat(data.RoutesTime, true);
                        nr["WorkStart"] = data.WorkStart != null ? data.WorkStart.Value.ToLocalTime() : (object) DBNull.Value;
                        nr["WorkStop"] = data.WorkStop != null ? data.WorkStop.Value.ToLocalTime() : (object) DBNull.Value;
                        nr["OwnerName"] = data.OwnerName;
                        nr["RoutesCount"] = data.RoutesCount;
                        nr["VehiclesCount"] = data.VehiclesCount;
                    }
                    if (data.RowType == ERowType.WorkerInfo)
                        nr["OwnerName"] = data.OwnerName;
                }
                printTable.ReportData.ResultTable.Rows.Add(nr);
            }
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            // The table is bound to the data set before InitContent; the cast throws if the report
            // holds another data set type.
            RtrPrTable itable = new RtrPrTable(this);
            itable.Text = $"{LC.Localizer["StdReports.TableTab"]} {rep.Index}";

            itable.ReportData = (RtrPrDataSet)rep.DataSet;
            itable.InitContent();

            rep.TableView = itable;
            // mRtrPrTable always points to the most recently created table; filtering uses it.
            mRtrPrTable = itable;
            itable.Show(this.DocPanel);            
        }
        #endregion
    }
}
