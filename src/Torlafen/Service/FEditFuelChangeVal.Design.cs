/*
 * Builds the dialog's layout: a right-aligned text box for the new value sits between a caption
 * label and a unit label, with an OK/Cancel strip docked at the bottom whose OK click goes to
 * OnBtnOkClick. Dispose releases the designer container before the base form.
 */
namespace Torlafen.Service
{
  partial class FEditFuelChangeVal
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
      this.LabelNewChengeValue = new System.Windows.Forms.Label();
      this.LabelNewChangeValueUnit = new System.Windows.Forms.Label();
      this.TBoxNewChangeValue = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // okCancelLogo1
      // 
      this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.okCancelLogo1.Location = new System.Drawing.Point(0, 87);
      this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.okCancelLogo1.Name = "okCancelLogo1";
      this.okCancelLogo1.Size = new System.Drawing.Size(375, 48);
      this.okCancelLogo1.TabIndex = 1;
      this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnBtnOkClick);
      // 
      // LabelNewChengeValue
      // 
      this.LabelNewChengeValue.Location = new System.Drawing.Point(8, 30);
      this.LabelNewChengeValue.Name = "LabelNewChengeValue";
      this.LabelNewChengeValue.Size = new System.Drawing.Size(155, 23);
      this.LabelNewChengeValue.TabIndex = 168;
      this.LabelNewChengeValue.Text = "-Nowa wartość zmiany paliwa";
      this.LabelNewChengeValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelNewChangeValueUnit
      // 
      this.LabelNewChangeValueUnit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.LabelNewChangeValueUnit.Location = new System.Drawing.Point(320, 30);
      this.LabelNewChangeValueUnit.Name = "LabelNewChangeValueUnit";
      this.LabelNewChangeValueUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelNewChangeValueUnit.TabIndex = 215;
      this.LabelNewChangeValueUnit.Text = "[l]";
      this.LabelNewChangeValueUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxNewChangeValue
      // 
      this.TBoxNewChangeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
              | System.Windows.Forms.AnchorStyles.Right)));
      this.TBoxNewChangeValue.BackColor = System.Drawing.SystemColors.Window;
      this.TBoxNewChangeValue.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxNewChangeValue.Location = new System.Drawing.Point(169, 32);
      this.TBoxNewChangeValue.MaxLength = 50;
      this.TBoxNewChangeValue.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxNewChangeValue.Name = "TBoxNewChangeValue";
      this.TBoxNewChangeValue.Size = new System.Drawing.Size(145, 20);
      this.TBoxNewChangeValue.TabIndex = 214;
      this.TBoxNewChangeValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // FEditFuelChangeVal
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(375, 135);
      this.Controls.Add(this.LabelNewChangeValueUnit);
      this.Controls.Add(this.TBoxNewChangeValue);
      this.Controls.Add(this.LabelNewChengeValue);
      this.Controls.Add(this.okCancelLogo1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FEditFuelChangeVal";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "FEdit";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private CommonComp.OkCancelLogo okCancelLogo1;
    private System.Windows.Forms.Label LabelNewChengeValue;
    private System.Windows.Forms.Label LabelNewChangeValueUnit;
    private System.Windows.Forms.TextBox TBoxNewChangeValue;
  }
}
