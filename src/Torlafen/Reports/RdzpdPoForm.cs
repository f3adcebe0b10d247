/*
 * Hosts the per-day fuel comparison report in a dockable report form and wires its dataset, table
 * and chart views together. Each new report creates an RdzpdPoDataSet, shows it in a table
 * document and takes default dates from the parameter panel. Users at the debug rights level get
 * an extra button that sends the selected day and vehicle as parameters to three other forms found
 * by name. The parameter list sent to one of them is built from the parameters cache for the
 * vehicle.
 */
using System.Windows.Forms;
using Torlafen.LangTools;
using System;
using Torlafen.Kernel;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    public class RdzpdPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the form info is shared by every instance of this form.
        /// </summary>
        static private FormInfo mFormInfo;
        private System.ComponentModel.IContainer components;

        public RdzpdPoForm()
            : base("RDZPD_PO")
        {
            InitializeComponent();
            Icon = Properties.Resources.ReportFuel16ico;
            // The extra button is shown and wired only for debug-level users; for others it stays
            // hidden and has no handler.
            if (AGS.Glob.User.UserLevel == Torlafen.DataTypes.EUserRightLevel.Debug)
            {
                BItemDIW.Visible = true;
                BItemDIW.Click += BItemDIW_Click;
            }
            else
            {
                BItemDIW.Visible = false;
            }
            Localize();
        }

        void BItemDIW_Click(object sender, EventArgs e)
        {

            // Without RdzpdPoParamsObj parameters in the panel, the click does nothing.
            RdzpdPoParamsObj prms = ParamPanel.Parameters as RdzpdPoParamsObj;
            if (prms == null) { return; }
            DateTime dt1 = prms.DateStart;
            // By default the window covers one day less one second from the parameter start; e.g.
            // a start of 08:00 gives a stop of 07:59:59 the next day.
            DateTime dt2 = prms.DateStart.AddDays(1).AddSeconds(-1);
            
            XPTable.Models.Row row = null;
            if (Reports[0].TableView.BrwsTable.TableModel.Selections.SelectedItems.Length > 0)
            {
                row = Reports[0].TableView.BrwsTable.TableModel.Selections.SelectedItems[0];
            }
            // When a row is selected in the first report's table, element 1 of its tag list is
            // read as a local day and converted to UTC, and that day replaces the default window.
            if (row != null && row.Tag is System.Collections.IList)
            {
                dt1 = (DateTime)((System.Collections.IList)row.Tag)[1];
                dt1 = dt1.ToUniversalTime();
                dt2 = dt1.AddDays(1).AddSeconds(-1);
            }
            FormInfo fi = AGS.GetFormByName("ASP_PO");
            AspPoParamsObj po = new AspPoParamsObj();
            po.DateStart = dt1;
            po.DateStop = dt2;
            po.ParamList = new System.Collections.Generic.List<ParameterObjExt>();
            po.ParamsValuesCnt = 0;
            po.MOID = prms.MOID;
            po.VehicleName = prms.VehicleName;
            po.ParamList.AddRange(GetParamsExt(prms.MOID));
            // The parameter list is filled before InitializeParamsLst is called; ParamsValuesCnt
            // is reset to 0 first.
            po.InitializeParamsLst();
            FormMessage(this, new FormMessageArgs(0, EFormMessageType.SetParams, Info.IdForm, fi.IdForm, po));
            
            fi = AGS.GetFormByName("RSLT_PO");
            RsltPoParamsObj rso = new RsltPoParamsObj();
            rso.DateStart = dt1;
            rso.DateStop = dt2;
            rso.MOID = prms.MOID;
            rso.VehicleName = prms.VehicleName;
            rso.OtherTank = false;
            rso.ViewOptions = FuelViewOptions.optShowAll;
            FormMessage(this, new FormMessageArgs(0, EFormMessageType.SetParams, Info.IdForm, fi.IdForm, rso));

            fi = AGS.GetFormByName("FuelAlgAnalize");
            // This form receives the same RsltPoParamsObj instance that was sent to RSLT_PO.
            FormMessage(this, new FormMessageArgs(0, EFormMessageType.SetParams, Info.IdForm, fi.IdForm, rso));
        }

        /// <summary>
        /// Returns the cached parameters of the given vehicle that are not archived and are of the
        /// control, single-algorithm or float-sensor type; the list is empty when the cache is
        /// unavailable.
        /// </summary>
        System.Collections.Generic.List<ParameterObjExt> GetParamsExt(int idmo)
        {
            System.Collections.Generic.List<ParameterObjExt> lst = new System.Collections.Generic.List<ParameterObjExt>();
            ParametersCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Parameters) as ParametersCache;
            if (cache == null) { return lst; }
            foreach (ParameterObj prm in cache.Items)
            {
                if (prm.IdMObject == idmo)
                {
                    if (prm.Archived > 0) { continue; }
                    switch (prm.ParamType)
                    {
                        case Torlafen.DataTypes.ParamTypes.Control:
                        case Torlafen.DataTypes.ParamTypes.SingleAlg:
                        case Torlafen.DataTypes.ParamTypes.FloatSensor:
                            // The item is looked up again by its index, and only a found item is
                            // wrapped and added.
                            ParameterObj po = cache.TryGetItem(prm.Index);
                            if (po != null) { lst.Add(new ParameterObjExt(po)); }
                            break;
                    }
                }
            }
            return lst;
        }
        public override bool InitContent()
        {
            // The parameter panel has to exist before the base initialisation runs.
            ParamPanel = new RdzpdPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["StdReports.FReportRdzpdPo"];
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

        public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            // This form provides no images.
            get { return null; }
        }

        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements elem = new ReportElements();
            elem.DataSet = new RdzpdPoDataSet();
            // Caption and Symbol both come from the form's Symbol, and the same Symbol selects the
            // panel's default dates below.
            elem.DataSet.Caption = Symbol;
            elem.DataSet.Symbol = Symbol;
            elem.DataSet.Title = null;
            // The report is added to the list before its index is read from LastIndex, and the
            // document is created only after ActRepData is set.
            Reports.Add(elem);
            elem.Index = LastIndex;
            ActRepData = elem;
            CreateNewDocument(elem);
            ParamPanel.SetDefaultDates(elem.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = elem.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RdzpdPoParamsObj po = repData.DataSet.Parameters as RdzpdPoParamsObj;
            // The header shows the vehicle name from the report's own parameters.
            return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + po.VehicleName);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RdzpdPoTable tbl = new RdzpdPoTable(this);
            tbl.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            tbl.ReportData = (RdzpdPoDataSet)rep.DataSet;
            tbl.InitContent();
            rep.TableView = tbl;
            tbl.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            RdzpdPoChart chart = new RdzpdPoChart(this);
            chart.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            chart.DataSet = (RdzpdPoDataSet)rep.DataSet;
            chart.InitContent();
            rep.ChartView = chart;
            // SetContent is called after InitContent, using the report's parameters.
            chart.SetContent(rep.DataSet.Parameters);
            chart.Show(DocPanel);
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(767, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(767, 502);
            // 
            // RdzpdPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(767, 552);
            this.Name = "RdzpdPoForm";
            this.Text = "RdzpdPoForm";
            this.ResumeLayout(false);

        }

        #endregion
    }
    
}
