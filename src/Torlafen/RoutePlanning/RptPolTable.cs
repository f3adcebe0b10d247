/*
 * Displays a table of planned-route results: for each route it shows planned and visited points,
 * visit times, amounts, distances and orders, with vehicle totals, group totals, header rows and
 * spacer rows. The host calls InitContent to wire the menu. It then sets ReportData and calls
 * SetContent, which fills the header dates and hands ReportData.MainList to ShowResult. ShowResult
 * sends each row to a Fill method by row type and stores the source RptPolItemRow in the grid
 * row's Tag. Menu items and double-clicks go through MenuItem_Click, which builds parameters in
 * GetParameters and asks the parent report form to open another form. Header clicks sort through a
 * row comparer.
 */
#region USING  //prawie każda klasa ma dostęp do tych klas

using System;
using System.Collections.Generic;                              //Generic
using System.ComponentModel;                                   //IContainer
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;                                          //Font, FontFamily, FontStyle, GraphicsUnit
using System.Windows.Forms;                                    //Control

using DevComponents.DotNetBar.Controls;

using Torlafen.Kernel;                                             // AGS
using Torlafen.Reports;
using Torlafen.LangTools;                                          //ILocalizable
using Torlafen.Plugins;
using Torlafen.Maps;
using Torlafen.DBTools;                                            //SqlConn
using Torlafen.MapControl;
using Torlafen.CommonComp;

using FentaTo.Log;

#endregion

namespace Torlafen.RoutePlanning
{
    ///////////////////////////////////////////////////////////////////
    //
    //         RptPolTable
    //
    ///////////////////////////////////////////////////////////////////
    /// <summary>
    /// RptPolTable
    /// </summary>
    public class RptPolTable : ReportContent, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
    {

        //========================================================
        #region FIELDS

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the parameters from the last SetContent call. GetParameters copies its DateStart
        /// and DateStop into the RRT_TR parameters, so SetContent has to run before that item can
        /// build anything.
        /// </summary>
        private RptPolParamsObj                 mParams;
        /// <summary>
        /// Header control docked above the grid. SetContent writes the date range into it and
        /// Localize writes the unit caption.
        /// </summary>
        private Torlafen.Reports.RepHeader          RptPolHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        /// <summary>
        /// Context menu attached to Grid. InitContent relabels and wires its five items through
        /// SetItemMenu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MIMap;
        private System.Windows.Forms.ToolStripMenuItem MI_RrtTr;
        private System.Windows.Forms.ToolStripMenuItem MIMap2;
        private System.Windows.Forms.ToolStripMenuItem MINotVisitedOnMap;
        private System.Windows.Forms.ToolStripMenuItem MI_RsrpPo;
        /// <summary>
        /// The column order set in InitializeComponent fixes the cell indexes written by every Fill
        /// method. ColDate is cell 0 and ColOrdersOutPlan is cell 17.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRouteName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColPlanPts;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColVisitedPts;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColNoVisitedPts;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFirstPointTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColLastPointTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAvgVisitTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMinVisitTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMaxVisitTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColSumValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColPlanDistance;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRealDistance;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDiffDistance;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDiffPercent;
        /// <summary>
        /// ColOrderCnt has index 15, the one column that Grid_CellPainting leaves with normal
        /// borders in every row.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOrderCnt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOrderTel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOrdersOutPlan;

        #endregion

        //========================================================
        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        public RptPolTable()
        {
            // Without a parent report form, the header line and its label stay visible.
            InitializeComponent();
            // The header must be assigned before Localize, which writes the unit caption into
            // RptPolHead.
            Header = RptPolHead;
            Localize();
        }

        /// <summary>
        /// RptPolTable(FBaseDockReport parent) : base (parent, ContentType.GridONLY)
        /// </summary>
        /// <param name="parent"></param>
        public RptPolTable(FBaseDockReport parent) : base(parent, ContentType.Table)
        {
            // InitializeComponent must run first, because it creates RptPolHead and the grid that
            // the following lines use.
            InitializeComponent();
            Header          = RptPolHead;
            // When the report is hosted in a parent report form, this content's own header line
            // and label are hidden.
            RptPolHead.ShowLabelName(false);
            RptPolHead.HideHeader();
            // Localize only changes captions, so running it after the header is hidden does not
            // show the header again.
            Localize();
        }

