/*
 * Edits the ignition-filtering flag in a sensor's XML parameters. The constructor parses the given
 * XML into XmlSensorParams and ticks the check box when the stored filtering value is above zero.
 * MembersToXml hands the check box state back to that same parser object to produce the XML to
 * save.
 */
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.CommonComp;



namespace Torlafen.Devices
{
  public class FEditFuelCAN : System.Windows.Forms.Form
  {
    private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
    private System.Windows.Forms.CheckBox ChBFilteringByIgnition;
    private Torlafen.Kernel.BevelLine BLine;
    private XmlSensorParams mParamsXml;
    private System.ComponentModel.IContainer components = null;

    public FEditFuelCAN(string xml)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      mParamsXml = new XmlSensorParams(xml);
      FillCtrls();

    }

   

    #region Public

    /// <summary>
    /// Reads the check box as it is at the moment of the call.
    /// </summary>
    public string MembersToXml()
    {
      
      return mParamsXml.FilteringByIgnitionToXml(this.ChBFilteringByIgnition.Checked);
    }
   

    #endregion

    #region Private

    private void FillCtrls()
    {
      // Any value above zero counts as on, so 1 or 5 ticks the box, while zero or a negative value
      // leaves it clear.
      this.ChBFilteringByIgnition.Checked = mParamsXml.GetFilteringByIgnition() > 0 ? true : false;

     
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
      this.ChBFilteringByIgnition = new System.Windows.Forms.CheckBox();
      this.BLine = new Torlafen.Kernel.BevelLine();
      this.SuspendLayout();
      // 
      // okCancelLogo1
      // 
      this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.okCancelLogo1.Location = new System.Drawing.Point(0, 76);
      this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.okCancelLogo1.Name = "okCancelLogo1";
      this.okCancelLogo1.Size = new System.Drawing.Size(400, 48);
      this.okCancelLogo1.TabIndex = 2;
      // 
      // ChBFilteringByIgnition
      // 
      this.ChBFilteringByIgnition.AutoSize = true;
      this.ChBFilteringByIgnition.Location = new System.Drawing.Point(24, 39);
      this.ChBFilteringByIgnition.Name = "ChBFilteringByIgnition";
      this.ChBFilteringByIgnition.Size = new System.Drawing.Size(140, 17);
      this.ChBFilteringByIgnition.TabIndex = 189;
      this.ChBFilteringByIgnition.Text = "Filtrowanie przez zapłon";
      this.ChBFilteringByIgnition.UseVisualStyleBackColor = true;
      // 
      // BLine
      // 
      this.BLine.Angle = 90;
      this.BLine.Dock = System.Windows.Forms.DockStyle.Top;
      this.BLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BLine.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLine.Location = new System.Drawing.Point(0, 0);
      this.BLine.Name = "BLine";
      this.BLine.Size = new System.Drawing.Size(400, 30);
      this.BLine.TabIndex = 188;
      this.BLine.Text = "Paliwo CAN";
      // 
      // FEditFuelCAN
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(400, 124);
      this.Controls.Add(this.ChBFilteringByIgnition);
      this.Controls.Add(this.BLine);
      this.Controls.Add(this.okCancelLogo1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FEditFuelCAN";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Edycja czujnika Paliwo-CAN";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    
  }
}
