/*
 * Shows one vehicle's report as a header and a table, with one row per route: start and stop times
 * and positions, length, area, duration, average speed and events. InitContent builds the columns,
 * the map menu items and the index names, then empties the view. SetContent then casts the
 * parameters, fills the header and adds the rows of ReportData.ResultTable, so ReportData must be
 * assigned before SetContent runs. GetParameters turns the selected rows into route data for the
 * map forms, using the parameters that SetContent stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.MapControl;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Maps;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.GpsReports
{
	/// <summary>
	/// Raport RST_ZZ_PO: czasy_pozycje_liczniki.
	/// </summary>
	public class RstZzPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// Container created in InitializeComponent and released in Dispose; the table view is
		/// constructed with it.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Parameters from the last SetContent call. While this is still null, SetReportTitle uses
        /// an empty vehicle name.
        /// </summary>
        private RstZzPoParamsObj mParams = null;

		private RepHeader _rstZzPoHead;
		private Torlafen.CommonComp.BrwsTableDs _tableView;

        private RstZzPoDataSet reportData = null;

		public RstZzPoTable()
		{
			InitializeComponent();
			Header = _rstZzPoHead;
			Localize();
		}

		/// <summary>
		/// Used when the table sits in a report window. It passes ContentType.Table to the base
		/// class and otherwise builds the same header and table as the parameterless constructor.
		/// </summary>
		public RstZzPoTable(FBaseDockReport parent) : base(parent, ContentType.Table)
		{
			InitializeComponent();
			Header = _rstZzPoHead;
			Localize();
		}

        public RstZzPoDataSet ReportData
        {
            get { return reportData; }
            set { reportData = value; }
        }

        public RstZzPoParamsObj Params { get => mParams; set => mParams = value; }

        /// <summary>
         /// Clean up any resources being used.
         /// </summary>
         /// <param name="disposing"></param>
         protected override void Dispose( bool disposing )
         {
             if( disposing )
             {
                 if( components != null )
                 {
                     components.Dispose();
                 }
             }
             base.Dispose( disposing );
         }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._rstZzPoHead = new Torlafen.Reports.RepHeader();
			this._tableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this._tableView)).BeginInit();
			this.SuspendLayout();
			// 
			// _rstZzPoHead
			// 
			this._rstZzPoHead.BackColor = System.Drawing.Color.White;
			this._rstZzPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this._rstZzPoHead.Location = new System.Drawing.Point(0, 0);
			this._rstZzPoHead.MainDescName = "Pojazd";
			this._rstZzPoHead.Name = "RstZzPoHead";
			this._rstZzPoHead.Size = new System.Drawing.Size(567, 79);
			this._rstZzPoHead.TabIndex = 5;
			// 
			// _tableView
			// 
			this._tableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this._tableView.BackSummary = System.Drawing.Color.Beige;
			this._tableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._tableView.ForeSummary = SystemColors.WindowText;
			this._tableView.FullRowSelect = true;
            this._tableView.GridLines = XPTable.Models.GridLines.Both;
            this._tableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._tableView.IndexCol = -1;
            this._tableView.IndexNameCol = null;
			this._tableView.Location = new System.Drawing.Point(0, 79);
			this._tableView.MultiSelect = true;
			this._tableView.Name = "TableView";
			this._tableView.NoItemsText = "";
			this._tableView.ShowSummary = true;
			this._tableView.Size = new System.Drawing.Size(567, 475);
			this._tableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this._tableView.TabIndex = 6;
			this._tableView.Text = "brwsTableDs1";
			this._tableView.TableModel.RowHeight = 60;
			this._tableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);
			// 
			// RstZzPoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(567, 554);
			this.Controls.Add(this._tableView);
			this.Controls.Add(this._rstZzPoHead);
			this.DoubleBuffered = true;
			this.Name = "RstZzPoTable";
			((System.ComponentModel.ISupportInitialize)(this._tableView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IDataSheet Members

        /// <summary>
        /// Inicjalizuje brwsTable.
        /// </summary>
		public override bool InitContent()
		{
            // Assigned first because SetTableStyle and the Ctrl+A handler reach the table through
            // BrwsTable.
            BrwsTable = _tableView;

            _tableView.ColumnModel.HeaderHeight = 32;
			Header = _rstZzPoHead;

            // Each column pairs a localized header with a field name of the result data, such as
            // StartTime.
            AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["StdReports.ColRouteStartTime"], 80), "StartTime").Alignment = XPTable.Models.ColumnAlignment.Left;

            // Position text is drawn by GTextRenderer with wrapping turned off. The stop position
            // column below is set up the same way.
            XPTable.Models.Column cs = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColRouteStartPoz"], 200), "LocStartHtml");
            cs.Alignment = XPTable.Models.ColumnAlignment.Left;
            cs.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);

            AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["StdReports.ColRouteStop"], 80), "StopTime").Alignment = XPTable.Models.ColumnAlignment.Left;

            XPTable.Models.Column ce = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColRouteStopPoz"], 200), "LocStopHtml");
            ce.Alignment = XPTable.Models.ColumnAlignment.Left;
            ce.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);

            // RouteLen and RouteTime pass an extra true argument and AvgSpeed does not. F1 shows
            // one decimal place, so 12.345 appears as 12.3.
            AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColOneRouteLen"], 74), "RouteLen", true, "F1").Alignment = XPTable.Models.ColumnAlignment.Right;

            AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColAreaName"], 120), "AreaName");

            AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColOneRouteTime"], 60), "RouteTime", true).Alignment = XPTable.Models.ColumnAlignment.Right;
            AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColAvgSpeed"], 90), "AvgSpeed", "F1").Alignment = XPTable.Models.ColumnAlignment.Right;
			AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColEventsName"], 70), "Events");

            // Map items are offered only when the maps module is loaded. Their symbols are the two
            // that GetParameters recognises.
            if (AGS.IsMapsModuleLoaded)
            {
                AddItemMenu("FormReportsMap", true);
            }
            
            if (AGS.IsMapsModuleLoaded)
            {
                AddItemMenu("FormClientAreasMap", false);
            }

            _tableView.ContextMenuStrip = ContextPopMenu;

            // GetParameters reads a row's Tag by position and treats positions 1 to 5 as start,
            // stop, average speed, distance and description, which is the order of these names
            // from StartTime onward.
            _tableView.IndexNames.Add("IdEvent");
            _tableView.IndexNames.Add("StartTime");
            _tableView.IndexNames.Add("StopTime");
            _tableView.IndexNames.Add("AvgSpeed");
            _tableView.IndexNames.Add("RouteLen");
            _tableView.IndexNames.Add("Events");

            ReportElements.SetTableStyle(BrwsTable);
			
			// If mParams is still null here, the title holds only the report label. SetContent
			// sets the title again once the vehicle name is known.
			SetReportTitle();

			// The view stays empty until SetContent supplies data.
			ClearContent();

			InitBrwsTableColumnsHints();
            return true;
		}

        public override void Localize()
		{
			// Without a localizer, the designer's default label text stays in the header.
			if (LC.Localizer != null)
				_rstZzPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
		}

		/// <summary>
		/// Czysci dane w table.
		/// </summary>
		public override void ClearContent()
		{
            _rstZzPoHead.ClearContent();
			// BeginUpdate and EndUpdate bracket the clear so the table redraws once rather than
			// per row.
			_tableView.BeginUpdate();
			_tableView.ClearRows();
			_tableView.EndUpdate();
		}

		/// <summary>
		/// Ustawia dane do wyswietlania.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			// Expects a non-null RstZzPoParamsObj. The stored dates are converted to local time
			// for display only.
			mParams = (RstZzPoParamsObj)param;

			_rstZzPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			_rstZzPoHead.DateTo   = mParams.DateStop.ToLocalTime();
			_rstZzPoHead.MainName      = mParams.VehicleName;
			
			_tableView.BeginUpdate();
			// Rows come from reportData.ResultTable, so ReportData must be set before this call.
			_tableView.AddRows(reportData.ResultTable);
            _tableView.EndUpdate();

            SetReportTitle();
		}

        public override object GetParameters(string symbol, XPTable.Models.Row[] rows)
        {
            // Both map symbols receive the same route data. Any other symbol is passed on to the
            // base class.
            if (symbol == "FormReportsMap" || symbol == "FormClientAreasMap")
            {
                List<OneRouteParams> routeData = new List<OneRouteParams>();

                foreach (XPTable.Models.Row r in rows)
                {
                    // Rows without a Tag are skipped, so the route list can be shorter than the
                    // selection. Start and stop are cast directly, while speed, distance and
                    // description keep their defaults when the value is DBNull.
                    if (r.Tag != null)
                    {
                        IList values = (IList)r.Tag;
                        OneRouteParams rt = new OneRouteParams();
                        rt.Start = (DateTime)values[1];
                        rt.Stop = (DateTime)values[2];
                        if (values[3] != DBNull.Value)
                        {
                            rt.AvgSpeed = (double)values[3];
                        }
                        if (values[4] != DBNull.Value)
                        {
                            rt.Distance = (double)values[4];
                        }
                        if (values[5] != DBNull.Value)
                        {
                            rt.Desc = (string)values[5];
                        }
                        routeData.Add(rt);
                    }
                }

                RslotPoMapData mapData = new RslotPoMapData();
                mapData.MOID = mParams.MOID;
                mapData.VehicleName = mParams.VehicleName;

                // The as cast yields null when the cache is missing or is of another type, and in
                // that case no map data is returned at all.
                MeasureObjectsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
                if (cache == null)
                {
                    return null;
                }

                MeasureObjectObj vehicle = cache.GetItem(mapData.MOID);
                mapData.VehicleRefNr = vehicle.RefName;
                mapData.RouteData = routeData;

                return mapData;
            }

            else
            {
                return base.GetParameters(symbol, rows);
            }
        }

        private void TableView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects all rows in the table.
            if (e.Control && e.KeyCode == Keys.A)
            {
                BrwsTable.SelectAllRows();
            }
        }

        /// <summary>
		/// Tworzy tytul raportu.
		/// </summary>
		private void SetReportTitle()
		{
			// With label text L and vehicle name V, the title is "L V". With no parameters it is
			// the label followed by a space.
			ReportTitle = String.Format("{0} {1}", LC.Localizer["StdReports.RST_ZZ_PO_Label"], mParams != null ? mParams.VehicleName : "");
		}

		#endregion
	}
}
