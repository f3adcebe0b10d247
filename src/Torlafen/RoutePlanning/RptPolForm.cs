/*
 * Runs the route point verification summary report as a dockable report form, passing the code
 * "RPT_POL" to the shared report base. When a new report is requested, it builds an RptPolDataSet,
 * wraps it in a ReportElements entry, registers it with the base, and opens an RptPolTable tab
 * that shows it. InitContent installs an RptPolParams parameter panel before the base initialises,
 * and OnNewReport later uses that panel to apply default dates. The window title is localised, and
 * the toolbar exposes every item except the pinned-dates button.
 */
using System;
using System.Drawing;
using DevComponents.DotNetBar;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Reports;

namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// Podsumowanie weryfikacji punktów na trasie
	/// </summary>
    public class RptPolForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region variables
        /// <summary>
        /// Static, so a single FormInfo is shared by every instance of this form, and setting Info
        /// on one form changes it for all of them.
        /// </summary>
        private static FormInfo mFormInfo;
        private RptPolTable mRptPolTable = null;
        private RptPolParams mRptPolParams = null;
        #endregion variables

        #region constructors
		/// <summary>
		/// Creates Form
		/// </summary>
		public RptPolForm()
            : base("RPT_POL")
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
           
            // Runs after InitializeComponent, so the localised title replaces the "RptPolForm"
            // text that the designer sets.
            Localize();
            Icon = Torlafen.Reports.Properties.Resources.ReportEvent16ico;
            // Starts from every toolbar item and clears only the ShowPinnedDates bit.
            ButtonsMask = EToolbarItems.All & ~EToolbarItems.ShowPinnedDates;
		}

        #endregion constructors

        #region methods

        public override bool InitContent()
        {
            // The panel is assigned before base.InitContent runs at the end of the method, so the
            // base initialises with this panel in place; a typed reference is also kept in
            // mRptPolParams.
            ParamPanel = new RptPolParams();
            if (ParamPanel as RptPolParams != null)
            {
                mRptPolParams = ParamPanel as RptPolParams;
            }

            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();

            // The title is read from the localizer only when one is set; otherwise the text stays
            // as it was.
            if (LC.Localizer != null)
                Text = LC.Localizer["StdReports.RPT_POL_Title"];
        }
        #endregion methods

        #region properties
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public System.Drawing.Icon FormIcon
        {
            get
            {
                return Icon;
            }
        }

        public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            get
            {
                return null;
            }
        }
        #endregion properties

        #region protected

        /// <summary>
        /// Builds the data set, registers it as a new report and makes it the active one, then
        /// opens its table tab, applies default dates for its symbol and shows the symbol in the
        /// status bar before the base handler runs.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            var rd = new RptPolDataSet();
            rd.Caption = Symbol;
            rd.Symbol = Symbol;
            rd.Title = null;

            var rep = new ReportElements();
            rep.DataSet = rd;
            Reports.Add(rep);
            // The index is set after the report is added to Reports and before CreateNewDocument,
            // which puts the index into the tab caption.
            rep.Index = LastIndex;
            ActRepData = rep;

            CreateNewDocument(rep);

            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            var head = new RepViewHeader(repData, "", true);
            var prms = repData.DataSet.Parameters;

            return head;
        }

        /// <summary>
		/// Creates a new set of controls for all views on a report
		/// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            // The cast throws InvalidCastException if the report's DataSet is not an
            // RptPolDataSet; the caption is the localised table label followed by the report
            // index.
            var tabPage = new RptPolTable(this)
            {
                Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index),
                ReportData = (RptPolDataSet)rep.DataSet,
            };
            // The table is initialised before it is docked into DocPanel, and mRptPolTable keeps
            // only the most recently created table.
            tabPage.InitContent();
            rep.TableView = tabPage;
            mRptPolTable = tabPage;
            tabPage.Show(DocPanel);
        }

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region dispose
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(768, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.Size = new System.Drawing.Size(768, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(768, 502);
            // 
            // RptPolForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 552);
            this.Name = "RptPolForm";
            this.Text = "RptPolForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.ComponentModel.IContainer components;
        #endregion dispose
    }
}
