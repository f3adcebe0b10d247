/*
 * Defines the dockable report window for the fuel-decrease report, registered under the symbol
 * "RSLU_PO". Creating a new report builds a fresh RsluPoDataSet wrapped in ReportElements,
 * registers it, makes it active, opens its table page and sets default dates on the parameter
 * panel. When the base class asks for a chart, CreateNewChart builds an RsluPoChart bound to the
 * same data set and parameters.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	public class RsluPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so a single value set through Info is shared by every instance of this form.
        /// </summary>
        private static Torlafen.Plugins.FormInfo mFormInfo;
        private IContainer components;

        #region | constructors |
		public RsluPoForm() : base("RSLU_PO")
        {
			InitializeComponent();
			Localize();
		}

        #endregion
        #region | public overide |

        /// <summary>
        /// The parameter panel is assigned before the base initialization runs.
        /// </summary>
        public override bool InitContent()
        {
            ParamPanel=new RsluPoParams();

            return base.InitContent();
        }

        /// <summary>
        /// Localizes the base parts first, then sets the window title when a localizer exists.
        /// </summary>
        public override void Localize()
        {
			base.Localize();
			if (LC.Localizer!=null)
				Text=LC.Localizer["StdReports.RsluPoForm"];
        }

		#endregion

        #region | IFormPlugin Members |

        public Torlafen.Plugins.FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<Torlafen.Plugins.EFormImage, Image> FormImages
        {
            // No extra images are supplied.
            get { return null; }
        }


        #endregion

        #region | protected overide |

        /// <summary>
        /// The ordering matters: the data set's Symbol is set before it is used to pick default
        /// dates, and ActRepData is assigned before the table document is created.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
		{
			ReportElements ReportData=new ReportElements();

            ReportData.DataSet=new RsluPoDataSet();

			ReportData.DataSet.Caption=Symbol;
			ReportData.DataSet.Symbol=Symbol;
			ReportData.DataSet.Title=null;

			Reports.Add(ReportData);

			ReportData.Index=LastIndex;
            ActRepData = ReportData;

			CreateNewDocument(ReportData);
			((RsluPoParams)ParamPanel).SetDefaultDates(ReportData.DataSet.Symbol);		//id стандартного отчета

			ReportStatus.LabelCodeName.Text=ReportData.DataSet.Symbol;

            base.OnNewReport(sender, e);
		}

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RsluPoParamsObj repParam = repData.DataSet.Parameters as RsluPoParamsObj;
			// Requires the data set's Parameters to be an RsluPoParamsObj; any other type leaves
			// repParam null and throws here.
			return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"]+repParam.VehicleName, true);
        }

		protected override void CreateNewDocument(ReportElements rep)
        {
            // Builds the table page bound to the report's data set and shows it in the document
            // panel, titled by the report index.
            RsluPoTable table = new RsluPoTable(this);
			table.Text=String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			table.ReportData = (RsluPoDataSet)rep.DataSet;
            table.InitContent();

			rep.TableView=table;
			table.Show(DocPanel);
        }
		protected override void CreateNewChart(ReportElements rep)
		{
			RsluPoChart chart=new RsluPoChart(this);
			chart.Text=String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
			chart.DataSet = (RsluPoDataSet) rep.DataSet;
			// InitContent binds the chart to ChartTable, so DataSet must be assigned first.
			// SetContent then fills the header from the report's parameters.
			chart.InitContent();

			rep.ChartView=chart;
			chart.SetContent(rep.DataSet.Parameters);
			chart.Show(DocPanel);
		}

		#endregion

        #region | Component Designer generated code |
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RsluPoForm));
            this.SuspendLayout();
            // ReportStatus
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // RsluPoForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RsluPoForm";
            this.Text = "RsluPoForm";
            this.ResumeLayout(false);

		}
		#endregion

		#endregion
    }
}
