/*
 * Dock report form for this report. Each new report or series report gets its own
 * RlokzdmPoDataSet, wrapped in a ReportElements entry that is added to Reports, made active and
 * shown as a RlokzdmPoTable document in DocPanel. The parameter panel is created in InitContent
 * and receives default dates for the report symbol after each document is created. The header
 * combines the vehicle name from the report parameters with the table view's series info, and the
 * toolbar switches between two fixed button sets.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Torlafen.DBTools;
using Torlafen.Reports;
using System.Data.SqlClient;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Kernel;
using System.Collections.Generic;

namespace Torlafen.UserReports
{
    public partial class RlokzdmPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /* variables */
        static FormInfo mFormInfo = null;

        /* constructor */
        public RlokzdmPoForm()
            : base("RLOKZDM_PO", false)
        {
            // The designer layout is applied before the icon, the localized caption and the
            // toolbar mask are set.
            InitializeComponent();

            Icon = Torlafen.UserReports.Properties.Resources.Report;

            Localize();

            // This replaces the toolbar mask with a fixed set of items.
            ButtonsMask = (EToolbarItems)0xFFFB;
        }

        /* methods */

        public override bool InitContent()
        {
            // The panel is assigned before base.InitContent runs, so it already exists during base
            // initialization.
            ParamPanel = new RlokzdmPoParams();
            return base.InitContent();
        }

        /// <summary>
        /// Localization
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            // The caption stays unchanged when no localizer is available.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["UserReports.RlokzdmPoForm"];
            }
        }

        /// <summary>
        /// Backed by a static field, so a value set through any instance is seen by all instances
        /// of this form.
        /// </summary>
        public FormInfo Info
        {
            get
            {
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
                return Icon;
            }

        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                // No extra images are supplied for this form.
                return null;
            }
        }

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements re = new ReportElements();

            // Each report gets a new data set. Its caption and symbol both come from the form's
            // symbol, and the title stays null.
            re.DataSet = new RlokzdmPoDataSet();

            re.DataSet.Caption = Symbol;
            re.DataSet.Symbol = Symbol;
            re.DataSet.Title = null;

            Reports.Add(re);

            // The index is read from LastIndex after the element has joined Reports, and it later
            // appears in the tab caption.
            re.Index = LastIndex;
            ActRepData = re;

            // The document is created before default dates are set on the parameter panel, and the
            // base handler runs last.
            CreateNewDocument(re);
            ParamPanel.SetDefaultDates(re.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = re.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override void OnNewSeriesReport(object sender, EventArgs e)
        {
            ReportElements re = new ReportElements();

            re.DataSet = new RlokzdmPoDataSet();

            re.DataSet.Caption = Symbol;
            re.DataSet.Symbol = Symbol;
            re.DataSet.Title = null;

            Reports.Add(re);

            re.Index = LastIndex;
            ActRepData = re;
            // This differs from OnNewReport only in marking the element as a series report with
            // SeriesId 1.
            re.SeriesId = 1;

            CreateNewDocument(re);
            ParamPanel.SetDefaultDates(re.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = re.DataSet.Symbol;
            base.OnNewSeriesReport(sender, e);
        }

        /// <summary>
        /// Set header for active report data
        /// </summary>
        /// <param name="repData"></param>
        /// <returns></returns>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RlokzdmPoParamsObj par = repData.DataSet.Parameters as RlokzdmPoParamsObj;
            RlokzdmPoTable v = repData.TableView as RlokzdmPoTable;

            RepViewHeader h = null;

            if (v != null)
            {
                // The arguments are used out of order, so the result reads as date label, series
                // info, then vehicle label and name.
                string dataInfo = string.Format("{3}: {2} - {0} {1}", LC.Localizer["StdReports.Vehicle__"], par.VehicleName, v.ActSeriesInfo, LC.Localizer["UserReports.HeadLabelDate"]);
                h = new RepViewHeader(repData, dataInfo, false);
            }
            else
            {
                // Without a table view of this type, the header carries only the vehicle label and
                // name.
                h = new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + par.VehicleName, false);
            }

            return h;
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RlokzdmPoTable t = new RlokzdmPoTable(this);

            t.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);

            // The table gets the data set cast to the concrete type and is initialized before it
            // is docked into DocPanel.
            t.ReportData = (RlokzdmPoDataSet)rep.DataSet;

            t.InitContent();

            rep.TableView = t;

            t.Show(DocPanel);
        }

        /// <summary>
        /// Left empty, so this report creates no chart view.
        /// </summary>
        protected override void CreateNewChart(ReportElements rep)
        {
        }

        protected override bool SetDataToView(ReportElements re)
        {
            if (!base.SetDataToView(re))
            {
                return false;
            }

            if (re.TableView != null)
            {
                RlokzdmPoTable t = (RlokzdmPoTable)re.TableView;
            }

            return true;
        }

        public override void EnableButtons(bool enable)
        {
            if (enable)
            {
                // When enable is true, a fixed set of toolbar items is switched on; otherwise only
                // resBtnFirst is enabled.
                EnableButtons((EToolbarItems)0xE0FD);
            }
            else
            {
                EnableButtons(EToolbarItems.resBtnFirst);
            }
        }
    }
}
