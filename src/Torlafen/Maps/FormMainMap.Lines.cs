/*
 * Builds the map form's layout: a top toolbar (bar2) of map-mode, view-history, object-display,
 * area-editor and configuration buttons, a fill-docked map control and a bottom status bar. Button
 * clicks and form lifecycle events are wired to handlers of the same partial class. The designer
 * gives every button the same placeholder image and "1" tooltips, which the constructor replaces
 * once InitializeComponent returns. Dispose releases the components container that Timer1 was
 * created in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.MapControl;


namespace Torlafen.Maps
{
  public partial class FormMainMap
  {

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Disposes resources used by the form.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components owns Timer1, so disposing it also releases the timer.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      // The base form is disposed on both paths, whether or not managed resources were released
      // above.
      base.Dispose(disposing);
    }


    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMainMap));
      this.bar2 = new DevComponents.DotNetBar.Bar();
      this.BtnDefault = new DevComponents.DotNetBar.ButtonItem();
      this.BtnHand = new DevComponents.DotNetBar.ButtonItem();
      this.BtnZoomArea = new DevComponents.DotNetBar.ButtonItem();
      this.BtnZoomMinus = new DevComponents.DotNetBar.ButtonItem();
      this.BtnZoomPlus = new DevComponents.DotNetBar.ButtonItem();
      this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
      this.BtnPrew = new DevComponents.DotNetBar.ButtonItem();
      this.BtnNext = new DevComponents.DotNetBar.ButtonItem();
      this.BtnRefresh = new DevComponents.DotNetBar.ButtonItem();
      this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
      this.BtnShowAllObj = new DevComponents.DotNetBar.ButtonItem();
      this.BtnShowAreaObj = new DevComponents.DotNetBar.ButtonItem();
      this.BtnShowRoutes = new DevComponents.DotNetBar.ButtonItem();
      this.BtnShowPoints = new DevComponents.DotNetBar.ButtonItem();
      this.BtnAllCountry = new DevComponents.DotNetBar.ButtonItem();
      this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
      this.BtnAreaEditorPolygon = new DevComponents.DotNetBar.ButtonItem();
      this.BtnAreaEditorPolyline = new DevComponents.DotNetBar.ButtonItem();
      this.BtnAreaEditorCircle = new DevComponents.DotNetBar.ButtonItem();
      this.BtnCache = new DevComponents.DotNetBar.ButtonItem();
      this.BtnMeasure = new DevComponents.DotNetBar.ButtonItem();
      this.BtnDigMapCfg = new DevComponents.DotNetBar.ButtonItem();
      this.BtnPoiCfg = new DevComponents.DotNetBar.ButtonItem();
      this.BtnInfo = new DevComponents.DotNetBar.ButtonItem();
      this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
      this.Timer1 = new System.Windows.Forms.Timer(this.components);
      this.MapCtrl1 = new Torlafen.MapControl.MapCtrl();
      this.MapStatusBar1 = new Torlafen.Maps.MapStatusBar();
      ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
      this.SuspendLayout();
      // 
      // bar2
      // 
      this.bar2.AccessibleDescription = "bar2 (bar2)";
      this.bar2.AccessibleName = "bar2";
      this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
      this.bar2.Dock = System.Windows.Forms.DockStyle.Top;
      this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BtnDefault,
            this.BtnHand,
            this.BtnZoomArea,
            this.BtnZoomMinus,
            this.BtnZoomPlus,
            this.labelItem1,
            this.BtnPrew,
            this.BtnNext,
            this.BtnRefresh,
            this.labelItem2,
            this.BtnShowAllObj,
            this.BtnShowAreaObj,
            this.BtnShowRoutes,
            this.BtnShowPoints,
            this.BtnAllCountry,
            this.labelItem3,
            this.BtnAreaEditorPolygon,
            this.BtnAreaEditorPolyline,
            this.BtnAreaEditorCircle,
            this.BtnCache,
            this.BtnMeasure,
            this.BtnDigMapCfg,
            this.BtnPoiCfg,
            this.BtnInfo});
      this.bar2.Location = new System.Drawing.Point(0, 0);
      this.bar2.Name = "bar2";
      this.bar2.RoundCorners = false;
      this.bar2.Size = new System.Drawing.Size(836, 25);
      this.bar2.Stretch = true;
      this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.bar2.TabIndex = 1;
      this.bar2.TabStop = false;
      this.bar2.Text = "bar2";
      // 
      // BtnDefault
      // 
      this.BtnDefault.AutoCheckOnClick = true;
      this.BtnDefault.BeginGroup = true;
      this.BtnDefault.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnDefault.ImagePaddingVertical = 3;
      this.BtnDefault.Name = "BtnDefault";
      this.BtnDefault.OptionGroup = "0";
      this.Tooltips.SetSuperTooltip(this.BtnDefault, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnDefault.Text = "BtnDefault";
      this.BtnDefault.Click += new System.EventHandler(this.BtnsToolBar_Click);
      // 
      // BtnHand
      // 
      this.BtnHand.AutoCheckOnClick = true;
      this.BtnHand.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnHand.ImagePaddingVertical = 3;
      this.BtnHand.Name = "BtnHand";
      this.BtnHand.OptionGroup = "0";
      this.Tooltips.SetSuperTooltip(this.BtnHand, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnHand.Text = "ButtonHand";
      this.BtnHand.Click += new System.EventHandler(this.BtnsToolBar_Click);
      // 
      // BtnZoomArea
      // 
      this.BtnZoomArea.AutoCheckOnClick = true;
      this.BtnZoomArea.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnZoomArea.ImagePaddingVertical = 3;
      this.BtnZoomArea.Name = "BtnZoomArea";
      this.BtnZoomArea.OptionGroup = "0";
      this.Tooltips.SetSuperTooltip(this.BtnZoomArea, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnZoomArea.Text = "BtnZoomArea";
      this.BtnZoomArea.Click += new System.EventHandler(this.BtnsToolBar_Click);
      // 
      // BtnZoomMinus
      // 
      this.BtnZoomMinus.AutoCheckOnClick = true;
      this.BtnZoomMinus.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnZoomMinus.ImagePaddingVertical = 3;
      this.BtnZoomMinus.Name = "BtnZoomMinus";
      this.BtnZoomMinus.OptionGroup = "0";
      this.Tooltips.SetSuperTooltip(this.BtnZoomMinus, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnZoomMinus.Text = "BtnZoomMinus";
      this.BtnZoomMinus.Click += new System.EventHandler(this.BtnsToolBar_Click);
      // 
      // BtnZoomPlus
      // 
      this.BtnZoomPlus.AutoCheckOnClick = true;
      this.BtnZoomPlus.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnZoomPlus.ImagePaddingVertical = 3;
      this.BtnZoomPlus.Name = "BtnZoomPlus";
      this.BtnZoomPlus.OptionGroup = "0";
      this.Tooltips.SetSuperTooltip(this.BtnZoomPlus, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnZoomPlus.Text = "BtnZoomPlus";
      this.BtnZoomPlus.Click += new System.EventHandler(this.BtnsToolBar_Click);
      // 
      // labelItem1
      // 
      this.labelItem1.Name = "labelItem1";
      this.labelItem1.Width = 1;
      // 
      // BtnPrew
      // 
      this.BtnPrew.BeginGroup = true;
      this.BtnPrew.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnPrew.Name = "BtnPrew";
      this.Tooltips.SetSuperTooltip(this.BtnPrew, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnPrew.Text = "BtnPrev";
      this.BtnPrew.Click += new System.EventHandler(this.BtnPrew_Click);
      // 
      // BtnNext
      // 
      this.BtnNext.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnNext.Name = "BtnNext";
      this.Tooltips.SetSuperTooltip(this.BtnNext, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnNext.Text = "BtnNext";
      this.BtnNext.Click += new System.EventHandler(this.BtnNext_Click);
      // 
      // BtnRefresh
      // 
      this.BtnRefresh.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnRefresh.Name = "BtnRefresh";
      this.Tooltips.SetSuperTooltip(this.BtnRefresh, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnRefresh.Text = "BtnRefresh";
      this.BtnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
      // 
      // labelItem2
      // 
      this.labelItem2.Name = "labelItem2";
      this.labelItem2.Width = 1;
      // 
      // BtnShowAllObj
      // 
      this.BtnShowAllObj.BeginGroup = true;
      this.BtnShowAllObj.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnShowAllObj.Name = "BtnShowAllObj";
      this.Tooltips.SetSuperTooltip(this.BtnShowAllObj, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnShowAllObj.Text = "BtnShowAllObj";
      this.BtnShowAllObj.Click += new System.EventHandler(this.BtnShowAllObj_Click);
      // 
      // BtnShowAreaObj
      // 
      this.BtnShowAreaObj.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnShowAreaObj.Name = "BtnShowAreaObj";
      this.Tooltips.SetSuperTooltip(this.BtnShowAreaObj, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnShowAreaObj.Text = "BtnShowAreaObj";
      this.BtnShowAreaObj.Click += new System.EventHandler(this.BtnShowAreaObj_Click);
      // 
      // BtnShowRoutes
      // 
      this.BtnShowRoutes.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnShowRoutes.Name = "BtnShowRoutes";
      this.Tooltips.SetSuperTooltip(this.BtnShowRoutes, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnShowRoutes.Text = "BtnShowRoutes";
      this.BtnShowRoutes.Click += new System.EventHandler(this.BtnShowRoutes_Click);
      // 
      // BtnShowPoints
      // 
      this.BtnShowPoints.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnShowPoints.Name = "BtnShowPoints";
      this.Tooltips.SetSuperTooltip(this.BtnShowPoints, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnShowPoints.Text = "BtnShowPoints";
      this.BtnShowPoints.Click += new System.EventHandler(this.BtnShowPoints_Click);
      // 
      // BtnAllCountry
      // 
      this.BtnAllCountry.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnAllCountry.Name = "BtnAllCountry";
      this.Tooltips.SetSuperTooltip(this.BtnAllCountry, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnAllCountry.Text = "BtnAllCountry";
      this.BtnAllCountry.Click += new System.EventHandler(this.BtnAllCountry_Click);
      // 
      // labelItem3
      // 
      this.labelItem3.Name = "labelItem3";
      this.labelItem3.Width = 1;
      // 
      // BtnAreaEditorPolygon
      // 
      this.BtnAreaEditorPolygon.AutoCheckOnClick = true;
      this.BtnAreaEditorPolygon.BeginGroup = true;
      this.BtnAreaEditorPolygon.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnAreaEditorPolygon.ImagePaddingVertical = 3;
      this.BtnAreaEditorPolygon.Name = "BtnAreaEditorPolygon";
      this.BtnAreaEditorPolygon.OptionGroup = "0";
      this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolygon, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnAreaEditorPolygon.Text = "BtnAreaEditor";
      this.BtnAreaEditorPolygon.Visible = false;
      this.BtnAreaEditorPolygon.Click += new System.EventHandler(this.BtnsToolBar_Click);
      // 
      // BtnAreaEditorPolyline
      // 
      this.BtnAreaEditorPolyline.AutoCheckOnClick = true;
      this.BtnAreaEditorPolyline.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnAreaEditorPolyline.ImagePaddingVertical = 3;
      this.BtnAreaEditorPolyline.Name = "BtnAreaEditorPolyline";
      this.BtnAreaEditorPolyline.OptionGroup = "0";
      this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolyline, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnAreaEditorPolyline.Text = "BtnAreaEditor2";
      this.BtnAreaEditorPolyline.Visible = false;
      this.BtnAreaEditorPolyline.Click += new System.EventHandler(this.BtnsToolBar_Click);
      // 
      // BtnAreaEditorCircle
      // 
      this.BtnAreaEditorCircle.AutoCheckOnClick = true;
      this.BtnAreaEditorCircle.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnAreaEditorCircle.ImagePaddingVertical = 3;
      this.BtnAreaEditorCircle.Name = "BtnAreaEditorCircle";
      this.BtnAreaEditorCircle.OptionGroup = "0";
      this.Tooltips.SetSuperTooltip(this.BtnAreaEditorCircle, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnAreaEditorCircle.Text = "BtnAreaEditorCircle";
      this.BtnAreaEditorCircle.Visible = false;
      this.BtnAreaEditorCircle.Click += new System.EventHandler(this.BtnsToolBar_Click);
      // 
      // BtnCache
      // 
      this.BtnCache.Name = "BtnCache";
      this.Tooltips.SetSuperTooltip(this.BtnCache, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnCache.Text = "Cache";
      this.BtnCache.Visible = false;
      // 
      // BtnMeasure
      // 
      this.BtnMeasure.AutoCheckOnClick = true;
      this.BtnMeasure.Name = "BtnMeasure";
      this.BtnMeasure.Text = "BtnMeasure";
      this.BtnMeasure.Click += new System.EventHandler(this.BtnsToolBar_Click);
      // 
      // BtnDigMapCfg
      // 
      this.BtnDigMapCfg.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnDigMapCfg.Name = "BtnDigMapCfg";
      this.Tooltips.SetSuperTooltip(this.BtnDigMapCfg, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
      this.BtnDigMapCfg.Text = "BtnDigMapCfg";
      this.BtnDigMapCfg.Click += new System.EventHandler(this.BtnDigMapCfg_Click);
      // 
      // BtnPoiCfg
      // 
      this.BtnPoiCfg.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnPoiCfg.Name = "BtnPoiCfg";
      this.BtnPoiCfg.Text = "buttonItem1";
      this.BtnPoiCfg.Click += new System.EventHandler(this.BtnPoiCfg_Click);
      // 
      // BtnInfo
      // 
      this.BtnInfo.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
      this.BtnInfo.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
      this.BtnInfo.Name = "BtnInfo";
      this.BtnInfo.Text = "buttonItem1";
      this.BtnInfo.Click += new System.EventHandler(this.BtnInfo_Click);
      // 
      // Tooltips
      // 
      this.Tooltips.HoverDelayMultiplier = 1;
      this.Tooltips.IgnoreFormActiveState = true;
      this.Tooltips.LicenseKey = "YOUR-LICENSE-KEY";
      this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(150, 20);
      this.Tooltips.ShowTooltipForFocusedControl = false;
      // 
      // Timer1
      // 
      this.Timer1.Interval = 1500;
      this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
      // 
      // MapCtrl1
      // 
      this.MapCtrl1.AnimationPanelVisible = false;
      this.MapCtrl1.BackColor = System.Drawing.Color.Transparent;
      this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
      this.MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.MapCtrl1.EditedArea = null;
      this.MapCtrl1.EditorObj = null;
      this.MapCtrl1.EmptyMap = false;
      this.MapCtrl1.Location = new System.Drawing.Point(0, 25);
      this.MapCtrl1.MapCrossVisible = false;
      this.MapCtrl1.MapScaleVisible = false;
      this.MapCtrl1.MapZoomBkgColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
      this.MapCtrl1.Name = "MapCtrl1";
      this.MapCtrl1.Size = new System.Drawing.Size(836, 655);
      this.MapCtrl1.TabIndex = 3;
      // 
      // MapStatusBar1
      // 
      this.MapStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.MapStatusBar1.Location = new System.Drawing.Point(0, 680);
      this.MapStatusBar1.Name = "MapStatusBar1";
      this.MapStatusBar1.Size = new System.Drawing.Size(836, 25);
      this.MapStatusBar1.TabIndex = 2;
      // 
      // FormMainMap
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(836, 705);
      this.Controls.Add(this.MapCtrl1);
      this.Controls.Add(this.MapStatusBar1);
      this.Controls.Add(this.bar2);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FormMainMap";
      this.Text = "FormMainMap";
      this.Load += new System.EventHandler(this.FormMainMap_Load);
      this.ResizeBegin += new System.EventHandler(this.FormMainMap_ResizeBegin);
      this.Shown += new System.EventHandler(this.FormMainMap_Shown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMainMap_FormClosing);
      this.ResizeEnd += new System.EventHandler(this.FormMainMap_ResizeEnd);
      this.Resize += new System.EventHandler(this.FormMainMap_Resize);
      ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
    /// <summary>
    /// These five buttons and the three area editors use AutoCheckOnClick in OptionGroup "0", so
    /// one of them stays checked. Their clicks all reach BtnsToolBar_Click, which picks the mouse
    /// mode from each button's Tag.
    /// </summary>
    private DevComponents.DotNetBar.ButtonItem BtnDefault;
    private DevComponents.DotNetBar.ButtonItem BtnHand;
    private DevComponents.DotNetBar.ButtonItem BtnZoomArea;
    private DevComponents.DotNetBar.ButtonItem BtnZoomMinus;
    private DevComponents.DotNetBar.ButtonItem BtnZoomPlus;
    private DevComponents.DotNetBar.LabelItem labelItem1;
    private DevComponents.DotNetBar.ButtonItem BtnPrew;
    private DevComponents.DotNetBar.ButtonItem BtnNext;
    private DevComponents.DotNetBar.ButtonItem BtnRefresh;
    private DevComponents.DotNetBar.LabelItem labelItem2;
    private DevComponents.DotNetBar.ButtonItem BtnShowAllObj;
    private DevComponents.DotNetBar.ButtonItem BtnShowAreaObj;
    private DevComponents.DotNetBar.ButtonItem BtnShowRoutes;
    private DevComponents.DotNetBar.ButtonItem BtnShowPoints;
    private DevComponents.DotNetBar.ButtonItem BtnAllCountry;
    private DevComponents.DotNetBar.LabelItem labelItem3;
    /// <summary>
    /// The three area editor buttons start hidden.
    /// </summary>
    private DevComponents.DotNetBar.ButtonItem BtnAreaEditorPolygon;
    private DevComponents.DotNetBar.ButtonItem BtnAreaEditorPolyline;
    private DevComponents.DotNetBar.ButtonItem BtnAreaEditorCircle;
    private DevComponents.DotNetBar.ButtonItem BtnDigMapCfg;
    private MapStatusBar MapStatusBar1;
    /// <summary>
    /// BtnCache is hidden and has no Click handler.
    /// </summary>
    private DevComponents.DotNetBar.ButtonItem BtnCache;
    /// <summary>
    /// BarBtnsEnable walks this bar's items, so anything added here is disabled while a map is
    /// generated, labels and configuration buttons included.
    /// </summary>
    internal DevComponents.DotNetBar.Bar bar2;
    #region .
    private DevComponents.DotNetBar.SuperTooltip Tooltips;
    /// <summary>
    /// MapCtrl1 is added to Controls before the status bar and bar2, so it fills the space left
    /// between the two docked bars.
    /// </summary>
    private MapCtrl MapCtrl1;
    /// <summary>
    /// Created with the components container and ticks every 1500 ms; its Tick handler moves the
    /// estimated progress.
    /// </summary>
    private System.Windows.Forms.Timer Timer1;
    private DevComponents.DotNetBar.ButtonItem BtnInfo;
    #endregion
    /// <summary>
    /// BtnMeasure checks on click but has no option group, so BtnsToolBar_Click clears its check on
    /// a second click.
    /// </summary>
    private DevComponents.DotNetBar.ButtonItem BtnMeasure;
    private DevComponents.DotNetBar.ButtonItem BtnPoiCfg;
    private int cnt = 0;
    private int cnt1 = 0;

  }
}
