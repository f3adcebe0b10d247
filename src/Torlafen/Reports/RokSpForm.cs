/*
 * Defines the docked report form for the "ROK_SP" report, which builds each report instance around
 * a RokSpDataSet. The constructor sets the toolbar buttons and wires the add-area button, which
 * asks the host to open the client areas map form when the user has access to it. OnNewReport
 * creates a ReportElements entry, registers it in Reports, makes it active and opens its table
 * view. CreateNewDocument and CreateNewChart bind the table or chart view to the same data set.
 * The header shown above a report reads the vehicle name from its RokSpParamsObj parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Plugins;
using Torlafen.LangTools;

using DevComponents.DotNetBar;

namespace Torlafen.Reports
{
	/// <summary>
	/// Отчет с итоговой таблицей стоянок
	/// </summary>
	public class RokSpForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so the Info property reads and writes one value shared by every RokSpForm
		/// instance.
		/// </summary>
		private static FormInfo mFormInfo;
		private System.ComponentModel.IContainer components;

        public RokSpForm()
			: base("ROK_SP")
		{
			InitializeComponent();
            // Runs after InitializeComponent, so the designer's literal "RokSpForm" title is
            // replaced by the localized one.
            Localize();

            ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable | EToolbarItems.BItemPreview |
                EToolbarItems.BItemPrint | EToolbarItems.BItemDoc | EToolbarItems.BItemExcel | EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel | EToolbarItems.BItemHelp |
                EToolbarItems.BItemPrintAll | EToolbarItems.BItemExportAll | EToolbarItems.BItemGenerateAll | EToolbarItems.BItemMail | EToolbarItems.BItemCsv | 
                EToolbarItems.BItmemXML1;

			BItemAddArea.Visible = true;
            BItemAddArea.Click += new EventHandler(BItemAddArea_Click);
		}

		private void BItemAddArea_Click(object sender, EventArgs e)
		{
			FormInfo form = AGS.GetFormByName("FormClientAreasMap");
			// If no form with that name is registered, the click does nothing.
			if(form == null) return;

			if(!AGS.Glob.User.HasAccessToForm(form))
			{
				TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}

            // Without a subscriber to FormMessage nothing opens; the target is passed as one id
            // built from the ShapeCategory card file and the map form's IdForm.
            if (FormMessage != null)
                FormMessage(this, new FormMessageArgs(1, EFormMessageType.OpenFormById, Info.IdForm, FormMessageArgs.GetId((ushort)DataTypes.CardFiles.ShapeCategory, (ushort)form.IdForm), 1));
		}

		public override bool InitContent()
		{
			// The parameter panel is assigned before the base call, so it is already in place when
			// the base initialisation runs.
			ParamPanel = new RokSpParams();
			return base.InitContent ();
		}

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.RokSpForm"];
            }
        }

		public FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		public Icon FormIcon
		{
			get { return this.Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages
		{
			get { return null; }
		}

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements item = new ReportElements();
            item.DataSet = new RokSpDataSet();
            item.DataSet.Caption = Symbol;
            item.DataSet.Symbol = Symbol;
            item.DataSet.Title = null;

            Reports.Add(item);
            // The index is read from LastIndex after the item has been added to Reports.
            item.Index = LastIndex;

            ActRepData = item;

            CreateNewDocument(item);
            // The table view exists by now, and default dates are then applied for this report's
            // symbol.
            ParamPanel.SetDefaultDates(item.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = item.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RokSpParamsObj prms = repData.DataSet.Parameters as RokSpParamsObj;
            // The parameters must be a RokSpParamsObj; the header text is the localized label
            // followed by the vehicle name.
            return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + prms.VehicleName);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RokSpTable table = new RokSpTable(this);

            // For a report with index 3 the tab reads as the localized table label followed by "
            // 3".
            table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);

            table.ReportData = (RokSpDataSet)rep.DataSet;
            table.InitContent();

            rep.TableView = table;

            table.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            RokSpChart chart = new RokSpChart(this);

            chart.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            chart.DataSet = (RokSpDataSet)rep.DataSet;
            chart.InitContent();
            rep.ChartView = chart;

            // The chart receives the report parameters only after its InitContent has run.
            chart.SetContent(rep.DataSet.Parameters);

            chart.Show(DocPanel);
        }

        #region Интерфейс Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Дизайнер

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RokSpForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(779, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(779, 502);
            // 
            // RokSpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(779, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RokSpForm";
            this.Text = "RokSpForm";
            this.ResumeLayout(false);
        }

        #endregion
  }
}
