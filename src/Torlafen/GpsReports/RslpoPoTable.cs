/*
 * Shows one vehicle's layovers in a table, below a header that holds the vehicle name and the date
 * range, and passes selected rows to the map form. InitContent builds the columns, the row height
 * and the index names. SetContent stores the parameters and appends rows from
 * ReportData.ResultTable, so ReportData must be assigned before it runs. GetParameters turns
 * selected rows into map parameters. The parameters object feeds the header, the report title and
 * the map request. Until SetContent or the Params setter runs, the title shows the label alone.
 */
namespace Torlafen.GpsReports
{
    using Torlafen.CommonComp;
    using Torlafen.DataTypes;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.Maps;
    using Torlafen.Plugins;
    using Torlafen.Reports;
    using DevComponents.DotNetBar;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using XPTable.Models;
    using XPTable.Renderers;

    public class RslpoPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private RslpoPoParamsObj mParams;
        private RepHeader RslpoPoHead;
        private BrwsTableDs TableView;
        private GpsReports.RslpoPoDataSet mReportData;

        public RslpoPoTable()
        {
            this.InitializeComponent();
            base.Header = this.RslpoPoHead;
            // Localize runs after InitializeComponent, so when a localizer exists its vehicle
            // label replaces the designer text "Pojazd".
            this.Localize();
        }

        public RslpoPoTable(Torlafen.Reports.FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            this.InitializeComponent();
            base.Header = this.RslpoPoHead;
            this.Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RslpoPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RslpoPoHead
            // 
            this.RslpoPoHead.BackColor = System.Drawing.Color.White;
            this.RslpoPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RslpoPoHead.Location = new System.Drawing.Point(0, 0);
            this.RslpoPoHead.MainDescName = "Pojazd";
            this.RslpoPoHead.Name = "RslpoPoHead";
            this.RslpoPoHead.Size = new System.Drawing.Size(568, 79);
            this.RslpoPoHead.TabIndex = 5;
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
            this.TableView.MultiSelect = true;
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(567, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            this.TableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);
            // 
            // RslpoPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RslpoPoHead);
            this.DoubleBuffered = true;
            this.Name = "RslpoPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);
        }

