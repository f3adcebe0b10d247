/*
 * Edits the compensation coefficient and offset stored in a sensor's connection-info XML. After
 * construction, Initcontent must be called to parse mBaseSensor.ConnInfo into the nested
 * SondCompensationXmlConnInfo and fill the two text boxes. Until then mParams is null and
 * GetXmlParams cannot run. The OK handler closes the dialog only when each box is empty or parses
 * as a number. GetXmlParams then turns the boxes back into nullable values and writes them into
 * the same parsed XML.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using System.Xml;
using System.Xml.XPath;
using Torlafen.CommonComp;

namespace Torlafen.Devices
{
  public class FEditRCS_SondCompensation : CFBaseForm, ILocalizable
  {
    private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
    private System.Windows.Forms.TextBox TBoxComp;
    private Torlafen.Kernel.BevelLine BLineComp;
    private System.Windows.Forms.TextBox TBoxOffset;
    private System.Windows.Forms.Label LabelComp;
    private System.Windows.Forms.Label LabelOffset;
    private BaseSensor mBaseSensor;
    /// <summary>
    /// This is created by Initcontent, not by the constructor. SetupContent reads the parsed
    /// connection info it holds, and GetXmlParams rewrites it.
    /// </summary>
    private SondCompensationXmlConnInfo mParams;
    private System.ComponentModel.IContainer components = null;

    public FEditRCS_SondCompensation(BaseSensor s)
    {
      InitializeComponent();
      mBaseSensor = s;
      Localize();
    }

    #region Public

    public void Initcontent()
    {
      mParams = new SondCompensationXmlConnInfo(mBaseSensor.ConnInfo);
      SetupContent();
    } 

    public void Localize()
    {
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["Devices.FEditRCS_SondCompensationTitle"];
        this.BLineComp.Text = LC.Localizer["Devices.BLineComp"];
        this.LabelComp.Text = LC.Localizer["Devices.CompensCoefficient"];
        this.LabelOffset.Text = LC.Localizer["Devices.CompensOffset"];
      }
    }

    #endregion
    #region Private

    /// <summary>
    /// Setting DialogResult to None keeps a modal dialog open, so invalid input leaves the user on
    /// the form to correct it.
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

    private void OnCancelBtnClick(object sender, System.EventArgs e)
    {}
    
    public string GetXmlParams()
    {
      return mParams.GetConnInfo(GetCompensationCoefficient(), GetCompensationOffset());
    }

    /// <summary>
    /// A missing attribute yields null and shows as an empty box, which GetXmlParams later turns
    /// back into an absent attribute.
    /// </summary>
    private void SetupContent()
    {
      double? cc = mParams.GetCompensationCoefficient();
      double? co = mParams.GetCompensationOffset();

      if(cc != null)
        TBoxComp.Text = cc.Value.ToString();
      else
        TBoxComp.Text = "";

      if (co != null)
        TBoxOffset.Text = co.Value.ToString();
      else
        TBoxOffset.Text = "";
    }

    
    /// <summary>
    /// A box that is empty or holds only whitespace is accepted and means no value. Only non-empty
    /// text that Double.TryParse rejects shows the warning. For example, "" passes, while "2.5abc"
    /// fails, and checking stops at the first bad box.
    /// </summary>
    private bool CheckData()
    {
      double comp = 0;
      if (!String.IsNullOrEmpty(TBoxComp.Text.Trim()) && !Double.TryParse(TBoxComp.Text.Trim(), out comp))
      {
        TorlafenMessageBox.Show("Niepoprawna wartość", "Uwaga", MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }

      double offset = 0;
      if (!String.IsNullOrEmpty(TBoxOffset.Text.Trim()) && !Double.TryParse(TBoxOffset.Text.Trim(), out offset))
      {
        TorlafenMessageBox.Show("Niepoprawna wartość", "Uwaga", MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      
      return true;
    }
    
    /// <summary>
    /// Returns null for an empty box, which GetConnInfo treats as removing the attribute. CheckData
    /// must already have rejected non-numeric text, because such text would also become null here.
    /// </summary>
    private double? GetCompensationCoefficient()
    {
      double cc;
      if (Double.TryParse(TBoxComp.Text.Trim(), out cc))
        return cc;
      else
        return null;
    }

    /// <summary>
    /// Follows the same rule as the coefficient: the trimmed text is parsed with Double.TryParse,
    /// and the result is null when it does not parse.
    /// </summary>
    private double? GetCompensationOffset()
    {
      double co;
      if (Double.TryParse(TBoxOffset.Text.Trim(), out co))
        return co;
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
      this.TBoxComp = new System.Windows.Forms.TextBox();
      this.BLineComp = new Torlafen.Kernel.BevelLine();
      this.TBoxOffset = new System.Windows.Forms.TextBox();
      this.LabelComp = new System.Windows.Forms.Label();
      this.LabelOffset = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // okCancelLogo1
      // 
      this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.okCancelLogo1.Location = new System.Drawing.Point(0, 112);
      this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.okCancelLogo1.Name = "okCancelLogo1";
      this.okCancelLogo1.Size = new System.Drawing.Size(329, 48);
      this.okCancelLogo1.TabIndex = 1;
      this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnOkBtnClick);
      this.okCancelLogo1.ClickCancel += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnCancelBtnClick);
      // 
      // TBoxComp
      // 
      this.TBoxComp.Location = new System.Drawing.Point(171, 39);
      this.TBoxComp.MaxLength = 15;
      this.TBoxComp.Name = "TBoxComp";
      this.TBoxComp.Size = new System.Drawing.Size(56, 20);
      this.TBoxComp.TabIndex = 191;
      this.TBoxComp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // BLineComp
      // 
      this.BLineComp.Angle = 90;
      this.BLineComp.Dock = System.Windows.Forms.DockStyle.Top;
      this.BLineComp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BLineComp.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineComp.Location = new System.Drawing.Point(0, 0);
      this.BLineComp.Name = "BLineComp";
      this.BLineComp.Size = new System.Drawing.Size(329, 30);
      this.BLineComp.TabIndex = 190;
      this.BLineComp.Text = "--Parametry kompensacji paliwo-temperatura";
      // 
      // TBoxOffset
      // 
      this.TBoxOffset.Location = new System.Drawing.Point(171, 70);
      this.TBoxOffset.MaxLength = 15;
      this.TBoxOffset.Name = "TBoxOffset";
      this.TBoxOffset.Size = new System.Drawing.Size(56, 20);
      this.TBoxOffset.TabIndex = 194;
      this.TBoxOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelComp
      // 
      this.LabelComp.AutoSize = true;
      this.LabelComp.Location = new System.Drawing.Point(67, 43);
      this.LabelComp.Name = "LabelComp";
      this.LabelComp.Size = new System.Drawing.Size(103, 13);
      this.LabelComp.TabIndex = 198;
      this.LabelComp.Text = "---Wsp. kompensacji";
      // 
      // LabelOffset
      // 
      this.LabelOffset.AutoSize = true;
      this.LabelOffset.Location = new System.Drawing.Point(67, 73);
      this.LabelOffset.Name = "LabelOffset";
      this.LabelOffset.Size = new System.Drawing.Size(103, 13);
      this.LabelOffset.TabIndex = 198;
      this.LabelOffset.Text = "---Ofset kompensacji";
      // 
      // FEditRCS_SondCompensation
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(329, 160);
      this.Controls.Add(this.LabelOffset);
      this.Controls.Add(this.LabelComp);
      this.Controls.Add(this.TBoxOffset);
      this.Controls.Add(this.TBoxComp);
      this.Controls.Add(this.BLineComp);
      this.Controls.Add(this.okCancelLogo1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FEditRCS_SondCompensation";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "---Kompensacja temperaturowa";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion


    #region private klasy 

    /// <summary>
    /// Reads and writes the two compensation attributes through the XmlConnInfo base, whose parsed
    /// document is exposed as Doc.
    /// </summary>
    class SondCompensationXmlConnInfo : XmlConnInfo
    {
      public SondCompensationXmlConnInfo(string xmlText)
        : base(xmlText)
      {}

      /// <summary>
      /// Both getters pass the raw attribute text to Xml.ConvertToMyDouble, so whether they return
      /// null or a number depends on that conversion.
      /// </summary>
      public double? GetCompensationCoefficient()
      {
        return Xml.ConvertToMyDouble(GetStringValue("compensationCoefficient"));
      }

      public double? GetCompensationOffset()
      {
        return Xml.ConvertToMyDouble(GetStringValue("compensationOffset"));
      }

      /// <summary>
      /// Both attributes are always deleted first so that a cleared field does not leave its old
      /// value behind. For example, with a stored coefficient of 1.2 and offset of 3, clearing the
      /// offset saves only the coefficient. If both fields are null, the XML is returned without
      /// either attribute.
      /// </summary>
      public string GetConnInfo(double? cc, double? co)
      {
        DelAttribute("compensationCoefficient");
        DelAttribute("compensationOffset");

        if (cc != null)
          AddAttribute("compensationCoefficient", cc.Value);
        if (co != null)
          AddAttribute("compensationOffset", co.Value);

        return Doc.OuterXml;
      }
    }

    #endregion

  }
}
