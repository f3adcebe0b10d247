/*
 * Shows a docked report with a header and a table of area visits for one vehicle. InitContent
 * builds the columns, context-menu items and row index names, then leaves the table empty.
 * SetContent takes the parameter object, fills the header from it and adds rows from
 * ReportData.ResultTable, so ReportData must be assigned first. Both GetParameters overloads build
 * parameter objects for the menu actions from the stored parameters and the selected row.
 */
namespace Torlafen.RoutePlanning
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using System.Collections.Generic;

	using WeifenLuo.WinFormsUI.Docking;
	
	using DevComponents.AdvTree;
	using XPTable.Models;
	using XPTable.Sorting;
	using XPTable.Editors;

	using Torlafen.CommonComp;
	using Torlafen.Plugins;
	using Torlafen.LangTools;
	using Torlafen.Kernel;
	using Torlafen.Reports;

	using Torlafen.Maps;
	using Torlafen.MapControl;


	/// <summary>
	/// Okno raportu.
	/// </summary>
	public class RsrpPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// Owns TableView, which is created with this container, and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
 
		/// <summary>
		/// Null until SetContent or the Params setter assigns it; both GetParameters overloads read
		/// it, while SetReportTitle falls back to an empty vehicle name.
		/// </summary>
		private RsrpPoParamsObj mParams = null;

		private RepHeader RsrpPoHead;
		private BrwsTableDs TableView;

		/// <summary>
		/// SetContent reads its ResultTable, so it must be set through ReportData before SetContent
		/// runs.
		/// </summary>
		private RsrpPoDataSet mReportData;

		
		public RsrpPoTable()
			: base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set after InitializeComponent, because RsrpPoHead is created there.
			this.Header = RsrpPoHead;
			// Replaces the designer's fixed MainDescName text with the localized one.
			Localize();
		}
		
		public RsrpPoTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Header = RsrpPoHead;
			Localize();
		}

	
		public RsrpPoDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		
		public RsrpPoParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Kod wygenerowany przez Projektanta formularzy systemu Windows
		/// <summary>
		/// Wymagana metoda obsługi projektanta - nie należy modyfikować 
		/// jej zawartości w edytorze kodu.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.RsrpPoHead = new Torlafen.Reports.RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RsrpPoHead
			// 
			this.RsrpPoHead.BackColor = System.Drawing.Color.White;
			this.RsrpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RsrpPoHead.Location = new System.Drawing.Point(0, 0);
			this.RsrpPoHead.MainDescName = "Pojazd";
			this.RsrpPoHead.Name = "RsrpPoHead";
			this.RsrpPoHead.Size = new System.Drawing.Size(562, 79);
			this.RsrpPoHead.TabIndex = 5;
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
			this.TableView.Size = new System.Drawing.Size(562, 475);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			this.TableView.TableModel.RowHeight = 40;
			this.TableView.Text = "brwsTableDs1";
			// 
			// RsrpPoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(562, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RsrpPoHead);
			this.DoubleBuffered = true;
			this.Name = "RsrpPoTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		
		#region IFormInitialize Members

		/// <summary>
		/// Inicjalizacja raportu.
		/// </summary>
		/// <returns>True, gdy zakończono pomyślnie, False w przeciwnym wypadku.</returns>
		public override bool InitContent()
		{	
			// Assigned first, so the base-class calls below, including SetTableStyle(BrwsTable),
			// act on this table.
			this.BrwsTable = TableView;
			TableView.ColumnModel.HeaderHeight = 32;
			base.Header = RsrpPoHead as IReportHeader;

			Column c = AddColumn(new TextColumn(LC.Localizer["RoutePlan.ColAreaName"], 140), "Name");
			c = AddColumn(new TextColumn(LC.Localizer["RoutePlan.ColCity"], 80), "City");
			// The "HH:mm:ss" format shows only the time of day, so visits on different dates look
			// alike in these columns.
			c = AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColPlanVisitTime"], 90), "PlanVisitTime", false, "HH:mm:ss");
			c = AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColDeclareArriveTime"], 90), "DeclareArriveTime", false, "HH:mm:ss");
			c.Alignment = ColumnAlignment.Center;
			c = AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColDeclareDepartTime"], 90), "DeclareDepartTime", false, "HH:mm:ss");
			c.Alignment = ColumnAlignment.Center;
			c = AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColArriveTime"], 70), "ArriveTime", false, "HH:mm:ss");
			c.Alignment = ColumnAlignment.Center;
			c = AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColDepartTime"], 70), "DepartTime", false, "HH:mm:ss");
			c.Alignment = ColumnAlignment.Center;
			c = AddColumn(new TimeSpanColumn(LC.Localizer["RoutePlan.ColStopTime"], 70), "StopTime", true);
			c.Alignment = ColumnAlignment.Center;
			// "F2" shows the value with two decimal places, e.g. 3.14159 as 3.14.
			c = AddColumn(new DoubleColumn(LC.Localizer["RoutePlan.ColValue"], 100), "Value", true, "F2");
			c.Alignment = ColumnAlignment.Center;
			c = AddColumn(new TextColumn(LC.Localizer["RoutePlan.ColOtherInfo"], 140), "OtherInfo", true);
			// The last column gets a custom summary, keyed by the given name, in the summary row
			// enabled in the designer.
			TableView.ColumnCustomSummary(c, "ItemsSumPrivibex");

			TableView.SetDefaultSortColumn(3, SortOrder.Ascending);

			// The map correction item is offered only when the maps module is loaded; its
			// parameters come from the Row[] overload of GetParameters.
			if (AGS.IsMapsModuleLoaded)
				AddItemMenu("FormClientAreasMap", true, LC.Localizer["RoutePlan.AreaCorrection"]);

			// These two items are resolved by the object-index overload of GetParameters.
			AddItemMenu("ROK_SP", false);
			AddItemMenu("RSLOT_PO", false);

			TableView.ContextMenuStrip = ContextPopMenu;

			// The order matches the positions GetParameters reads from a row's Tag list: 0 is the
			// area id, 1 and 2 the first time pair, 3 and 4 the second, so reordering breaks the
			// map action.
			TableView.IndexNames.Add("idArea");
			TableView.IndexNames.Add("DeclareArriveTime");
			TableView.IndexNames.Add("DeclareDepartTime");
			TableView.IndexNames.Add("ArriveTime");
			TableView.IndexNames.Add("DepartTime");
			TableView.IndexNames.Add("PlanVisitTime");

			ReportElements.SetTableStyle(BrwsTable);
			SetReportTitle();
			
			// Starts with an empty header and table until SetContent supplies data.
			ClearContent();

			InitBrwsTableColumnsHints();

			return true;
		}
		#endregion

		
		#region ILocalizable Members

		/// <summary>
		/// Lokalizacja tekstów.
		/// </summary>
		public override void Localize()
		{
			// Skips localization when no localizer is available.
			if (LC.Localizer!= null)
			{			
				RsrpPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
			}
		}

		#endregion


		/// <summary>
		/// Czyści zawartość raportu.
		/// </summary>
		public override void ClearContent()
		{
			RsrpPoHead.ClearContent();

			// BeginUpdate and EndUpdate batch the row changes into one redraw.
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		
		}

		
		/// <summary>
		/// Umieszcza w raporcie podany tytuł oraz wiersze tabeli.
		/// </summary>
		/// <param name="param">Parametry raportu.</param>
		public override void SetContent(IReportParameters param)
		{
			// Any other parameter type yields null here, and the next line then throws
			// NullReferenceException.
			mParams = param as RsrpPoParamsObj;
			// Converted to local time only for display; mParams keeps the original values passed
			// on by GetParameters.
			RsrpPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RsrpPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RsrpPoHead.MainName = mParams.VehicleName;

			TableView.BeginUpdate();
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();

			// Rebuilt now that the vehicle name is known.
			SetReportTitle();
		}
		
		
		/// <summary>
		/// Pobranie ustawień do uruchomienia formularza dziecka.
		/// </summary>
		/// <param name="index">Wiersz tabeli Eksploratora dla którego wykonywana jest opcja menu kontekstowego.</param>
		/// <returns>Obiekt przechowujący parametry raportu.</returns>
		public override IReportParameters GetParameters(string symbol, object index)
		{
			if (symbol == "ROK_SP")
			{
				// The first element is unboxed as an int, so a non-int value throws
				// InvalidCastException.
				if (!(index is IList))
					throw new ArgumentException("Parameter \"index\" is not a IList type.");

				RokSpParamsObj param = new RokSpParamsObj();
				param.DateStart = mParams.DateStart;
				param.DateStop = mParams.DateStop;
				param.MOID = mParams.MOID;
				// For an index of [42, ...] the child report gets Areas = [42].
				int idArea = (int)(index as IList)[0];
				List<int> listIdArea = new List<int>();
				listIdArea.Add(idArea);
				param.Areas = listIdArea;
				return param;
			}
			else if (symbol == "RSLOT_PO")
			{
				// This branch uses only the stored parameters and ignores index.
				RslotPoParamsObj param = new RslotPoParamsObj();
				param.DateStart = mParams.DateStart;
				param.DateStop = mParams.DateStop;
				param.MOID = mParams.MOID;
				param.VehicleName = mParams.VehicleName;
				return param;
			}

			return base.GetParameters(symbol, index);
		}

		/// <summary>
		/// Method return info about selected rows
		/// </summary>
		public override object GetParameters(string symbol, Row[] rows)
		{
			// Acts only on a single selected row that carries a Tag; anything else falls through
			// to the base class.
			if (symbol == "FormClientAreasMap" && rows.Length == 1 && rows[0].Tag != null)
			{
				IList data = rows[0].Tag as IList;

				AreaWithRoutes param = new AreaWithRoutes();

				// The first time pair is converted to UTC and widened by 15 minutes on each side:
				// 10:00–10:30 local at UTC+1 becomes 08:45–09:45 UTC. The second pair is widened
				// by 5 minutes, and if neither pair is complete the whole report range is used.
				if (data[1] != DBNull.Value && data[2] != DBNull.Value)
				{
					param.Start = (DateTime)data[1];
					param.Start = param.Start.ToUniversalTime().AddMinutes(-15.0);
					param.Stop = (DateTime)data[2];
					param.Stop = param.Stop.ToUniversalTime().AddMinutes(15.0);
				}
				else if (data[3] != DBNull.Value && data[4] != DBNull.Value)
				{
					param.Start = (DateTime)data[3];
					param.Start = param.Start.ToUniversalTime().AddMinutes(-5.0);
					param.Stop = (DateTime)data[4];
					param.Stop = param.Stop.ToUniversalTime().AddMinutes(5.0);
				}
				else
				{
					// These report dates are used as stored, with no UTC conversion.
					param.Start = mParams.DateStart;
					param.Stop = mParams.DateStop;
				}

				param.MOID = mParams.MOID;

				param.Area = new BaseArea((int)data[0]);

				param.VehicleName = mParams.VehicleName;

				// VehicleRefNr stays unset when the cache is not a MeasureObjectsCache.
				object cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject);
				MeasureObjectsCache moCache = cache as MeasureObjectsCache;
				if (moCache != null)
				{
					Torlafen.Kernel.MeasureObjectObj mo = moCache.GetItem(param.MOID);
					param.VehicleRefNr = mo.RefName;
				}

				return param;
			}

			return base.GetParameters(symbol, rows);
		}

		private void SetReportTitle()
		{
			// With no parameters yet, the title is the label followed by a trailing space.
			ReportTitle = string.Format("{0} {1}", LC.Localizer["RoutePlan.RSRP_PO_Label"], mParams != null ? mParams.VehicleName : "");
		}
	}
}
