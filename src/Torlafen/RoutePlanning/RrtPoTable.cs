/*
 * Builds a report table that lists, for each planned route, planned against visited point counts,
 * visit times, summed value, planned against driven distance and order counts, under a header with
 * the vehicle name and date range. InitContent defines the columns, the context-menu links to
 * other reports and maps, and the hidden index fields. SetContent then stores the parameters and
 * appends the rows of ReportData.ResultTable. When a linked report or map is opened from a row,
 * the GetParameters overloads read that row's index values by position and build the parameter
 * object for the target. ReportData must be assigned before SetContent runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Maps;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using FentaTo;
using Torlafen.DataTypes;

namespace Torlafen.RoutePlanning
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Tabela podsumowujaca planowane - odwiedzone punkty na trasie
	/// </summary>
	public class RrtPoTable : Torlafen.Reports.ReportContent, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set by SetContent and read by GetParameters for the report period and DictRpps, so
		/// opening a linked report or map before SetContent throws NullReferenceException.
		/// </summary>
		private RrtPoParamsObj mParams;
		private RepHeader RrtPoHead;
		private BrwsTableDs TableView;
		/// <summary>
		/// Assigned from outside through ReportData; SetContent reads its ResultTable without a
		/// null check.
		/// </summary>
		private RrtPoDataSet mReportData;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public RrtPoTable()
		{
			// InitializeComponent must run first, because it creates RrtPoHead, which both Header
			// and Localize then use.
			InitializeComponent();
			base.Header = RrtPoHead;
			Localize();
		}
		
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="parent"></param>
		public RrtPoTable(Torlafen.Reports.FBaseDockReport parent) : base(parent, Torlafen.Reports.ContentType.Table)
		{
			InitializeComponent();
			base.Header = RrtPoHead;
			Localize();
		}
		
		/// <summary>
		/// Dispozer
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Only the managed path disposes the container that owns TableView; the base call runs
			// in both cases.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Dane raportu
		/// </summary>
		public RrtPoDataSet ReportData
		{
			get{ return mReportData; }
			set{ mReportData = value; }
		}
		/// <summary>
		/// Parametry raportu
		/// </summary>
		public RrtPoParamsObj Params
		{
			get{ return mParams; }
			set{ mParams = value; }
		}

		#region Designer generated code
		/// <summary>
		/// Inicjalizacja
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RrtPoHead = new RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RrtPoHead
			// 
			this.RrtPoHead.BackColor = System.Drawing.Color.White;
			this.RrtPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RrtPoHead.Location = new System.Drawing.Point(0, 0);
			this.RrtPoHead.MainDescName = "Jednostka";
			this.RrtPoHead.Name = "RrtPoHead";
			this.RrtPoHead.Size = new System.Drawing.Size(556, 79);
			this.RrtPoHead.TabIndex = 5;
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
			this.TableView.Size = new System.Drawing.Size(556, 519);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			this.TableView.Text = "brwsTableDs1";
			// 
			// RrtPoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(556, 598);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RrtPoHead);
			this.DoubleBuffered = true;
			this.Name = "RrtPoTable";
			this.Text = "RrtPoTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region ReportContent methods
		/// <summary>
		/// Inicjalizacja tabelki
		/// </summary>
		public override bool InitContent()
		{
			// Registers the table and header with the base class before columns and menu items are
			// added.
			base.BrwsTable = TableView;
			base.Header = RrtPoHead;
			XPTable.Models.Column clm;
			
			// The format shows the date followed by the abbreviated day name, separated by two
			// spaces.
			clm = AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["RoutePlan.ColDate"], 90), "RouteDateStart", false, "yyyy-MM-dd  ddd");
			clm = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["RoutePlan.ColRouteName"], 110), "RouteName");
			clm = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["RoutePlan.ColPlanPts"], 80), "PointsCnt", true);
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["RoutePlan.ColVisitedPts"], 80), "Visited", true);
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["RoutePlan.ColNoVisitedPts"], 80), "NotVisited", true);
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["RoutePlan.ColAvgVisitTime"], 80), "AvgTime");
			clm.Alignment =  XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["RoutePlan.ColMinVisitTime"], 80), "MinTime");
			clm.Alignment =  XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["RoutePlan.ColMaxVisitTime"], 80), "MaxTime");
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["RoutePlan.ColSumValue"], 80), "SumValue", true, "F2");
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["RoutePlan.ColPlanDistance"], 80), "PlanDistance", true, "F1");
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["RoutePlan.ColRealDistance"], 80), "RealDistance", true, "F1");
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["RoutePlan.ColDiffDistance"], 80), "DiffDistance", true, "F1");
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["RoutePlan.ColDiffPercent"], 80), "DiffPercent", true, "F0");
			// Read as postfix, the expression gives DiffDistance / (PlanDistance / 100). For
			// example, 12.5 against a 250 plan gives 250 / 100 = 2.5, then 12.5 / 2.5 = 5, shown
			// as 5 with F0.
			TableView.ColumnAlgorithm(clm, "DiffDistance PlanDistance 100 / /");
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.DateTimeColumn(LC.Localizer["RoutePlan.ColFirstPointTime"], 90), "FirstPointTime", false, "HH:mm:ss");
			clm = AddColumn(new XPTable.Models.DateTimeColumn(LC.Localizer["RoutePlan.ColLastPointTime"], 90), "LastPointTime", false, "HH:mm:ss");
			clm = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["RoutePlan.ColOrdersCnt"], 60), "OrdersCnt", true);
			clm.Alignment = XPTable.Models.ColumnAlignment.Center;
			clm = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["RoutePlan.ColOrdersTelCnt"], 60), "OrdersTelCnt", true);
			clm.Alignment =  XPTable.Models.ColumnAlignment.Center;
			
			// Opens the route detail report, whose parameters come from the RRT_TR branch of
			// GetParameters.
			AddItemMenu("RRT_TR", true);
			
			AddItemMenu("RSRP_PO", false);
			RsrpPoFiltrStopTime fTrue = new RsrpPoFiltrStopTime(false, 0);
			RsrpPoFiltrStopTime fFalse = new RsrpPoFiltrStopTime(true, 60);
			// The "unvisited" entry carries Greater false with StopTime 0, and the "visited" entry
			// carries Greater true with 60. The three-argument GetParameters copies these into
			// Greater and FiltrStopTime.
			AddItemMenu("RSRP_PO", false, "Tylko nieodwiedzone punkty", fTrue);
			AddItemMenu("RSRP_PO", false, "Tylko odwiedzone punkty", fFalse);
			
			// Map entries are added only when the maps module is loaded. Each one passes a
			// ShowType, which the row-array GetParameters overload uses to choose what is drawn.
			if (AGS.IsMapsModuleLoaded)
				AddItemMenu("FormRoutePlannerMap", false, "Mapa - Planowane punkty oraz rzeczywista trasa", RrtPoMapData.ShowType.PlanPoints);
			if (AGS.IsMapsModuleLoaded)
				AddItemMenu("FormRoutePlannerMap", false, @"Mapa - Planowana trasa i punkty oraz rzeczywista trasa ", RrtPoMapData.ShowType.PlanRoute);

			TableView.ContextMenuStrip = ContextPopMenu;
			
			// GetParameters casts row[0] to row[6] in exactly this order: vehicle id, route start,
			// route stop, route name, route id, break time and schedule id. Reordering or
			// inserting names here must be matched there.
			TableView.IndexNames.Add("idMeasureObject");
			TableView.IndexNames.Add("RouteDateStart");
			TableView.IndexNames.Add("RouteDateStop");
			TableView.IndexNames.Add("RouteName");
			TableView.IndexNames.Add("idRoutePlanner");
			TableView.IndexNames.Add("defaultBreakTime");
			TableView.IndexNames.Add("idRoutePlannerSchedule");

			ReportElements.SetTableStyle(BrwsTable);
			SetReportTitle();
			// Leaves the header and table empty until SetContent supplies data.
			ClearContent();
			InitBrwsTableColumnsHints();
			return true;
		}

		public override void Localize()
		{
			// Without a localizer, the designer's default label stays in the header.
			if (LC.Localizer != null)
			{
				RrtPoHead.MainDescName = LC.Localizer["StdReports.Vehicle__"];
			}
		}
		/// <summary>
		/// Czysci cala zawartosc
		/// </summary>
		public override void ClearContent()
		{
			RrtPoHead.ClearContent();
			// BeginUpdate and EndUpdate wrap the clear so the table redraws once rather than per
			// row.
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}
		/// <summary>
		/// Ustawia parametry i aktualna zawartosc raportu
		/// </summary>
		/// <param name="param">Obiekt klasy implementujacej IReportParameters</param>
		public override void SetContent(IReportParameters param)
		{
			// The direct cast throws InvalidCastException for any other parameter type.
			mParams = (RrtPoParamsObj)param;
			// The dates are converted to local time for display only. mParams keeps the original
			// values, which GetParameters passes on unchanged.
			RrtPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RrtPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RrtPoHead.MainName = string.Format("{0}", mParams.VehicleName);
			RrtPoHead.SetMainNameWidth();
			TableView.BeginUpdate();
			// AddRows appends to the table's current rows. The table is emptied only by
			// ClearContent, which InitContent calls.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();
			// The title is rebuilt now that the header holds the vehicle name.
			SetReportTitle();
		}
		/// <summary>
		/// Zwraca parametry wymagane przez inny raport
		/// </summary>
		/// <param name="symbol">Najczesniej nazwa formatki</param>
		/// <param name="index">Dane wskazywane przez symbol</param>
		/// <returns>Obiekt klasy implementujacej IReportParameters</returns>
		public override IReportParameters GetParameters(string symbol, object index)
		{
			// The cast runs before any symbol is checked, so index must be an IList or null for
			// every symbol. A null index fails only when a branch reads from it.
			IList row = (IList)index;
			// Wymagane przez formatke z parametrami raportu RslotPo
			if (symbol == "RSLOT_PO")
			{
				// RSLOT_PO gets a fresh parameter object, with nothing copied from the row.
				return new RslotPoParamsObj();
			}
			// Wymagane przez raport RRT_TR
			if (symbol == "RRT_TR")
			{
				RrtTrParamsObj param = new RrtTrParamsObj();
				param.MOID = (int)row[0];
				MeasureObjectsCache mo = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
				// Returns null when the cache is absent or is not a MeasureObjectsCache, so the
				// linked report gets no parameters.
				if (mo == null)
					return null;
				MeasureObjectObj mob = mo.GetItem((int)row[0]);
				param.VehicleName = mob.ToString();
				// The whole report period is passed alongside the route's own start and stop,
				// taken from row[1] and row[2].
				param.DateStart = mParams.DateStart;
				param.DateStop = mParams.DateStop;
				param.DateStartRoute = (DateTime)row[1];
				param.DateStopRoute = (DateTime)row[2];
				param.PlanRouteName = (string)row[3];
				param.RouteID = (int)row[4];
				param.BreakTime = (int)row[5];
				param.IdRoutePlannerSchedule = (int)row[6];
				return param;
			}
			// Wymagane przez raport RSRP_PO
			if (symbol == "RSRP_PO")
			{
				RsrpPoParamsObj param = new RsrpPoParamsObj();
				// Here the route's own start and stop become the entire period of the RSRP_PO
				// report.
				param.DateStart = (DateTime)row[1];
				param.DateStop = (DateTime)row[2];
				param.MOID = (int)(((IList)index)[0]);
				
				MeasureObjectsCache mo = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
				if (mo == null)
					return null;
				MeasureObjectObj mob = mo.GetItem((int)(((IList)index)[0]));
				param.VehicleName = mob.ToString();
				return param;
			}
			return base.GetParameters (symbol, index);
		}
		public override IReportParameters GetParameters(string symbol, object index, object special)
		{
			IList row = (IList)index;
			// Wymagane przez raport RsrpPo
			if (symbol == "RSRP_PO")
			{
				RsrpPoParamsObj param = new RsrpPoParamsObj();
				RsrpPoFiltrStopTime rfst = special as RsrpPoFiltrStopTime;
				// Any special value that is not an RsrpPoFiltrStopTime, including null, falls back
				// to Greater true with a stop time of 0.
				if (rfst != null)
				{
					param.Greater = rfst.Greater;
					param.FiltrStopTime = rfst.StopTime;
				}
				else
				{
					param.Greater = true;
					param.FiltrStopTime = 0;
				}
				param.DateStart = (DateTime)row[1];
				param.DateStop = (DateTime)row[2];
				param.MOID = (int)(((IList)index)[0]);
				
				MeasureObjectsCache mo = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
				if (mo == null)
					return null;
				MeasureObjectObj mob = mo.GetItem((int)(((IList)index)[0]));
				param.VehicleName = mob.ToString();
				return param;

			}

			// Other symbols go to the base two-argument overload, so the special value is dropped
			// for them.
			return base.GetParameters (symbol, index);
		}
		/// <summary>
		/// Zwraca parametry dla zewnetrznej formatki mapy
		/// </summary>
		/// <param name="symbol">Symbol formatki</param>
		/// <param name="rows">Tablica wskazanych wierszy</param>
		/// <param name="special"></param>
		/// <returns></returns>
		public override object GetParameters(string symbol, XPTable.Models.Row[] rows, object special)
		{
			// Only the first selected row is read. rows must be non-empty, and its Tag must be an
			// IList in the IndexNames order.
			IList row = (IList)rows[0].Tag;
			// stype is null when special is not a boxed ShowType.
			RrtPoMapData.ShowType? stype = special as RrtPoMapData.ShowType?;
			if (symbol == "FormRoutePlannerMap")
			{
				RrtPoMapData rpmp = new RrtPoMapData();
				MeasureObjectsCache cach = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
				if (cach == null)
					return null;
				rpmp.VehicleName = cach.GetItem((int)row[0]).ToString();

				rpmp.MOID = (int)row[0];
				// The map window widens the route by two hours on each side. For example, a route
				// from 08:00 to 16:00 is shown from 06:00 to 18:00.
				rpmp.Start = ((DateTime)row[1]).AddHours(-2);
				rpmp.Stop = ((DateTime)row[2]).AddHours(2);
				rpmp.RouteName = (string)row[3];
				rpmp.VehicleRefNr = (string)row[3];
				rpmp.IDRoute = (int)row[4];
				rpmp.BreakTime = (int)row[5];
				rpmp.IdRoutePlannerSchedule = (int)row[6];
				// PlanPoints is the default used when the menu item passed no ShowType.
				rpmp.Type = RrtPoMapData.ShowType.PlanPoints;
				if (stype != null)
					rpmp.Type = stype.Value;

				// VisitPoints is set only when the report parameters hold an entry for this route
				// id; otherwise it keeps whatever RrtPoMapData starts with.
				if (mParams.DictRpps.ContainsKey(rpmp.IDRoute))
					rpmp.VisitPoints = mParams.DictRpps[rpmp.IDRoute];
				return rpmp;
			}
			
			return base.GetParameters(symbol, rows, special);
		}
		public override object GetParameters(string symbol, XPTable.Models.Row[] rows)
		{
			// Only a single selected row with a tag is handled here; anything else goes to the
			// base overload.
			if (rows.Length == 1 && rows[0].Tag != null)
			{
				object tagData = rows[0].Tag;
				if (symbol == "FormClientAreasMap")
				{
					MapControl.BaseArea ma = new MapControl.BaseArea();
					ma.IdArea = (int)(((IList)tagData)[1]);
					return ma;
				}
			}
			
			return base.GetParameters(symbol, rows);
		}
		#endregion
		
		private void SetReportTitle()
		{
			// Uses whatever MainName the header currently holds, so before SetContent the title
			// lacks this report's vehicle name.
			base.ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RRT_PO_Desc"], RrtPoHead.MainName);
		}
	}
	/// <summary>
	/// Carries the stop-time filter from a context-menu item to the three-argument GetParameters,
	/// which copies Greater and StopTime into RsrpPoParamsObj.
	/// </summary>
	internal class RsrpPoFiltrStopTime
	{
		public int StopTime;
		/// <summary>
		/// Defaults to true, so the parameterless constructor gives Greater true and StopTime 0.
		/// This matches the fallback in GetParameters.
		/// </summary>
		public bool Greater = true;
		public RsrpPoFiltrStopTime()
		{}
		public RsrpPoFiltrStopTime(bool greater, int stopTime)
		{
			Greater = greater;
			StopTime = stopTime;
		}
	}
}
