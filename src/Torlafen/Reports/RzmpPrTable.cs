/*
 * Shows a report table of per-shift rows for one worker, with a header giving the worker's name
 * and the date range. InitContent defines the columns, a computed efficiency column, a
 * context-menu entry for the RSCP_KPR report and the row index names, then clears the view. A
 * caller assigns ReportData and then calls SetContent, which fills the header from the parameters
 * and adds the rows of ReportData.ResultTable. When the menu entry is chosen, GetParameters turns
 * the chosen row's index values and the stored worker into parameters for that report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Models;
using FentaTo;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Reports
{
	public class RzmpPrTable: ReportContent, ILocalizable, IFormInitialize
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Read by GetParameters for the worker's id and name, so SetContent or Params must run
		/// before a menu entry is chosen.
		/// </summary>
		private RzmpPrParamsObj mParams = null;

		private RepHeader RzmpPrHead;
		private BrwsTableDs TableView;

		private RzmpPrDataSet mReportData;

		#endregion
		#region Constructor

		public RzmpPrTable()
		{
			InitializeComponent();
			// The header is bound here and again in InitContent, so the base class has it before
			// and after initialisation.
			this.Header = RzmpPrHead;
			Localize();
		}

		/// <summary>
		/// Only this overload hands a parent report and ContentType.Table to the base constructor.
		/// </summary>
		public RzmpPrTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			InitializeComponent();
			this.Header = RzmpPrHead;
			Localize();
		}

		/// <summary>
		/// SetContent reads ResultTable from this data set; nothing here clears or replaces it.
		/// </summary>
		public RzmpPrDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		public RzmpPrParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}


		#region Component Designer generated code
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RzmpPrHead = new Torlafen.Reports.RepHeader();
			this.TableView = new BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RzmpPrHead
			// 
			this.RzmpPrHead.BackColor = System.Drawing.Color.White;
			this.RzmpPrHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RzmpPrHead.Location = new System.Drawing.Point(0, 0);
			this.RzmpPrHead.MainDescName = "Pracownik";
			this.RzmpPrHead.Name = "RzmpPrHead";
			this.RzmpPrHead.Size = new System.Drawing.Size(567, 79);
			this.RzmpPrHead.TabIndex = 5;
			// 
			// TableView
			// 
			this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.TableView.BackSummary = System.Drawing.Color.Beige;
			this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
			this.TableView.FullRowSelect = true;
			this.TableView.GridLines = XPTable.Models.GridLines.Both;
			this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableView.IndexCol = -1;
			this.TableView.IndexNameCol = null;
			this.TableView.Location = new System.Drawing.Point(0, 79);
			this.TableView.Name = "TableView";
			this.TableView.NoItemsText = "";
			this.TableView.ShowSummary = true;
			this.TableView.Size = new System.Drawing.Size(567, 475);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			this.TableView.Text = "brwsTableDs1";
			// 
			// RzmpPrTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(567, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RzmpPrHead);
			this.DoubleBuffered = true;
			this.Name = "RzmpPrTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
		#region IFormInitialize Members

		public override bool InitContent()
		{
			// BrwsTable must hold the table before SetTableStyle below, which is given this
			// property.
			this.BrwsTable = this.TableView;
			this.Header = this.RzmpPrHead;

			Column col;
			// UTCColumn takes a .NET format string, so "yyyy-MM-dd" shows only the date and the
			// later "HH:mm:ss" shows only the clock time.
			col = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColDate"], 100),
				RzmpPrDataSetEnum.WrkDay.ToString(), false,
				"yyyy-MM-dd");

			col = AddColumn(new TextColumn(LC.Localizer["StdReports.ColShift"], 100),
				RzmpPrDataSetEnum.ShiftName.ToString());

			col = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColBeginWrkTime"], 130),
				RzmpPrDataSetEnum.StartTime.ToString(), false,
				"HH:mm:ss");

			col = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColEndWrkTime"], 130),
				RzmpPrDataSetEnum.StopTime.ToString(), false,
				"HH:mm:ss");

			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTime"], 100),
				RzmpPrDataSetEnum.WorkerTime.ToString(), true);
			col.Alignment = ColumnAlignment.Center;

			col = AddColumn(new TimeSpanColumn(
				LC.Localizer["StdReports.ColRouteTime"], 100),
				RzmpPrDataSetEnum.RouteTime.ToString(), true);
			col.Alignment = ColumnAlignment.Center;

			// "F1" keeps one decimal, so a distance of 12.34 is shown as 12.3.
			col = AddColumn(new DoubleColumn(
				LC.Localizer["StdReports.ColDistance"], 80),
				RzmpPrDataSetEnum.Distance.ToString(), true, "F1");
			col.Alignment = ColumnAlignment.Center;

			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTimeMO"], 100),
				RzmpPrDataSetEnum.WorkTimeMO.ToString(), true);
			col.Alignment = ColumnAlignment.Center;

			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColEffectTime"], 100),
				RzmpPrDataSetEnum.EffectTime.ToString(), true);
			col.Alignment = ColumnAlignment.Center;

			col = AddColumn(new DoubleColumn(
				LC.Localizer["StdReports.ColEffWork"], 80),
				RzmpPrDataSetEnum.EffectWork.ToString(), true, "P0");
			col.Alignment = ColumnAlignment.Center;
			// Each row's share is EffectTime divided by RouteTime, with the operands written
			// before the operator. For example, 3 h effective over 4 h of route gives 0.75, shown
			// as 75% by "P0".
			this.TableView.ColumnAlgorithm(col, string.Format("{0} {1} /", RzmpPrDataSetEnum.EffectTime, RzmpPrDataSetEnum.RouteTime));

			col = AddColumn(new NumberColumn(
				LC.Localizer["StdReports.ColMOCnt"], 80),
				RzmpPrDataSetEnum.MOCnt.ToString(), false);
			col.Alignment = ColumnAlignment.Center;

			col = AddColumn(new DoubleColumn(
				LC.Localizer["StdReports.ColFuelUse"], 60),
				RzmpPrDataSetEnum.FuelUsage.ToString(), true, "F1");
			col.Alignment = ColumnAlignment.Center;

			// This symbol must match the one tested in GetParameters, or the menu item falls
			// through to the base class.
			AddItemMenu(ERegisteredForms.RSCP_KPR.ToString(), false);

			// The base class's context menu, now holding the entry added above, is shown on the
			// table.
			this.TableView.ContextMenuStrip = ContextPopMenu;

			// Order matters: GetParameters reads index[0] as the shift start and index[1] as the
			// shift stop.
			this.TableView.IndexNames.Add(RzmpPrDataSetEnum.ShiftStart.ToString());
			this.TableView.IndexNames.Add(RzmpPrDataSetEnum.ShiftStop.ToString());

			ReportElements.SetTableStyle(this.BrwsTable);

			SetReportTitle();

			// Leaves the header and the table empty until SetContent supplies data.
			ClearContent();

			InitBrwsTableColumnsHints();

			return true;
		}

		#endregion
		#region ILocalizable Members

		public override void Localize()
		{
			if (LC.Localizer != null)
				RzmpPrHead.MainDescName = LC.Localizer["StdReports.Worker"];
		}

		#endregion
		#region Content Members

		/// <summary>
		/// BeginUpdate and EndUpdate wrap the clearing so the table redraws once rather than once
		/// per row.
		/// </summary>
		public override void ClearContent()
		{
			RzmpPrHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		/// <summary>
		/// Rows are appended to whatever the table already holds; InitContent leaves it empty
		/// through ClearContent.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			// A parameter of another type throws InvalidCastException, and a null one throws on
			// the next line.
			mParams = (RzmpPrParamsObj)param;
			// Parameter dates are held in UTC; the header shows them in local time.
			RzmpPrHead.DateFrom = mParams.DateStart.ToLocalTime();
			RzmpPrHead.DateTo = mParams.DateStop.ToLocalTime();

			RzmpPrHead.MainName = mParams.WorkerName;

			TableView.BeginUpdate();
			// ReportData must be assigned before SetContent; a null data set throws here.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();

			// Runs again now that mParams holds the worker name, which the first call from
			// InitContent could not show.
			SetReportTitle();
		}

		public override Torlafen.Kernel.IReportParameters GetParameters(string symbol, object index)
		{
			// Checked before the symbol, so every symbol requires a list index.
			if (!(index is System.Collections.IList))
				throw new ArgumentException("Parameter \"index\" is not a IList type.");

			if (symbol == ERegisteredForms.RSCP_KPR.ToString())
			{
				// The detail report covers one shift of the same worker, taking the shift bounds
				// from the row index set in InitContent.
				return new RscpKprParamsObj {
					DateStart = (DateTime)((System.Collections.IList)index)[0],
					DateStop = (DateTime)((System.Collections.IList)index)[1],
					WorkerID = mParams.WorkerID,
					WorkerName = mParams.WorkerName
				};
			}
			else
				return base.GetParameters(symbol, index);
		}

		#endregion

		/// <summary>
		/// Called from InitContent before any parameters exist, so a null mParams gives a title
		/// without a worker name.
		/// </summary>
		private void SetReportTitle()
		{
			// The label and the worker name are joined by one space, so with no parameters the
			// title is the label followed by a space.
			ReportTitle = string.Format(
				"{0} {1}",
				LC.Localizer["StdReports.RZMP_PR_Label"],
				mParams != null ? mParams.WorkerName : "");
		}
	}
}
