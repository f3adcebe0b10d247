/*
 * Shows the rows of one vehicle's measurement report in a table, next to a map of the rows'
 * positions, and lets the user play through the rows in time order. The constructor builds the
 * controls and the cell-colouring delegate. InitContent creates the map, its properties panel and
 * the points layer, but only when the maps module is loaded. SetContent then rebuilds the columns
 * from the report parameters, loads ReportData.ResultTable, draws the points and resets the
 * playback slider. Selecting a row turns its point red and centres the map on it, and clicking the
 * map selects the matching row. The toolbar previews, prints or exports the current map bitmap
 * under a header built by FillHead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using DevComponents.DotNetBar;

using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Maps;
using Torlafen.MapControl;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.DataTypes;
using Torlafen.ResData;
using XPTable.Models;
using XPTable.Events;
using System.Diagnostics;
using System.Globalization;
using System.Drawing.Printing;

namespace Torlafen.Analisys
{
    public partial class AspmPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Report header control. The constructor and InitContent assign it to Header, ClearContent
        /// empties it, and SetContent fills in the period and vehicle name.
        /// </summary>
        RepHeader ApPoHead;
        #region Private properties
        /// <summary>
        /// True from ExpandedChanging until ExpandedChanged, so resizes caused by the splitter do
        /// not each redraw the map.
        /// </summary>
        private bool mExpandableSplitterRefresh = false;
        private MapCtrl MapControl = null;
        /// <summary>
        /// Last map position under the mouse. It stays null until the mouse first moves over the
        /// map, and while it is null the external-map menu item does nothing.
        /// </summary>
        private LonLat mLastLonLat = null;
        /// <summary>
        /// Stays null without the maps module. Every method that draws on the map checks this field
        /// first.
        /// </summary>
        private Layer _PointsLayer = null;
        private MapRepProperties mAreasPanel = null;

        /// <summary>
        /// Null until the first SetContent, which SetReportTitle allows for.
        /// </summary>
        private Torlafen.Kernel.AspPoParamsObj mParams = null;
        #endregion
        #region Public properties

        /// <summary>
        /// Must be assigned before SetContent, which reads its ResultTable for both the table rows
        /// and the map points.
        /// </summary>
        public AspmPoDataSet ReportData { get { return this.mReportData;} set{this.mReportData = value;}}
        private System.ComponentModel.IContainer components;
        private PanelEx PanelMap;
        private PanelEx PanelEvents;
        private CommonComp.BrwsTableDs TableView;
        /// <summary>
        /// Collapses and expands PanelEvents, the panel that holds the table and the playback
        /// controls.
        /// </summary>
        private ExpandableSplitter expandableSplitter1;
        protected DevComponents.DotNetBar.SuperTooltip Tooltips;
        private Bar PrintMapBar;
        private ButtonItem BItemMapPreview;
        private ButtonItem BItemPrintMap;
        private ButtonItem BItemExportMapToPDF;
        private ButtonItem BItemSearch;
        private ContextMenuStrip MapContextMenu;
        private ToolStripMenuItem MItemShowOnOtherMap;
        private Panel panel1;
        private Button BtnPlay;
        private Button BtnStop;
        private Button BtnPause;
        /// <summary>
        /// Ticks every 1000 ms, so playback moves on one row per second.
        /// </summary>
        private Timer AnimationTimer;
        private Label LblAnimState;
        private Torlafen.Maps.FormMapContent mContent;
        private Panel panel2;
        protected WeifenLuo.WinFormsUI.Docking.DockPanel DocPanel;
        /// <summary>
        /// Holds the index of the next row to play, from 0 up to the row count.
        /// </summary>
        private DevComponents.DotNetBar.Controls.Slider TrackAnim;
        private AspmPoDataSet mReportData;
        #endregion
        #region CTOR & DTOR

        /// <summary>
        /// Only builds the controls and the cell colouring here. Columns, rows and the map are
        /// added later, by InitContent and SetContent.
        /// </summary>
        public AspmPoTable(FBaseDockReport parent)
            : base(parent, ContentType.TableMap)
        {
            InitializeComponent();        
            // The row height is set before the columns and rows are added in SetContent.
            TableView.TableModel.RowHeight = 22;
            // The table calls this for each cell. The result table must therefore have "speed_col"
            // and "speed_color" columns: with speed_col 3 and speed_color Red, only the cell in
            // column 3 of that row is drawn red.
            TableView.ColorOfCell = delegate(int col, DataRow row)
            {
                // speed_col holds the index of the column to tint for this row, and speed_color
                // holds the tint. Any other cell, or a row with either value null, gets
                // Color.Empty and keeps the default colour.
                object spped_col = row["speed_col"];
                if (!DBNull.Value.Equals(spped_col) && col == (int)spped_col)
                {
                    object speed_color = row["speed_color"];
                    if (!DBNull.Value.Equals(speed_color))
                        return (Color)speed_color;
                }

                return Color.Empty;
            };
            this.Header = ApPoHead;
            Localize();
            // The designer creates these three buttons disabled, and they are enabled here once
            // the control exists.
            BItemExportMapToPDF.Enabled = true;
            BItemMapPreview.Enabled = true;
            BItemPrintMap.Enabled = true;
        }


        /// <summary>
        /// The map control is disposed whatever the value of disposing, while the designer
        /// components are disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.MapControl != null)
            {
                // Unhooked before the map control is disposed, so a late generate notification
                // cannot reach ParentReportForm through this handler.
                this.MapControl.OnStartStopGenerate -= this.MapCtrl_OnStartStopGenerate;
                this.MapControl.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

       
        #region Public methods

        /// <summary>
        /// Runs once, after the constructor and before any SetContent. It sets the table style, the
        /// toolbar images and tooltips and, with the maps module, the docked map.
        /// </summary>
        public override bool InitContent()
        {
            BrwsTable = TableView;
            this.Header = ApPoHead;
            Torlafen.Reports.ReportElements.SetTableStyle(BrwsTable);
            // This first time column exists only until SetContent, which clears all columns and
            // adds a time column of width 115 through AddColumsBrws.
            TableView.AddColumn(new UTCColumn(LC.Localizer["Analisys.Time"], 140), "time", "G").Alignment = ColumnAlignment.Left;
          
            if (AGS.IsMapsModuleLoaded)
            {
                AddItemMenu("FormReportsMap", true);
            }
            TableView.ContextMenuStrip = ContextPopMenu;
            // Names "point", the same column AddMapPoints reads PointInfo values from. The
            // selection and map-click handlers read a PointInfo back from each table row's Tag.
            TableView.IndexNameCol = "point";
            ReportElements.SetTableStyle(this.BrwsTable);
            this.ReportTitle = LC.Localizer["Analisys.ASPM_PO_Label"];
            mCopyColumnsNames = true;
            this.Header = ApPoHead;
            BItemMapPreview.Image = Torlafen.Reports.Properties.Resources.Preview16;
            BItemPrintMap.Image = Torlafen.Reports.Properties.Resources.Printer16;
            BItemExportMapToPDF.Image = Torlafen.Reports.Properties.Resources.exportpdf16;
            BItemSearch.Image = Torlafen.ResData.Properties.Resources.Find16;
            Tooltips.SetSuperTooltip(this.BItemMapPreview,
                new SuperTooltipInfo(LC.Localizer["Analisys.PreviewMapTitle"], "", LC.Localizer["Analisys.PreviewMapHint"],
                null, null, eTooltipColor.Office2003));


            Tooltips.SetSuperTooltip(this.BItemPrintMap,
               new SuperTooltipInfo(LC.Localizer["Analisys.PrintMapTitle"], "", LC.Localizer["Analisys.PrintMapHint"],
               null, null, eTooltipColor.Office2003));

            Tooltips.SetSuperTooltip(this.BItemExportMapToPDF,
              new SuperTooltipInfo(LC.Localizer["Analisys.ExportMapPDFTitle"], "", LC.Localizer["Analisys.ExportMapPDFHint"],
              null, null, eTooltipColor.Office2003));

            Tooltips.SetSuperTooltip(this.BItemSearch,
              new SuperTooltipInfo(LC.Localizer["Analisys.SearchLocationTitle"], "", LC.Localizer["Analisys.SearchLocationHint"],
              null, null, eTooltipColor.Office2003));

            // The map, its docked content, the properties panel and the points layer exist only
            // when the maps module is loaded. Otherwise MapControl and _PointsLayer stay null.
            if (AGS.IsMapsModuleLoaded)
            {

                // The map control is hosted in a FormMapContent docked into DocPanel, rather than
                // being placed on PanelMap.
                mContent = new FormMapContent();

                MapControl = mContent.MapCtrl1;
                this.MapControl.Cursor = System.Windows.Forms.Cursors.Default;
                this.MapControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.MapControl.Location = new System.Drawing.Point(0, 0);
                this.MapControl.Name = "MapCtrl1";
                this.MapControl.Size = new System.Drawing.Size(256, 256);
                this.MapControl.TabIndex = 1;
                this.MapControl.MapZoomBkgColor = Color.Transparent;
                this.MapControl.MapZoomBorder = DevComponents.DotNetBar.eStyleBorderType.None;
                this.MapControl.MapFocusOnComplete = false;
                this.MapControl.MapScaleVisible = true;
           
                // Generate start and stop are forwarded to the parent form through
                // MapCtrl_OnStartStopGenerate.
                this.MapControl.OnStartStopGenerate += this.MapCtrl_OnStartStopGenerate;
                this.MapControl.OnMapObjectClik += this.MapCtrl_OnMapObjectClik;
                this.MapControl.ContextMenuStrip = this.MapContextMenu;
                // Tracks the last position under the mouse, which the external-map menu item uses.
                this.MapControl.OnMapMouseMove += this.MapCtrl_OnMapMouseMove;
               
                mContent.Show(DocPanel);
                MItemShowOnOtherMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;

                // Properties panel for the same map control, docked on the left and auto-hidden
                // until the user opens it.
                mAreasPanel = new MapRepProperties(MapControl);
                mAreasPanel.InitContent();
                mAreasPanel.Show(DocPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockLeftAutoHide);
                
                // The layer has to be created before ClearContent below, which clears
                // _PointsLayer.
                this.CreateLayers();
            }

           
            // No parameters have been set on the first call, so the title is the label followed by
            // a space.
            SetReportTitle();
            ClearContent();
            this.InitBrwsTableColumnsHints();
            return true;
        }

        #endregion

        #region Override Methods
        /// <summary>
        /// Adds one visible layer, "Points", to the map's layer list. InitContent calls this only
        /// when the maps module is loaded, so MapControl is never null here.
        /// </summary>
        private void CreateLayers()
        {
            _PointsLayer = new Layer();
            _PointsLayer.LayerName = "Points";
            _PointsLayer.LayerDesc = "Points";
            _PointsLayer.LayerVisible = true;
            MapControl.LayersLst.Add(_PointsLayer);
        }

        /// <summary>
        /// Empties the header, the table and the points layer, and resets playback. InitContent
        /// calls this, and it works without the maps module.
        /// </summary>
        public override void ClearContent()
        {
            ApPoHead.ClearContent();

            // Clearing inside BeginUpdate and EndUpdate lets the table repaint once rather than
            // for each removed row.
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();

            ApPoHead.ClearContent();

           if (_PointsLayer != null)
           {
               // Removes every drawn point, and the map is then redrawn so the old points vanish
               // at once.
               _PointsLayer.Clear();
               MapControl.MapRefresh();
           }
           // The slider rewinds and the timer stops, so playback cannot keep selecting rows that
           // have been cleared.
           TrackAnim.Value = 0;
           AnimationTimer.Stop();
        }

        /// <summary>
        /// The cast needs an AspPoParamsObj and throws InvalidCastException for any other parameter
        /// type. The start and stop dates are converted to local time for the header only.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            mParams = (AspPoParamsObj)param;
            ApPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            ApPoHead.DateTo = mParams.DateStop.ToLocalTime();
            ApPoHead.MainName = mParams.VehicleName;

            // Rows are cleared before the columns are rebuilt, so no row is left referring to a
            // column that no longer exists.
            TableView.TableModel.Rows.Clear();
            TableView.ClearColumns();
            AddColumsBrws(mParams);

            TableView.BeginUpdate();
            // Rows are taken from mReportData.ResultTable. The columns added just before bind to
            // its column names.
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();

            // Drawn after the rows are loaded, from the same ResultTable rows.
            AddMapPoints();

            // The slider range tracks the new row count, and playback restarts from the first row.
            TrackAnim.Maximum = mReportData.ResultTable.Rows.Count;
            TrackAnim.Value = 0;
            // Refreshes the label for the new Maximum, since otherwise the label updates only from
            // TrackAnim_ValueChanged.
            UpdateAnimLabel();

            SetReportTitle();
        }

        /// <summary>
        /// Puts the map point of every row that has one (rows without a position have no "point")
        /// on the points layer as one Points object, blue until its row is selected. Without the
        /// maps module there is no layer and nothing is drawn.
        /// </summary>
        private void AddMapPoints()
        {
            if (_PointsLayer == null)
                return;
            // All points go into a single Points object. A click anywhere on it therefore reports
            // this one MapObject, and MapCtrl_OnMapObjectClik then looks for the first row whose
            // point it contains.
            Points points = new Points();
            points.Visible = true;
            points.DescVisible = false;
            points.FrameVisible = false;
            points.Color = Color.Blue;
            foreach (DataRow row in mReportData.ResultTable.Rows)
            {
                PointInfo pi = row["point"] as PointInfo;
                if (pi == null)
                    continue;
                pi.Color = Color.Blue;
                points.AddPoint(pi);
            }
            // A table with no positions adds no empty Points object, although the map is still
            // refreshed.
            if (points.PtsCount > 0)
                _PointsLayer.Add(points);
            MapControl.MapRefresh();
        }

        /// <summary>
        /// Adds the time column first, then one to three columns per parameter in list order. Each
        /// table column is bound by name to a ResultTable column that GetParamColumns returns.
        /// </summary>
        private void AddColumsBrws(Torlafen.Kernel.AspPoParamsObj par)
        {
            TableView.AddColumn(new UTCColumn(LC.Localizer["Analisys.Time"], 115), "time", "G").Alignment = ColumnAlignment.Left;
          
            List<DataColumn> columnNames = null;

            // One or more columns are added per parameter, in list order. Position adds two
            // columns (lon, lat) and acceleration adds three. Those types expect GetParamColumns
            // to return at least that many entries.
            foreach (ParameterObjExt po in par.ParamList)
            {                
                columnNames = po.GetParamColumns();
                switch (po.ParamType)
                {
                    case ParamTypes.CGFuncPileImageState:
                        // Image column showing only the image: no text is drawn and the column
                        // cannot be sorted.
                        XPTable.Models.Column imgCol = TableView.AddColumn(new ImageColumn(po.Name, 50), columnNames[0].ColumnName);
                        ((ImageColumn)imgCol).Alignment = ColumnAlignment.Center;
                        ((ImageColumn)imgCol).DrawText = false;
                        ((ImageColumn)imgCol).Sortable = false;
                        imgCol.Alignment = ColumnAlignment.Center;
                        break;
                    case ParamTypes.Relay:
                    case ParamTypes.RelayReverse:
                        // Both relay types use the same check column, with fixed on and off texts
                        // instead of the localizer.
                        XPTable.Models.Column boolCol = TableView.AddColumn(new BoolColumn(po.Name, 80), columnNames[0].ColumnName);
                        ((BoolColumn)boolCol).OnValue = "Zał.";
                        ((BoolColumn)boolCol).OffValue = "Wył.";
                        boolCol.Alignment = ColumnAlignment.Right;
                        break;
                    case ParamTypes.NI:
                    case ParamTypes.CGTireNumber:
                    case ParamTypes.CGMsgID:
                        TableView.AddColumn(new NumberColumn(po.Name, 80), columnNames[0].ColumnName).Alignment = ColumnAlignment.Right;
                        break;
                    case ParamTypes.CGInteger:
                        TableView.AddColumn(new TextColumn(po.Name, 150), columnNames[0].ColumnName).Alignment = ColumnAlignment.Left;
                        break;
                    case ParamTypes.Position:
                        // F9 prints nine decimals, so a longitude of 21.0122 shows as
                        // 21.012200000.
                        TableView.AddColumn(new DoubleColumn(LC.Localizer["Analisys.Lon"], 80), columnNames[0].ColumnName, "F9").Alignment = ColumnAlignment.Right;
                        TableView.AddColumn(new DoubleColumn(LC.Localizer["Analisys.Lat"], 80), columnNames[1].ColumnName, "F9").Alignment = ColumnAlignment.Right;
                        break;
                    case ParamTypes.CGAcceleration:
                        // F0 rounds to a whole number, so 12.6 shows as 13.
                        TableView.AddColumn(new NumberColumn(LC.Localizer["Analisys.maxAccelerating"], 90), columnNames[0].ColumnName, "F0").Alignment = ColumnAlignment.Right;
                        TableView.AddColumn(new NumberColumn(LC.Localizer["Analisys.maxDecelerating"], 90), columnNames[1].ColumnName, "F0").Alignment = ColumnAlignment.Right;
                        TableView.AddColumn(new NumberColumn(LC.Localizer["Analisys.maxAccelTurn"], 90), columnNames[2].ColumnName, "F0").Alignment = ColumnAlignment.Right;
                        break;
                    default:
                        // Any parameter type not listed above is shown as a double with three
                        // decimals.
                        TableView.AddColumn(new DoubleColumn(po.Name, 80), columnNames[0].ColumnName, "F3").Alignment = ColumnAlignment.Right;
                        break;
                }
            }
        }

        /// <summary>
        /// Lets the base class list its hidden columns, then marks every missing index up to 8 as
        /// hidden.
        /// </summary>
        public override void GetHiddenColumns(ref List<int> lst)
        {
            base.GetHiddenColumns(ref lst);
            // Pads the list up to index 8. With 5 columns it adds 5, 6, 7 and 8. With 9 or more
            // columns the loop adds nothing.
            for (int i = TableView.ColumnCount; i <= 8; ++i)
                lst.Add(i);
        }

        /// <summary>
        /// Lets the base class list its names, then adds empty names for the same padded indices.
        /// </summary>
        public override void GetColumnNames(ref List<string> cNames)
        {
            base.GetColumnNames(ref cNames);
            // Pads with empty names to the same index 8 as GetHiddenColumns, so both lists stay
            // aligned.
            for (int i = TableView.ColumnCount; i <= 8; ++i)
                cNames.Add("");
        }

        private void SetReportTitle()
        {
            // The label and the vehicle name are joined by a space. With no parameters the title
            // is the label plus a trailing space.
            this.ReportTitle = string.Format("{0} {1}",  LC.Localizer["Analisys.ASPM_PO_Label"], mParams != null ? mParams.VehicleName : "");
        }
        #endregion

        #region IFormInitialize Members

        /// <summary>
        /// Called from the constructor. When LC.Localizer is null it changes nothing, and the
        /// designer texts stay.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                ApPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
                MItemShowOnOtherMap.Text = LC.Localizer["StatusMod.ShowOnExtMap"];

            }
        }
        #endregion

#region Private methods

        /// <summary>
        /// Passes generation start (true) and stop (false) to the parent report form.
        /// </summary>
        private void MapCtrl_OnStartStopGenerate(bool isStart)
        {
            ParentReportForm.RefreshFromChild(isStart);
        }

        /// <summary>
        /// A click on empty map space gives a null object and is ignored. Otherwise the object is
        /// cast to Points, the type AddMapPoints adds.
        /// </summary>
        private void MapCtrl_OnMapObjectClik(object sender, MapObject e, MouseEventArgs m)
        {
            if (e == null)
                return;

            Points ves = (Points)e;
            // Only the first row whose point belongs to the clicked map object is selected. Rows
            // whose Tag is DBNull are skipped.
            for (int i = 0; i < TableView.TableModel.Rows.Count; ++i)
            {
                Row row = TableView.TableModel.Rows[i];
                if (!(Convert.IsDBNull(row.Tag)) && ves.Contains((PointInfo)row.Tag))
                {
                    // Clears the on-top marker first. The selection change that follows marks only
                    // the new point.
                    _PointsLayer.ClearOnTop();
                    // Selecting the cell raises TableView_SelectionChanged, which turns the point
                    // red and centres the map on it.
                    TableView.TableModel.Selections.SelectCell(i, 1);
                    TableView.FocusedCell = new CellPos(i, 1);
                    return;
                }
            }
        }

        /// <summary>
        /// Runs on every mouse move over the map. Only the last position is kept.
        /// </summary>
        private void MapCtrl_OnMapMouseMove(object sender, LonLatEventArgs e)
        {
            mLastLonLat = e.LL;
        }
       
        private void MapCtrl_OnMItemShowOnMapClick(object sender, EventArgs e)
        {
            if (mLastLonLat == null)
                return;

            // The format provider forces "." as the decimal separator whatever the user's culture
            // is. The query puts latitude before longitude, for example "52.22970,+21.01220".
            ProcessStartInfo procStartInfo = new ProcessStartInfo(@"http://maps.google.pl/maps?q=" + String.Format(new NumberFormatInfo { NumberDecimalSeparator = ".", NumberGroupSeparator = "," }, "{0:f5},+{1:f5}", mLastLonLat.Latitude, mLastLonLat.Longitude) + "+%28" + mLastLonLat.ToString() + "%29&iwloc=A&hl=pl");
            // With UseShellExecute the address is opened by the system's default handler for web
            // addresses instead of being run as a program.
            procStartInfo.UseShellExecute = true;
          
            // A failure to start the browser is ignored, so the menu item then does nothing.
            try
            {
                Process.Start(procStartInfo);
            }
            catch { }
        }
       
        /// <summary>
        /// Redraws the map view on every panel resize, unless a splitter move is in progress.
        /// </summary>
        private void PanelMap_SizeChanged(object sender, EventArgs e)
        {
            if (AGS.IsMapsModuleLoaded)
            {
                // Skips refreshing while the splitter is expanding or collapsing.
                // OnSplitterExpandedChanged refreshes once when the move is done; Mono's auto-scaling
                // resizes the panel in the constructor, before InitContent made the map.
                if (!mExpandableSplitterRefresh && MapControl != null)
                    MapControl.RefreshMapView();
            }
        }
        
        /// <summary>
        /// Redraws once for the whole expand or collapse that OnSplitterExpandedChanging began.
        /// </summary>
        private void OnSplitterExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            if (AGS.IsMapsModuleLoaded)
            {
                MapControl.RefreshMapView();
            }
            // Cleared only after the expand or collapse has finished, so later ordinary resizes
            // refresh the map again.
            mExpandableSplitterRefresh = false;
        }
       
        /// <summary>
        /// Runs before ExpandedChanged, and the two form a pair around one splitter move.
        /// </summary>
        private void OnSplitterExpandedChanging(object sender, ExpandedChangeEventArgs e)
        {
            // Set before the splitter resizes PanelMap, so PanelMap_SizeChanged skips its own
            // refresh while the splitter moves.
            mExpandableSplitterRefresh = true;
        }

        /// <summary>
        /// Opens a modal preview of the map bitmap as it looks now, under the header from FillHead.
        /// </summary>
        private void OnBItemMapPreviewCLick(object sender, EventArgs e)
        {
            // Uses the first selected row's point if there is one. A null point is passed on when
            // nothing is selected.
            PointInfo ve = TableView.SelectedItems.Length > 0 ? TableView.SelectedItems[0].Tag as PointInfo : null;
            MSRepViewHeader Head = FillHead(ve);
            RepPreviewForm f = new RepPreviewForm(Head, MapControl.MapBitmap);
            if (f != null)
                f.ShowDialog();
        }

       private void OnBItemProntMapClick(object sender, EventArgs e)
       {
           PointInfo ve = TableView.SelectedItems.Length > 0 ? TableView.SelectedItems[0].Tag as PointInfo : null;
           MSRepViewHeader Head = FillHead(ve);
           // Prints the map bitmap under the same header the preview uses, without showing a
           // preview first.
           PrintByMSRepView prn = new PrintByMSRepView();
           prn.Print(Head, MapControl.MapBitmap);
       }

       private void OnBItemExportMapToPDFClick(object sender, EventArgs e)
       {
           // Export runs only when exactly one row is selected. Otherwise the click does nothing.
           if (TableView.SelectedItems.Length != 1)
               return;

           PointInfo ve = TableView.SelectedItems[0].Tag as PointInfo;

           string filename = "";

           // The dialog is disposed below, whether or not the user saves.
           SaveFileDialog sd = new SaveFileDialog();
           sd.DefaultExt = "pdf";
           // The default file name is the label plus a timestamp, for example
           // "Label_20240131_154500". Characters invalid in file names are removed from the label.
           sd.FileName = string.Format("{0}_{1}",AGS.DelInvalidFileNameChars(LC.Localizer["Analisys.AP_PO_Label"]), DateTime.Now.ToString("yyyyMMdd_HHmmss"));
           sd.Filter = "Pdf file (*.pdf)| *.pdf";
           sd.RestoreDirectory = true;
           sd.Title = LC.Localizer["StdReports.SaveDialogTitle"];
           if (sd.ShowDialog() == DialogResult.OK)
           {
               MSRepViewHeader Head = FillHead(ve);
               ExportByMSRepView exp = new ExportByMSRepView();
               // Writes the map bitmap and header as a PDF to the chosen path.
               exp.Export(ExportType.Pdf, sd.FileName, Head, MapControl.MapBitmap);
               // Set only after the export, so a cancelled dialog leaves filename empty and
               // nothing is opened.
               filename = sd.FileName;
           }
           sd.Dispose();
           sd = null;
           // The file is opened afterwards only if a file was actually saved and the configuration
           // option allows it (on by default).
           if (!string.IsNullOrEmpty(filename) && AGS.Config.GetValue("/Main/ShowExportedFiles", true))
               AGS.ShowExportedFile(filename);
       }

       /// <summary>
       /// Builds the header for preview, print and PDF export. It holds the firm lines and logo
       /// from the user's header configuration, the generation time and user, the application
       /// version and a landscape layout.
       /// </summary>
       private MSRepViewHeader FillHead(PointInfo ve)
       {
           MSRepViewHeader Head = new MSRepViewHeader();
           ReportHeaderConfig rhc = Torlafen.Kernel.AGS.Glob.User.GetUserHdrConfig();

           if (rhc != null)
           {
               Head.ImageLogo = rhc.Logo;
               // An empty header line is replaced with a single space rather than left empty.
               Head.FirmLine1 = rhc.FormatedLine1.Length > 0 ? rhc.FormatedLine1 : " ";
               Head.FirmLine2 = rhc.FormatedLine2.Length > 0 ? rhc.FormatedLine2 : " ";
               Head.FirmLine3 = rhc.FormatedLine3.Length > 0 ? rhc.FormatedLine3 : " ";
           }
           else
           {
               // With no header configuration, a blank 20x20 image stands in for the logo.
               Head.ImageLogo = new Bitmap(20,20);
               Head.FirmLine1 = "";
               Head.FirmLine2 = "";
               Head.FirmLine3 = "";
           }

           // The generation time is the moment the header is built, not the moment the report data
           // was loaded.
           Head.RepGenDateTime = DateTime.Now;
           Head.RepGenDateTimeLabel = LC.Localizer["StdReports.RepGenDateTimeLabel"];
           string temp = AGS.Glob.User.Name + " " + Torlafen.Kernel.AGS.Glob.User.LastName;
           // With both the first and last name empty, temp is a single space (length 1), so the
           // login is used instead.
           if (temp.Length < 2)
           {
               temp = AGS.Glob.User.Login;
           }
           Head.RepGenUser = temp;
           Head.RepGenUserLabel = LC.Localizer["StdReports.RepGenUser"];

           // Version of the running application, taken from Application.ProductVersion.
           Head.GaltavanAplVer = Application.ProductVersion;
           Head.RepPeriodLabel = LC.Localizer["StdReports.RepPeriodLabel"] + ": ";
           Head.RepSymbol = "";
           // Landscape orientation is used for every map output from this report.
           Head.Landscape = true;
           return Head;
       }

       /// <summary>
       /// Opens the address search dialog and shows its result on the map. A cancelled dialog
       /// changes nothing.
       /// </summary>
       private void OnBItemSearchClick(object sender, EventArgs e)
       {
           FormFindAddress finAd = new FormFindAddress();
           if (finAd.ShowDialog() == DialogResult.OK)
           {
               if (finAd.ByLonLat)
               {
                   MapControl.MapCrossVisible = true;
                   // A search by coordinates centres the map at zoom 14 and shows the cross
                   // marker.
                   MapControl.MapShowMidPoint(finAd.LL, 14);
               }
               else
               {
                   // A result of 0 means the address search found no location, so the user is
                   // warned.
                   if (MapControl.ShowGeocodeOne(finAd.PTL) == 0)
                   {
                       TorlafenMessageBox.Show(LC.Localizer["Maps.NoFindedLocation"], LC.Localizer["Messages.Info"],
                           MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Warning);
                   }
               }
           }
       }

       private void TableView_SelectionChanged(object sender, SelectionEventArgs e)
       {
           // The old row's point returns to blue and the new one turns red. Only single-row
           // selections are handled on either side.
           if (_PointsLayer == null)
               return;
           // Clears the on-top flag of every point first, so at most the newly selected point is
           // raised below.
           _PointsLayer.ClearOnTop();
           if (e.OldSelectedIndicies.Length == 1)
           {
               Row r = e.TableModel.Rows[e.OldSelectedIndicies[0]];
               if (r != null && r.Tag != null && !DBNull.Value.Equals(r.Tag))
               {
                   PointInfo pi = (PointInfo)r.Tag;
                   if (pi != null)
                   {
                       pi.Color = Color.Blue;
                   }
               }
           }

           if (e.NewSelectedIndicies.Length == 1)
           {
               Row r =  e.TableModel.Rows[e.NewSelectedIndicies[0]];
               if (r != null && r.Tag != null && !DBNull.Value.Equals(r.Tag))
               {
                   PointInfo pi = (PointInfo)r.Tag;
                   if (pi != null)
                   {
                       pi.Color = Color.Red;
                       // Finds the map object that holds this point and raises it above the other
                       // points.
                       MapObject mo = _PointsLayer.FindPointsObj(pi);
                       if (mo != null)
                           mo.OnTop = true;
                       // Centres on the point and zooms in to at least level 15, but never zooms
                       // out from a closer view.
                       MapControl.MapShowMidPoint(new LonLat(pi.Longitude, pi.Latitude), MapControl.MapZoomValue < 15 ? 15 : MapControl.MapZoomValue);
                   }
               }

           }
       }

       /// <summary>
       /// Playback resumes from the slider's current value, so it goes on where Pause left off.
       /// </summary>
       private void BtnPlay_Click(object sender, EventArgs e)
       {
           AnimationTimer.Start();
       }

       private void BtnPause_Click(object sender, EventArgs e)
       {
           // Stops the timer but keeps the slider value, so Play continues from the same row.
           AnimationTimer.Stop();
       }

       private void BtnStop_Click(object sender, EventArgs e)
       {
           // Stop also rewinds playback to the first row, unlike Pause.
           AnimationTimer.Stop();
           TrackAnim.Value = 0;
       }

       private void AnimationTimer_Tick(object sender, EventArgs e)
       {
           // Maximum equals the row count, so Value runs over valid row indices. With 3 rows the
           // ticks select rows 0, 1 and 2, then stop on the fourth tick. With an empty table the
           // timer stops on the first tick.
           if (TrackAnim.Value == TrackAnim.Maximum)
           {
               AnimationTimer.Stop();
               return;
           }

           // The row is selected before Value is advanced. TableView_SelectionChanged then
           // recolours and centres the point on the map.
           TableView.TableModel.Selections.SelectCell(TrackAnim.Value, 1);
           TableView.FocusedCell = new CellPos(TrackAnim.Value, 1);
           // Advancing Value raises TrackAnim_ValueChanged, which updates the label. With 3 rows,
           // after row 0 is selected Value is 1 and the label reads "2/3".
           TrackAnim.Value++;
       }

       private void TrackAnim_ValueChanged(object sender, EventArgs e)
       {
           UpdateAnimLabel();
       }

       /// <summary>
       /// Called from SetContent and from every slider value change, so the label follows both new
       /// data and playback.
       /// </summary>
       private void UpdateAnimLabel()
       {
           // The position is shown 1-based against the row count. With Value 0 and 10 rows the
           // label reads "1/10".
           LblAnimState.Text = String.Format("{0}/{1}", TrackAnim.Value + 1, TrackAnim.Maximum);
       }
      
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer-maintained layout. Docking order matters: the controls are added fill-first, so
        /// the bottom table panel, splitter, toolbar and header claim their edges before panel2
        /// fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AspmPoTable));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.PanelMap = new DevComponents.DotNetBar.PanelEx();
            this.PanelEvents = new DevComponents.DotNetBar.PanelEx();
            this.TableView = new CommonComp.BrwsTableDs(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.TrackAnim = new DevComponents.DotNetBar.Controls.Slider();
            this.LblAnimState = new System.Windows.Forms.Label();
            this.BtnStop = new System.Windows.Forms.Button();
            this.BtnPause = new System.Windows.Forms.Button();
            this.BtnPlay = new System.Windows.Forms.Button();
            this.ApPoHead = new Torlafen.Reports.RepHeader();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.PrintMapBar = new DevComponents.DotNetBar.Bar();
            this.BItemMapPreview = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPrintMap = new DevComponents.DotNetBar.ButtonItem();
            this.BItemExportMapToPDF = new DevComponents.DotNetBar.ButtonItem();
            this.BItemSearch = new DevComponents.DotNetBar.ButtonItem();
            this.MapContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MItemShowOnOtherMap = new System.Windows.Forms.ToolStripMenuItem();
            this.AnimationTimer = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.DocPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.PanelEvents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PrintMapBar)).BeginInit();
            this.MapContextMenu.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelMap
            // 
            this.PanelMap.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelMap.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PanelMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelMap.Location = new System.Drawing.Point(0, 0);
            this.PanelMap.Name = "PanelMap";
            this.PanelMap.Padding = new System.Windows.Forms.Padding(1);
            this.PanelMap.Size = new System.Drawing.Size(821, 227);
            this.PanelMap.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.PanelMap.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelMap.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelMap.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.PanelMap.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PanelMap.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.PanelMap.Style.GradientAngle = 90;
            this.PanelMap.TabIndex = 8;
            this.PanelMap.SizeChanged += new System.EventHandler(this.PanelMap_SizeChanged);
            // 
            // PanelEvents
            // 
            this.PanelEvents.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelEvents.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PanelEvents.Controls.Add(this.TableView);
            this.PanelEvents.Controls.Add(this.panel1);
            this.PanelEvents.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelEvents.Location = new System.Drawing.Point(0, 280);
            this.PanelEvents.MinimumSize = new System.Drawing.Size(210, 0);
            this.PanelEvents.Name = "PanelEvents";
            this.PanelEvents.Padding = new System.Windows.Forms.Padding(1);
            this.PanelEvents.Size = new System.Drawing.Size(821, 274);
            this.PanelEvents.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.PanelEvents.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelEvents.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelEvents.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.PanelEvents.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PanelEvents.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.PanelEvents.Style.GradientAngle = 90;
            this.PanelEvents.TabIndex = 10;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.Azure;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.EnableWordWrap = true;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(1, 44);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            this.TableView.ShowSummary = false;
            this.TableView.Size = new System.Drawing.Size(819, 229);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 7;
            this.TableView.Text = "brwsTable1";
            this.TableView.UnfocusedSelectionBackColor = System.Drawing.Color.LightSkyBlue;
            this.TableView.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.TableView.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.TableView_SelectionChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.TrackAnim);
            this.panel1.Controls.Add(this.LblAnimState);
            this.panel1.Controls.Add(this.BtnStop);
            this.panel1.Controls.Add(this.BtnPause);
            this.panel1.Controls.Add(this.BtnPlay);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(819, 43);
            this.panel1.TabIndex = 8;
            // 
            // TrackAnim
            // 
            this.TrackAnim.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TrackAnim.BackgroundStyle.Class = "";
            this.TrackAnim.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TrackAnim.LabelVisible = false;
            this.TrackAnim.LabelWidth = 5;
            this.TrackAnim.Location = new System.Drawing.Point(207, 12);
            this.TrackAnim.Margin = new System.Windows.Forms.Padding(6);
            this.TrackAnim.Name = "TrackAnim";
            this.TrackAnim.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.TrackAnim.Size = new System.Drawing.Size(606, 21);
            this.TrackAnim.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.TrackAnim.TabIndex = 16;
            this.TrackAnim.Value = 0;
            this.TrackAnim.ValueChanged += new System.EventHandler(this.TrackAnim_ValueChanged);
            // 
            // LblAnimState
            // 
            this.LblAnimState.Location = new System.Drawing.Point(120, 5);
            this.LblAnimState.Name = "LblAnimState";
            this.LblAnimState.Size = new System.Drawing.Size(78, 32);
            this.LblAnimState.TabIndex = 5;
            this.LblAnimState.Text = "- / -";
            this.LblAnimState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnStop
            // 
            this.BtnStop.Image = ((System.Drawing.Image)(resources.GetObject("BtnStop.Image")));
            this.BtnStop.Location = new System.Drawing.Point(81, 5);
            this.BtnStop.Name = "BtnStop";
            this.BtnStop.Size = new System.Drawing.Size(33, 32);
            this.BtnStop.TabIndex = 4;
            this.BtnStop.UseVisualStyleBackColor = true;
            this.BtnStop.Click += new System.EventHandler(this.BtnStop_Click);
            // 
            // BtnPause
            // 
            this.BtnPause.Image = ((System.Drawing.Image)(resources.GetObject("BtnPause.Image")));
            this.BtnPause.Location = new System.Drawing.Point(42, 5);
            this.BtnPause.Name = "BtnPause";
            this.BtnPause.Size = new System.Drawing.Size(33, 32);
            this.BtnPause.TabIndex = 3;
            this.BtnPause.UseVisualStyleBackColor = true;
            this.BtnPause.Click += new System.EventHandler(this.BtnPause_Click);
            // 
            // BtnPlay
            // 
            this.BtnPlay.Image = ((System.Drawing.Image)(resources.GetObject("BtnPlay.Image")));
            this.BtnPlay.Location = new System.Drawing.Point(3, 5);
            this.BtnPlay.Name = "BtnPlay";
            this.BtnPlay.Size = new System.Drawing.Size(33, 32);
            this.BtnPlay.TabIndex = 1;
            this.BtnPlay.UseVisualStyleBackColor = true;
            this.BtnPlay.Click += new System.EventHandler(this.BtnPlay_Click);
            // 
            // ApPoHead
            // 
            this.ApPoHead.BackColor = System.Drawing.Color.White;
            this.ApPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.ApPoHead.Location = new System.Drawing.Point(0, 0);
            this.ApPoHead.MainDescName = "Pojazd";
            this.ApPoHead.Name = "ApPoHead";
            this.ApPoHead.ReportTitle = null;
            this.ApPoHead.Size = new System.Drawing.Size(821, 26);
            this.ApPoHead.TabIndex = 5;
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.expandableSplitter1.ExpandableControl = this.PanelEvents;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new System.Drawing.Point(0, 275);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(821, 5);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 11;
            this.expandableSplitter1.TabStop = false;
            this.expandableSplitter1.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.OnSplitterExpandedChanging);
            this.expandableSplitter1.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.OnSplitterExpandedChanged);
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // PrintMapBar
            // 
            this.PrintMapBar.AntiAlias = true;
            this.PrintMapBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.PrintMapBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemMapPreview,
            this.BItemPrintMap,
            this.BItemExportMapToPDF,
            this.BItemSearch});
            this.PrintMapBar.Location = new System.Drawing.Point(0, 26);
            this.PrintMapBar.Name = "PrintMapBar";
            this.PrintMapBar.Size = new System.Drawing.Size(821, 22);
            this.PrintMapBar.Stretch = true;
            this.PrintMapBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PrintMapBar.TabIndex = 12;
            this.PrintMapBar.TabStop = false;
            this.PrintMapBar.Text = "bar2";
            // 
            // BItemMapPreview
            // 
            this.BItemMapPreview.Enabled = false;
            this.BItemMapPreview.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemMapPreview.Name = "BItemMapPreview";
            this.BItemMapPreview.Text = "buttonItem1";
            this.BItemMapPreview.Click += new System.EventHandler(this.OnBItemMapPreviewCLick);
            // 
            // BItemPrintMap
            // 
            this.BItemPrintMap.Enabled = false;
            this.BItemPrintMap.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemPrintMap.Name = "BItemPrintMap";
            this.BItemPrintMap.Text = "buttonItem2";
            this.BItemPrintMap.Click += new System.EventHandler(this.OnBItemProntMapClick);
            // 
            // BItemExportMapToPDF
            // 
            this.BItemExportMapToPDF.Enabled = false;
            this.BItemExportMapToPDF.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemExportMapToPDF.Name = "BItemExportMapToPDF";
            this.BItemExportMapToPDF.Text = "buttonItem3";
            this.BItemExportMapToPDF.Click += new System.EventHandler(this.OnBItemExportMapToPDFClick);
            // 
            // BItemSearch
            // 
            this.BItemSearch.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemSearch.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemSearch.Name = "BItemSearch";
            this.BItemSearch.Text = "buttonItem1";
            this.BItemSearch.Click += new System.EventHandler(this.OnBItemSearchClick);
            // 
            // MapContextMenu
            // 
            this.MapContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MItemShowOnOtherMap});
            this.MapContextMenu.Name = "MapContextMenu";
            this.MapContextMenu.Size = new System.Drawing.Size(167, 26);
            // 
            // MItemShowOnOtherMap
            // 
            this.MItemShowOnOtherMap.Name = "MItemShowOnOtherMap";
            this.MItemShowOnOtherMap.Size = new System.Drawing.Size(166, 22);
            this.MItemShowOnOtherMap.Text = "Mapa zewnetrzna";
            this.MItemShowOnOtherMap.Click += new System.EventHandler(this.MapCtrl_OnMItemShowOnMapClick);
            // 
            // AnimationTimer
            // 
            this.AnimationTimer.Interval = 1000;
            this.AnimationTimer.Tick += new System.EventHandler(this.AnimationTimer_Tick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.DocPanel);
            this.panel2.Controls.Add(this.PanelMap);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 48);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(821, 227);
            this.panel2.TabIndex = 27;
            // 
            // DocPanel
            // 
            this.DocPanel.ActiveAutoHideContent = null;
            this.DocPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.ColorActivTabLine = System.Drawing.Color.Black;
            this.DocPanel.ColorTabLine = System.Drawing.Color.Black;
            this.DocPanel.DefaultFloatWindowSize = new System.Drawing.Size(800, 600);
            this.DocPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocPanel.DockBackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DockLeftPortion = 250D;
            this.DocPanel.DockRightPortion = 250D;
            this.DocPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.DocPanel.Location = new System.Drawing.Point(0, 0);
            this.DocPanel.Name = "DocPanel";
            this.DocPanel.ShowDocumentIcon = true;
            this.DocPanel.Size = new System.Drawing.Size(821, 227);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.DocPanel.Skin = dockPanelSkin1;
            this.DocPanel.TabIndex = 26;
            // 
            // AspmPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(821, 554);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.PrintMapBar);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.PanelEvents);
            this.Controls.Add(this.ApPoHead);
            this.DoubleBuffered = true;
            this.Name = "AspmPoTable";
            this.PanelEvents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PrintMapBar)).EndInit();
            this.MapContextMenu.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
