/*
 * Parameter panel for choosing a worker and a date range. Choosing an organisational unit in the
 * tree refills the worker list, and double-clicking a worker starts report generation. Reading
 * Parameters checks the current UI through CheckData and returns the filled object, or null.
 * Assigning Parameters stores the object and moves the UI back to that worker's unit and worker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace Torlafen.Reports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class RscpKprParams : ReportParams, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private ComboTreeUnits CBTreeUnits;
        private BevelLine BevelLWorker;
        private WorkerList WorkersList;

        /// <summary>
        /// The same instance is returned by the getter each time, and the setter replaces it
        /// without copying.
        /// </summary>
        private RscpKprParamsObj mReportParams = new RscpKprParamsObj();

        public RscpKprParams()
        {
            InitializeComponent();
            Localize();
        }//RscpKprParams

        private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e)
        {
            // Refills the worker list for the chosen unit whenever the tree selection changes.
            int unit = CBTreeUnits.SelectedUnitId;
            FillLViewWorkers(unit);
        }//CBTreeUnits_SelectionChanged
       
        private void FillLViewWorkers(int unit)
        {
            WorkersList.RefreshList(unit);         
        }//FillLViewWorkers
             
        private void OnWorkerDblClick(object sender, EventArgs e)
        {
            // Only a positive worker ID triggers generation; the list uses -1 for no selection.
            if (WorkersList.SelectedWorker > 0)
            {
                GenerateReport();
            }
        }//OnWorkerDblClick
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                BevelLWorker.Text = LC.Localizer["StdReports.RepBevelLWorker"];
            }//if
        }//Localize

        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();
            SetDefaultDates("RSCP_KPR");
            return true;
        }//InitContent

        private bool CheckData()
        {            
            // Recreated here because the Parameters setter may have stored null.
            if (mReportParams == null)
                mReportParams = new RscpKprParamsObj();

            // Dates are taken in UTC, matching what the data set passes to BradeZa.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            try
            {
                // A missing cache ends the check early. Any failure while looking up the name
                // leaves WorkerName empty, but the check goes on.
                WorkersCache w = AGS.CacheMgr.GetCache(CardFiles.WORKERS) as WorkersCache;
                if (w == null) return false;
                WorkerCacheObj wCO = w.GetItem(WorkersList.SelectedWorker);
                mReportParams.WorkerName = wCO.ToString();
            }
            catch (Exception)
            {
                mReportParams.WorkerName = "";
            }//catch

            mReportParams.WorkerID = WorkersList.SelectedWorker;

            // A negative ID means no worker is selected; the user is warned and no parameters are
            // returned.
            if (mReportParams.WorkerID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedWorker"], 
                                    LC.Localizer["Messages.Warning"], 
                                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;                
            }//if

            return true;
        }//CheckData
    
        public override void SetContent(IReportParameters par) 
        {
            if (par == null) return;
            base.SetContent(par);
            // The unit is set before the worker, so the list shows the worker's unit when the
            // worker is selected. The method returns quietly if the cache or the worker is
            // missing.
            WorkersCache w = AGS.CacheMgr.GetCache(CardFiles.WORKERS) as WorkersCache;
            if (w == null) return;
            WorkerCacheObj wCO = w.GetItem(((RscpKprParamsObj)par).WorkerID);
            if (wCO == null) return;
            CBTreeUnits.SelectedUnitId = wCO.IdOwner;
            WorkersList.SelectedWorker = ((RscpKprParamsObj)par).WorkerID;
        }//SetContent
        
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In design mode it returns null, so the designer never runs the checks or touches
                // the caches.
                if (!DesignMode)
                {
                    // Reading this property has side effects: it fills mReportParams from the UI
                    // and may show a warning box.
                    if (CheckData())
                    {
                        return mReportParams;
                    }//if  
                    else
                    {                      
                        return null;
                    }
                }//if
                else return null;
            }//get
            set
            {
                // Null is stored as it is; SetContent then returns at once, and CheckData later
                // recreates the object.
                mReportParams = (RscpKprParamsObj)value;
                SetContent(value);
            }
        }//Parameters

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//Dispose

        /// <summary>
        /// Designer layout: the unit tree, the worker caption and the worker list placed in
        /// BackPanel, with their events wired up.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            CBTreeUnits = new ComboTreeUnits(components);
            BevelLWorker = new BevelLine();
            WorkersList = new WorkerList();
            BackPanelDt.SuspendLayout();
            BackPanel.SuspendLayout();
            ((ISupportInitialize)(WorkersList)).BeginInit();
            SuspendLayout();
            // 
            // BackPanelDt
            // 
            BackPanelDt.Size = new Size(348, 130);
            BackPanelDt.Style.Alignment = StringAlignment.Center;
            BackPanelDt.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanelDt.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanelDt.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            BackPanelDt.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            BackPanel.Controls.Add(WorkersList);
            BackPanel.Controls.Add(CBTreeUnits);
            BackPanel.Controls.Add(BevelLWorker);
            BackPanel.Size = new Size(348, 535);
            BackPanel.Style.Alignment = StringAlignment.Center;
            BackPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            BackPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            DtRangeCanv.Size = new Size(348, 108);
            // 
            // CBTreeUnits
            // 
            CBTreeUnits.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            CBTreeUnits.BackColor = SystemColors.Window;
            CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            CBTreeUnits.BackgroundStyle.CornerType = eCornerType.Square;
            CBTreeUnits.ButtonDropDown.Visible = true;
            CBTreeUnits.ImageIndex = 0;
            CBTreeUnits.LicenseKey = "YOUR-LICENSE-KEY";
            CBTreeUnits.Location = new Point(3, 24);
            CBTreeUnits.Name = "CBTreeUnits";
            CBTreeUnits.SelectedUnit = null;
            CBTreeUnits.SelectedUnitId = -1;
            CBTreeUnits.Size = new Size(342, 23);
            CBTreeUnits.TabIndex = 49;
            CBTreeUnits.SelectionChanged += new AdvTreeNodeEventHandler(CBTreeUnits_SelectionChanged);
            // 
            // BevelLWorker
            // 
            BevelLWorker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            BevelLWorker.Angle = 90;
            BevelLWorker.BackColor = Color.Transparent;
            BevelLWorker.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            BevelLWorker.ForeColor = Color.DarkBlue;
            BevelLWorker.Location = new Point(3, 0);
            BevelLWorker.Name = "BevelLWorker";
            BevelLWorker.Size = new Size(342, 18);
            BevelLWorker.TabIndex = 48;
            BevelLWorker.Text = "Pracownik";
            // 
            // WorkersList
            // 
            WorkersList.AlternatingRowColor = Color.FromArgb(244, 244, 244);
            WorkersList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            WorkersList.EnableWordWrap = true;
            WorkersList.FullRowSelect = true;
            WorkersList.HeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            WorkersList.HeaderStyle = ColumnHeaderStyle.None;
            WorkersList.Location = new Point(3, 53);
            WorkersList.Name = "WorkersList";
            WorkersList.SelectedWorker = -1;
            WorkersList.ShowArchived = false;
            WorkersList.Size = new Size(342, 470);
            WorkersList.TabIndex = 51;
            WorkersList.Text = "workerList1";
            WorkersList.UnfocusedSelectionBackColor = SystemColors.Highlight;
            WorkersList.UnfocusedSelectionForeColor = SystemColors.HighlightText;
            WorkersList.DoubleClick += new EventHandler(OnWorkerDblClick);
            // 
            // RscpKprParams
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(348, 643);
            Name = "RscpKprParams";
            Text = "RscpKpoParams";
            BackPanelDt.ResumeLayout(false);
            BackPanel.ResumeLayout(false);
            ((ISupportInitialize)(WorkersList)).EndInit();
            ResumeLayout(false);
        }//InitializeComponent
    }//class RscpKprParams
}
