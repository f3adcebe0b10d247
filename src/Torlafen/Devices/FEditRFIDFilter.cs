/*
 * Loads the keepingDelayPeriod value from a sensor's Params XML into a checkbox and a seconds text
 * box, checks the input on OK, and writes the value back as XML. Callers construct the form, call
 * Initcontent, show it, then read GetXmlParams. The checkbox state is the shared switch: it drives
 * whether the text box is editable, whether CheckData demands an integer, and whether
 * GetKeepingTime returns a value or null. mParams is the one XML document read in Initcontent and
 * edited in GetRFIDFilterString.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using System.Xml.XPath;
using Torlafen.CommonComp;

namespace Torlafen.Devices
{
  /// <summary>
  /// Dialog for the RFID tag hold-time filter. The filter counts as on exactly when
  /// keepingDelayPeriod has a value.
  /// </summary>
  public class FEditRFIDFilter : CFBaseForm, ILocalizable
  {
    private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
    private Torlafen.Kernel.BevelLine BLineRFIDFilter;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox TBoxKeepingTime;
    private System.Windows.Forms.Label LKeepingTime;
    private BaseSensor mBaseSensor;
    /// <summary>
    /// Built in Initcontent from the sensor's Params text, then read by SetupContent and changed by
    /// GetXmlParams.
    /// </summary>
    private RFIDSensorParams mParams;
    private System.Windows.Forms.CheckBox ChBoxFilterActive;
    private System.ComponentModel.IContainer components = null;

    public FEditRFIDFilter(BaseSensor s)
    {
      InitializeComponent();
      mBaseSensor = s;
      // Runs after InitializeComponent so that the designer texts are replaced. If LC.Localizer is
      // null, the designer texts stay.
      Localize();
    }

    #region Public

    /// <summary>
    /// Must be called before GetXmlParams. The grey colour is set here because assigning Checked =
    /// false to an unchecked box raises no CheckedChanged, so the handler would never set it.
    /// </summary>
    public void Initcontent()
    {
      mParams = new RFIDSensorParams(mBaseSensor.Params);
      TBoxKeepingTime.BackColor = AGS.Const.TextBoxBgColor;
      SetupContent();
    } 

    public void Localize()
    {
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["Devices.EditRFIDFilterTitle"];
        BLineRFIDFilter.Text = LC.Localizer["Devices.RFIDFilterLabel"];
        ChBoxFilterActive.Text = LC.Localizer["Devices.RFIDFilterActiveLabel"];
        LKeepingTime.Text = LC.Localizer["Devices.RFIDKeepingTimeFilter"];
      }
    }

    #endregion
    
    #region Private

    /// <summary>
    /// CheckData has already shown its error message by the time this sets DialogResult.None.
    /// </summary>
    private void OnOkBtnClick(object sender, System.EventArgs e)
    {
      if (CheckData())
      {
         this.DialogResult = DialogResult.OK;
        Close();
      }
      else
        this.DialogResult = DialogResult.None;
    }

    /// <summary>
    /// Unchecking clears the text so that GetKeepingTime returns null. Checking with an empty box
    /// puts in a default of 30, shown next to the "s" unit label.
    /// </summary>
    private void OnChBoxFilterActiveChange(object sender, EventArgs e)
    {
      // The time can be edited only while the filter is on. When it is off, the box stays visible
      // but read-only.
      TBoxKeepingTime.ReadOnly = !ChBoxFilterActive.Checked;
      if (ChBoxFilterActive.Checked == false)
      {
        TBoxKeepingTime.BackColor = AGS.Const.TextBoxBgColor;
        TBoxKeepingTime.Text = "";
      }
      else
      {
        TBoxKeepingTime.BackColor = System.Drawing.SystemColors.Window;
        if(String.IsNullOrEmpty(TBoxKeepingTime.Text))
          TBoxKeepingTime.Text = "30";
      }
    }
    
    public string GetXmlParams()
    {
      // Reads the controls at call time. The result is the Params XML with keepingDelayPeriod set
      // to the typed number, or with the attribute removed when the filter is off.
      return mParams.GetRFIDFilterString(GetKeepingTime());
    }

    private void SetupContent()
    {
      int? keepingTimeVal = mParams.GetKeepingTimeValue();
      
      if (keepingTimeVal != null)
      {
        // This raises OnChBoxFilterActiveChange, which may put in 30. The next line then
        // overwrites it with the stored value.
        ChBoxFilterActive.Checked = true;
        // Stored value 45 gives a checked box showing "45" rather than the default "30".
        TBoxKeepingTime.Text = keepingTimeVal.Value.ToString();
      }
      else
      {
        ChBoxFilterActive.Checked = false;
        TBoxKeepingTime.Text = "";
      }
    }
    
    /// <summary>
    /// An integer is required only while the filter is on. MaxLength 4 limits input to four
    /// characters, for example at most 9999.
    /// </summary>
    private bool CheckData()
    {
      int parsedValue;
      // With the filter off the text is not parsed. With it on, " 45 " passes after trimming, "-5"
      // passes because TryParse accepts a sign, and "abc" or an empty box fails.
      if (ChBoxFilterActive.Checked && !Int32.TryParse(TBoxKeepingTime.Text.Trim(), out parsedValue))
      {
        TorlafenMessageBox.Show(LC.Localizer["Devices.RFIDKeepingTimeFail"], LC.Localizer["Devices.EditRFIDFilterTitle"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      return true;
    }
    
    private int? GetKeepingTime()
    {
      int keepingTimeValue;
      // Uses the same test as CheckData, so after a passed check an enabled filter always yields
      // its number. With the filter off, any leftover text is ignored and null is returned.
      if (ChBoxFilterActive.Checked && Int32.TryParse(TBoxKeepingTime.Text.Trim(), out keepingTimeValue))
        return keepingTimeValue;
      else
        return null;
    }

    #endregion

   protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
      this.BLineRFIDFilter = new Torlafen.Kernel.BevelLine();
      this.label1 = new System.Windows.Forms.Label();
      this.TBoxKeepingTime = new System.Windows.Forms.TextBox();
      this.LKeepingTime = new System.Windows.Forms.Label();
      this.ChBoxFilterActive = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // okCancelLogo1
      // 
      this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.okCancelLogo1.Location = new System.Drawing.Point(0, 100);
      this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.okCancelLogo1.Name = "okCancelLogo1";
      this.okCancelLogo1.Size = new System.Drawing.Size(326, 48);
      this.okCancelLogo1.TabIndex = 2;
      this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnOkBtnClick);
      // 
      // BLineRFIDFilter
      // 
      this.BLineRFIDFilter.Angle = 90;
      this.BLineRFIDFilter.Dock = System.Windows.Forms.DockStyle.Top;
      this.BLineRFIDFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BLineRFIDFilter.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineRFIDFilter.Location = new System.Drawing.Point(0, 0);
      this.BLineRFIDFilter.Name = "BLineRFIDFilter";
      this.BLineRFIDFilter.Size = new System.Drawing.Size(326, 30);
      this.BLineRFIDFilter.TabIndex = 191;
      this.BLineRFIDFilter.Text = "--Ustawienia filtrowania pastylki";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(273, 65);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(12, 13);
      this.label1.TabIndex = 198;
      this.label1.Text = "s";
      // 
      // TBoxKeepingTime
      // 
      this.TBoxKeepingTime.Location = new System.Drawing.Point(211, 62);
      this.TBoxKeepingTime.MaxLength = 4;
      this.TBoxKeepingTime.Name = "TBoxKeepingTime";
      this.TBoxKeepingTime.Size = new System.Drawing.Size(56, 20);
      this.TBoxKeepingTime.TabIndex = 197;
      this.TBoxKeepingTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LKeepingTime
      // 
      this.LKeepingTime.AutoSize = true;
      this.LKeepingTime.Location = new System.Drawing.Point(28, 65);
      this.LKeepingTime.Name = "LKeepingTime";
      this.LKeepingTime.Size = new System.Drawing.Size(168, 13);
      this.LKeepingTime.TabIndex = 199;
      this.LKeepingTime.Text = "--Czas podtrzymania stanu pastylki";
      // 
      // ChBoxFilterActive
      // 
      this.ChBoxFilterActive.AutoSize = true;
      this.ChBoxFilterActive.Location = new System.Drawing.Point(12, 36);
      this.ChBoxFilterActive.Name = "ChBoxFilterActive";
      this.ChBoxFilterActive.Size = new System.Drawing.Size(201, 17);
      this.ChBoxFilterActive.TabIndex = 200;
      this.ChBoxFilterActive.Text = "-- Włącz filtrowanie wartości czujnika";
      this.ChBoxFilterActive.UseVisualStyleBackColor = true;
      this.ChBoxFilterActive.CheckedChanged += new System.EventHandler(this.OnChBoxFilterActiveChange);
      // 
      // FEditRFIDFilter
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(326, 148);
      this.Controls.Add(this.ChBoxFilterActive);
      this.Controls.Add(this.LKeepingTime);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.TBoxKeepingTime);
      this.Controls.Add(this.BLineRFIDFilter);
      this.Controls.Add(this.okCancelLogo1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FEditRFIDFilter";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "FEditRFIDFilter";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

        #region private klasy

        class RFIDSensorParams : XmlSensorParams
        {
      public RFIDSensorParams(string xmlText)
        : base(xmlText)
      { }
      
      public int? GetKeepingTimeValue()
      {
        // A null result here is what SetupContent shows as an unchecked, empty filter.
        return GetParamValueNull("keepingDelayPeriod");
      }
      
      /// <summary>
      /// Null returns the XML without the attribute. Otherwise the old attribute is replaced, so
      /// only one keepingDelayPeriod remains.
      /// </summary>
      public string GetRFIDFilterString(int? keepingTime)
      {
        DelAttribute("keepingDelayPeriod");
        if (keepingTime == null)
          return Doc.OuterXml;

        AddAttribute("keepingDelayPeriod", keepingTime.Value);

        return Doc.OuterXml;
      }

    }

    #endregion
    
  }
}
