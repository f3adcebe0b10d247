/*
 * Edit panel for a binary calibration, which holds a single threshold. The constructor builds the
 * controls and sets the localized texts. It then loads the current calibration from the given
 * string through XMLCalibBinary into the text box. Typing sets a change flag. GetContent reads
 * that flag and either returns the loaded XML untouched or appends a new calibration with the
 * typed threshold and returns the rebuilt root node.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Devices
{
  public class CanvCalibBinary : UserControl, ICalibCanvas, ILocalizable
  {
    private ParamTypes         mParamType;
    private CalibrationType    mCalibType;
    private XMLCalibBinary     mXmlCalib;
    /// <summary>
    /// Typing in the threshold box sets this flag. It is cleared after loading so that filling the
    /// box from the file is not taken as a user change.
    /// </summary>
    private bool               mChangesExist = false;
    private BaseSensor         mSensor;

    private IContainer         components = null;
    private TextBox            TBoxThreshold;
    private Label              LabelThreshold;
    private BevelLine          BevelLineCalibType;

    public CanvCalibBinary(ParamTypes pt, CalibrationType ct, string calib, BaseSensor sensor)
    {
      InitializeComponent();
      Localize();
      mParamType = pt;
      mCalibType = ct;
      mSensor = sensor;
      FillCalibCtrl(calib);
    }

    public void FillCalibCtrl(string calib)
    {
      mXmlCalib = new XMLCalibBinary(calib, mParamType, mCalibType, mSensor);
      BinaryOneCalib calibItem = mXmlCalib.FindActualCalib();
      if (calibItem == null) return;         // Jeśli plik nie istnieje lub nie posiada właściwego węzła to zostaw puste okno do wpisania kalibracji
      TBoxThreshold.Text = calibItem.Threshold.ToString();
      // Setting Text above raises TextChanged, which sets the flag. Without this reset, an
      // unchanged calibration would be saved as a new one.
      mChangesExist = false;
    }

    public void Localize()
    {
      BevelLineCalibType.Text = CalibTypesNames.Dict[CalibrationType.Binary].ToString();
      LabelThreshold.Text = LC.Localizer["Devices.LabelThreshold"];
    }

    public string MenuItemName 
      { get { return MOParamTypes.Dict[mParamType]; } }

    public XmlNode GetContent(out bool readError)
    {
      if (!mChangesExist)                          // Jeśli nie wprowadzono zmian to nie pozwól na nadpisanie pliku
      {
        readError = false;
        return mXmlCalib.GetLocalRootNode(mChangesExist);
      }

      // The new entry is marked new and unused and is stamped with the current UTC time. If the
      // threshold does not parse as a double, an error box names the field and null is returned
      // with readError set.
      BinaryOneCalib calibItem = new BinaryOneCalib();
      calibItem.NewCalib = true;
      calibItem.Used = false;
      calibItem.CalibDate = Torlafen.Kernel.AGS.Servers.NowUTC;
      // The text box limits input to 7 characters, so a value such as "12.3456" is the longest
      // accepted.
      calibItem.Threshold = Xml.ConvertToMyDouble(TBoxThreshold.Text);
      if (!calibItem.Threshold.HasValue)
      {
        ReadErrorBox(LC.Localizer["Devices.LabelThreshold"]);
        readError = true;
        return null;
      }
      // The new entry is appended after the loaded calibrations, and the root node is rebuilt with
      // the change flag set.
      mXmlCalib.CalibsList.Add(calibItem);
      readError = false;
      return mXmlCalib.GetLocalRootNode(mChangesExist);
    }
    public ParamTypes Param
      { get { return mParamType; } }

    /// <summary>
    /// The field name is inserted into the localized message together with the parameter's menu
    /// name.
    /// </summary>
    public void ReadErrorBox(string field)
    {
      TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.CalibReadError2"], MenuItemName, field), LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
    }

    #region ICalibCanvas Members
    string Kernel.ICalibCanvas.Name
    {
      get
      {
        return this.Name;
      }
      set
      {
        this.Name = value;
      }
    }
    #endregion

    private void TBoxThreshold_TextChanged(object sender, EventArgs e)
    { mChangesExist = true; }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.TBoxThreshold      = new TextBox();
      this.LabelThreshold     = new Label();
      this.BevelLineCalibType = new BevelLine();
      this.SuspendLayout();
      // 
      // TBoxThreshold
      // 
      this.TBoxThreshold.Location = new Point(164, 34);
      this.TBoxThreshold.MaxLength = 7;
      this.TBoxThreshold.Name = "TBoxThreshold";
      this.TBoxThreshold.Size = new Size(64, 20);
      this.TBoxThreshold.TabIndex = 0;
      this.TBoxThreshold.TextChanged += new EventHandler(this.TBoxThreshold_TextChanged);
      // 
      // LabelThreshold
      // 
      this.LabelThreshold.Location = new Point(3, 38);
      this.LabelThreshold.Name = "LabelThreshold";
      this.LabelThreshold.Size = new Size(155, 13);
      this.LabelThreshold.TabIndex = 1;
      this.LabelThreshold.Text = "Threshold";
      this.LabelThreshold.TextAlign = ContentAlignment.MiddleRight;
      // 
      // BevelLineCalibType
      // 
      this.BevelLineCalibType.Angle = 90;
      this.BevelLineCalibType.Dock = DockStyle.Top;
      this.BevelLineCalibType.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      this.BevelLineCalibType.ForeColor = Color.DarkBlue;
      this.BevelLineCalibType.Location = new Point(0, 0);
      this.BevelLineCalibType.Name = "BevelLineCalibType";
      this.BevelLineCalibType.Size = new Size(267, 30);
      this.BevelLineCalibType.TabIndex = 2;
      this.BevelLineCalibType.Text = "Calib type";
      // 
      // CanvCalibBinary
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.BevelLineCalibType);
      this.Controls.Add(this.TBoxThreshold);
      this.Controls.Add(this.LabelThreshold);
      this.Name = "CanvCalibBinary";
      this.Size = new Size(267, 96);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

  }
}