        public override bool InitContent()
        {
            base.BrwsTable = this.TableView;
            this.TableView.ColumnModel.HeaderHeight = 0x20;
            base.Header = this.RslpoPoHead;
            // flag records whether the HTML start-position column is visible. Only then does the
            // row height grow to fit the degeocoded text.
            bool flag = false;
            this.AddColumn(new UTCColumn(LC.Localizer["StdReports.ColLayoverStartTime"], 0x55), "LayoverStart").Alignment = ColumnAlignment.Left;
            TextColumn column = (TextColumn)this.AddColumn(new TextColumn(LC.Localizer["StdReports.ColLayoverStartPoz"], 250), "LayoverStartPozHtml");
            column.Alignment = ColumnAlignment.Left;
            GTextRenderer renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            column.Renderer = renderer;
            if (column.Visible)
            {
                flag = true;
            }
            this.AddColumn(new UTCColumn(LC.Localizer["StdReports.ColLayoverStop"], 0x55), "LayoverStop").Alignment = ColumnAlignment.Left;
            this.AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneLayoverTime"], 100), "LayoverTime", true).Alignment = ColumnAlignment.Right;
            // The map menu item is added only when the maps module is loaded. GetParameters
            // answers for that same symbol, "FormReportsMap".
            if (AGS.IsMapsModuleLoaded)
            {
                base.AddItemMenu("FormReportsMap", true);
            }
            if (AGS.IsMapsModuleLoaded && flag)
            {
                // HTMLLines is read from the config only while it is still zero, with 4 as the
                // default. It is then kept in AGS for later reports.
                if (AGS.HTMLLines == 0)
                {
                    AGS.HTMLLines = AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4);
                }
                // Each text line gets 16 px, and one extra line is added. For example, HTMLLines 4
                // gives 5 lines = 80 px, and with ShowAreas it gives 7 lines = 112 px.
                int num = AGS.HTMLLines + 1;
                if (AGS.Config.GetValue<bool>("/Reports/RSLOT_PO/ShowAreas", false))
                {
                    num += 2;
                }
                this.TableView.TableModel.RowHeight = 0x10 * num;
            }
            else
            {
                // The row height is a fixed 32 px when the position column is hidden or maps are
                // off.
                this.TableView.TableModel.RowHeight = 0x20;
            }
            this.TableView.ContextMenuStrip = this.ContextPopMenu;
            // GetParameters reads positions 1 to 4 of row.Tag as start, stop, latitude and
            // longitude, the same order as the second to fifth names here. Keep the two in step.
            this.TableView.IndexNames.Add("IdEvent");
            this.TableView.IndexNames.Add("LayoverStart");
            this.TableView.IndexNames.Add("LayoverStop");
            this.TableView.IndexNames.Add("Latitude");
            this.TableView.IndexNames.Add("Longitude");
            ReportElements.SetTableStyle(base.BrwsTable);
            // The title is set and the table is emptied here, so the view starts blank before
            // SetContent fills it.
            this.SetReportTitle();
            this.ClearContent();
            base.InitBrwsTableColumnsHints();
            return true;
        }

        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                this.RslpoPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
            }
        }

        private void mMapFormTmp_Disposed(object sender, EventArgs e)
        {
        }

        public override void ClearContent()
        {
            this.RslpoPoHead.ClearContent();
            this.TableView.BeginUpdate();
            this.TableView.ClearRows();
            this.TableView.EndUpdate();
        }

        public override void SetContent(IReportParameters param)
        {
            this.mParams = (RslpoPoParamsObj)param;
            // The parameter dates are converted to local time for display in the header.
            this.RslpoPoHead.DateFrom = new System.DateTime?(this.mParams.DateStart.ToLocalTime());
            this.RslpoPoHead.DateTo = new System.DateTime?(this.mParams.DateStop.ToLocalTime());
            this.RslpoPoHead.MainName = this.mParams.VehicleName;
            this.TableView.BeginUpdate();
            // Rows are appended to what is already there. ClearContent is what empties the table
            // before a new result.
            this.TableView.AddRows(this.mReportData.ResultTable);
            this.TableView.EndUpdate();
            this.SetReportTitle();
        }

        public override object GetParameters(string symbol, Row[] rows)
        {
            // Any symbol other than the map menu item is handled by the base implementation.
            if (symbol != "FormReportsMap")
            {
                return base.GetParameters(symbol, rows);
            }
            List<OneLayoverParams> list = new List<OneLayoverParams>();
            foreach (Row row in rows)
            {
                // Rows with no Tag are skipped. Tag positions 1 to 4 are cast directly, so a value
                // of another type there throws InvalidCastException.
                if (row.Tag != null)
                {
                    IList tag = (IList)row.Tag;
                    OneLayoverParams item = new OneLayoverParams();
                    item.Start = (DateTime)tag[1];
                    item.Stop = (DateTime)tag[2];
                    item.LonLat.Latitude = (double)tag[3];
                    item.LonLat.Longitude = (double)tag[4];
                    list.Add(item);
                }
            }
            RslpoPoMapData parameters = new RslpoPoMapData();
            parameters.MOID = this.mParams.MOID;
            parameters.VehicleName = this.mParams.VehicleName;
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
            // If there is no measure-object cache, no map parameters are built and the caller gets
            // null.
            if (cache == null)
            {
                return null;
            }
            MeasureObjectObj obj2 = cache.GetItem(parameters.MOID);
            parameters.VehicleRefNr = obj2.RefName;
            parameters.LayoverData = list;
            return parameters;
        }

        private void TableView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every row in the table.
            if (e.Control && (e.KeyCode == Keys.A))
            {
                base.BrwsTable.SelectAllRows();
            }
        }

        private void SetReportTitle()
        {
            // The title is the localized label followed by the vehicle name, or by an empty string
            // while mParams is null.
            base.ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RSLPO_PO_Label"], (this.mParams != null) ? this.mParams.VehicleName : "");
        }

        public RslpoPoDataSet ReportData
        {
            get
            {
                return this.mReportData;
            }
            set
            {
                this.mReportData = value;
            }
        }

        public Torlafen.Kernel.RslpoPoParamsObj Params
        {
            get
            {
                return this.mParams;
            }
            set
            {
                this.mParams = value;
            }
        }
    }
}
