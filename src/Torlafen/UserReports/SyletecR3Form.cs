/*
 * Hosts the SYLETEC_R3 report window. Its overrides supply the parameter panel, create a
 * SyletecR3DataSet for each new report and show it in a docked SyletecR3Table view. CreateNewChart
 * is left empty, so this form creates no chart view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;


namespace Torlafen.UserReports
{
    /// <summary>
    /// Препроцессинг для задачи SYLETEC
    /// </summary>
    public class SyletecR3Form : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the plugin info set through Info is shared by every instance of this form.
        /// </summary>
        private static FormInfo mFormInfo;
        /// <summary>
        /// Конструктор окна отчета для статистики дорожных работ
        /// </summary>
        public SyletecR3Form() : base("SYLETEC_R3")
        {
            InitializeComponent();
            Icon = Properties.Resources.Report;
            Localize();
            // Every toolbar item except Tool is shown.
            ButtonsMask = (EToolbarItems.All & ~EToolbarItems.Tool);
        }

        #region IFormInitialize implementation

        /// <summary>
        /// Инициализация контента формы
        /// </summary>
        /// <returns>Результат инициализации</returns>
        public override bool InitContent()
        {
            // The panel is created before base.InitContent runs, and OnNewReport later calls
            // SetDefaultDates on it.
            ParamPanel = new SyletecR3Params();
            return base.InitContent();
        }

        #endregion

        #region Implementation ILocalizable

        /// <summary>
        /// Локализация формы
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            // The title is set only when a localizer exists; otherwise the designer text stays.
            if (LC.Localizer != null)
                Text = LC.Localizer["UserReports.SyletecR3Form"];
        }
        #endregion

        #region Implementations IFormPlugin

        /// <summary>
        /// Реализация IFormPlugin.Info
        /// </summary>
        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }

        /// <summary>
        /// Иконка в заголовке окна
        /// </summary>
        public System.Drawing.Icon FormIcon { get { return this.Icon; } }

        /// <summary>
        /// Набор изображений окна
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages { get { return null; } }
        #endregion

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Действие по добавлению нового отчета
        /// </summary>
        /// <param name="sender">Источник сообщения</param>
        /// <param name="e">Параметры события</param>
        /// <remarks>Выполняет необходимые присвоения и создает новый документ</remarks>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            // Each new report gets its own data set, with caption and symbol taken from the form
            // symbol and Title cleared.
            ReportElements rep = new ReportElements();
            rep.DataSet = new SyletecR3DataSet();
            rep.DataSet.Caption = this.Symbol;
            rep.DataSet.Symbol = this.Symbol;
            rep.DataSet.Title = null;

            this.Reports.Add(rep);
            // The index is assigned after the report is added to Reports, and the report is made
            // active before its table view is created.
            rep.Index = this.LastIndex;
            this.ActRepData = rep;

            this.CreateNewDocument(rep);
            // Default dates for this symbol are filled in once the document exists.
            this.ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            this.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Заполнение плоской шапки
        /// </summary>
        /// <param name="repData">Данные отчета</param>
        /// <returns>Информация для заполнения плоской шапки</returns>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            SyletecR3ParamsObj reportParameters = repData.DataSet.Parameters as SyletecR3ParamsObj;

            // With a driver name, the header shows the driver label, the name and the vehicle in
            // brackets; with an empty name, it shows only the vehicle label and vehicle name.
            string driverInfo = reportParameters.DriverName != ""
                                    ? string.Format("{0}{1} [{2}]",
                                    LC.Localizer["UserReports.Driver___"], reportParameters.DriverName, reportParameters.VehicleName)
                                    : LC.Localizer["StdReports.Vehicle__"] + reportParameters.VehicleName;
            return new RepViewHeader(repData, driverInfo, true);
        }

        /// <summary>
        /// Создание документа-отчета
        /// </summary>
        /// <param name="rep">Данные для отчета</param>
        protected override void CreateNewDocument(ReportElements rep)
        {
            // Binds a table view to this report's data set, stores it on rep as TableView and
            // docks it in DocPanel; the tab caption ends with the report index.
            var view = new SyletecR3Table(this);
            view.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            view.ReportData = (SyletecR3DataSet)rep.DataSet;
            view.InitContent();
            rep.TableView = view;
            view.Show(DocPanel);
        }

        /// <summary>
        /// Создание графического документа-отчета
        /// </summary>
        /// <param name="rep">Данные для отчета</param>
        /// <remarks>Внимание! Отчет по работе дворников не содержит графиков</remarks>
        protected override void CreateNewChart(ReportElements rep)
        {
        }

        /// <summary>
        /// Disposes the designer container, if one was created, before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that sets only the form size, the status bar width and the default
        /// caption.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // SyletecR3Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Name = "SyletecR3Form";
            this.Text = "SyletecR3Form";
            this.ResumeLayout(false);
        }
    }
}
