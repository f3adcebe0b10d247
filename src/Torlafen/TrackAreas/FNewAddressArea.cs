/*
 * Shows a modal map dialog where the user positions a circular address area, optionally after
 * finding an address, and returns it as a BaseArea. Load and each successful address search set up
 * a new CircleEditor on the map. If the map bitmap is not drawn yet, a background worker waits for
 * it before switching the map to object-move mode. Map generation events drive the status bar's
 * progress, time and status labels, and Timer1 moves the bar forward while data is loading. On OK
 * the circle's points become a BaseArea, which may be named, tagged and saved first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Torlafen.Maps.MInf;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using FentaTo;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using ProgressODoom;
using DevComponents.DotNetBar;

using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Maps;
using Torlafen.ResData;

namespace Torlafen.TrackAreas
{
	public partial class FNewAddressArea : Form
	{
        /// <summary>
        /// Last cursor position reported by the map, shown in the status bar's lon/lat labels.
        /// </summary>
        private LonLat CursorCoords = new LonLat(20.92, 52.24);
        private AreaTags mAreaTags;
        /// <summary>
        /// Map centre used on Load, and later set to the circle's first point once the worker finds
        /// the map drawn.
        /// </summary>
        private LonLat mFindedLL = new LonLat(20, 52);
        private DateTime mStartGenerate;
        private DateTime mStopGenerate;
        /// <summary>
        /// Address from the last successful geocode search; when set, it is used to fill in the
        /// area's name and description on OK.
        /// </summary>
        private PointToLocalize mPtl;
        /// <summary>
        /// Set between ResizeBegin and ResizeEnd so a drag-resize redraws the map only once, at the
        /// end, and not on every Resize event.
        /// </summary>
        private bool mHandResizeBegin;
        private bool mSavePromt;
        /// <summary>
        /// Stays null unless OK produced an area; read through the Area property.
        /// </summary>
        private BaseArea mArea;

		/// <summary>
		/// When savePrompt is true, OK first asks whether the area should be saved; otherwise it is
		/// always named and saved.
		/// </summary>
		public FNewAddressArea(bool savePrompt)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
            this.MapCtrl1.SetMapSource(ModInfo.GetMapDataSource());
			
			Localize();

            BtnFind.Image = ResData.Properties.Resources.Find16;

			// These handlers feed the status bar: generation progress, generation start and stop,
			// and cursor coordinates on mouse move.
			MapCtrl1.OnProgressGenerate += new ProgressGenerate(MapCtrl1_OnProgressGenerate);
			MapCtrl1.OnMapMouseMove += new LonLatDelegate( ShowLonLat );
			MapCtrl1.OnStartStopGenerate += new StartStopDelegate( MapCtrl1_OnStartStopGenerate );
            MapCtrl1.OnMapKeyDown += new MapKeyDownDelegate(MapCtrl1_OnMapKeyDown);

            mAreaTags = new AreaTags();
            mAreaTags.Refresh();

            mSavePromt = savePrompt;
		}

        /// <summary>
        /// Runs bw_DoWork on a worker thread; when it finishes, bw_RunWorkerCompleted runs and
        /// finishes the editor setup that needed a drawn map.
        /// </summary>
        private void StartWaiting()
        {
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += bw_DoWork;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.RunWorkerAsync();
        }

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is true when bw_DoWork gave up without seeing a bitmap; the map is then
            // left in its current move mode.
            if (!e.Cancelled)
            {
                this.MapCtrl1.MapMoveMode = Torlafen.MapControl.MapCtrl.EMoveMouseMapMode.mmmShowObjMove;
                // Records the first point of the new circle as the map centre for the next Load.
                mFindedLL = this.MapCtrl1.EditorObj.GetPoints()[0];
            }

            // Handlers are detached and the worker disposed, since each StartWaiting call makes a
            // new worker.
            System.ComponentModel.BackgroundWorker bw = sender as System.ComponentModel.BackgroundWorker;
            if (bw != null)
            {
                bw.DoWork -= bw_DoWork;
                bw.RunWorkerCompleted -= bw_RunWorkerCompleted;
                bw.Dispose();
            }

        }
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // This thread only polls, so it runs at the lowest priority to stay out of the way of
            // map drawing.
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;

            // Polls up to 100 times at 100 ms, so it waits about 10 seconds for the bitmap before
            // cancelling.
            int i = 100;
            while(this.MapCtrl1.MapBitmap == null && i > 0)
            {
                System.Threading.Thread.Sleep(100);
                i--;
            }
            if (i <= 0) e.Cancel = true;
        }

		/// <summary>
		/// Sets the window title and the find button's tooltip, and does nothing when no localizer
		/// is set.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				this.Text						= LC.Localizer["RoutePlan.SelAdressArea"];
                Tooltips.SetSuperTooltip(this.BtnFind, new SuperTooltipInfo(LC.Localizer["RoutePlan.FindTitle"], "", LC.Localizer["RoutePlan.BtnFindLocalization"], null, null, eTooltipColor.Lemon));
			}
		}

        public BaseArea Area { get { return mArea; } }

        /// <summary>
        /// Centres the map on mFindedLL at zoom 9, then puts a fresh CircleEditor on it in place of
        /// any edited area.
        /// </summary>
        void FNewAddressArea_Load(object sender, EventArgs e)
        {
            MapCtrl1.MapShowMidPoint(mFindedLL, 9);
            MapCtrl1.MapRefresh();
            MapCtrl1.EditedArea = null;

            CircleEditor editor = new CircleEditor();
            MapCtrl1.EditorObj = editor;

            // Move mode is switched at once only if the map is already drawn; if not, it is
            // switched after the wait.
            if (MapCtrl1.MapBitmap == null)
            {
                StartWaiting();
            }
            else
            {
                this.MapCtrl1.MapMoveMode = Torlafen.MapControl.MapCtrl.EMoveMouseMapMode.mmmShowObjMove;
            }

        }

        void BtnFind_Click(object sender, EventArgs e)
        {
            ShowFindForm();
        }

        /// <summary>
        /// The F key opens the address search from the map's own key event, from the form and from
        /// the map control's KeyDown.
        /// </summary>
        void MapCtrl1_OnMapKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F)
            {
                ShowFindForm();
            }
        }


        void FNewAddressArea_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F)
            {
                ShowFindForm();
            }
        }



        void MapCtrl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F)
            {
                ShowFindForm();
            }
        }


        /// <summary>
        /// On start the bar is cleared and Timer1 starts moving it; on stop the elapsed time is
        /// shown and the bar is reset to 0.
        /// </summary>
        void MapCtrl1_OnStartStopGenerate(bool isStart)
        {
            if (isStart)
            {
                mStartGenerate = System.DateTime.Now;
                this.MapStatusBar1.LabelTime.Text = "";
                this.MapStatusBar1.ProgressBar.Value = 0;
                this.MapStatusBar1.LabelStatus.Text = LC.Localizer["Maps.WaitForData"];
                this.Timer1.Enabled = true;
            }
            else
            {
                mStopGenerate = System.DateTime.Now;

                // The time is cut to whole seconds, so 3.7 s of generation is shown as 00:00:03.
                TimeSpan ts = TimeSpan.FromSeconds((long)(mStopGenerate - mStartGenerate).TotalSeconds);
                MapStatusBar1.LabelTime.Text = ts.ToString();
                this.MapStatusBar1.ProgressBar.Value = 0;
                MapStatusBar1.LabelStatus.Text = LC.Localizer["Maps.DataReady"];

                this.Timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Adds 4 every 1500 ms tick and stops before passing 90: from 0 it reaches 88 after 22
        /// ticks, about 33 seconds, and the next value, 92, stops the timer.
        /// </summary>
        void Timer1_Tick(object sender, EventArgs e)
        {
            int i = this.MapStatusBar1.ProgressBar.Value + 4;
            if (i > 90)
            {
                this.Timer1.Enabled = false;
                return;
            }
            this.MapStatusBar1.ProgressBar.Value = i;
        }


        private void ShowLonLat(object sender, LonLatEventArgs e)
        {
            this.CursorCoords.SetLonLat(e.LL);
            DisplayCursorCoords();
        }

        private void MapCtrl1_OnProgressGenerate(int percent)
        {
            // Reports below the bar's current value are ignored, so the bar never moves back while
            // Timer1 is also pushing it forward.
            if (this.MapStatusBar1.ProgressBar.Value > percent)
                return;

            this.MapStatusBar1.ProgressBar.Value = percent;
        }



        void FNewAddressArea_ResizeBegin(object sender, EventArgs e)
        {
            mHandResizeBegin = true;
        }

        void FNewAddressArea_ResizeEnd(object sender, EventArgs e)
        {
            this.MapCtrl1.RefreshMapView();
            mHandResizeBegin = false;
        }

        /// <summary>
        /// Resize events outside a drag-resize, such as maximize or restore, redraw the map at
        /// once.
        /// </summary>
        void FNewAddressArea_Resize(object sender, EventArgs e)
        {
            if (!mHandResizeBegin)
            {
                if (this.MapCtrl1 != null) this.MapCtrl1.RefreshMapView();
            }
        }

        void expandableSplitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            this.MapCtrl1.RefreshMapView();
        }

        /// <summary>
        /// Builds an address area from the editor's points; with no editor the dialog ends as
        /// Cancel.
        /// </summary>
        void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            if (MapCtrl1.EditorObj != null)
            {
                BaseArea ba = new BaseArea();
                ba.IdArea = 0;
                ba.PointList = MapCtrl1.EditorObj.GetPoints();
                ba.AreaType = AreaTypes.AddressArea;
                ba.Tolerance = 0;

                bool save = true;

                // Cancel in the prompt keeps this form open; No returns the area without the name
                // dialog and without saving.
                if (mSavePromt)
                {
                    DialogResult dr = TorlafenMessageBox.Show(LC.Localizer["Maps.SaveAreaAddressQuery"], "", MessageBoxButtons.YesNoCancel, MessageBoxIconA.Question);
                    if (dr == DialogResult.Cancel)
                    {
                        DialogResult = DialogResult.None;
                        return;
                    }
                    else if (dr == DialogResult.No)
                        save = false;
                }

                if (save)
                {
                    // With a found address, the name dialog is filled in ahead of time with "City
                    // Street" and "City Street Number".
                    FAreaNameDesc frm = new FAreaNameDesc();
                    if (mPtl != null)
                    {
                        frm.AreaName = String.Format("{0} {1}", mPtl.City, mPtl.Street);
                        frm.Desc = String.Format("{0} {1} {2}", mPtl.City, mPtl.Street, mPtl.StreetNumber);
                        frm.SetText();
                    }
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        ba.Name = frm.AreaName;
                        ba.Info = frm.Desc;

                        // The area gets the "Inne" tag only when FindTag returns an index above 0.
                        int val = FindTag("Inne");
                        if (val > 0) ba.TagsList.Add(val);

                        ba.Save();

                        mArea = ba;

                        DialogResult = DialogResult.OK;
                    }
                    else
                        DialogResult = DialogResult.None;
                }
                else
                {
                    // An area that is not saved keeps its name and description empty unless an
                    // address was found.
                    if (mPtl != null)
                    {
                        ba.Name = String.Format("{0} {1}", mPtl.City, mPtl.Street);
                        ba.Info = String.Format("{0} {1} {2}", mPtl.City, mPtl.Street, mPtl.StreetNumber);
                    }
                    mArea = ba;
                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Returns the index of the tag whose name matches exactly, or -1 if the area tags cache is
        /// missing. If no tag matches, it adds a new tag record and returns what AddRecord returns.
        /// </summary>
        private int FindTag(string tagName)
        {
            AreaTagsCache atc = CacheMgr.GetCache(DataTypes.CardFiles.rcfAreaTags) as AreaTagsCache;
            if (atc == null)
                return -1;

            foreach (AreaTagsObj o in atc.Items)
            {
                if (o.Name.Equals(tagName))
                    return o.Index;
            }

            BaseTagsAreasWriter btaw = new BaseTagsAreasWriter(); btaw.AreaTag = tagName;
            return btaw.AddRecord();
        }

        /// <summary>
        /// Centres the map on coordinates at zoom 12, or geocodes an address. For an address that
        /// is found, it stores it and starts a new CircleEditor, as Load does.
        /// </summary>
        private void ShowFindForm()
        {
            FormFindAddress frm = new FormFindAddress();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (frm.ByLonLat)
                {
                    this.MapCtrl1.MapCrossVisible = true;
                    this.MapCtrl1.MapShowMidPoint(frm.LL, 12);
                }
                else
                {
                    // A result of 0 means nothing was found; a message is shown and the editor and
                    // mPtl stay as they were.
                    if (this.MapCtrl1.ShowGeocodeOne(frm.PTL) == 0)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Maps.NoFindedLocation"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                        return;
                    }
                    this.mPtl = frm.PTL;

                    this.MapCtrl1.EditedArea = null;

                    CircleEditor editor = new CircleEditor();
                    this.MapCtrl1.EditorObj = editor;

                    if (this.MapCtrl1.MapBitmap == null)
                    {
                        StartWaiting();
                    }
                    else
                    {
                        this.MapCtrl1.MapMoveMode = Torlafen.MapControl.MapCtrl.EMoveMouseMapMode.mmmShowObjMove;
                    }

                }
            }
        }


        void DisplayCursorCoords()
        {
            // The coordinate type is set to DD before the check, so the lon/lat labels get the
            // decimal format with six places.
            this.MapCtrl1.MapCoordsType = Torlafen.MapControl.MapCtrl.ECoordsType.DD;
            if (this.MapCtrl1.MapCoordsType == Torlafen.MapControl.MapCtrl.ECoordsType.DD)
            {
                this.MapStatusBar1.LabelLon.Text = CursorCoords.FromatString("{x}6 {k}");
                this.MapStatusBar1.LabelLat.Text = CursorCoords.FromatString("{X}6 {K}");
            }
            else
            {
                this.MapStatusBar1.LabelLon.Text = CursorCoords.FromatString("{d}{o}  {m}'  {s}\" {k}");
                this.MapStatusBar1.LabelLat.Text = CursorCoords.FromatString("{D}{o}  {M}'  {S}\" {K}");
            }
        }





	}
}
