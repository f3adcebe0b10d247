/*
 * Shows RFPS_PO report results as a header above a table, and builds parameters for the drill-down
 * report RSZDA_PO. The owner sets ReportData, then InitContent defines the columns, context menu
 * and row index. SetContent takes the RfPsPoParamsObj, fills the header with local-time dates and
 * the unit name, and adds the rows of ReportData.EntryTable. GetParameters turns a selected row's
 * index list into an RszdaPoParamsObj with the same date range and the vehicle name taken from the
 * measure-object cache. Other symbols go to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.Reports
{
	/// <summary>
	/// Tabela raportu RFPS_PO.
	/// </summary>
	public class RfPsPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by SetContent and read by GetParameters, so a drill-down needs SetContent to
		/// have run first.
		/// </summary>
		private RfPsPoParamsObj mParams = null;
		private RepHeader RfPsPoHead;
		private Torlafen.CommonComp.BrwsTableDs TableView;
		/// <summary>
		/// Must be set before SetContent, which reads its EntryTable.
		/// </summary>
		private Torlafen.Reports.RfPsPoDataSet mReportData;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public RfPsPoTable()
		{
			InitializeComponent();
			// Header can be assigned only after InitializeComponent has created RfPsPoHead.
			this.Header = RfPsPoHead;
			Localize();
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="parent"></param>
		public RfPsPoTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			InitializeComponent();
			this.Header = RfPsPoHead;
			Localize();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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


		/// <summary>
		/// Dane raportu
		/// </summary>
		public RfPsPoDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		/// <summary>
		/// Parametry raportu
		/// </summary>
		public RfPsPoParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RfPsPoHead = new Torlafen.Reports.RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RfPsPoHead
			// 
			this.RfPsPoHead.BackColor = System.Drawing.Color.White;
			this.RfPsPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RfPsPoHead.Location = new System.Drawing.Point(0, 0);
			this.RfPsPoHead.MainDescName = "Jednostka";
			this.RfPsPoHead.Name = "RfPsPoHead";
			this.RfPsPoHead.Size = new System.Drawing.Size(565, 79);
			this.RfPsPoHead.TabIndex = 5;
			// 
			// TableView
			// 
			this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.TableView.BackSummary = System.Drawing.Color.Beige;
			this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
			this.TableView.FullRowSelect = true;
			this.TableView.GridLines = XPTable.Models.GridLines.Both;
			this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.TableView.IndexCol = -1;
			this.TableView.IndexNameCol = null;
			this.TableView.Location = new System.Drawing.Point(0, 79);
			this.TableView.Name = "TableView";
			this.TableView.NoItemsText = "";
			this.TableView.ShowSummary = true;
			this.TableView.Size = new System.Drawing.Size(565, 519);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			this.TableView.Text = "brwsTableDs1";
			// 
			// RfPsPoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(565, 598);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RfPsPoHead);
			this.DoubleBuffered = true;
			this.Name = "RfPsPoTable";
			this.Text = "RfPsPoTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Inicjalizacja kom.
		/// </summary>
		/// <returns></returns>
		public override bool InitContent()
		{
			// BrwsTable and Header are assigned first because the later steps, such as
			// SetTableStyle(BrwsTable), work on them.
			this.BrwsTable = TableView;
			Header = this.RfPsPoHead;
			// dodaje kolumny

			AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColVehicle"], 120), "MoName");
			// Each column gets a localized caption and a width, and is paired with the name of the
			// data column it shows.
			AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["StdReports.ColKmDateRefresh"], 120), "KmDateRefresh", true).Alignment = XPTable.Models.ColumnAlignment.Right;
			AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["StdReports.ColKmActual"], 80), "KmActual", true).Alignment = XPTable.Models.ColumnAlignment.Right;
			AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColRevision"], 120), "Revision", true).Alignment = XPTable.Models.ColumnAlignment.Right;
			AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["StdReports.ColKmToRevision"], 100), "KmToRevision", true).Alignment = XPTable.Models.ColumnAlignment.Right;
			AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColDriverName"], 100), "DriverName");

			AddItemMenu("RFPS_PO", true);
			// The report menu is attached to the table so that it opens on a right click over the
			// rows.
			TableView.ContextMenuStrip = ContextPopMenu;

			//Dodaje indeksy tablicy brwsTableDs
			TableView.IndexNames.Add("idMeasureObject");

			ReportElements.SetTableStyle(BrwsTable);
			ReportTitle = LC.Localizer["StdReports.RFPS_PO_Label"];
			// The table starts empty; rows appear only when SetContent runs.
			ClearContent();
			InitBrwsTableColumnsHints();
			return true;
		}


		/// <summary>
		/// Localize components. 
		/// </summary>
		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				// Replaces the designer caption "Jednostka" when a localizer is present.
				this.RfPsPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}
		/// <summary>
		/// Czyœcic zawartoœæ kontrolek.
		/// </summary>
		public override void ClearContent()
		{
			RfPsPoHead.ClearContent();
			// BeginUpdate and EndUpdate wrap the row change so that the table is redrawn once.
			TableView.BeginUpdate();
			// Usuwa wszystkie wiersze
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		/// <summary>
		/// Ustawia zawartoœæ kontrolek.
		/// </summary>
		/// <param name="param">Parametry raportu.</param>
		public override void SetContent(IReportParameters param)
		{
			mParams = (RfPsPoParamsObj)param;
			// The panel stores UTC times, so they are turned into local time for display only.
			RfPsPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RfPsPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RfPsPoHead.MainName = mParams.OrgUnitName;

			TableView.BeginUpdate();
			// Rows are added here without clearing first; emptying the table is left to
			// ClearContent.
			TableView.AddRows(mReportData.EntryTable);
			TableView.EndUpdate();
		}

		/// <summary>
		/// Give you parameter for selected report.
		/// </summary>
		/// <param name="symbol">Symbol of report.</param>
		/// <param name="index">Index in brwsTableDs of Form</param>
		/// <returns>Return report parameters object.</returns>
		public override IReportParameters GetParameters(string symbol, object index)
		{
			if (symbol == "RSZDA_PO")
			{
				// Any index that is not an IList throws ArgumentException before any work is done.
				if (!(index is IList))
				{
					throw new ArgumentException("Parameter \"index\" is not a IList type.");
				}
				RszdaPoParamsObj p = new RszdaPoParamsObj();
				p.DateStart = mParams.DateStart;
				p.DateStop = mParams.DateStop;
				// The first index element is the row's idMeasureObject, the only index name added
				// in InitContent, cast to int.
				p.MOID = (int)((IList)index)[0];
				MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MesureObjects) as MeasureObjectsCache;
				// Null is returned when the cache is missing or is not a MeasureObjectsCache.
				if (moCache == null) return null;
				p.VehicleName = moCache.GetItem((int)((IList)index)[0]).ToString();
				p.AggregationID = 0;

				return p;
			}

			// Symbols other than RSZDA_PO are handled by the base class.
			return base.GetParameters(symbol, index);
		}


	}
}
