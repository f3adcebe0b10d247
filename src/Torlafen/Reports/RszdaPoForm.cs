/*
 * Hosts the RSZDA_PO report window: it configures the toolbar, supplies the RszdaPoParams panel,
 * and for each new report creates an RszdaPoDataSet and an RszdaPoTable bound to it. OnNewReport
 * registers the report and then calls CreateNewDocument. CreateNewDocument assigns the data set to
 * the table before InitContent and shows the table in DocPanel. The header reads the vehicle name
 * from the data set's parameters, and CreateNewChart produces no chart view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;


using TorlafenGps = Torlafen.Kernel.AGS;
using Torlafen.Utils;

namespace Torlafen.Reports
{
	/// <summary>
	/// Inicjuje pracę generatora Raportu Ilości Zdarzeń Na Pojeździe
	/// </summary>
	public class RszdaPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        private System.ComponentModel.IContainer components;

        #region Form Plugin Implementation
        /// <summary>
        /// Static, so every instance of this form shares one FormInfo.
        /// </summary>
        private static FormInfo mFormInfo = null;
        #endregion
        

        /// <summary>
        /// 
        /// </summary>
        public RszdaPoForm() : base("RSZDA_PO")
		{
			InitializeComponent();
			Localize();

            // The toolbar buttons offered by this report, combined as flags.
            ButtonsMask = FBaseDockReport.EToolbarItems.BItemNew
              | FBaseDockReport.EToolbarItems.BItemTable | FBaseDockReport.EToolbarItems.BItemPreview | FBaseDockReport.EToolbarItems.BItemPrint
              | FBaseDockReport.EToolbarItems.BItemDoc | FBaseDockReport.EToolbarItems.BItemExcel | FBaseDockReport.EToolbarItems.BItemGenerate
              | FBaseDockReport.EToolbarItems.BItemCancel | FBaseDockReport.EToolbarItems.BItemHelp | FBaseDockReport.EToolbarItems.BItemPrintAll
              | FBaseDockReport.EToolbarItems.BItemExportAll | FBaseDockReport.EToolbarItems.BItemGenerateAll | FBaseDockReport.EToolbarItems.BItemMail
              | FBaseDockReport.EToolbarItems.BItemCsv | FBaseDockReport.EToolbarItems.BItmemXML1;
        }

        /// <summary>
        /// 
        /// </summary>
        public override bool InitContent()
		{
			// The panel is assigned before base.InitContent runs.
			ParamPanel = new RszdaPoParams();

            return base.InitContent();
        }

		public override void Localize()
		{
			base.Localize();

			if (LC.Localizer != null)
			{
				Text = LC.Localizer["StdReports.RszdaPoForm"];
			}
		}

		#region IFormPlugin Members
        /// <summary>
        /// 
        /// </summary>
        public FormInfo Info
		{
            get { return mFormInfo; }
            set { mFormInfo = value; }
		}

        /// <summary>
        /// 
        /// </summary>
        public Icon FormIcon
		{
			get { return this.Icon; } 
		}

        /// <summary>
        /// 
        /// </summary>
        public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			// No form images are supplied, so callers get null.
			get { return null; }
		}
		#endregion

        /// <summary>
        /// Creates a new report
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            // Initialize report data
            ReportElements repData = new ReportElements();

            repData.DataSet = new Torlafen.Reports.RszdaPoDataSet();
            repData.DataSet.Caption = Symbol;
            repData.DataSet.Symbol = Symbol;
            repData.DataSet.Title = null;

            Reports.Add(repData);
            // The index is set from LastIndex after the report is added to Reports. It later
            // appears in the table tab label.
            repData.Index = LastIndex;
            ActRepData = repData;

            // Create new document
            CreateNewDocument(repData);

            // Apply settings
            ParamPanel.SetDefaultDates(repData.DataSet.Symbol);
            // The default dates and the status label both use the data set's symbol, taken above
            // from Symbol.
            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Build Report header for current table type
        /// </summary>
        /// <param name="repData"></param>
        /// <returns></returns>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // Expects Parameters to be an RszdaPoParamsObj. The header text is the localized label
            // followed by the vehicle name.
            RszdaPoParamsObj prm = repData.DataSet.Parameters as RszdaPoParamsObj;
            return new RepViewHeader(repData,
                                     LC.Localizer["StdReports.Vehicle__"] +
                                       prm.VehicleName,
                                     true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="rep"></param>
        protected override void CreateNewDocument(ReportElements rep)
        {
            RszdaPoTable resTable = new RszdaPoTable((FBaseDockReport)this);
            resTable.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);

            // ReportData is assigned before InitContent, so the table is bound to this report's
            // data set.
            resTable.ReportData = rep.DataSet as RszdaPoDataSet;
            resTable.InitContent();
            rep.TableView = resTable;

            resTable.Show(this.DocPanel);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="rep"></param>
        protected override void CreateNewChart(ReportElements rep)
        {
        }

        #region Windows Form Designer generated code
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RszdaPoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RszdaPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RszdaPoForm";
            this.Text = "RszdaPoForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
