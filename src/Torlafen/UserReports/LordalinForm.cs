/*
 * Hosts a docked report form in which each new report gets its own LordalinDataSet and its own
 * LordalinTable tab. The constructor sets up the toolbar and wires the auto-generate button, and
 * InitContent installs a LordalinParams panel before the base setup runs. OnNewReport registers a
 * ReportElements entry and then calls CreateNewDocument, which builds the table, links it to that
 * entry and docks it in DocPanel. The auto-generate button passes the serialized panel parameters
 * to a dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using WebApiLibrary;
using DevComponents.DotNetBar;

namespace Torlafen.UserReports
{
	public partial class LordalinForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so every LordalinForm instance shares one FormInfo, and setting Info on one
		/// changes it for all.
		/// </summary>
		private static FormInfo mFormInfo;
		/// <summary>
		/// Holds only the most recently created table, because each CreateNewDocument call replaces
		/// it; earlier tables stay reachable through their own ReportElements.TableView.
		/// </summary>
		private LordalinTable mLordalinTable;
		private LordalinParams mLordalinParams;
		public LordalinForm()
            : base("LORDALIN")
        {
			InitializeComponent();
			Localize();

			Icon = Properties.Resources.Report;
			// Clearing the Save and WordPage bits from the All mask shows every other toolbar
			// item.
			ButtonsMask = EToolbarItems.All & ~(EToolbarItems.Save | EToolbarItems.WordPage);
			BItemAutoGen.Visible = true;
			BItemAutoGen.Click += BItemAutoGen_Click;
		}
		public override bool InitContent()
		{
			// The cast stays null if the panel is not a LordalinParams, and mLordalinParams is
			// then left unchanged.
			ParamPanel = new LordalinParams() as IReportParams;
			var prm = this.ParamPanel as LordalinParams;
			if (prm != null)
			{
				mLordalinParams = prm;
			}
			return base.InitContent();
		}
		#region ILocalizable
		public override void Localize()
		{
			base.Localize();
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["UserReports.LORDALIN_Title"];
			}
		}
		#endregion ILocalizable

		#region IFormPlugin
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
		#endregion IFormPlugin
		protected override void OnNewReport(object sender, EventArgs e)
		{
			// The dataset's Caption and Symbol both come from the form's Symbol, and its Title is
			// left null.
			ReportElements item = new ReportElements();
			item.DataSet = new LordalinDataSet();
			item.DataSet.Caption = Symbol; 
			item.DataSet.Symbol = Symbol;
			item.DataSet.Title = null;
			Reports.Add(item);
			// Index must be set before CreateNewDocument, because the table's tab caption is the
			// localized TableTab text followed by this index.
			item.Index = this.LastIndex;
			ActRepData = item;
			CreateNewDocument(item);
			// The default dates are chosen by the dataset symbol, so this call comes after Symbol
			// is assigned above.
			ParamPanel.SetDefaultDates(item.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = item.DataSet.Symbol;
			base.OnNewReport(sender, e);			
		}

		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			return new RepViewHeader(repData, "", true);
		}

		protected override void CreateNewDocument(ReportElements rep)
		{
			mLordalinTable = new LordalinTable(this);
			mLordalinTable.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			mLordalinTable.ReportData = rep.DataSet as LordalinDataSet;
			mLordalinTable.InitContent();
			// Linking the table to its ReportElements lets each report find its own view after
			// mLordalinTable is replaced.
			rep.TableView = mLordalinTable as ReportContent;
			mLordalinTable.Show(DocPanel);
		}
		#region BItemAutoGen_Click
		private void BItemAutoGen_Click(object sender, EventArgs e)
		{
			LordalinParamsObj param = ParamPanel.Parameters as LordalinParamsObj;
			// Auto-generation needs LordalinParamsObj parameters; with any other type the click
			// does nothing.
			if (param == null) return;
			FormAutoGenParams frm = new FormAutoGenParams(param.Serialize(), Symbol);
			// Auto-report parameters are passed on only when the dialog closes with OK; any other
			// result discards them.
			if (frm.ShowDialog() == DialogResult.OK)
			{
				AutoRepParams.AddedRepMessageBox(frm.AutoRepParams);
			}
		}
		#endregion BItemAutoGen_Click
	}
}
