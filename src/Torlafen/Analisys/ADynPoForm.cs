/*
 * A dockable report window, created with the ADYN_PO key, that keeps a list of report elements,
 * each with its own table document. InitContent installs an ADynPoParams panel before the base
 * initialization runs. When a new report is requested, OnNewReport builds an element around a
 * fresh ADynPoDataSet, registers it, makes it active, opens its table tab and resets the panel's
 * default dates, then hands over to the base handler. Each tab is an ADynPoTable bound to the
 * element's data set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using DevComponents.DotNetBar;
using WeifenLuo.WinFormsUI.Docking;

namespace Torlafen.Analisys
{
	/// <summary>
    /// Dynamics by PO Reports
	/// </summary>
    public class ADynPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the plugin info set through Info on any instance is the value every instance
        /// of this form returns.
        /// </summary>
        private static Torlafen.Plugins.FormInfo mFormInfo;
        private System.ComponentModel.IContainer components;
        
        #region Constructor Region
        /// <summary>
        /// ADynPoForm constructor
        /// </summary>
        public ADynPoForm():base("ADYN_PO")
		{
			InitializeComponent();
            Localize();
            // Only table browsing and viewing, map marking and the report of the panel's parameters
            // (Generate, Cancel) are offered.
            // CreateNewChart does nothing.
            ButtonsMask = EToolbarItems.TBitBrwsTable | EToolbarItems.TBitBrwsChart |
                EToolbarItems.TBitViewTable | EToolbarItems.TBitViewChart |     
                EToolbarItems.TBitIntMapMarking | 
                EToolbarItems.TBitIntShowReportParams |
                EToolbarItems.TBitIntShowReportDataParams;
        }
		#endregion

        #region Public methods
        public override bool InitContent()
        {
            // The panel is created before base.InitContent runs, and OnNewReport later relies on
            // it to reset the default dates.
            ParamPanel = new ADynPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            // Without a localizer, the caption set by InitializeComponent is kept.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Analisys.FReportADynPo"];
            }
        }
        #endregion
        #region Info
        public Torlafen.Plugins.FormInfo Info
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
        #endregion
        #region FormIcon
        public System.Drawing.Icon FormIcon
        {
            get
            {
                return Icon;
            }
        }
        #endregion
        #region FormImages
        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                return null;
            }
        }
        #endregion
        #region protected methods
		/// <summary>
		/// create new report runs on clicking on button Refresh
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnNewReport(object sender, EventArgs e)
		{
			ReportElements rep = new ReportElements();
			rep.DataSet = new ADynPoDataSet();
			rep.DataSet.Caption = Symbol;
			rep.DataSet.Symbol = Symbol;
			rep.DataSet.Title = null;
			// The element is added first and its index is read from LastIndex afterwards;
			// CreateNewDocument uses that index in the tab caption.
			Reports.Add(rep);
			//Save current index in report class
			rep.Index = LastIndex;
			//Set active repData  reference to label report element
			ActRepData = rep;
            // Needs rep.Index and rep.DataSet to be set already, which is why it follows the steps
            // above.
            CreateNewDocument(rep);
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            // The base handler runs last, once the element is active and its document exists.
            base.OnNewReport(sender, e);
		}

        /// <summary>
        /// The header is built from the element alone, with an empty string as the second
        /// RepViewHeader argument.
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            var par = repData.DataSet.Parameters;
            return new RepViewHeader(repData, "");
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            // The table gets this form as its parent. Its caption is the localized table-tab
            // label, a space and the index, so index 3 gives the label followed by " 3". The data
            // set must be an ADynPoDataSet, or the cast below throws InvalidCastException.
            ADynPoTable table = new ADynPoTable(this);
            table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = (ADynPoDataSet)rep.DataSet;
            // Columns are built here, before the tab is shown in DocPanel.
            table.InitContent();
            rep.TableView = table;
            table.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer Generated Code

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ReportStatus
            // 
            ReportStatus.Size = new System.Drawing.Size(762, 25);
            // 
            // DocPanel
            // 
            DocPanel.Size = new System.Drawing.Size(762, 502);
            // 
            // ADynPoForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(762, 552);
            Name = "ADynPoForm";
            Text = "ADynPoForm";
            ResumeLayout(false);

        }
		#endregion
    }
}
