/*
 * Table view of the RZTP_JO report, with one row per organizational unit. InitContent defines the
 * columns, bound to OwnerName, RouteLen, RouteTime, UsedFuel and RoutesCnt, and adds context menu
 * entries for the RZTP_PO and RZTP_PR reports. SetContent needs ReportData to be assigned first.
 * It fills the header dates and loads ReportData.EntryTable into the grid. GetParameters, which
 * builds RZTP_PO drill-down parameters, relies on the mParams stored by SetContent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using XPTable.Models;

using Torlafen.Kernel;

using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;


namespace Torlafen.GpsReports
{
    /// <summary>
    /// Класс представления таблицы отчета
    /// </summary>
    public class RztpJoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components = null;
        private RepHeader RztpJoHead;
        private BrwsTableDs TableView;

        #region Variables
        /// <summary>
        /// Параметры запроса отчета
        /// </summary>
        private RztpJoParamsObj mParams;

        /// <summary>
        /// Набор данных отчета
        /// </summary>
        private RztpJoDataSet mReportData;
        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public RztpJoTable()
        {
            InitializeComponent();

            // Without a parent the base is built without a content type or owner form.
            Header = RztpJoHead;

            Localize();
        }

        public RztpJoTable(FBaseDockReport parent) : base(parent, ContentType.Table)
        {
            InitializeComponent();

            Header = RztpJoHead;
            // Only the parented constructor hides the name label in the header.
            RztpJoHead.ShowLabelName(false);
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Properties

        /// <summary>
        /// Свойства набора данных отчета
        /// </summary>
        public RztpJoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        /// <summary>
        /// Свойства параметров запроса отчета
        /// </summary>
        public RztpJoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RztpJoHead = new RepHeader();
            this.TableView = new BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RztpJoHead
            // 
            this.RztpJoHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RztpJoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RztpJoHead.Location = new System.Drawing.Point(0, 24);
            this.RztpJoHead.MainDescName = "Jednostka";
            this.RztpJoHead.MinimumSize = new System.Drawing.Size(596, 35);
            this.RztpJoHead.Name = "RztpJoHead";
            this.RztpJoHead.Size = new System.Drawing.Size(596, 70);
            this.RztpJoHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Gold;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.Color.Maroon;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 94);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(563, 504);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RztpJoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 598);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RztpJoHead);
            this.DoubleBuffered = true;
            this.Name = "RztpJoTable";
            this.Text = "RztpJoTable";
            this.Controls.SetChildIndex(this.RztpJoHead, 0);
            this.Controls.SetChildIndex(this.TableView, 0);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);
        }

        #region Overrided methods
        /// <summary>
        /// Инициализация компонентов класса создания таблицы 
        /// </summary>
        /// <returns>Результат инициализации компонентов</returns>
        public override bool InitContent()
        {
            // Создание заголовка отчета о маршрутах движения
            BrwsTable = TableView;
            Header = RztpJoHead;

            // Each column is bound by name to a field of the data set, so a renamed field in
            // RztpJoDataSet must be renamed here too.
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColOrgUnit"], 150), "OwnerName");
            // The "F1" format shows one decimal place, so 12.345 km is displayed as 12.3.
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColRouteLenKm"], 100), "RouteLen", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColRouteTime"], 100), "RouteTime", true).Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelUsedL"], 100), "UsedFuel", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColRouteCnt"], 100), "RoutesCnt", true).Alignment = ColumnAlignment.Right;
            // Adds the menu entries that lead to other reports; GetParameters builds the
            // parameters only for RZTP_PO and leaves other symbols to the base.
            AddItemMenu("RZTP_PO", true);
            AddItemMenu("RZTP_PR", false);
            TableView.ContextMenuStrip = ContextPopMenu;

            // Установить общий стиль для таблицы
            ReportElements.SetTableStyle(BrwsTable);
            ReportTitle = LC.Localizer["StdReports.RZTP_JO_Label"]; ;
            // Starts from an empty header and grid.
            ClearContent();
            InitBrwsTableColumnsHints();

            return true;
        }

        /// <summary>
        /// Локализация элементов компонентов формы
        /// </summary>
        public override void Localize()
        {
            // Without a localizer the header keeps the "Jednostka" text from InitializeComponent.
            if (LC.Localizer != null)
            {
                RztpJoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }
        /// <summary>
        /// Очистить данные класса
        /// </summary>
        public override void ClearContent()
        {
            RztpJoHead.ClearContent();
            // BeginUpdate and EndUpdate bracket the clearing, so the grid redraws once instead of
            // once per removed row.
            TableView.BeginUpdate();
            TableView.TableModel.Rows.Clear();
            TableView.EndUpdate();
        }

        /// <summary>
        /// Добавление данных в класс
        /// </summary>
        /// <param name="param">Параметры запроса</param>
        public override void SetContent(IReportParameters param)
        {
            // There is no null check here, so param must be a non-null RztpJoParamsObj.
            mParams = (RztpJoParamsObj) param;
            // The stored UTC dates are shown in local time.
            RztpJoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RztpJoHead.DateTo = mParams.DateStop.ToLocalTime();

            // Cleared because the table can list several units.
            RztpJoHead.MainName = "";
            TableView.BeginUpdate();
            // Names idOwner as the index column before the rows are added.
            TableView.IndexNameCol = "idOwner";
            // Requires ReportData; RztpJoForm.CreateNewDocument assigns it before the view is
            // initialized.
            TableView.AddRows(mReportData.EntryTable);
            TableView.EndUpdate();
        }

        /// <summary>
        /// Получить соответствующие параметры для вызова запроса другого отчета
        /// </summary>
        /// <param name="symbol">Обозначение отчета для вызова</param>
        /// <param name="index">Объект для индексации</param>
        /// <returns>Класс параметров для указанного отчета</returns>
        public override IReportParameters GetParameters(String symbol, object index)
        {
            if (symbol == "RZTP_PO")
            {
                RztpPoParamsObj param = new RztpPoParamsObj();

                // The dates are passed on still in UTC.
                param.DateStart = mParams.DateStart;
                param.DateStop = mParams.DateStop;
                // Unboxing throws InvalidCastException unless index is a boxed int.
                int idOrgUnit = (int)index;
                // Limits the drill-down to the one unit of the chosen row, for example { 17 } for
                // unit ID 17.
                param.OrgUnits = new int[] { idOrgUnit };
                // Includes all cars of that unit, with summing on and an empty tag list.
                param.AllCars = true;
                param.Sum = true;
                param.TagsList = new List<int>();

                return param;
            }
            return base.GetParameters(symbol, index);
        }
        #endregion
    }
}
