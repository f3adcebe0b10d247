/*
 * Shows the RZTP_JO report as a dockable form. InitContent installs an RztpJoParams panel as the
 * parameter panel. Each new report request goes through OnNewReport. It creates a ReportElements
 * holding an empty RztpJoDataSet, adds it to Reports, numbers it and opens a table tab for it.
 * CreateNewDocument and CreateNewChart put the table or chart views into DocPanel and store them
 * on the ReportElements. The FormInfo behind Info is static, so every instance of this form shares
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Класс - форма отчёта Rztp_jo
    /// </summary>
    public class RztpJoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Static fields
        // Информация о Form
        private static FormInfo mFormInfo;
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Контрцтор формы
        /// </summary>
        public RztpJoForm() : base("RZTP_JO")
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Runs after InitializeComponent so that the base localization and the title change
            // work on controls that already exist.
            Localize();
        }

        public override bool InitContent()
        {
            // Установить созданный класс параметров в базовом классе
            ParamPanel = new RztpJoParams();

            // ParamPanel is assigned first, so the panel is already in place when the base
            // initialization runs.
            return base.InitContent();
        }

        /// <summary>
        /// Локализация формы
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            if (LC.Localizer != null)
            {
                // When no localizer is loaded, the title set in InitializeComponent stays
                // unchanged.
                this.Text = LC.Localizer["GpsReports.FReportRztpJo"];
            }
        }

        #region Overrided methods
        public FormInfo Info
        {
            get
            {
                // Reads the static field, so a value set through any instance is seen by all of
                // them.
                return mFormInfo;
            }
            set
            {
                mFormInfo = value;
            }
        }

        public Icon FormIcon
        {
            get
            {
                return this.Icon;
            }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                // No per-state images are supplied; only FormIcon is given.
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Обработчик нового запроса отчета
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Класс данных</param>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            // Создание базового класса для вызова запроса
            ReportElements repRztpJo = new ReportElements();

            repRztpJo.DataSet = new RztpJoDataSet();
            // Caption and Symbol both take the form's report symbol.
            repRztpJo.DataSet.Caption = Symbol;
            repRztpJo.DataSet.Symbol = Symbol;
            repRztpJo.DataSet.Title = null;

            Reports.Add(repRztpJo);

            // Index must be set before CreateNewDocument, because the tab caption is formatted
            // from rep.Index.
            repRztpJo.Index = LastIndex;
            ActRepData = repRztpJo;

            CreateNewDocument(repRztpJo);

            // Resets the panel's date range for this report's symbol after the new tab exists.
            ParamPanel.SetDefaultDates(repRztpJo.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = repRztpJo.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            IReportParameters reportParams = repData.DataSet.Parameters;
            return new RepViewHeader(repData, "");
        }

        /// <summary>
        /// Создание вкладки документа (таблицы)
        /// </summary>
        /// <param name="rep">Заголовок отчета</param>
        protected override void CreateNewDocument(ReportElements rep)
        {
            RztpJoTable repTable = new RztpJoTable(this);

            repTable.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);

            // The cast throws InvalidCastException if the data set is not an RztpJoDataSet.
            repTable.ReportData = (RztpJoDataSet)rep.DataSet;

            repTable.InitContent();
            // The view is stored on the report before it is shown, so the report entry can reach
            // its table.
            rep.TableView = repTable;
            repTable.Show(DocPanel);
        }

        /// <summary>
        /// Создание вкладки документа (графика)
        /// </summary>
        /// <param name="rep">Заголовок отчета</param>
        protected override void CreateNewChart(ReportElements rep)
        {
            RztpJoChart repChart = new RztpJoChart(this);

            // For Index 2 the caption reads as the localized chart label followed by " 2".
            repChart.Text = String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);

            repChart.DataSet = (RztpJoDataSet)rep.DataSet;
            repChart.InitContent();
            rep.ChartView = repChart;
            // Runs after InitContent, so the header and chart are filled from the parameters
            // stored in the data set.
            repChart.SetContent(rep.DataSet.Parameters);
            repChart.Show(DocPanel);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RztpJoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RztpJoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RztpJoForm";
            this.Text = "RztpJoForm";
            this.ResumeLayout(false);
        }
    }
}
