/*
 * A docked report form that runs in vehicle or worker mode, chosen once in the constructor, which
 * also picks the base report symbol. InitContent installs a parameter panel, and the panel's
 * filter-change event re-filters and redraws the table. Each new report gets a fresh data set and
 * table document, and the newest table is kept in mRslotPoTable so filter changes can reach it.
 * The report header and the extra-parameter column caption come from the current parameters. In
 * vehicle mode, a toolbar button passes the serialized parameters to an auto-generation dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

using Torlafen.Kernel;

using DevComponents.DotNetBar;

using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Reports.Properties;
using Torlafen.Plugins;

namespace Torlafen.GpsReports
{
    public partial class RslotPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        public enum RSLOT_POType
        {
            Vehicle,
            Worker
        }

        /// <summary>
        /// Holds the table from the latest CreateNewDocument call and stays null until the first
        /// report exists, which par_OnFilterChanged checks.
        /// </summary>
        RslotPoTable mRslotPoTable = null;
        /// <summary>
        /// Static, so the Info value set on one form is shared by every RslotPoForm.
        /// </summary>
        static FormInfo mFormInfo;

        public RslotPoForm(RSLOT_POType type)
            : base(type == RSLOT_POType.Vehicle ? "RSLOT_PO" : "RSLOT_WO")
        {
            InitializeComponent();

            ReportType = type;

            this.Icon = Resources.ReportGPS16ico;

            Localize();

            // XOR against All clears the NewTable and NewChart flags and keeps the rest, provided
            // All contains both.
            this.ButtonsMask = FBaseDockReport.EToolbarItems.All ^
                   FBaseDockReport.EToolbarItems.NewTable ^
                   FBaseDockReport.EToolbarItems.NewChart;

            // Only vehicle mode shows and wires the auto-generation button.
            if (type == RSLOT_POType.Vehicle)
            {
                this.BItemAutoGen.Visible = true;
                this.BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);
            }
        }

        public RSLOT_POType ReportType { get; private set; }

        /// <summary>
        /// wykonywane w FBaseDockReport
        /// </summary>
        public override bool InitContent()
        {
            var par = new RslotPoParams(ReportType);
            // The handler is attached before the panel is assigned, so the first filter change
            // already reaches this form.
            if (par != null)
                par.OnFilterChanged += new FilterChangedDelegate(par_OnFilterChanged);
            this.ParamPanel = par;
            
            return base.InitContent();
        }

        void par_OnFilterChanged(object sender, string txt)
        {
            // Does nothing until a report has calculated rows and the panel holds parameters.
            if (mRslotPoTable != null && mRslotPoTable.ReportData.AllCalculatedRows != null
             && this.ParamPanel.Parameters != null)
            {
                // The order matters: clear the old rows, hand over the new parameters, filter,
                // then redraw with those parameters.
                mRslotPoTable.ClearContent();
                mRslotPoTable.ReportData.Parameters = ParamPanel.Parameters;
                mRslotPoTable.ReportData.ApplyFilters();

                mRslotPoTable.SetContent(this.ParamPanel.Parameters);
            }
        }

        public override void Localize()
        {
            base.Localize();

            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.RslotPoForm"];
            }
        }

        #region Nagłówek raportu

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            rep.DataSet = new RslotPoDataSet(ReportType);

            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);
            // LastIndex is read after Add, and CreateNewDocument uses that index in the tab title.
            rep.Index = LastIndex;
            ActRepData = rep;
            CreateNewDocument(rep);
            // Default dates are looked up by the new data set's symbol.
            this.ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            this.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RslotPoParamsObj data = repData.DataSet.Parameters as RslotPoParamsObj;

            string capVehicle = LC.Localizer[ReportType == RSLOT_POType.Vehicle ?
                                        "StdReports.Vehicle__" : "StdReports.Worker__"];
            // The header name is the vehicle name or the worker name, depending on the mode.
            string vehicleName = (ReportType == RSLOT_POType.Vehicle) ? data.VehicleName : data.WorkerName;
            RepViewHeader head = new RepViewHeader(repData, capVehicle + vehicleName, true);

            head.FuelRound = 1;

            // Stores the extra-parameter column caption under a fixed key for use by the header.
            head.OtherParams.Add("ColumnNameOtherParams",
                                 GetColumnNameOtherParams(data.OtherParamType));

            return head;
        }

        #endregion

        #region Tworzenie dokumentów raportu

        protected override void CreateNewDocument(ReportElements rep)
        {
            RslotPoTable doc = new RslotPoTable(this, ReportType);

            // The tab title is the localized table caption followed by the report index, for
            // example index 3 gives "<caption> 3".
            doc.Text = string.Format("{0} {1}",
                       LC.Localizer["StdReports.TableTab"], rep.Index);
            doc.ReportData = (RslotPoDataSet)rep.DataSet;

            doc.InitContent();

            rep.TableView = doc;
            // Replaces the previous table, so later filter changes reach only the newest one.
            mRslotPoTable = doc;

            doc.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
        }

        protected override void OnGenerateReport(object sender, EventArgs e)
        {
            base.OnGenerateReport(sender, e);
        }

        #endregion

        #region IFormPlugin Members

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
            get { return this.Icon; }
        }

        /// <summary>
        /// Always returns null, so the plugin supplies no extra images.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Temperature and Refueling return fixed captions; any other type returns the localized
        /// default caption.
        /// </summary>
        private string GetColumnNameOtherParams(RslotPoOtherParamType otherParamType)
        {
            if (otherParamType == RslotPoOtherParamType.Temperature)
                return "Temperatura";

            if (otherParamType == RslotPoOtherParamType.Refueling)
                return "Tankowania [litry]";

            return LC.Localizer["StdReports.ColOtherParams"];
        }

        private void BItemAutoGen_Click(object sender, EventArgs e)
        {
            var param = ParamPanel.Parameters as RslotPoParamsObj;
            // Returns silently when the panel has no parameters of the expected type.
            if (param == null)
                return;

            var formGen = new FormAutoGenParams(param.Serialize(), Symbol);
            // The returned settings are passed on only when the dialog closes with OK.
            if (formGen.ShowDialog() == DialogResult.OK)
                AutoRepParams.AddedRepMessageBox(formGen.AutoRepParams);
        }
    }
}
