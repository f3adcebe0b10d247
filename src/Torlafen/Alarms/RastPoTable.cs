/*
 * A report pane that lists a vehicle's route segments with alarm counts and alarm times in a
 * table, under a header that shows the date range and the vehicle name. InitContent builds the
 * columns and the context menu, and makes rows taller when a location column is shown. SetContent
 * then fills the header from the parameters and the rows from ReportData, which the caller must
 * assign first. Selected rows are turned back into parameter objects: route map data built from
 * each row's Tag list, or new RAS_PO parameters built from an index list. Both of these paths read
 * mParams, so SetContent must run before either.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.MapControl;
using XPTable.Models;
using XPTable.Renderers;

using Torlafen.Utils;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;

using Torlafen.Maps;
using Torlafen.Alarms;
using Torlafen.DataTypes;

namespace Torlafen.Alarms
{
    public class RastPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This is set by SetContent or by the Params setter and is null until then. SetReportTitle
        /// allows for null, but both GetParameters overloads read it without a check.
        /// </summary>
        private RastPoParamsObj mParams = null;

        private RepHeader RastPoHead;
        private BrwsTableDs TableView;

        private RastPoDataSet mReportData;

        public RastPoTable()
        {
            InitializeComponent();
            Header = RastPoHead;
            Localize();
        }
        public RastPoTable(FBaseDockReport parent) :
            base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = RastPoHead;
            Localize();
        }

        public RastPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RastPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RastPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RastPoHead
            // 
            this.RastPoHead.BackColor = System.Drawing.Color.White;
            this.RastPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RastPoHead.Location = new System.Drawing.Point(0, 0);
            this.RastPoHead.MainDescName = "Pojazd";
            this.RastPoHead.Name = "RastPoHead";
            this.RastPoHead.Size = new System.Drawing.Size(567, 79);
            this.RastPoHead.TabIndex = 5;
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
            this.TableView.TableModel.RowHeight = 45;
            this.TableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);
            // 
            // RastPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RastPoHead);
            this.DoubleBuffered = true;
            this.Name = "RastPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

        }

        #region IReportContent Members
        public override bool InitContent()
        {
            BrwsTable = TableView;
            TableView.ColumnModel.HeaderHeight = 32;

            Header = RastPoHead;

            // This becomes true if either location column is visible after AddColumn. It decides
            // below whether rows are made tall enough for multi-line HTML addresses.
            bool showMapData = false;
            Column c;
            c = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStartTime"], 80),  "StartTime");
            c.Alignment = ColumnAlignment.Left;

            c = AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStartPoz"], 200), "LocStartHtml");
            c.Alignment = ColumnAlignment.Left;
            c.Renderer = new GTextRenderer(true);
            if (c.Visible)
                showMapData = true;

            c = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStop"], 80), "StopTime");
            c.Alignment = ColumnAlignment.Left;

            c = AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStopPoz"], 200), "LocStopHtml");
            c.Alignment = ColumnAlignment.Left;
            c.Renderer = new GTextRenderer(true);
            if (c.Visible)
                showMapData = true;

            c = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneRouteTime"], 75), "RouteTime", true);
            c.Alignment = ColumnAlignment.Right;

            c = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColOneRouteLen"], 75), "Distance", true, "F1");
            c.Alignment = ColumnAlignment.Right;

            c = AddColumn(new TextColumn(LC.Localizer["AlarmMod.ColAlarmCount"], 90), "AlarmCount", true);
            c.Alignment = ColumnAlignment.Right;

            c = AddColumn(new TimeSpanColumn(LC.Localizer["AlarmMod.ColDriveAlarmTime"], 80), "AlarmTime", true);
            c.Alignment = ColumnAlignment.Right;

            // The RAS_PO symbol registered here is the one handled by the GetParameters(string,
            // object) overload below.
            this.AddItemMenu("RAS_PO", true);
            this.TableView.ContextMenuStrip = ContextPopMenu;
            if (AGS.IsMapsModuleLoaded)
            {
                if (showMapData)
                {
                    // A zero HTMLLines means the value has not been loaded yet. It is read once
                    // from configuration, with a default of 4, and kept on AGS for later reports.
                    if (AGS.HTMLLines == 0)
                        AGS.HTMLLines = AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4);

                    // Three lines are added to the address lines, and each line gets 16 pixels.
                    // With the default of 4, the row height is 7 * 16 = 112.
                    int lines = AGS.HTMLLines + 3;
                    BrwsTable.TableModel.RowHeight = 16 * lines;
                }
            }

            TableView.IndexNames.Add("StartTime");
            TableView.IndexNames.Add("StopTime");
            TableView.IndexNames.Add("AlarmCount");
            TableView.IndexNames.Add("AlarmTime");
            ReportElements.SetTableStyle(this.BrwsTable);

            SetReportTitle();
            // This leaves the header and the table empty until SetContent runs.
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }

        public override void Localize()
        {
        }

        public override void ClearContent()
        {
            RastPoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        public override void SetContent(IReportParameters param)
        {
            // The cast throws InvalidCastException if any other parameter type is passed.
            mParams = (RastPoParamsObj)param;

            // The stored dates are converted to local time for display in the header.
            RastPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RastPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RastPoHead.MainName = mParams.VehicleName;

            TableView.BeginUpdate();
            // The rows come only from ReportData; the parameters fill only the header.
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();
            // The title is refreshed now that the vehicle name is known.
            SetReportTitle();
        }

        
        public override object GetParameters(string symbol, Row[] rows)
        {
            if (symbol == "FormReportsMap")
            {
                List<OneRouteParams> ord = new List<OneRouteParams>();
                foreach (Row r in rows)
                {
                    // Rows with no Tag carry no route data and are skipped.
                    if (r.Tag == null)
                        continue;

                    // Positions 1 and 2 of the Tag list hold the start and stop times, 3 holds the
                    // description, and 4 holds an int used only to pick the frame color. Position
                    // 0 is not read here.
                    IList ir = (IList)r.Tag;
                    OneRouteParams p = new OneRouteParams();
                    p.Start = (DateTime)ir[1];
                    p.Stop = (DateTime)ir[2];
                    // Speed and distance are left at zero for these segments.
                    p.AvgSpeed = 0;
                    p.Distance = 0;
                    p.Desc = (string)ir[3];
                    p.FrameColor = GetColor((int)ir[4]);
                    ord.Add(p);
                }
                RslotPoMapData md = new RslotPoMapData();

                md.MOID = mParams.MOID;
                md.VehicleName = mParams.VehicleName;

                MeasureObjectsCache movCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
                // Without the measure-object cache, no map data is returned at all, even if routes
                // were collected.
                if (movCache == null)
                    return null;

                MeasureObjectObj movObj = movCache.GetItem(md.MOID);
                md.VehicleRefNr = movObj.RefName;
                md.RouteData = ord;
                return md;
            }
            return base.GetParameters(symbol, rows);
        }

        public override IReportParameters GetParameters(string symbol, object index)
        {
            if (symbol == "RAS_PO")
            {
                // Any index that is not an IList is rejected before the casts below.
                if (!(index is IList))
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");

                RasPoParamsObj par = new RasPoParamsObj();
                // In this index list, position 0 is the start and position 1 is the stop, unlike
                // the row Tag layout used for the map.
                par.DateStart = (DateTime)((IList)index)[0];
                par.DateStop = (DateTime)((IList)index)[1];
                par.MOID = this.mParams.MOID;
                par.VehicleName = this.mParams.VehicleName;
                // The alarms are copied into a new list, so the new parameters do not share this
                // report's list object.
                par.Alarms = new List<AlarmTypeObj>();
                par.Alarms.AddRange(mParams.Alarms);
                return par;
            }

            return base.GetParameters(symbol, index);
        }

        private Color GetColor(int index)
        {
            // Seeding Random with the index makes the color repeatable within a run: the same
            // index gives the same color every time.
            Random r = new Random(index);

            // Next(0, 255) excludes 255, so each channel ranges from 0 to 254.
            int red = r.Next(0, 255);
            int green = r.Next(0, 255);
            int blue = r.Next(0, 255);

            // A sum above 500 means the color is close to white. Next(1, 4) yields 1 to 3, so
            // exactly one channel is set to zero. For example, 240, 230, 200 (sum 670) may become
            // 0, 230, 200.
            if (red + green + blue > 500) // to przypadkiem nie biały
            {
                int x = r.Next(1, 4);
                if (x == 1)
                    red = 0;
                if (x == 2)
                    green = 0;
                if (x == 3)
                    blue = 0;
            }
            return Color.FromArgb(red, green, blue);
        }

        #endregion

        private void TableView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+A selects every row in the table.
            if (e.Control && (e.KeyCode == System.Windows.Forms.Keys.A))
                this.BrwsTable.SelectAllRows();
        }

        private void SetReportTitle()
        {
            // Before SetContent, mParams is null, so the title is just the label followed by a
            // space.
            this.ReportTitle = String.Format("{0} {1}", LC.Localizer["AlarmMod.RAST_PO_Label"],
                mParams != null ? mParams.VehicleName : "");
        }

    }
}
