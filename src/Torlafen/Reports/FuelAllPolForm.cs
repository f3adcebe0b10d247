/*
 * Runs a docked report window for the summary fuel report. The constructor sets the toolbar and
 * shows the auto-generation button. InitContent creates the parameter panel and subscribes to its
 * shift toggle. Each new report gets its own dataset, a table view built by CreateNewDocument, and
 * default dates. The most recent table is kept in mFuelAllPolTable, and the shift and filter
 * handlers act only on that table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
    /// <summary>
    /// Winform for the summary fuel report
    /// </summary>
    public partial class FuelAllPolForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the FormInfo set through Info on any instance is shared by every
        /// FuelAllPolForm.
        /// </summary>
        private static  FormInfo mFormInfo;
        /// <summary>
        /// Stays null until the first report is created, and each later CreateNewDocument call
        /// replaces it, so earlier table tabs no longer receive shift or filter updates.
        /// </summary>
        private FuelAllPolTable mFuelAllPolTable;
        FuelAllPolParams mFuelAllPolParams;

        /// <summary>
        /// Конструктор формы сводного отчета по топливу
        /// </summary>
        public FuelAllPolForm()
            : base("FUELALL_POL")
        {
            // Runs before Localize so the localized title replaces the designer's "FuelAllPolForm"
            // text rather than being overwritten by it.
            InitializeComponent();

            Localize();
            Icon = global::Torlafen.ResData.Properties.Resources.ReportFuel16_red1;

            //устанавливаем видимость кнопок панели
            this.ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable | EToolbarItems.BItemPreview |
                               EToolbarItems.BItemPrint | EToolbarItems.BItemDoc | EToolbarItems.BItemExcel |
                               EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel |
                               EToolbarItems.BItemHelp | EToolbarItems.BItemPrintAll | EToolbarItems.BItemExportAll |
                               EToolbarItems.BItemGenerateAll | EToolbarItems.BItemMail | EToolbarItems.BItemCsv |
                               EToolbarItems.BItmemXML1;

            BItemAutoGen.Visible = true;//показываем кнопку автогенерации

            // The click opens the auto-generation dialog with the current parameters.
            BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);

        }

        #region FBaseDockReport Members

        /// <summary>
        /// Заполнение контрола параметров
        /// </summary>
        public override bool InitContent()
        {
            ParamPanel = new FuelAllPolParams();

            // Keeps a typed reference to the panel and subscribes to its shift toggle, so changing
            // the toggle shows or hides the shift column.
            if (ParamPanel as FuelAllPolParams != null)
            {
                ((FuelAllPolParams)ParamPanel).OnUseShiftsChanged += new UseShiftsDelegate(Params_OnUseShiftsChanged);
                mFuelAllPolParams = ParamPanel as FuelAllPolParams;
            }
            // The panel is assigned before the base initialization runs, and the base result is
            // returned unchanged.
            return base.InitContent();
        }

        /// <summary>
        /// установка колонки смена в зависимости от параметра - использовать смены
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="useShifts"></param>
        void Params_OnUseShiftsChanged(object sender, bool useShifts)
        {
            // The panel can raise the toggle before any report exists, so the event is ignored
            // while no table has been created.
            if (mFuelAllPolTable != null)
            {
                mFuelAllPolTable.SetColumnShiftVisible(useShifts);
            }
        }

        /// <summary>
        /// Passes the filter text to the latest table and does nothing before a report exists.
        /// </summary>
        private void par_OnFilterChanged(Object sender, string txt)
        {
            if (mFuelAllPolTable != null)
            {
                mFuelAllPolTable.FilterData(txt);
            }
        }
        #endregion

        /// <summary>
        /// Локализация
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            // Without a localizer, the window keeps its current title.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["Analisys.FReportFuelAllPol"];
            }
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public System.Drawing.Icon FormIcon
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

            //создаем отчет на основе шаблона
            ReportElements newRep = new ReportElements();
            // The caption and symbol both take the form's Symbol, and the title starts empty.
            newRep.DataSet = new FuelAllPolDataSet();
            newRep.DataSet.Caption = Symbol;
            newRep.DataSet.Symbol = Symbol;
            newRep.DataSet.Title = null;
            this.Reports.Add(newRep);

            // The index must be set before CreateNewDocument, because the table tab caption
            // includes it.
            newRep.Index = LastIndex;
            ActRepData = newRep;

            CreateNewDocument(newRep);

            //setting the dates!
            ParamPanel.SetDefaultDates(newRep.DataSet.Symbol);
            // Shows the report symbol in the status bar.
            ReportStatus.LabelCodeName.Text = newRep.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            FuelAllPolParamsObj repParams = repData.DataSet.Parameters as FuelAllPolParamsObj;

            // For all cars the header carries no text, and otherwise it lists the selected tag
            // names.
            string txt = (repParams.AllCars) ? string.Empty : repParams.TagsNames;

            return new RepViewHeader(repData, txt, true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            FuelAllPolTable repControl = new FuelAllPolTable(this);
            // For example, report index 3 gives a tab named with the localized table label
            // followed by "3".
            repControl.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            repControl.ReportData = (FuelAllPolDataSet)rep.DataSet;
            repControl.InitContent();
            rep.TableView = repControl;
            mFuelAllPolTable = repControl;
            repControl.Show(this.DocPanel);
        }



        #region Автогенерация отчетов

        //Обработчик кнопки автогенерации
        void BItemAutoGen_Click(object sender, EventArgs e)
        {
            // Returns silently when the panel's parameters are not fuel report parameters.
            FuelAllPolParamsObj reportParams = ParamPanel.Parameters as FuelAllPolParamsObj;
            if (reportParams == null)
                return;

            // The dialog receives the serialized parameters and the report symbol. Only when it
            // closes with OK is the added-report message shown.
            FormAutoGenParams formGenParams = new FormAutoGenParams(reportParams.Serialize(), this.Symbol);
            if (formGenParams.ShowDialog() == DialogResult.OK)
            {
                //Выводим сообщение о добавленном отчете
                AutoRepParams.AddedRepMessageBox(formGenParams.AutoRepParams);
            }
        }
        #endregion
    }
}