        /// <summary>
        /// Dispose(bool disposing)
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The rest is left to the base class.
            if (disposing && (components != null))
            {
                // The context menu was created with this container in InitializeComponent, so
                // disposing the container also disposes the menu.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        //========================================================
        // Właściwości klasy
        //========================================================
        #region PROPERTIES

        /// <summary>
        /// ReportData
        /// </summary>
        public RptPolDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
        /// <summary>
        /// Assigned by the caller. SetContent reads MainList from it, so SetContent throws a
        /// NullReferenceException if this is still null.
        /// </summary>
        private RptPolDataSet mReportData;

        /// <summary>
        /// Params
        /// </summary>
        public RptPolParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #endregion


        //========================================================
        #region METHODS

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIMap = new System.Windows.Forms.ToolStripMenuItem();
            this.MIMap2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_RrtTr = new System.Windows.Forms.ToolStripMenuItem();
            this.MINotVisitedOnMap = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_RsrpPo = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRouteName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColPlanPts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColVisitedPts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColNoVisitedPts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFirstPointTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColLastPointTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAvgVisitTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMinVisitTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMaxVisitTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSumValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColPlanDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRealDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDiffDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDiffPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOrderCnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOrderTel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOrdersOutPlan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RptPolHead = new Torlafen.Reports.RepHeader();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIMap,
            this.MIMap2,
            this.MI_RrtTr,
            this.MINotVisitedOnMap,
            this.MI_RsrpPo});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(224, 114);
            // 
            // MIMap
            // 
            this.MIMap.Name = "MIMap";
            this.MIMap.Size = new System.Drawing.Size(223, 22);
            this.MIMap.Text = "Pokaż na mpie";
            this.MIMap.Click += new System.EventHandler(this.MIMap_Click);
            // 
            // MIMap2
            // 
            this.MIMap2.Name = "MIMap2";
            this.MIMap2.Size = new System.Drawing.Size(223, 22);
            this.MIMap2.Text = "Pokaż na mapie i plan";
            // 
            // MI_RrtTr
            // 
            this.MI_RrtTr.Name = "MI_RrtTr";
            this.MI_RrtTr.Size = new System.Drawing.Size(223, 22);
            this.MI_RrtTr.Text = "RRT_TR - szczegóły";
            // 
            // MINotVisitedOnMap
            // 
            this.MINotVisitedOnMap.Name = "MINotVisitedOnMap";
            this.MINotVisitedOnMap.Size = new System.Drawing.Size(223, 22);
            this.MINotVisitedOnMap.Text = "Nieodwiedzone na mapie";
            // 
            // MI_RsrpPo
            // 
            this.MI_RsrpPo.Name = "MI_RsrpPo";
            this.MI_RsrpPo.Size = new System.Drawing.Size(223, 22);
            this.MI_RsrpPo.Text = "RSRP_PO Szcz odw punktów";
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColDate,
            this.ColRouteName,
            this.ColPlanPts,
            this.ColVisitedPts,
            this.ColNoVisitedPts,
            this.ColFirstPointTime,
            this.ColLastPointTime,
            this.ColAvgVisitTime,
            this.ColMinVisitTime,
            this.ColMaxVisitTime,
            this.ColSumValue,
            this.ColPlanDistance,
            this.ColRealDistance,
            this.ColDiffDistance,
            this.ColDiffPercent,
            this.ColOrderCnt,
            this.ColOrderTel,
            this.ColOrdersOutPlan});
            this.Grid.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(132)))), ((int)(((byte)(132)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(0, 26);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Grid.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Green;
            this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size(1357, 500);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Grid_ColumnWidthChanged);
            this.Grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyUp);
            // 
            // ColDate
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColDate.Frozen = true;
            this.ColDate.HeaderText = "";
            this.ColDate.Name = "ColDate";
            this.ColDate.ReadOnly = true;
            this.ColDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColDate.Width = 80;
            // 
            // ColRouteName
            // 
            this.ColRouteName.Frozen = true;
            this.ColRouteName.HeaderText = "Nazwa";
            this.ColRouteName.Name = "ColRouteName";
            this.ColRouteName.ReadOnly = true;
            this.ColRouteName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColRouteName.Width = 160;
            // 
            // ColPlanPts
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "F0";
            this.ColPlanPts.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColPlanPts.HeaderText = "Ilość zaplanowanych punktów";
            this.ColPlanPts.Name = "ColPlanPts";
            this.ColPlanPts.ReadOnly = true;
            this.ColPlanPts.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColPlanPts.Width = 83;
            // 
            // ColVisitedPts
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "F0";
            this.ColVisitedPts.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColVisitedPts.HeaderText = "Ilość odwiedzonych punktów";
            this.ColVisitedPts.Name = "ColVisitedPts";
            this.ColVisitedPts.ReadOnly = true;
            this.ColVisitedPts.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColVisitedPts.Width = 76;
            // 
            // ColNoVisitedPts
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "F0";
            this.ColNoVisitedPts.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColNoVisitedPts.HeaderText = "Ilość nieodwiedzonych punktów";
            this.ColNoVisitedPts.Name = "ColNoVisitedPts";
            this.ColNoVisitedPts.ReadOnly = true;
            this.ColNoVisitedPts.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColNoVisitedPts.Width = 93;
            // 
            // ColFirstPointTime
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColFirstPointTime.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColFirstPointTime.HeaderText = "Czas przybycia pierwszy klient";
            this.ColFirstPointTime.Name = "ColFirstPointTime";
            this.ColFirstPointTime.ReadOnly = true;
            this.ColFirstPointTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFirstPointTime.Width = 60;
            // 
            // ColLastPointTime
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColLastPointTime.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColLastPointTime.HeaderText = "Czas wyjazdu ostatni klient";
            this.ColLastPointTime.Name = "ColLastPointTime";
            this.ColLastPointTime.ReadOnly = true;
            this.ColLastPointTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColLastPointTime.Width = 60;
            // 
            // ColAvgVisitTime
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "F1";
            this.ColAvgVisitTime.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColAvgVisitTime.HeaderText = "Średni czas odwiedzin";
            this.ColAvgVisitTime.Name = "ColAvgVisitTime";
            this.ColAvgVisitTime.ReadOnly = true;
            this.ColAvgVisitTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColAvgVisitTime.Width = 60;
            // 
            // ColMinVisitTime
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "F1";
            this.ColMinVisitTime.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColMinVisitTime.HeaderText = "Minimalny czas odwiedzin";
            this.ColMinVisitTime.Name = "ColMinVisitTime";
            this.ColMinVisitTime.ReadOnly = true;
            this.ColMinVisitTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColMinVisitTime.Width = 60;
            // 
            // ColMaxVisitTime
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "F1";
            this.ColMaxVisitTime.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColMaxVisitTime.HeaderText = "Maksymalny czas odwiedzin";
            this.ColMaxVisitTime.Name = "ColMaxVisitTime";
            this.ColMaxVisitTime.ReadOnly = true;
            this.ColMaxVisitTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColMaxVisitTime.Width = 60;
            // 
            // ColSumValue
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "F1";
            this.ColSumValue.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColSumValue.HeaderText = "Łączna kwota";
            this.ColSumValue.Name = "ColSumValue";
            this.ColSumValue.ReadOnly = true;
            this.ColSumValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColSumValue.Width = 60;
            // 
            // ColPlanDistance
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "F1";
            this.ColPlanDistance.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColPlanDistance.HeaderText = "Planowany dystans [km]";
            this.ColPlanDistance.Name = "ColPlanDistance";
            this.ColPlanDistance.ReadOnly = true;
            this.ColPlanDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColPlanDistance.Width = 70;
            // 
            // ColRealDistance
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle16.Format = "F1";
            this.ColRealDistance.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColRealDistance.HeaderText = "Rzeczywisty dystans [km]";
            this.ColRealDistance.Name = "ColRealDistance";
            this.ColRealDistance.ReadOnly = true;
            this.ColRealDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColRealDistance.Width = 70;
            // 
            // ColDiffDistance
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "F1";
            this.ColDiffDistance.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColDiffDistance.HeaderText = "Różnica dystansów [km]";
            this.ColDiffDistance.Name = "ColDiffDistance";
            this.ColDiffDistance.ReadOnly = true;
            this.ColDiffDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColDiffDistance.Width = 70;
            // 
            // ColDiffPercent
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.Format = "F0";
            this.ColDiffPercent.DefaultCellStyle = dataGridViewCellStyle18;
            this.ColDiffPercent.HeaderText = "Różnica [%]";
            this.ColDiffPercent.Name = "ColDiffPercent";
            this.ColDiffPercent.ReadOnly = true;
            this.ColDiffPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColDiffPercent.Width = 70;
            // 
            // ColOrderCnt
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "F0";
            this.ColOrderCnt.DefaultCellStyle = dataGridViewCellStyle19;
            this.ColOrderCnt.HeaderText = "Ilość zamówień";
            this.ColOrderCnt.Name = "ColOrderCnt";
            this.ColOrderCnt.ReadOnly = true;
            this.ColOrderCnt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColOrderCnt.Width = 56;
            // 
            // ColOrderTel
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = "F0";
            this.ColOrderTel.DefaultCellStyle = dataGridViewCellStyle20;
            this.ColOrderTel.HeaderText = "Zamówień tel.";
            this.ColOrderTel.Name = "ColOrderTel";
            this.ColOrderTel.ReadOnly = true;
            this.ColOrderTel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColOrderTel.Width = 56;
            // 
            // ColOrdersOutPlan
            // 
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle21.Format = "F0";
            this.ColOrdersOutPlan.DefaultCellStyle = dataGridViewCellStyle21;
            this.ColOrdersOutPlan.HeaderText = "Poza planem";
            this.ColOrdersOutPlan.Name = "ColOrdersOutPlan";
            this.ColOrdersOutPlan.ReadOnly = true;
            this.ColOrdersOutPlan.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColOrdersOutPlan.Width = 56;
            // 
            // RptPolHead
            // 
            this.RptPolHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RptPolHead.BackColor = System.Drawing.Color.White;
            this.RptPolHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RptPolHead.Location = new System.Drawing.Point(0, 0);
            this.RptPolHead.MainDescName = "Jednostka";
            this.RptPolHead.MinimumSize = new System.Drawing.Size(596, 26);
            this.RptPolHead.Name = "RptPolHead";
            this.RptPolHead.Size = new System.Drawing.Size(1357, 26);
            this.RptPolHead.TabIndex = 5;
            // 
            // RptPolTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1357, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.RptPolHead);
            this.DoubleBuffered = true;
            this.Name = "RptPolTable";
            this.Text = "RptPolTable";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// InitContent
        /// </summary>
        /// <returns></returns>
        public override bool InitContent()
        {
            // Header is set here again as well as in the constructors, so the base report refers
            // to this header each time content is initialised.
            Header = RptPolHead;
            // This clears only the header texts. Grid rows are replaced later, when ShowResult
            // clears and refills the grid.
            ClearContent();
            // Every column is sorted by code only. The header click handler does the sorting
            // through RowComparerRptPolTable.
            SetProgrammaticSort();

            // Only MIMap is marked as the default, and it matches the double-click action. An item
            // whose form name cannot be resolved keeps its designer text and gets no click
            // handler.
            SetItemMenu(MIMap,          "FormRoutePlannerMap", true);
            // MIMap2 opens the same map form as MIMap. MenuItem_Click tells the two apart by item
            // name and passes PlanRoute instead of PlanPoints.
            SetItemMenu(MIMap2,         "FormRoutePlannerMap", false);
            // GetParameters recognises only the symbols FormRoutePlannerMap, RRT_TR, RSRP_PO and
            // FormClientAreasMap. A form whose UniqName is anything else gets null from it, and no
            // message is sent.
            SetItemMenu(MI_RrtTr,       "RRT_TR", false);
            SetItemMenu(MINotVisitedOnMap, "FormClientAreasMap", false);
            SetItemMenu(MI_RsrpPo,      "RSRP_PO", false);
            SetItemMenuOutMap();

            Grid.InitiateExtension();

            // The grid is registered with the base report as its table, and the title comes from
            // the localizer.
            GridTable     = Grid;
            // The report title is read from the localizer key StdReports.RPT_POL_Label each time
            // content is initialised.
            ReportTitle   = LC.Localizer["StdReports.RPT_POL_Label"];
            return true;
        }

        /// <summary>
        /// SetItemMenu(ToolStripItem item, string report, bool isDefault)
        /// </summary>
        /// <param name="item"></param>
        /// <param name="report"></param>
        /// <param name="isDefault"></param>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            // Looks up the target form by name. The returned FormInfo supplies the item's text,
            // image and the ids used later in MenuItem_Click.
            FormInfo fInfo = AGS.GetFormByName(report);
            // The form is not available, so the item keeps its designer text and image and does
            // nothing when clicked.
            if (fInfo == null) return;
            // The item first takes the menu name from FormInfo. Three items then replace it with
            // fixed texts, so the two items that open the same map form get different labels.
            item.Text      = fInfo.MenuItemName;
            if (item.Name.Equals("MIMap"))  item.Text = "Mapa - planowane punkty i rzeczywista trasa";
            if (item.Name.Equals("MIMap2")) item.Text = "Mapa - planowana trasa i punkty oraz rzeczywista trasa";
            if (item.Name.Equals("MINotVisitedOnMap")) item.Text = "Nieodwiedzone na mapie obszarów";

            item.Image     = fInfo.Image;
            // MenuItem_Click reads the FormInfo back from the Tag to pick the target form.
            item.Tag       = fInfo;
            // The handler is added on every call. Each InitContent call therefore adds
            // MenuItem_Click to these items again.
            item.Click    += MenuItem_Click;
            // The default item is shown bold and the others regular. Both use the same 8.25-point
            // font as the grid's column headers.
            if (isDefault) item.Font = new Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            else           item.Font = new Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// SetItemMenuOutMap
        /// </summary>
        private void SetItemMenuOutMap()
        {
        }

        /// <summary>
        /// Handles every wired menu item and the grid's double-click. It takes the first selected
        /// row, of which there is at most one because MultiSelect is off. It then either sends an
        /// open-form message with the parameters from GetParameters, or, for a vehicle total row
        /// without parameters, scrolls to that vehicle's header row.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)  
        {
            // -1 means no row was selected. GetParameters then passes the request on to
            // base.GetParameters.
            int index_=-1;
            RptPolItemRow r=null;
            if (Grid.SelectedRows.Count > 0)
            {
                index_ = Grid.SelectedRows[0].Index;
                r = Grid.SelectedRows[0].Tag as RptPolItemRow;
            }

            // The cast requires a ToolStripItem sender. For this reason the double-click handler
            // passes MIMap itself.
            ToolStripItem item = (ToolStripItem)sender;
            // When the form for an item was not found in SetItemMenu, its Tag is null. A
            // double-click then does nothing, because it always goes through MIMap.
            FormInfo fInfo = item.Tag as FormInfo;
            if (fInfo != null)
            {
                // RealOnly is the default, so any item other than MIMap2 asks for the real route
                // only.
                RrtPoMapData.ShowType showType = RrtPoMapData.ShowType.PlanPoints;
                // Only the two map items set the type: MIMap keeps PlanPoints and MIMap2 switches
                // to PlanRoute. GetParameters uses the type only for the route planner map.
                if (item.Name.Equals("MIMap"))  showType = RrtPoMapData.ShowType.PlanPoints;
                if (item.Name.Equals("MIMap2")) showType = RrtPoMapData.ShowType.PlanRoute;
                // The row index is passed as a boxed int. GetParameters casts it back before
                // reading the row.
                Object obj = GetParameters(fInfo.UniqName, index_, showType);
                if (obj == null)
                {
                    if (r != null)
                    {
                        if (r.RowType == ERowType.rowSum)
                        {
                            // When a vehicle's total row has no map parameters, the grid jumps to
                            // the header row of the same vehicle instead of opening a form.
                            int i = FindCar(r);
                            // No header row shares this vehicle's IdMo, so nothing happens.
                            if (i < 0) return;

                            // The grid scrolls first so the header row appears at the top, and
                            // then it is selected.
                            Grid.FirstDisplayedScrollingRowIndex = i;

                            // With MultiSelect off, selecting the header row clears the selection
                            // of the total row.
                            if (Grid.Rows.Count > i) Grid.Rows[i].Selected = true;
                        }
                    }
                    return;
                }
                // The selected form is opened through the parent report form's message channel.
                // The built parameter object is passed as the payload.
                ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0, EFormMessageType.CallMethodID,
                                                ((IFormPlugin)ParentForm).Info.IdForm, fInfo.IdForm, (object)obj));
            }
        }

        /// <summary>
        /// Returns the grid index of the header row that has the same IdMo as r, or -1 when there is
        /// none. Rows whose Tag is not an RptPolItemRow are skipped.
        /// </summary>
        private int FindCar(RptPolItemRow r)
        {
            // Stays -1 when the loop finds no match.
            int retVal = -1;

            // Rows are scanned in their current grid order and the first match is returned. After
            // a sort, the header row may no longer sit directly above its total row.
            foreach (DataGridViewRow row in Grid.Rows)
            {
                RptPolItemRow o = row.Tag as RptPolItemRow;
                if (o != null)
                {
                    // Two conditions must hold: equal IdMo and the header row type. An item row
                    // from the same vehicle does not match.
                    if (r.IdMo == o.IdMo && o.RowType == ERowType.rowHeader) return row.Index;
                }
            }

            return retVal;
        }

        private void MIMap_Click(object sender, EventArgs e)
        {
            
        }

        private void MIOutMap_Click(object sender, EventArgs e)
        {
            
        }

        private void MIParams_Click(object sender, EventArgs e)
        {
        }

        //Grid settings
        public void SetProgrammaticSort()
        {
            // With Programmatic mode the grid never sorts on its own when a header is clicked.
            // Grid_ColumnHeaderMouseClick does all the sorting.
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        public void FilterData(string txt)
        {
        }

        private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
        {
            // Any other sender leaves the cell text and colour as they are.
            DataGridViewProgressBarXColumn colum = sender as DataGridViewProgressBarXColumn;
            if (colum != null)
            {
                // The value is stored in tenths of a percent. For example, 455 is shown as "45.5
                // %".
                double val = colum.Value / 10d;
                colum.Text = val.ToString("F1") + " %";
                // The colour table is set to Normal on every paint, so the bar colour does not
                // depend on the value.
                colum.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }

        /// <summary>
        /// Localize
        /// </summary>
        public override void Localize()
        {
            // Without a localizer, the unit caption keeps its designer text "Jednostka".
            if (LC.Localizer != null)
            {
                RptPolHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
            ColumnsText(ColPlanPts);
            ColumnsText(ColVisitedPts);
            ColumnsText(ColNoVisitedPts);
        }

        /// <summary>
        /// Metoda czyści zawartość kontrolki, w przypadku zmiany obiektu raportu w FormReport
        /// </summary>
        public override void ClearContent()
        {
            // Rows already in the grid stay until the next ShowResult call clears them.
            RptPolHead.ClearContent();
        }

        /// <summary>
        /// Metoda wypełnia zawartość kontrolki
        /// </summary>
        /// <param name="param"></param>
        public override void SetContent(IReportParameters param)
        {
            // ReportData must be assigned before this call, because its MainList fills the grid.
            // The parameters must be an RptPolParamsObj, or the cast throws.
            mParams = (RptPolParamsObj)param;

            // Dates in the parameters are held in UTC and are shown in local time.
            RptPolHead.DateFrom  = mParams.DateStart.ToLocalTime();
            RptPolHead.DateTo    = mParams.DateStop.ToLocalTime();
            // The unit name in the header is cleared. Only the date range from the parameters is
            // shown there.
            RptPolHead.MainName  = "";

            // The grid shows rows in MainList order, so header, data, total and spacer rows must
            // already be arranged in that list.
            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// The filter argument is not applied here. Every row in the list is added in list order,
        /// and the row type picks the style and which cells are filled.
        /// </summary>
        private void ShowResult(List<RptPolItemRow> list, string filter)
        {
            Grid.PerformLayout();
            // All previous rows are removed, so each SetContent call shows only the new list.
            Grid.Rows.Clear();

            foreach (RptPolItemRow item in list)
            {
                // A row type that is not listed here adds no grid row.
                switch (item.RowType)
                {
                    case ERowType.rowData:      FillDataRow(item); break;
                    case ERowType.rowSum:       FillCarRow(item); break;
                    case ERowType.rowEmptyLine: FillEmptyRow(item); break;
                    case ERowType.rowGroupSum:  FillSumRow(item); break;
                    case ERowType.rowHeader:    FillInfoRow(item); break;
                }
            }
            Grid.ResumeLayout();
            // Switching the selection mode away and back makes the grid apply full-row selection
            // again to the rows that were just re-added. Without this step, selection state from
            // before the refill could remain.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Adds one route row with all 18 cells filled. Its 8.25-point regular font replaces the
        /// grid's default of 6.75 points.
        /// </summary>
        private void FillDataRow(RptPolItemRow item)
        {
            //Utworzenie obiektu w tabeli 
            int row = Grid.Rows.Add();

            //Wypełnienie komórkek odpowiednimi danymi

            DataGridViewRow r = Grid.Rows[row];

            // Each row gets a new style with only the font set, so back colour and selection
            // colour still come from the grid defaults.
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            string s = Grid.Font.FontFamily.Name;
            float fSize = 8.25f;
            style.Font = new Font(Grid.Font.FontFamily.Name, fSize);
            r.DefaultCellStyle = style;

            // Cell indexes follow the column order added in InitializeComponent: 0 is the date, 1
            // is the route name, and so on up to 17 for orders outside the plan. Reordering the
            // columns there means changing every Fill method.
            Grid.Rows[row].Cells[0].Value = item.RowName;
            // Trim is called on RouteName, so a data row must have a non-null RouteName.
            Grid.Rows[row].Cells[1].Value = item.RouteName.Trim();
            // The column styles format the point counts with "F0", so whole numbers are shown
            // without decimals.
            Grid.Rows[row].Cells[2].Value = item.PlanPointsCnt;
            Grid.Rows[row].Cells[3].Value = item.VisitedPts;
            Grid.Rows[row].Cells[4].Value = item.NoVisitedPts;

            // Times are stored in UTC and shown as local clock time. A missing value leaves the
            // cell empty instead of showing a default time.
            Grid.Rows[row].Cells[5].Value = item.FirstPointTime.HasValue ? item.FirstPointTime.Value.ToLocalTime().ToString("HH:mm:ss") : "";
            Grid.Rows[row].Cells[6].Value = item.LastPointTime.HasValue  ? item.LastPointTime.Value.ToLocalTime().ToString("HH:mm:ss") : "";
            Grid.Rows[row].Cells[7].Value = item.AvgVisitTime.HasValue   ? AGS.TimeSpanFormat(item.AvgVisitTime.Value, true) : "";
            Grid.Rows[row].Cells[8].Value = item.MinVisitTime.HasValue   ? AGS.TimeSpanFormat(item.MinVisitTime.Value, true) : "";
            Grid.Rows[row].Cells[9].Value = item.MaxVisitTime.HasValue   ? AGS.TimeSpanFormat(item.MaxVisitTime.Value, true) : "";
            // The column style formats SumValue with one decimal ("F1"). For example, 1234.56 is
            // shown as 1234.6.
            Grid.Rows[row].Cells[10].Value = item.SumValue;   

            Grid.Rows[row].Cells[11].Value = item.PlanDistance;
            Grid.Rows[row].Cells[12].Value = item.RealDistance;
            // The distances use "F1" and the percentage uses "F0". For example, a DiffPercent of
            // 12.6 is shown as 13.
            Grid.Rows[row].Cells[13].Value = item.DiffDistance;
            Grid.Rows[row].Cells[14].Value = item.DiffPercent;
            Grid.Rows[row].Cells[15].Value = item.OrdersCnt;
            Grid.Rows[row].Cells[16].Value = item.OrdersTelCnt;
            Grid.Rows[row].Cells[17].Value = item.OrdersOutPlan;

            Grid.Rows[row].Tag = item;
        }
        /// <summary>
        /// Adds a vehicle total row with the same 18 cells as a data row, drawn on the sum-row
        /// background. For this rowSum type, MenuItem_Click jumps to the vehicle's header row when
        /// no form parameters are built.
        /// </summary>
        private void FillCarRow(RptPolItemRow item)
        {
            //Utworzenie obiektu w tabeli 
            int row = Grid.Rows.Add();

            DataGridViewRow r = Grid.Rows[row];

            DataGridViewCellStyle style = new DataGridViewCellStyle();
            // The sum-row colour comes from AGS.Const and is shared with FillSumRow, so vehicle
            // totals and group totals have the same background.
            style.BackColor = AGS.Const.SumRowReportTableColor;
            float fSize = 8.25f;
            style.Font = new Font(Grid.Font.FontFamily.Name, fSize);
            r.DefaultCellStyle = style;

            //Wypełnienie komórkek odpowiednimi danymi
            Grid.Rows[row].Cells[0].Value = item.RowName;
            Grid.Rows[row].Cells[1].Value = item.RouteName.Trim();
            Grid.Rows[row].Cells[2].Value = item.PlanPointsCnt;
            Grid.Rows[row].Cells[3].Value = item.VisitedPts;
            Grid.Rows[row].Cells[4].Value = item.NoVisitedPts;

            Grid.Rows[row].Cells[5].Value = item.FirstPointTime.HasValue ? item.FirstPointTime.Value.ToLocalTime().ToString("HH:mm:ss") : "";
            Grid.Rows[row].Cells[6].Value = item.LastPointTime.HasValue ? item.LastPointTime.Value.ToLocalTime().ToString("HH:mm:ss") : "";
            Grid.Rows[row].Cells[7].Value = item.AvgVisitTime.HasValue ? AGS.TimeSpanFormat(item.AvgVisitTime.Value, true) : "";
            Grid.Rows[row].Cells[8].Value = item.MinVisitTime.HasValue ? AGS.TimeSpanFormat(item.MinVisitTime.Value, true) : "";
            Grid.Rows[row].Cells[9].Value = item.MaxVisitTime.HasValue ? AGS.TimeSpanFormat(item.MaxVisitTime.Value, true) : "";
            Grid.Rows[row].Cells[10].Value = item.SumValue;

            Grid.Rows[row].Cells[11].Value = item.PlanDistance;
            Grid.Rows[row].Cells[12].Value = item.RealDistance;
            Grid.Rows[row].Cells[13].Value = item.DiffDistance;
            Grid.Rows[row].Cells[14].Value = item.DiffPercent;
            Grid.Rows[row].Cells[15].Value = item.OrdersCnt;
            Grid.Rows[row].Cells[16].Value = item.OrdersTelCnt;
            Grid.Rows[row].Cells[17].Value = item.OrdersOutPlan;

            Grid.Rows[row].Tag = item;
        }
        /// <summary>
        /// Adds a group total row in a bold 7-point font on the sum-row background.
        /// </summary>
        private void FillSumRow(RptPolItemRow item)
        {
            //Utworzenie obiektu w tabeli 
            int row = Grid.Rows.Add();

            DataGridViewRow r = Grid.Rows[row];
            
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = AGS.Const.SumRowReportTableColor;
            // The 7-point bold font is smaller than the 8.25-point font used in data rows.
            style.Font = new Font(Grid.Font.FontFamily, 7, System.Drawing.FontStyle.Bold);
            r.DefaultCellStyle = style;

            //Wypełnienie komórkek odpowiednimi danymi
            Grid.Rows[row].Cells[0].Value = item.RowName;
            // Sum rows leave cell 1, the route name, empty.
            Grid.Rows[row].Cells[2].Value = item.PlanPointsCnt;
            Grid.Rows[row].Cells[3].Value = item.VisitedPts;
            Grid.Rows[row].Cells[4].Value = item.NoVisitedPts;

            Grid.Rows[row].Cells[5].Value  = item.FirstPointTime.HasValue ? item.FirstPointTime.Value.ToLocalTime().ToString("HH:mm:ss") : "";
            Grid.Rows[row].Cells[6].Value  = item.LastPointTime.HasValue  ? item.LastPointTime.Value.ToLocalTime().ToString("HH:mm:ss") : "";
            Grid.Rows[row].Cells[7].Value  = item.AvgVisitTime.HasValue   ? AGS.TimeSpanFormat(item.AvgVisitTime.Value, true) : "";
            Grid.Rows[row].Cells[8].Value  = item.MinVisitTime.HasValue   ? AGS.TimeSpanFormat(item.MinVisitTime.Value, true) : "";
            Grid.Rows[row].Cells[9].Value  = item.MaxVisitTime.HasValue   ? AGS.TimeSpanFormat(item.MaxVisitTime.Value, true) : "";
            Grid.Rows[row].Cells[10].Value = item.SumValue;   

            Grid.Rows[row].Cells[11].Value = item.PlanDistance;
            Grid.Rows[row].Cells[12].Value = item.RealDistance;
            Grid.Rows[row].Cells[13].Value = item.DiffDistance;
            Grid.Rows[row].Cells[14].Value = item.DiffPercent;
            Grid.Rows[row].Cells[15].Value = item.OrdersCnt;
            Grid.Rows[row].Cells[16].Value = item.OrdersTelCnt;
            Grid.Rows[row].Cells[17].Value = item.OrdersOutPlan;

            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Maps a count of text lines to a row height in pixels. It adds 10 pixels per line from 20
        /// for one line, so for example 3 lines give 40.
        /// </summary>
        private int GetRowHeight(int linesCnt)
        {
            switch (linesCnt)
            {
                case 1:  return 20;
                case 2:  return 30;
                case 3:  return 40;
                case 4:  return 50;
                case 5:  return 60;
                // Five and six lines share a height of 60. Any other count, including 0, falls
                // back to the single-line height of 20.
                case 6:  return 60;
                default: return 20;
            }
        }

        /// <summary>
        /// Adds a vehicle header row. Only cell 0 is filled, with RowName. FindCar searches for
        /// these rows and CellPainting removes their side borders.
        /// </summary>
        private void FillInfoRow(RptPolItemRow item)
        {
            //Utworzenie obiektu w tabeli 
            int row = Grid.Rows.Add();

            DataGridViewRow r = Grid.Rows[row];
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            // The header-row colour from AGS.Const separates these rows from the sum rows.
            style.BackColor = AGS.Const.InfoRowReportTableColor;
            style.Font = new Font(Grid.Font.FontFamily, 7, System.Drawing.FontStyle.Bold);
            r.DefaultCellStyle = style;

            //Wypełnienie komórkek odpowiednimi danymi
            Grid.Rows[row].Cells[0].Value = item.RowName;

            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Adds a blank spacer row with no style and no cell values. Its Tag lets Grid_CellPainting
        /// recognise it and remove its side borders.
        /// </summary>
        private void FillEmptyRow(RptPolItemRow item)
        {
            //Utworzenie obiektu w tabeli 
            int row = Grid.Rows.Add();
            
            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Builds the parameter object for the form named by symbol from the grid row at index. It
        /// returns null when that row's Tag is not an RptPolItemRow, when the row is not a data
        /// row, or when the symbol is not recognised. The type argument is used only for
        /// FormRoutePlannerMap.
        /// </summary>
        public object GetParameters(string symbol, object index, RrtPoMapData.ShowType type)
        {
            // An index of -1 means no row was selected when the menu was used. The request then
            // goes to the base report's parameters instead of reading a grid row.
            if ((int)index == -1) return base.GetParameters(symbol, index);
            // The index must be within Grid.Rows. MenuItem_Click passes the index of a selected
            // row, which is always in range.
            RptPolItemRow row = Grid.Rows[(int)index].Tag as RptPolItemRow;
            if (row == null) return null;
            // Symbols are compared by exact, case-sensitive string equality.
            if (symbol == "FormRoutePlannerMap")
            {
                // Only Data rows carry the route, vehicle and schedule ids that are read with
                // .Value below. Any other row type gives null, so no form is opened.
                if (row == null || row.RowType != ERowType.rowData) return null;
                // The map time window is wider than the route by two hours on each side. For
                // example, a route from 08:00 to 16:00 gives 06:00 to 18:00.
                return new RrtPoMapData()
                {
                    VisitPoints     = row.VisitPoints,
                    VehicleName     = row.MoName,
                    MOID            = row.IdMo.Value,
                    Start           = row.RouteDateStart.Value.AddHours(-2),
                    Stop            = row.RouteDateStop.Value.AddHours(2),
                    RouteName       = row.RouteName,
                    VehicleRefNr    = row.RouteName,
                    IDRoute         = row.IdRoutePlanner.Value,
                    BreakTime       = row.DefaultBreakTime.Value,
                    IdRoutePlannerSchedule = row.IdRoutePlannerSchedule.Value,
                    Type = type
                };
            }
            // These parameters carry both the report's whole date range from mParams and the
            // route's own start and stop.
            if (symbol == "RRT_TR")
            {
                if (row == null || row.RowType != ERowType.rowData) return null;
                return new RrtTrParamsObj()
                {
                    MOID = row.IdMo.Value,
                    VehicleName = row.MoName,
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    DateStartRoute = row.RouteDateStart.Value,
                    DateStopRoute = row.RouteDateStop.Value,
                    PlanRouteName = row.RouteName,
                    RouteID = row.IdRoutePlanner.Value,
                    BreakTime = row.DefaultBreakTime.Value,
                    IdRoutePlannerSchedule = row.IdRoutePlannerSchedule.Value
                };
            }
            if (symbol == "RSRP_PO")
            {
                if (row == null || row.RowType != ERowType.rowData) return null;

                // MOID and VehicleName are set before the RouteDateStart check. If that date is
                // missing, the half-filled object is dropped.
                RsrpPoParamsObj param = new RsrpPoParamsObj();
                param.MOID        = row.IdMo.Value;
                param.VehicleName = row.MoName;
                // The day is taken from the route start in local time. Without a start there is no
                // day to report, so null is returned.
                if (row.RouteDateStart == null) return null;
                DateTime t = row.RouteDateStart.Value.ToLocalTime();
                // d1 has DateTimeKind.Unspecified. ToUniversalTime treats that kind as local time,
                // so the conversion below applies the local offset.
                DateTime d1 = new DateTime(t.Year, t.Month, t.Day, 0, 0, 0);
                // This covers one whole local day, from midnight to one second before the next
                // midnight. For example, a start at 14:30 on a given day gives 00:00:00 to
                // 23:59:59 of that day, and both ends are converted back to UTC.
                DateTime d2 = d1.AddDays(1).AddSeconds(-1);
                param.DateStart = d1.ToUniversalTime();
                param.DateStop  = d2.ToUniversalTime();

                return param;
            }
            if (symbol == "FormClientAreasMap")
            {
                if (row == null || row.RowType != ERowType.rowData) return null;
                //Pobranie listy IDAreas z bazy danych
                List<int> list = GetAreasID(row.IdRoutePlanner.Value);
                // A null list means the database read failed, and the error has already been
                // shown. An empty list means every area was visited. In both cases nothing is
                // opened.
                if (list == null) return null;
                if (list.Count == 0) return null;

                // Area is built from the first id in the list. That id can be -1 when GetAreasID
                // read a NULL idArea.
                return new AreaWithRoutes()
                {
                    MOID         = row.IdMo.Value,
                    VehicleName  = "",
                    VehicleRefNr = "",
                    Start        = row.RouteDateStart.Value,
                    Stop         = row.RouteDateStop.Value,
                    AreasList    = list,
                    Area         = new BaseArea(list[0])
                };
            }

            // A symbol that none of the blocks above recognises gives null, and MenuItem_Click
            // then opens nothing.
            return null;
        }

        /// <summary>
        /// Returns the idArea of each planner point on the route that was never marked visited.
        /// Points with skip set are left out. The result is one entry per point, so an area repeats
        /// if several of its unvisited points share it. The order follows idRoutePlannerPoint. The
        /// method returns null after a SQL error has been logged and shown.
        /// </summary>
        private List<int> GetAreasID(int idRp)
        {
            // Starts empty, so a route with no matching points returns an empty list rather than
            // null.
            List<int> retVal = new List<int>();
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Column 0 is the area and column 1 the visited flag. The flag is cast to int
                // because SQL Server's MAX does not accept bit values.
                stmt.Append("  SELECT rpp.idArea, MAX(CAST (it.visited AS int)) as Visited  ");
                stmt.Append("  FROM RoutePlannerPoints  rpp     ");
                stmt.Append("  LEFT OUTER JOIN  RoutePlannerItinerary it  ON rpp.idRoutePlannerPoint = it.idRoutePlannerPoint    ");
                stmt.Append("  WHERE rpp.idRoutePlanner = @idRp    ");
                // Points whose skip is NULL or 0 are kept, and only points with skip set to a
                // non-zero value are left out.
                stmt.Append("  AND (rpp.skip is null OR rpp.skip = 0 )    ");
                // Grouping per point lets MAX collapse many itinerary rows into one flag. The flag
                // is 1 if any visit was recorded, 0 if none was, and NULL if the LEFT JOIN found
                // no itinerary row at all.
                stmt.Append("  GROUP BY rpp.idRoutePlanner, rpp.idRoutePlannerPoint, rpp.idArea   ");
                stmt.Append("  ORDER BY rpp.idRoutePlanner, rpp.idRoutePlannerPoint    ");
                // The route id is bound as an Int parameter, not written into the SQL text.
                stmt.AddParameter("@idRp", SqlDbType.Int, idRp);
                stmt.PrepareQuery();

                stmt.Execute();
                while (stmt.Read())
                {
                    // Column 1 is read as SqlInt32 so that a NULL can be told apart from 0.
                    SqlInt32 v = stmt.GetSqlInt32(1);
                    // An idArea that is NULL in the database is read as -1.
                    int i = stmt.GetInt32(0, -1);

                    // A NULL flag means there is no itinerary row for the point. That counts as
                    // not visited, the same as a flag of 0.
                    if (v.IsNull)
                    {
                        retVal.Add(i);
                    }
                    else
                    {
                        // For example, a point with itinerary flags 0, 0 and 1 gives MAX 1 and is
                        // left out. A point with flags 0 and 0 gives 0 and is added.
                        if (v.Value == 0)
                        {
                            retVal.Add(i);
                        }
                    }
                }
                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                // The error is logged, and the localized message plus the SQL error text is shown
                // to the user.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Null tells GetParameters that the read failed, so no form is opened. Exceptions
                // other than SqlException are not caught here.
                return null;
            }
            finally
            {
                // The statement is closed here on every path, including after it was already
                // closed in the try or catch.
                if (stmt != null)
                {
                    stmt.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// The event arguments are ignored. With FullRowSelect, the selected row that
        /// MenuItem_Click reads is the row that was clicked.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click acts like the MIMap item. That is why MIMap is the item shown in bold
            // as the default.
            MenuItem_Click(MIMap, null);
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a left click sorts, so right and middle clicks leave the order and glyphs as
            // they are.
            if ((e.Button != MouseButtons.Left))  return;

            // AllowUserToAddRows is switched on only for the duration of the sort and set back to
            // false right after it. The grid otherwise never shows a new-row line.
            Grid.AllowUserToAddRows = true;
            // Grid_ColumnHeaderMouseClick uses this column both to set the glyph and as the sort
            // key for the comparer.
            DataGridViewColumn col = Grid.Columns[e.ColumnIndex];

            // The current glyph is the only sort state kept. There is no separate field for the
            // sort column or direction.
            System.Windows.Forms.SortOrder s = col.HeaderCell.SortGlyphDirection;
            switch (s)
            {
                case System.Windows.Forms.SortOrder.None:       col.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Ascending; break;
                case System.Windows.Forms.SortOrder.Ascending:  col.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Descending; break;
                case System.Windows.Forms.SortOrder.Descending: col.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Ascending; break;
                default:                   col.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Ascending; break;
            }

            // Clear the glyph on every other column so only one column ever appears as the sort
            // key.
            foreach (DataGridViewColumn item in Grid.Columns)
            {
                // Columns are told apart by Name, so each column must keep a unique name.
                if (!item.Name.Equals(col.Name))
                {
                    item.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
                }
            }

            // Only the clicked column keeps a sort glyph. Its direction is passed to the comparer,
            // so the glyph and the row order always agree. From None the first click sorts
            // ascending, and after that clicks alternate between ascending and descending.
            Grid.Sort(new RowComparerRptPolTable(col.HeaderCell.SortGlyphDirection, col));
            Grid.AllowUserToAddRows = false;
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Cells in column 15 are left with their normal borders. Other cells in info rows and
            // empty rows lose their left and right borders, so those rows read as one band.
            if (e.ColumnIndex == 15) return;

            // Column header cells have RowIndex -1 and are skipped by this range check.
            if ((e.RowIndex >= 0) && (e.RowIndex < Grid.Rows.Count))
            {
                RptPolItemRow row = Grid.Rows[e.RowIndex].Tag as RptPolItemRow;
                if (row != null)
                {
                    if (row.RowType == ERowType.rowHeader)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    }
                    if (row.RowType == ERowType.rowEmptyLine)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left  = DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
            }
        }

        private void Grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // This is also called from Localize so the headers match the starting widths.
            ColumnsText(e.Column);
        }

        private void ColumnsText(DataGridViewColumn col)
        {
            // For example, dragging ColPlanPts to 70 pixels gives "Ilość zaplano wanych punktów".
            // Widening it back to 83 pixels restores the whole word.
            if (col.Name.Equals(ColPlanPts.Name))
            { 
                // The thresholds sit one pixel below the designer widths of 83, 76 and 93. At the
                // default width the header keeps the whole word. When the column is narrower, a
                // space is inserted so the wrapping header can break the long word.
                if (col.Width > 82) ColPlanPts.HeaderText = "Ilość zaplanowanych punktów";
                else                ColPlanPts.HeaderText = "Ilość zaplano wanych punktów";
            }
            if (col.Name.Equals(ColVisitedPts.Name))
            {
                if (col.Width > 75) ColVisitedPts.HeaderText = "Ilość odwiedzonych punktów";
                else                ColVisitedPts.HeaderText = "Ilość odwiedzo nych punktów";
            }
            if (col.Name.Equals(ColNoVisitedPts.Name))
            {
                if (col.Width > 92) ColNoVisitedPts.HeaderText = "Ilość nieodwiedzonych punktów";
                else                ColNoVisitedPts.HeaderText = "Ilość nieodwie dzonych punktów";
            }
        }

        private void Grid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.I) && (Grid.SelectedRows.Count > 0))
            {
                RptPolItemRow r = Grid.SelectedRows[0].Tag as RptPolItemRow;
                if (r != null)
                {
                    if (r.RowType == ERowType.rowData)
                    {
                        StringBuilder sb = new StringBuilder();
                        // An id that has no value prints as an empty string in this format.
                        sb.AppendFormat("IdMO:{0}   IdRoutePlanner:{1}   IdRoutePlannerSchedule:{2} ", r.IdMo, r.IdRoutePlanner, r.IdRoutePlannerSchedule);
                        MessageBox.Show(sb.ToString(), r.RouteName);
                    }
                }
            }
        }
        #endregion
    }
}
