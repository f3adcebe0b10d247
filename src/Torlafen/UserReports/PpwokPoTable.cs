/*
 * A report view that pairs a result table with an optional map. InitContent sets up the columns
 * and, only when the maps module is loaded, creates the map control inside PanelMap. SetContent
 * writes the query parameters into the header, adds the rows of ReportData.ResultTable and draws
 * the searched square and circle on a shared map layer; ClearContent empties the header, the table
 * and every map layer. The preview, print and PDF buttons take the current map bitmap and a header
 * built by FillHead for the one selected row. The new-area button attaches a circle editor, and
 * each move of the circle is passed to the parameter panel given to SetParamPanel. ReportData must
 * be set before SetContent runs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Drawing;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.CommonComp;
using Torlafen.Utils;
using Torlafen.Maps;
using Torlafen.Reports;
using Torlafen.Plugins;

using DevComponents.DotNetBar;
using XPTable.Events;
using XPTable.Models;

namespace Torlafen.UserReports
{
    public partial class PpwokPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Runs the same steps as the other constructor, but without a parent report form.
        /// </summary>
        public PpwokPoTable()
            :base()
        {
            InitializeComponent();
            Header = PpwokPoHead;
            Localize();
            SetButtonImages();
            // The output buttons stay disabled until SetContent has loaded a result, so preview,
            // print and PDF cannot run on an empty view.
            EnableButtons(false);
        }

        /// <summary>
        /// Passes the parent form and the content type to the base class; everything after that
        /// matches the parameterless constructor.
        /// </summary>
        public PpwokPoTable(FBaseDockReport parent)
            : base( parent, ContentType.ReportContentView )
        {
            InitializeComponent();
            Header = PpwokPoHead;
            Localize();
            SetButtonImages();
            EnableButtons(false);
        }

        //=================================================================================
        private PpwokPoParams mParamsPanel;
        /// <summary>
        /// Map position of the latest mouse move over the map. It stays null until the pointer
        /// first moves there, and until then the context-menu item does nothing.
        /// </summary>
        private LonLat mLastLonLat;

        /// <summary>
        /// Source of the rows: SetContent reads its ResultTable, so this must be assigned before
        /// SetContent is called.
        /// </summary>
        private PpwokPoDataSet mReportData;
        public PpwokPoDataSet ReportData
        {
            get
            {
                return mReportData;
            }
            set
            {
                mReportData = value;
            }
        }

        /// <summary>
        /// Assigned by SetContent from the IReportParameters it receives; its Center and Radius
        /// define where the square and circle are drawn.
        /// </summary>
        private PpwokPoParamsObj mParams;
        public PpwokPoParamsObj Params
        {
            get
            {
                return mParams;
            }
            set
            {
                mParams = value;
            }
        }

        /// <summary>
        /// A fixed size that does not follow the control's on-screen size; GetMapImg makes its
        /// bitmap this size.
        /// </summary>
        private Size mDefMapSize = new Size(1122, 1358);

        [System.ComponentModel.Browsable( false )]
        public override Size ImageSize
        {
            get
            {
                return mDefMapSize;
            }
        }
        
        /// <summary>
        /// Stays null when the maps module is not loaded. SetContent, ClearContent and
        /// PanelMap_SizeChanged check for null before using it.
        /// </summary>
        private MapCtrl mMapCtrl1;
        public MapCtrl MapCtrl
        {
            get
            {
                return mMapCtrl1;
            }
            set
            {
                mMapCtrl1 = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The OnStartStopGenerate handler is removed before the map is disposed. This part
            // runs whether or not disposing is true.
            if (mMapCtrl1 != null)
            {
                mMapCtrl1.OnStartStopGenerate -= MapCtrl1_OnStartStopGenerate;
                mMapCtrl1.Dispose();
            }

            if (disposing && (components != null))
            {
               components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override bool InitContent()
        {
            // Points the base class's table reference at the designer's table before AddColumn and
            // SetTableStyle use it.
            BrwsTable = TableView;
            //установка размеров заголовка колонки
            TableView.ColumnModel.HeaderHeight = 32;
            Header = PpwokPoHead;
            // Each column is bound by name to a field of the result rows: name, first time, last
            // time and count, in that order.
            AddColumn(new TextColumn(LC.Localizer["UserReports.ColMOName"], 180), "MOName");
            AddColumn(new DateTimeColumn(LC.Localizer["UserReports.ColMinTime"], 65), "MinTime");
            AddColumn(new DateTimeColumn(LC.Localizer["UserReports.ColMaxTime"], 65), "MaxTime");
            AddColumn(new NumberColumn(LC.Localizer["UserReports.ColCount"], 55), "Count");

            // Five field names are registered on the table's IndexNames list, two of which are not
            // shown as columns.
            TableView.IndexNames.Add("idMO");
            TableView.IndexNames.Add("idParameter");
            TableView.IndexNames.Add("MinTime");
            TableView.IndexNames.Add("MaxTime");
            TableView.IndexNames.Add("MOName");

            ReportElements.SetTableStyle(BrwsTable);
            ReportTitle = LC.Localizer["UserReports.PPWOK_PO_Label"];

            // The map is created only when the maps module is loaded. Layout of PanelMap is
            // suspended while the map is configured and added, then resumed without an immediate
            // layout pass.
            if (AGS.IsMapsModuleLoaded)
            {
                mMapCtrl1 = new MapCtrl();
                PanelMap.SuspendLayout();
                mMapCtrl1.SetMapSource(Torlafen.Maps.MInf.ModInfo.GetMapDataSource());
                this.mMapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
                this.mMapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.mMapCtrl1.Location = new System.Drawing.Point(0, 0);
                this.mMapCtrl1.Name = "MapCtrl1";
                this.mMapCtrl1.Size = new System.Drawing.Size(256, 256);
                this.mMapCtrl1.TabIndex = 1;
                this.mMapCtrl1.MapZoomBkgColor = System.Drawing.Color.Transparent;
                this.mMapCtrl1.MapZoomBorder = DevComponents.DotNetBar.eStyleBorderType.None;
                this.mMapCtrl1.OnStartStopGenerate += new Torlafen.MapControl.StartStopDelegate(MapCtrl1_OnStartStopGenerate);
                this.mMapCtrl1.OnMapMouseMove += OnMapMouseMove;
                this.mMapCtrl1.ContextMenuStrip = MapContextMenu;
                this.PanelMap.Controls.Add(this.mMapCtrl1);
                PanelMap.ResumeLayout(false);
            }

            // The digital-layer panel receives mMapCtrl1 even when it is null, and it is keyed by
            // this control's Name.
            mDigLayerPanel = new DigitLayersPanel(mMapCtrl1, this.Name);
            mDigLayerPanel.InitContent();

            // The digital-map configuration button is shown only when AGS.ExternMDS is set.
            if (Torlafen.Kernel.AGS.ExternMDS == null) BtnDigMapCfg.Visible = false;
            else BtnDigMapCfg.Visible = true;

            // The view starts empty with the output buttons disabled, just as after a later clear.
            ClearContent();

            InitBrwsTableColumnsHints();
            return true;
        }

        public override void Localize()
        {
            // Nothing is localized when no localizer exists, so the designer texts remain in
            // place.
            if (LC.Localizer != null)
            {
                Tooltips.SetSuperTooltip(BItemMapPreview,
                        new SuperTooltipInfo(LC.Localizer["UserReports.BItemMapPreviewTitle"],
                            "", LC.Localizer["UserReports.BItemMapPreviewHint"], null, null, eTooltipColor.Office2003));
                Tooltips.SetSuperTooltip(BItemPrintMap,
                        new SuperTooltipInfo(LC.Localizer["UserReports.BItemPrintMapTitle"],
                            "", LC.Localizer["UserReports.BItemPrintMapHint"], null, null, eTooltipColor.Office2003));
                Tooltips.SetSuperTooltip(BItemPdfMap,
                        new SuperTooltipInfo(LC.Localizer["UserReports.BItemPdfMapTitle"],
                            "", LC.Localizer["UserReports.BItemPdfMapHint"], null, null, eTooltipColor.Office2003));
                Tooltips.SetSuperTooltip(BItemShowAll,
                        new SuperTooltipInfo(LC.Localizer["UserReports.BItemShowAllTitle"],
                            "", LC.Localizer["UserReports.BItemShowAllHint"], null, null, eTooltipColor.Office2003));
                Tooltips.SetSuperTooltip(BItemFind,
                  new SuperTooltipInfo(LC.Localizer["Maps.FindTitle"],
                      "", LC.Localizer["Maps.BtnFindLocalization"], null, null, eTooltipColor.Office2003));
                Tooltips.SetSuperTooltip(BItemNewArea,
                    new SuperTooltipInfo(LC.Localizer["UserReports.BItemAreaTitle"],
                        "", LC.Localizer["UserReports.BItemAreaHint"], null, null, eTooltipColor.Office2003));

                // Replaces the header label set in the designer with its localized text.
                PpwokPoHead.MainDescName = LC.Localizer["FleetMgr.FpdLabelPlace"];
                 Tooltips.SetSuperTooltip(BtnDigMapCfg,
                 new SuperTooltipInfo(LC.Localizer["Maps.DigMapsCfgTitle"],
                     "", LC.Localizer["Maps.DigMapsCfgHint"], null, null, eTooltipColor.Office2003));

                 MItemShowOnOtherMap.Text = LC.Localizer["StatusMod.ShowOnExtMap"];
            }
        }

        //=================================================================================
        private void MapCtrl1_OnStartStopGenerate(bool isStart)
        {
            // Forwards the map's start or stop generation flag to the parent report form.
            ParentReportForm.RefreshFromChild(isStart);
        }

        //=================================================================================

        private void TableView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every row; other keys go to the table's default handling.
            if (e.Control && e.KeyCode == Keys.A)
            {
                BrwsTable.SelectAllRows();
            }
        }
        
        //============================================================================
        private void PanelMap_SizeChanged(object sender, EventArgs e)
        {
            if (AGS.IsMapsModuleLoaded)
            {
                // While the splitter is expanding or collapsing, panel resizes skip the map
                // refresh. ExpandedChanged then refreshes once and clears the flag, so the map is
                // not redrawn on every step of the animation. The panel is laid out before
                // InitContent makes the map (as in RdtpPoTable).
                if (!mExpandableSplitterRefresh && mMapCtrl1 != null)
                {
                    mMapCtrl1.RefreshMapView();
                }
            }
        }

        //============================================================================
        bool mExpandableSplitterRefresh = false;
        /// <summary>
        /// Refreshes the map only when the splitter has expanded; a collapse only clears the flag.
        /// The flag is cleared even when the maps module is not loaded.
        /// </summary>
        private void expandableSplitter1_ExpandedChanged(object sender, DevComponents.DotNetBar.ExpandedChangeEventArgs e)
        {
            if (AGS.IsMapsModuleLoaded)
            {
                if (expandableSplitter1.Expanded)
                {
                    mMapCtrl1.RefreshMapView();
                }
            }

            mExpandableSplitterRefresh = false;
        }

        private void expandableSplitter1_ExpandedChanging(object sender, DevComponents.DotNetBar.ExpandedChangeEventArgs e)
        {
            // Set before the expand or collapse starts, so that the resizes PanelMap gets during
            // it skip the map refresh.
            mExpandableSplitterRefresh = true;
        }

        //============================================================================
        private void AddCircle(double rightLon)
        {
            // The circle's radius comes from its border point: the centre moved east to rightLon
            // at the same latitude. When SetContent calls this, that distance is lonDiff.
            MapControl.CircleArea circle = new CircleArea();
            circle.Color = Color.Black;
            circle.FillColor = Color.FromArgb(20, Color.Green);
            circle.Visible = true;
            circle.CenterPoint = mParams.Center;
            circle.BorderPoint = new LonLat(rightLon, mParams.Center.Latitude);
            circle.FrameVisible = false;
            circle.TooltipVisible = false;

            // The circle and the square share one layer named CircleAndSquare. It is created by
            // whichever of them is added first, and each later shape is added to it.
            Layer layer = mMapCtrl1.LayersLst.FindLayer("CircleAndSquare");
            if (layer != null)
            {
                layer.Add(circle);
            }
            else
            {
                layer = new MapControl.Layer();
                layer.LayerName = "CircleAndSquare";
                layer.Add(circle);
                mMapCtrl1.LayersLst.Add(layer);
            }

        }

        //============================================================================
        private void AddSquare(double leftLon, double rightLon, double downLat, double upLat)
        {
            MapControl.LonLat lL1 = new MapControl.LonLat();
            MapControl.PolygonArea square = new MapControl.PolygonArea();
            square.Color = Color.FromArgb(160, Color.Green);
            square.FillColor = Color.FromArgb(60, Color.Yellow);
            square.Visible = true;
            square.FrameVisible = false;
            square.TooltipVisible = false;

            // The corners are added in the order top-left, top-right, bottom-right, bottom-left,
            // so the outline is drawn without crossing itself.
            square.AddPoint(new LonLat(leftLon, upLat));
            square.AddPoint(new LonLat(rightLon, upLat));
            square.AddPoint(new LonLat(rightLon, downLat));
            square.AddPoint(new LonLat(leftLon, downLat));

            Layer layer = mMapCtrl1.LayersLst.FindLayer("CircleAndSquare");
            if (layer != null)
            {
                layer.Add(square);
            }
            else
            {
                layer = new MapControl.Layer();
                layer.LayerName = "CircleAndSquare";
                layer.Add(square);
                mMapCtrl1.LayersLst.Add(layer);
            }
        }

        //==================================================================================
        private Image GetMapImg()
        {
            // Creates a bitmap of ImageSize and draws the base class Image onto it at the origin.
            Bitmap bm = new Bitmap(ImageSize.Width, ImageSize.Height);
            Graphics g = Graphics.FromImage(bm);
            g.DrawImage(Image, new Point(0, 0));
            return bm;
        }

        //==================================================================================
        private void EnableButtons(bool enable)
        {
            // Only the three output buttons are toggled; find, new area, show all and map
            // configuration keep their own state.
            BItemMapPreview.Enabled = enable;
            BItemPrintMap.Enabled = enable;
            BItemPdfMap.Enabled = enable;
        }

        //==================================================================================
        private MSRepViewHeader FillHead(string carName)
        {
            MSRepViewHeader res = new MSRepViewHeader();

            // When a user header configuration exists, an empty firm line becomes a single space.
            // Without one, a blank 20×20 bitmap is used as the logo and the firm lines stay empty.
            ReportHeaderConfig cfg = AGS.Glob.User.GetUserHdrConfig();
            if (cfg != null)
            {
                res.ImageLogo = cfg.Logo;
                res.FirmLine1 = cfg.FormatedLine1.Length > 0 ? cfg.FormatedLine1 : " ";
                res.FirmLine2 = cfg.FormatedLine2.Length > 0 ? cfg.FormatedLine2 : " ";
                res.FirmLine3 = cfg.FormatedLine3.Length > 0 ? cfg.FormatedLine3 : " ";
            }
            else
            {
                res.ImageLogo = new Bitmap(20, 20);
                res.FirmLine1 = "";
                res.FirmLine2 = "";
                res.FirmLine3 = "";
            }

            res.RepGenDateTime = DateTime.Now;
            res.RepGenDateTimeLabel = LC.Localizer["StdReports.RepGenDateTimeLabel"];

            // With an empty first and last name the joined string is just " ", length 1, so the
            // login is used. A one-letter first name with no last name gives "A ", length 2, and
            // is kept.
            string userNLName = AGS.Glob.User.Name + " " + AGS.Glob.User.LastName;
            if (userNLName.Length < 2)
            {
                userNLName = AGS.Glob.User.Login;
            }

            res.RepGenUser = userNLName;
            res.RepGenUserLabel = LC.Localizer["StdReports.RepGenUser"];
            res.GaltavanAplVer = Application.ProductVersion;
            // Start and stop are both set to the generation time, so the printed period is that
            // single moment.
            res.RepStart = res.RepGenDateTime;
            res.RepStop = res.RepGenDateTime;
            res.RepPeriodLabel = LC.Localizer["StdReports.RepPeriodLabel"] + ": ";
            // The title is the text passed in; the output buttons pass element 4 of the selected
            // row's Tag.
            res.RepTitle = carName;
            res.RepSymbol = LC.Localizer["Maps.MapsCfgName"];

            return res;
        }

        public override void SetContent(IReportParameters param)
        {
            // The cast throws if the parameters are of another type.
            mParams = (PpwokPoParamsObj)param;
            PpwokPoHead.DateFrom = mParams.DateStart;
            PpwokPoHead.DateTo = mParams.DateStop;
            PpwokPoHead.MainName = mParams.CenterAddr;

            TableView.BeginUpdate();
            // Rows are added to whatever the table already holds; emptying it is left to
            // ClearContent.
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();

            if (mMapCtrl1 != null)
            {
                // The searched area again, as ClearContent removed it: the box the data set queries and its circle.
                double lonDiff = MyTools.GetLonDiff(mParams.Center, mParams.Radius);
                // The square spans the centre plus and minus these differences. AddCircle gets the
                // square's east edge, so the circle touches the square's left and right sides.
                double latDiff = MyTools.GetLatDiff(mParams.Radius);
                AddSquare(mParams.Center.Longitude - lonDiff, mParams.Center.Longitude + lonDiff, mParams.Center.Latitude - latDiff, mParams.Center.Latitude + latDiff);
                AddCircle(mParams.Center.Longitude + lonDiff);
                // The shapes were only added to the layer list; MapRefresh redraws the map so that
                // they appear.
                mMapCtrl1.MapRefresh();
            }
            // Only now can the output buttons run, as the table has rows and the map has shapes.
            EnableButtons(true);
        }

        public void SetParamPanel( PpwokPoParams paramsPanel )
        {
           // Receives circle-editor moves in CircleEditor_OnCircleMove; while it is null those
           // moves are dropped.
           mParamsPanel = paramsPanel;
        }

        public override void ClearContent()
        {
            // Empties the header, the rows and every map layer, not just CircleAndSquare, then
            // disables the output buttons.
            PpwokPoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();

            EnableButtons(false);
            if (mMapCtrl1 != null)
            {
                mMapCtrl1.LayersLst.Clear();
                mMapCtrl1.MapRefresh();
            }
        }

        //===================================================================================
        private void SetButtonImages()
        {
           // Replaces the common placeholder image set in the designer with a separate icon for
           // each item.
           BItemFind.Image = Torlafen.ResData.Properties.Resources.Find16;
           BItemNewArea.Image = Torlafen.ResData.Properties.Resources.AddObjectRound16;
           BItemShowAll.Image = Torlafen.ResData.Properties.Resources.Zoom16;
           BItemMapPreview.Image = Torlafen.ResData.Properties.Resources.Preview16;
           BItemPrintMap.Image = Torlafen.ResData.Properties.Resources.Printer16;
           BItemPdfMap.Image = Torlafen.ResData.Properties.Resources.Exportpdf16;
           BtnDigMapCfg.Image = Torlafen.ResData.Properties.Resources.DigitalMap16;
           MItemShowOnOtherMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;
        }

        //===================================================================================
        private DigitLayersPanel mDigLayerPanel; 

        //===================================================================================
        private void OnMapMouseMove(object sender, LonLatEventArgs e)
        {
           mLastLonLat = e.LL;
        }

        //===================================================================================
        private void OnMItemShowOnMapClick(object sender, EventArgs e)
        {
           if (mLastLonLat == null)
           {
              return;
           }
           // The en-US number format keeps a dot as the decimal mark, whatever the user's culture.
           // Latitude comes before longitude, each with five decimals, followed by the position
           // text in encoded parentheses.
           NumberFormatInfo INVC = new CultureInfo("en-US", false).NumberFormat;
           System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(string.Format(INVC, "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl", mLastLonLat.Latitude, mLastLonLat.Longitude, mLastLonLat.ToString()));
           psi.UseShellExecute = true;
           // If the shell cannot open the address, the exception is swallowed and nothing is
           // shown.
           try
           {
              System.Diagnostics.Process.Start(psi);
           }
           catch
           {
           }
        }

        private void BItemFind_Click(object sender, EventArgs e)
        {
            FormFindAddress ffa = new FormFindAddress();
            if (ffa.ShowDialog() == DialogResult.OK)
            {
                // A coordinate search shows the map cross and centres on the point; an address
                // search is geocoded, and a result of 0 means no location was found.
                if (ffa.ByLonLat)
                {
                    mMapCtrl1.MapCrossVisible = true;
                    mMapCtrl1.MapShowMidPoint(ffa.LL, 12);
                }
                else
                {
                    if (mMapCtrl1.ShowGeocodeOne(ffa.PTL) == 0)
                    {
                        Torlafen.Kernel.TorlafenMessageBox.Show(LC.Localizer["Maps.NoFindedLocation"], LC.Localizer["Messages.Info"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Information);
                    }
                }
            }
        }

        private void BItemNewArea_Click(object sender, EventArgs e)
        {
            //Операции для рисования нового СВК, а так же добавление необходимых вещей на карту
            MapControl.Layer layer = mMapCtrl1.LayersLst.FindLayer("CircleAndSquare");
            // The current search shapes are removed before drawing starts. The map is switched to
            // cruise mode and its edited area is cleared; area-editor mode is set only after the
            // CircleEditor has been attached as EditorObj.
            mMapCtrl1.LayersLst.Remove(layer);
            mMapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.mmmmCruiseMap;
            mMapCtrl1.EditedArea = null;

            Torlafen.MapControl.CircleEditor ce = new CircleEditor();
            ce.OnCircleMove += new CircleMoveDelegate(CircleEditor_OnCircleMove);
            mMapCtrl1.EditorObj = ce;
            mMapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.mmmmAreaEditor;
        }

        void CircleEditor_OnCircleMove(object sender, Torlafen.MapControl.LonLat center, double radius)
        {
            if (mParamsPanel != null)
            {
                // Each move or resize of the circle sends its centre and radius to the parameter
                // panel, when one has been set.
                mParamsPanel.SetAreaParametersFromMap(center, radius);
            }
        }

        private void BtnDigMapCfg_Click(object sender, EventArgs e)
        {
            // The panel is shown, owned by this control's Owner, only when it is hidden, so
            // further clicks do not open it again.
            mDigLayerPanel.MinimizeBox = false;
            mDigLayerPanel.MaximizeBox = false;
            if (!mDigLayerPanel.Visible)
            {
                mDigLayerPanel.Show(this.Owner);
            }
        }

        private void OnBtnMapPreviewClick(object sender, EventArgs e)
        {
            Row[] selItems = this.BrwsTable.SelectedItems;
            // Needs exactly one selected row with a Tag. The Tag is read as an IList, and its
            // element 4 becomes the report title.
            if ((selItems.Length != 1) || (selItems[0].Tag == null))
            {
                return;
            }
           
            IList ss = (IList)(object)selItems[0].Tag;
            // The image is the map as it is now, not one made for the selected row.
            RepPreviewForm prevForm = new RepPreviewForm(FillHead((string)ss[4]), mMapCtrl1.MapBitmap);
            if (prevForm != null)
            {
                prevForm.ShowDialog();
            }
        }

        private void OnBtnPrintMapClick(object sender, EventArgs e)
        {
            Row[] selItems = this.BrwsTable.SelectedItems;
            if ((selItems.Length != 1) || (selItems[0].Tag == null))
            {
                return;
            }

            // Same single-row check and title as the preview; the current map bitmap is sent to
            // print with that header.
            IList ss = (IList)(object)selItems[0].Tag;
            MSRepViewHeader head = FillHead((string)ss[4]);
            PrintByMSRepView pbmsrv = new PrintByMSRepView();
            pbmsrv.Print(head, mMapCtrl1.MapBitmap);
        }

        private void OnBtnPdfMapClick(object sender, EventArgs e)
        {
            Row[] selItems = this.BrwsTable.SelectedItems;
            if ((selItems.Length != 1) || (selItems[0].Tag == null))
            {
                return;
            }

            string s = (string)((IList)(object)selItems[0].Tag)[4];

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = "pdf";
            // The file name is the title with invalid file-name characters removed, then an
            // underscore and the current time in yyyyMMdd_HHmmss form.
            saveFileDialog.FileName = String.Format("{0}_{1}", AGS.DelInvalidFileNameChars(s), DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            saveFileDialog.Filter = "Pdf file (*.pdf)| *.pdf";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Title = LC.Localizer["StdReports.SaveDialogTitle"];

            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The header is built only after the user confirms a path; if the dialog is
                // cancelled, nothing is exported.
                MSRepViewHeader head = FillHead(s);

                ExportByMSRepView exportByMSRepView = new ExportByMSRepView();
                exportByMSRepView.Export(ExportType.Pdf, saveFileDialog.FileName, head, mMapCtrl1.MapBitmap);

            }
            // The dialog is disposed whether or not a file was chosen.
            saveFileDialog.Dispose();
            saveFileDialog = null;
        }

        private void BItemShowAll_Click(object sender, EventArgs e)
        {
            // The only objects this map holds are the search circle and square.
            mMapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Area });
        }

        private void TableView_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // The rows are not drawn on this map, so a new selection changes nothing there.
        }
    }
}
