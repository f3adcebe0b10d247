/*
 * A WinForms panel for viewing and editing the main fuel aggregation parameters. Init copies the
 * MainParameters of the aggregation set through CurrentAggregation into text boxes and check
 * boxes, so that property must be set before Init is called. ReadData does the reverse for an
 * AggregationParams passed in: it parses and range-checks every field in a fixed order and stops
 * at the first failure. It assigns the values only when every check passes. The two check boxes
 * lock or unlock their dependent text boxes through CheckedChanged handlers, and Init repeats that
 * locking where no event would fire.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Service.Canvas
{
 internal class FuelMainParamsCanv : UserControl, ILocalizable, ICanvas
  {
   private bool            mAddMode    = true;
   /// <summary>
   /// Source for Init only; ReadData works on the aggregation passed to it, not on this field.
   /// </summary>
   private AggregationParams mCurrentAgg = null;
   private System.ComponentModel.IContainer components;
   private System.Windows.Forms.Label LabelThresholdUnit;
   private System.Windows.Forms.TextBox TBoxChangeThreshold;
   private System.Windows.Forms.Label LabelChangeThreshold;
   private System.Windows.Forms.TextBox TBoxChangePoints;
   private System.Windows.Forms.Label LabelChangePoints;
   private System.Windows.Forms.TextBox TBoxLevelSize;
   private System.Windows.Forms.Label LabelLevelSize;
   private System.Windows.Forms.TextBox TBoxLevelAccuracy;
   private System.Windows.Forms.Label LabelLevelAccuracy;
   private System.Windows.Forms.Label LabelMinChangeSpeedUnit;
   private System.Windows.Forms.TextBox TBoxMinChangeSpeed;
   private System.Windows.Forms.Label LabelMinChangeSpeed;
   private System.Windows.Forms.Label LabelMaxChangeSpeedUnit;
   private System.Windows.Forms.TextBox TBoxMaxChangeSpeed;
   private System.Windows.Forms.Label LabelMaxChangeSpeed;
   private System.Windows.Forms.CheckBox ChBoxAvgPeripheral;
   private System.Windows.Forms.Label LabelAvgPerUnit;
   private System.Windows.Forms.TextBox TBoxAvgPerSeconds;
   private System.Windows.Forms.Label LabelAvgPerSeconds;
   private System.Windows.Forms.Label LabelCavityMinSpeedUnit;
   private System.Windows.Forms.TextBox TBoxCavityMinSpeed;
   private System.Windows.Forms.Label LabelCavityMinSpeed;
   private System.Windows.Forms.TextBox TBoxAvgDataPoints;
   private System.Windows.Forms.Label LabelAvgDataPoints;
   private System.Windows.Forms.CheckBox ChBoxAvgData;

   /// <summary>
   /// Localize runs after InitializeComponent because it writes into the labels that method
   /// creates.
   /// </summary>
   public FuelMainParamsCanv()
    {
     InitializeComponent();

     Localize();
    }

   /// <summary>
   /// Overwrites the designer's default texts when a localizer exists; with LC.Localizer null those
   /// defaults stay. The three speed unit labels share one key, so they always show the same text.
   /// </summary>
   public void Localize()
    {
     if(LC.Localizer != null)
       {
        LabelChangeThreshold.Text   = LC.Localizer["Service.LabelChangeThreshold"];
        LabelThresholdUnit.Text     = LC.Localizer["Service.LabelFuelUnit"];
        LabelChangePoints.Text      = LC.Localizer["Service.LabelChangePoints"];
        LabelLevelSize.Text         = LC.Localizer["Service.LabelLevelSize"];
        LabelLevelAccuracy.Text     = LC.Localizer["Service.LabelLevelAccuracy"];
        LabelMinChangeSpeed.Text    = LC.Localizer["Service.LabelMinChangeSpeed"];
        LabelMinChangeSpeedUnit.Text= LC.Localizer["Service.LabelChangeSpeedUnit"];
        LabelMaxChangeSpeed.Text    = LC.Localizer["Service.LabelMaxChangeSpeed"];
        LabelMaxChangeSpeedUnit.Text= LC.Localizer["Service.LabelChangeSpeedUnit"];
        ChBoxAvgPeripheral.Text     = LC.Localizer["Service.LabelAvgPeripheral"];
        LabelAvgPerSeconds.Text     = LC.Localizer["Service.LabelAvgPerSeconds"];
        LabelAvgPerUnit.Text        = LC.Localizer["Service.LabelIntervalUnit"];
        LabelCavityMinSpeed.Text    = LC.Localizer["Service.LabelCavityMinSpeed"];
        LabelCavityMinSpeedUnit.Text= LC.Localizer["Service.LabelChangeSpeedUnit"];
        ChBoxAvgData.Text           = LC.Localizer["Service.LabelAvgData"];
        LabelAvgDataPoints.Text     = LC.Localizer["Service.LabelAvgDataPoints"];
       }
    }

   /// <summary>
   /// Call after CurrentAggregation is assigned, because the aggregation is read here and not when
   /// the property is set.
   /// </summary>
   public void Init()
    {
     // With no aggregation every text box stays empty and both averaging boxes are locked,
     // matching their check boxes, which the designer leaves unchecked.
     if(mCurrentAgg == null)
       {
        TBoxAvgPerSeconds.ReadOnly  = true;
        TBoxAvgPerSeconds.BackColor = AGS.Const.TextBoxBgColor;
        TBoxAvgDataPoints.ReadOnly  = true;
        TBoxAvgDataPoints.BackColor = AGS.Const.TextBoxBgColor;
        return;
       }

     FuelAgregationDefs.MainParams mp = mCurrentAgg.Configuration.MainParameters;
     TBoxChangeThreshold.Text = mp.ChangeThreshold.ToString();
     TBoxChangePoints.Text    = mp.ChangePoints.ToString();
     TBoxLevelSize.Text       = mp.LevelSize.ToString();
     TBoxLevelAccuracy.Text   = mp.LevelAccuracy.ToString();
     TBoxMinChangeSpeed.Text  = mp.MinChangeSpeed.ToString();
     TBoxMaxChangeSpeed.Text  = mp.MaxChangeSpeed.ToString();

     // Setting Checked raises CheckedChanged only when the value changes. If the saved value is
     // false, the box was already unchecked, no handler runs, and the block below must lock the
     // text box itself.
     ChBoxAvgPeripheral.Checked = mp.AvgPeripheral;
     if(!ChBoxAvgPeripheral.Checked)
       {
        TBoxAvgPerSeconds.ReadOnly  = true;
        TBoxAvgPerSeconds.BackColor = AGS.Const.TextBoxBgColor;
       }
     // The value is shown even when the box is locked, so the user sees it before enabling
     // averaging.
     TBoxAvgPerSeconds.Text   = mp.AvgPerSeconds.ToString();

     TBoxCavityMinSpeed.Text  = mp.CavityMinSpeed.ToString();

     TBoxAvgDataPoints.Text   = mp.AvgDataPoints.ToString();
     ChBoxAvgData.Checked     = mp.AveragingData;
     if(!ChBoxAvgData.Checked)
       {
        TBoxAvgDataPoints.ReadOnly  = true;
        TBoxAvgDataPoints.BackColor = AGS.Const.TextBoxBgColor;
       }
    }

   /// <summary>
   /// Fields are checked in screen order and the first failure returns false. With silent set, no
   /// message box appears, so a caller can test the input quietly. The float fields are parsed with
   /// float.TryParse in its default culture form.
   /// </summary>
   internal bool ReadData(AggregationParams agg, bool silent)
    {
     FuelAgregationDefs.MainParams mp = agg.Configuration.MainParameters;

     float v;
     // The threshold must lie within 1..mp.Capacity inclusive. With Capacity 400, "400" passes,
     // while "0.5" and "401" fail.
     if(!float.TryParse(TBoxChangeThreshold.Text, out v) || v < 1 || v > mp.Capacity)
       {
        if(silent)
           return false;

        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelThresholdFail"],
               LC.Localizer["Service.MsgTitleFuelWizard"],
               MessageBoxButtons.OK, MessageBoxIconA.Information);
        return false;
       }
     int pts;
     if(!int.TryParse(TBoxChangePoints.Text, out pts) || pts < 2)
       {
        if(silent)
           return false;

        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelChangePointsFail"],
               LC.Localizer["Service.MsgTitleFuelWizard"],
               MessageBoxButtons.OK, MessageBoxIconA.Information);
        return false;
       }
     int sz;
     if(!int.TryParse(TBoxLevelSize.Text, out sz) || sz < 3)
       {
        if(silent)
           return false;

        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelLevelSizeFail"],
               LC.Localizer["Service.MsgTitleFuelWizard"],
               MessageBoxButtons.OK, MessageBoxIconA.Information);
        return false;
       }
     float acc;
     // Any positive value is accepted, so "0.01" passes and "0" fails.
     if(!float.TryParse(TBoxLevelAccuracy.Text, out acc) || acc <= 0)
       {
        if(silent)
           return false;

        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelLevelAccuracyFail"],
               LC.Localizer["Service.MsgTitleFuelWizard"],
               MessageBoxButtons.OK, MessageBoxIconA.Information);
        return false;
       }
     int minSpeed;
     if(!int.TryParse(TBoxMinChangeSpeed.Text, out minSpeed) || minSpeed < 1)
       {
        if(silent)
           return false;

        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelMinSpeedFail"],
               LC.Localizer["Service.MsgTitleFuelWizard"],
               MessageBoxButtons.OK, MessageBoxIconA.Information);
        return false;
       }
     int maxSpeed;
     if(!int.TryParse(TBoxMaxChangeSpeed.Text, out maxSpeed) || maxSpeed < 1)
       {
        if(silent)
           return false;

        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelMaxSpeedFail"],
               LC.Localizer["Service.MsgTitleFuelWizard"],
               MessageBoxButtons.OK, MessageBoxIconA.Information);
        return false;
       }
     // This runs only after both speeds have parsed. The minimum must be strictly lower: 10 and 10
     // fail, 10 and 11 pass.
     if(minSpeed >= maxSpeed)
       {
        if(silent)
           return false;

        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelChangeSpeedFail"],
               LC.Localizer["Service.MsgTitleFuelWizard"],
               MessageBoxButtons.OK, MessageBoxIconA.Information);
        return false;
       }
     // Stays 0 when averaging is off, so saving with the box unchecked stores 0 and discards the
     // value shown in the text box.
     int avgPer = 0;
     if(ChBoxAvgPeripheral.Checked)
       {
        // The averaging time may not be shorter than the measure interval. With MeasureInterval
        // 30, "29" fails and "30" passes.
        if(!int.TryParse(TBoxAvgPerSeconds.Text, out avgPer) || avgPer < mp.MeasureInterval)
          {
           if(silent)
              return false;

           TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelAvgPerSecFail"],
                  LC.Localizer["Service.MsgTitleFuelWizard"],
                  MessageBoxButtons.OK, MessageBoxIconA.Information);
           return false;
          }
       }
     int cavSpeed;
     if(!int.TryParse(TBoxCavityMinSpeed.Text, out cavSpeed) || cavSpeed < 1)
       {
        if(silent)
           return false;

        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelCavitySpeedFail"],
               LC.Localizer["Service.MsgTitleFuelWizard"],
               MessageBoxButtons.OK, MessageBoxIconA.Information);
        return false;
       }
     // When data averaging is off, 16 is stored regardless of the text box, which is not parsed at
     // all.
     int avgDataPts = 16;
     if(ChBoxAvgData.Checked)
       {
        if(!int.TryParse(TBoxAvgDataPoints.Text, out avgDataPts) || avgDataPts < 5)
          {
           if(silent)
              return false;

           TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelAvgDataPointsFail"],
                  LC.Localizer["Service.MsgTitleFuelWizard"],
                  MessageBoxButtons.OK, MessageBoxIconA.Information);
           return false;
          }
       }
     // Reached only after every check has passed, so a failed call assigns nothing to mp.
     mp.ChangeThreshold = v;
     mp.ChangePoints    = pts;
     mp.LevelSize       = sz;
     mp.LevelAccuracy   = acc;
     mp.MinChangeSpeed  = minSpeed;
     mp.MaxChangeSpeed  = maxSpeed;
     mp.AvgPeripheral   = ChBoxAvgPeripheral.Checked;
     mp.AvgPerSeconds   = avgPer;
     mp.CavityMinSpeed  = cavSpeed;
     mp.AveragingData   = ChBoxAvgData.Checked;
     mp.AvgDataPoints   = avgDataPts;

     return true;
    }

   /// <summary>
   /// Also fires when Init sets Checked to a different value. It keeps ReadOnly and the grey
   /// background in step with the check box.
   /// </summary>
   private void OnAverageCheckChamge(object sender, EventArgs e)
    {
     TBoxAvgPerSeconds.ReadOnly = !ChBoxAvgPeripheral.Checked;
     if(!ChBoxAvgPeripheral.Checked)
        TBoxAvgPerSeconds.BackColor = AGS.Const.TextBoxBgColor;
     else
        TBoxAvgPerSeconds.BackColor = SystemColors.Window;
    }

   /// <summary>
   /// Same pattern as the peripheral averaging handler, applied to the data-points box.
   /// </summary>
   private void OnAvgDataCheckedChange(object sender, EventArgs e)
    {
     TBoxAvgDataPoints.ReadOnly = !ChBoxAvgData.Checked;
     if(!ChBoxAvgData.Checked)
        TBoxAvgDataPoints.BackColor = AGS.Const.TextBoxBgColor;
     else
        TBoxAvgDataPoints.BackColor = SystemColors.Window;
    }

   /// <summary>
   /// The setter only stores the reference and does not refresh the controls. Call Init afterwards
   /// to display the values.
   /// </summary>
   public AggregationParams CurrentAggregation
    {
     get { return mCurrentAgg;  } 
     set { mCurrentAgg = value; }
    }

   /// <summary>
   /// Only stores and returns the flag. No method in this class reads it.
   /// </summary>
   public bool AddMode
    {
     get { return mAddMode;  } 
     set { mAddMode = value; }
    }

   #region Component Designer generated code
   /// <summary> 
   /// Clean up any resources being used.
   /// </summary>
   protected override void Dispose( bool disposing )
    {
     // components is created only if the designer adds non-control components. Child controls are
     // disposed by base.Dispose.
     if(disposing && (components != null))
       {
        components.Dispose();
       }
     base.Dispose(disposing);
    }

   private void InitializeComponent()
    {
     this.LabelThresholdUnit = new System.Windows.Forms.Label();
     this.TBoxChangeThreshold = new System.Windows.Forms.TextBox();
     this.LabelChangeThreshold = new System.Windows.Forms.Label();
     this.TBoxChangePoints = new System.Windows.Forms.TextBox();
     this.LabelChangePoints = new System.Windows.Forms.Label();
     this.TBoxLevelSize = new System.Windows.Forms.TextBox();
     this.LabelLevelSize = new System.Windows.Forms.Label();
     this.TBoxLevelAccuracy = new System.Windows.Forms.TextBox();
     this.LabelLevelAccuracy = new System.Windows.Forms.Label();
     this.LabelMinChangeSpeedUnit = new System.Windows.Forms.Label();
     this.TBoxMinChangeSpeed = new System.Windows.Forms.TextBox();
     this.LabelMinChangeSpeed = new System.Windows.Forms.Label();
     this.LabelMaxChangeSpeedUnit = new System.Windows.Forms.Label();
     this.TBoxMaxChangeSpeed = new System.Windows.Forms.TextBox();
     this.LabelMaxChangeSpeed = new System.Windows.Forms.Label();
     this.ChBoxAvgPeripheral = new System.Windows.Forms.CheckBox();
     this.LabelAvgPerUnit = new System.Windows.Forms.Label();
     this.TBoxAvgPerSeconds = new System.Windows.Forms.TextBox();
     this.LabelAvgPerSeconds = new System.Windows.Forms.Label();
     this.LabelCavityMinSpeedUnit = new System.Windows.Forms.Label();
     this.TBoxCavityMinSpeed = new System.Windows.Forms.TextBox();
     this.LabelCavityMinSpeed = new System.Windows.Forms.Label();
     this.TBoxAvgDataPoints = new System.Windows.Forms.TextBox();
     this.LabelAvgDataPoints = new System.Windows.Forms.Label();
     this.ChBoxAvgData = new System.Windows.Forms.CheckBox();
     this.SuspendLayout();
     // 
     // LabelThresholdUnit
     // 
     this.LabelThresholdUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
     this.LabelThresholdUnit.Location = new System.Drawing.Point(420, 19);
     this.LabelThresholdUnit.Name = "LabelThresholdUnit";
     this.LabelThresholdUnit.Size = new System.Drawing.Size(23, 23);
     this.LabelThresholdUnit.TabIndex = 180;
     this.LabelThresholdUnit.Text = "[l]";
     this.LabelThresholdUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
     // 
     // TBoxChangeThreshold
     // 
     this.TBoxChangeThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right)));
     this.TBoxChangeThreshold.BackColor = System.Drawing.SystemColors.Window;
     this.TBoxChangeThreshold.ForeColor = System.Drawing.SystemColors.WindowText;
     this.TBoxChangeThreshold.Location = new System.Drawing.Point(212, 21);
     this.TBoxChangeThreshold.MaxLength = 50;
     this.TBoxChangeThreshold.MinimumSize = new System.Drawing.Size(50, 4);
     this.TBoxChangeThreshold.Name = "TBoxChangeThreshold";
     this.TBoxChangeThreshold.Size = new System.Drawing.Size(202, 20);
     this.TBoxChangeThreshold.TabIndex = 0;
     this.TBoxChangeThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
     // 
     // LabelChangeThreshold
     // 
     this.LabelChangeThreshold.Location = new System.Drawing.Point(63, 19);
     this.LabelChangeThreshold.Name = "LabelChangeThreshold";
     this.LabelChangeThreshold.Size = new System.Drawing.Size(143, 23);
     this.LabelChangeThreshold.TabIndex = 179;
     this.LabelChangeThreshold.Text = "Próg wykrywania";
     this.LabelChangeThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
     // 
     // TBoxChangePoints
     // 
     this.TBoxChangePoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right)));
     this.TBoxChangePoints.BackColor = System.Drawing.SystemColors.Window;
     this.TBoxChangePoints.ForeColor = System.Drawing.SystemColors.WindowText;
     this.TBoxChangePoints.Location = new System.Drawing.Point(212, 46);
     this.TBoxChangePoints.MaxLength = 50;
     this.TBoxChangePoints.MinimumSize = new System.Drawing.Size(50, 4);
     this.TBoxChangePoints.Name = "TBoxChangePoints";
     this.TBoxChangePoints.Size = new System.Drawing.Size(202, 20);
     this.TBoxChangePoints.TabIndex = 1;
     this.TBoxChangePoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
     // 
     // LabelChangePoints
     // 
     this.LabelChangePoints.Location = new System.Drawing.Point(73, 44);
     this.LabelChangePoints.Name = "LabelChangePoints";
     this.LabelChangePoints.Size = new System.Drawing.Size(133, 23);
     this.LabelChangePoints.TabIndex = 177;
     this.LabelChangePoints.Text = "Minimalna ilość punktów";
     this.LabelChangePoints.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
     // 
     // TBoxLevelSize
     // 
     this.TBoxLevelSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right)));
     this.TBoxLevelSize.BackColor = System.Drawing.SystemColors.Window;
     this.TBoxLevelSize.ForeColor = System.Drawing.SystemColors.WindowText;
     this.TBoxLevelSize.Location = new System.Drawing.Point(212, 71);
     this.TBoxLevelSize.MaxLength = 50;
     this.TBoxLevelSize.MinimumSize = new System.Drawing.Size(50, 4);
     this.TBoxLevelSize.Name = "TBoxLevelSize";
     this.TBoxLevelSize.Size = new System.Drawing.Size(202, 20);
     this.TBoxLevelSize.TabIndex = 2;
     this.TBoxLevelSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
     // 
     // LabelLevelSize
     // 
     this.LabelLevelSize.Location = new System.Drawing.Point(63, 69);
     this.LabelLevelSize.Name = "LabelLevelSize";
     this.LabelLevelSize.Size = new System.Drawing.Size(143, 23);
     this.LabelLevelSize.TabIndex = 182;
     this.LabelLevelSize.Text = "Punktów na poziom";
     this.LabelLevelSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
     // 
     // TBoxLevelAccuracy
     // 
     this.TBoxLevelAccuracy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right)));
     this.TBoxLevelAccuracy.BackColor = System.Drawing.SystemColors.Window;
     this.TBoxLevelAccuracy.ForeColor = System.Drawing.SystemColors.WindowText;
     this.TBoxLevelAccuracy.Location = new System.Drawing.Point(212, 97);
     this.TBoxLevelAccuracy.MaxLength = 50;
     this.TBoxLevelAccuracy.MinimumSize = new System.Drawing.Size(50, 4);
     this.TBoxLevelAccuracy.Name = "TBoxLevelAccuracy";
     this.TBoxLevelAccuracy.Size = new System.Drawing.Size(202, 20);
     this.TBoxLevelAccuracy.TabIndex = 3;
     this.TBoxLevelAccuracy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
     // 
     // LabelLevelAccuracy
     // 
     this.LabelLevelAccuracy.Location = new System.Drawing.Point(73, 97);
     this.LabelLevelAccuracy.Name = "LabelLevelAccuracy";
     this.LabelLevelAccuracy.Size = new System.Drawing.Size(133, 23);
     this.LabelLevelAccuracy.TabIndex = 184;
     this.LabelLevelAccuracy.Text = "Błąd poziomu";
     this.LabelLevelAccuracy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
     // 
     // LabelMinChangeSpeedUnit
     // 
     this.LabelMinChangeSpeedUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
     this.LabelMinChangeSpeedUnit.Location = new System.Drawing.Point(420, 120);
     this.LabelMinChangeSpeedUnit.Name = "LabelMinChangeSpeedUnit";
     this.LabelMinChangeSpeedUnit.Size = new System.Drawing.Size(40, 23);
     this.LabelMinChangeSpeedUnit.TabIndex = 187;
     this.LabelMinChangeSpeedUnit.Text = "[l/min]";
     this.LabelMinChangeSpeedUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
     // 
     // TBoxMinChangeSpeed
     // 
     this.TBoxMinChangeSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right)));
     this.TBoxMinChangeSpeed.BackColor = System.Drawing.SystemColors.Window;
     this.TBoxMinChangeSpeed.ForeColor = System.Drawing.SystemColors.WindowText;
     this.TBoxMinChangeSpeed.Location = new System.Drawing.Point(212, 122);
     this.TBoxMinChangeSpeed.MaxLength = 50;
     this.TBoxMinChangeSpeed.MinimumSize = new System.Drawing.Size(50, 4);
     this.TBoxMinChangeSpeed.Name = "TBoxMinChangeSpeed";
     this.TBoxMinChangeSpeed.Size = new System.Drawing.Size(202, 20);
     this.TBoxMinChangeSpeed.TabIndex = 4;
     this.TBoxMinChangeSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
     // 
     // LabelMinChangeSpeed
     // 
     this.LabelMinChangeSpeed.Location = new System.Drawing.Point(63, 120);
     this.LabelMinChangeSpeed.Name = "LabelMinChangeSpeed";
     this.LabelMinChangeSpeed.Size = new System.Drawing.Size(143, 23);
     this.LabelMinChangeSpeed.TabIndex = 186;
     this.LabelMinChangeSpeed.Text = "Minimalna prędkość";
     this.LabelMinChangeSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
     // 
     // LabelMaxChangeSpeedUnit
     // 
     this.LabelMaxChangeSpeedUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
     this.LabelMaxChangeSpeedUnit.Location = new System.Drawing.Point(420, 146);
     this.LabelMaxChangeSpeedUnit.Name = "LabelMaxChangeSpeedUnit";
     this.LabelMaxChangeSpeedUnit.Size = new System.Drawing.Size(43, 23);
     this.LabelMaxChangeSpeedUnit.TabIndex = 190;
     this.LabelMaxChangeSpeedUnit.Text = "[l/min]";
     this.LabelMaxChangeSpeedUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
     // 
     // TBoxMaxChangeSpeed
     // 
     this.TBoxMaxChangeSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right)));
     this.TBoxMaxChangeSpeed.BackColor = System.Drawing.SystemColors.Window;
     this.TBoxMaxChangeSpeed.ForeColor = System.Drawing.SystemColors.WindowText;
     this.TBoxMaxChangeSpeed.Location = new System.Drawing.Point(212, 148);
     this.TBoxMaxChangeSpeed.MaxLength = 50;
     this.TBoxMaxChangeSpeed.MinimumSize = new System.Drawing.Size(50, 4);
     this.TBoxMaxChangeSpeed.Name = "TBoxMaxChangeSpeed";
     this.TBoxMaxChangeSpeed.Size = new System.Drawing.Size(202, 20);
     this.TBoxMaxChangeSpeed.TabIndex = 5;
     this.TBoxMaxChangeSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
     // 
     // LabelMaxChangeSpeed
     // 
     this.LabelMaxChangeSpeed.Location = new System.Drawing.Point(73, 146);
     this.LabelMaxChangeSpeed.Name = "LabelMaxChangeSpeed";
     this.LabelMaxChangeSpeed.Size = new System.Drawing.Size(133, 23);
     this.LabelMaxChangeSpeed.TabIndex = 189;
     this.LabelMaxChangeSpeed.Text = "Maksymalna prędkość";
     this.LabelMaxChangeSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
     // 
     // ChBoxAvgPeripheral
     // 
     this.ChBoxAvgPeripheral.AutoSize = true;
     this.ChBoxAvgPeripheral.Location = new System.Drawing.Point(212, 174);
     this.ChBoxAvgPeripheral.Name = "ChBoxAvgPeripheral";
     this.ChBoxAvgPeripheral.Size = new System.Drawing.Size(82, 17);
     this.ChBoxAvgPeripheral.TabIndex = 6;
     this.ChBoxAvgPeripheral.Text = "Uśrednianie";
     this.ChBoxAvgPeripheral.UseVisualStyleBackColor = true;
     this.ChBoxAvgPeripheral.CheckedChanged += new System.EventHandler(this.OnAverageCheckChamge);
     // 
     // LabelAvgPerUnit
     // 
     this.LabelAvgPerUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
     this.LabelAvgPerUnit.Location = new System.Drawing.Point(420, 194);
     this.LabelAvgPerUnit.Name = "LabelAvgPerUnit";
     this.LabelAvgPerUnit.Size = new System.Drawing.Size(43, 23);
     this.LabelAvgPerUnit.TabIndex = 194;
     this.LabelAvgPerUnit.Text = "[s]";
     this.LabelAvgPerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
     // 
     // TBoxAvgPerSeconds
     // 
     this.TBoxAvgPerSeconds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right)));
     this.TBoxAvgPerSeconds.BackColor = System.Drawing.SystemColors.Window;
     this.TBoxAvgPerSeconds.ForeColor = System.Drawing.SystemColors.WindowText;
     this.TBoxAvgPerSeconds.Location = new System.Drawing.Point(212, 197);
     this.TBoxAvgPerSeconds.MaxLength = 50;
     this.TBoxAvgPerSeconds.MinimumSize = new System.Drawing.Size(50, 4);
     this.TBoxAvgPerSeconds.Name = "TBoxAvgPerSeconds";
     this.TBoxAvgPerSeconds.Size = new System.Drawing.Size(202, 20);
     this.TBoxAvgPerSeconds.TabIndex = 7;
     this.TBoxAvgPerSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
     // 
     // LabelAvgPerSeconds
     // 
     this.LabelAvgPerSeconds.Location = new System.Drawing.Point(73, 195);
     this.LabelAvgPerSeconds.Name = "LabelAvgPerSeconds";
     this.LabelAvgPerSeconds.Size = new System.Drawing.Size(133, 23);
     this.LabelAvgPerSeconds.TabIndex = 193;
     this.LabelAvgPerSeconds.Text = "Czas uśredniania";
     this.LabelAvgPerSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
     // 
     // LabelCavityMinSpeedUnit
     // 
     this.LabelCavityMinSpeedUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
     this.LabelCavityMinSpeedUnit.Location = new System.Drawing.Point(420, 220);
     this.LabelCavityMinSpeedUnit.Name = "LabelCavityMinSpeedUnit";
     this.LabelCavityMinSpeedUnit.Size = new System.Drawing.Size(43, 23);
     this.LabelCavityMinSpeedUnit.TabIndex = 197;
     this.LabelCavityMinSpeedUnit.Text = "[l/min]";
     this.LabelCavityMinSpeedUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
     // 
     // TBoxCavityMinSpeed
     // 
     this.TBoxCavityMinSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right)));
     this.TBoxCavityMinSpeed.BackColor = System.Drawing.SystemColors.Window;
     this.TBoxCavityMinSpeed.ForeColor = System.Drawing.SystemColors.WindowText;
     this.TBoxCavityMinSpeed.Location = new System.Drawing.Point(212, 223);
     this.TBoxCavityMinSpeed.MaxLength = 50;
     this.TBoxCavityMinSpeed.MinimumSize = new System.Drawing.Size(50, 4);
     this.TBoxCavityMinSpeed.Name = "TBoxCavityMinSpeed";
     this.TBoxCavityMinSpeed.Size = new System.Drawing.Size(202, 20);
     this.TBoxCavityMinSpeed.TabIndex = 8;
     this.TBoxCavityMinSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
     // 
     // LabelCavityMinSpeed
     // 
     this.LabelCavityMinSpeed.Location = new System.Drawing.Point(12, 221);
     this.LabelCavityMinSpeed.Name = "LabelCavityMinSpeed";
     this.LabelCavityMinSpeed.Size = new System.Drawing.Size(194, 23);
     this.LabelCavityMinSpeed.TabIndex = 196;
     this.LabelCavityMinSpeed.Text = "Minimalna prędkość ubytku na postoju";
     this.LabelCavityMinSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
     // 
     // TBoxAvgDataPoints
     // 
     this.TBoxAvgDataPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right)));
     this.TBoxAvgDataPoints.BackColor = System.Drawing.SystemColors.Window;
     this.TBoxAvgDataPoints.ForeColor = System.Drawing.SystemColors.WindowText;
     this.TBoxAvgDataPoints.Location = new System.Drawing.Point(212, 272);
     this.TBoxAvgDataPoints.MaxLength = 50;
     this.TBoxAvgDataPoints.MinimumSize = new System.Drawing.Size(50, 4);
     this.TBoxAvgDataPoints.Name = "TBoxAvgDataPoints";
     this.TBoxAvgDataPoints.Size = new System.Drawing.Size(202, 20);
     this.TBoxAvgDataPoints.TabIndex = 199;
     this.TBoxAvgDataPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
     // 
     // LabelAvgDataPoints
     // 
     this.LabelAvgDataPoints.Location = new System.Drawing.Point(15, 270);
     this.LabelAvgDataPoints.Name = "LabelAvgDataPoints";
     this.LabelAvgDataPoints.Size = new System.Drawing.Size(191, 23);
     this.LabelAvgDataPoints.TabIndex = 200;
     this.LabelAvgDataPoints.Text = "Ilość punktów uśredniania danych";
     this.LabelAvgDataPoints.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
     // 
     // ChBoxAvgData
     // 
     this.ChBoxAvgData.AutoSize = true;
     this.ChBoxAvgData.Location = new System.Drawing.Point(212, 249);
     this.ChBoxAvgData.Name = "ChBoxAvgData";
     this.ChBoxAvgData.Size = new System.Drawing.Size(185, 17);
     this.ChBoxAvgData.TabIndex = 198;
     this.ChBoxAvgData.Text = "Uśrednianie danych pomiarowych";
     this.ChBoxAvgData.UseVisualStyleBackColor = true;
     this.ChBoxAvgData.CheckedChanged += new System.EventHandler(this.OnAvgDataCheckedChange);
     // 
     // FuelMainParamsCanv
     // 
     this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
     this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
     this.Controls.Add(this.TBoxAvgDataPoints);
     this.Controls.Add(this.LabelAvgDataPoints);
     this.Controls.Add(this.ChBoxAvgData);
     this.Controls.Add(this.LabelCavityMinSpeedUnit);
     this.Controls.Add(this.TBoxCavityMinSpeed);
     this.Controls.Add(this.LabelCavityMinSpeed);
     this.Controls.Add(this.LabelAvgPerUnit);
     this.Controls.Add(this.TBoxAvgPerSeconds);
     this.Controls.Add(this.LabelAvgPerSeconds);
     this.Controls.Add(this.ChBoxAvgPeripheral);
     this.Controls.Add(this.LabelMaxChangeSpeedUnit);
     this.Controls.Add(this.TBoxMaxChangeSpeed);
     this.Controls.Add(this.LabelMaxChangeSpeed);
     this.Controls.Add(this.LabelMinChangeSpeedUnit);
     this.Controls.Add(this.TBoxMinChangeSpeed);
     this.Controls.Add(this.LabelMinChangeSpeed);
     this.Controls.Add(this.TBoxLevelAccuracy);
     this.Controls.Add(this.LabelLevelAccuracy);
     this.Controls.Add(this.TBoxLevelSize);
     this.Controls.Add(this.LabelLevelSize);
     this.Controls.Add(this.LabelThresholdUnit);
     this.Controls.Add(this.TBoxChangeThreshold);
     this.Controls.Add(this.LabelChangeThreshold);
     this.Controls.Add(this.TBoxChangePoints);
     this.Controls.Add(this.LabelChangePoints);
     this.Name = "FuelMainParamsCanv";
     this.Size = new System.Drawing.Size(536, 302);
     this.ResumeLayout(false);
     this.PerformLayout();

    }
   #endregion


   /// <summary>
   /// Explicit ICanvas member that forwards to Control.Name, so callers using the interface rename
   /// the control itself.
   /// </summary>
   string ICanvas.Name 
    {
     get { return Name;  } 
     set { this.Name = value; }
    }

  }
}
