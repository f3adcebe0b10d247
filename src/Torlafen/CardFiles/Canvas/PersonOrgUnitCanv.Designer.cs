namespace Torlafen.CardFiles.Canvas
{
  partial class PersonOrgUnitCanv
  {
    private System.ComponentModel.IContainer components;
    public DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxAppoint;
    public Torlafen.CommonComp.ComboTreeUnits ComboBoxUnit;
    private System.Windows.Forms.Label LabelAppoint;
    private System.Windows.Forms.Label LabelUnit;
    private System.Windows.Forms.Button BtnAppointments;
    public System.Windows.Forms.CheckBox CHB_PrivRoutesPermission;
    public Torlafen.CommonComp.ComboMPK comboMPK1;
    private System.Windows.Forms.Button BtnMPK;
    private System.Windows.Forms.Label LabelMPK;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.ComboBoxAppoint = new DevComponents.DotNetBar.Controls.ComboBoxEx();
      this.LabelAppoint = new System.Windows.Forms.Label();
      this.LabelUnit = new System.Windows.Forms.Label();
      this.BtnAppointments = new System.Windows.Forms.Button();
      this.ComboBoxUnit = new Torlafen.CommonComp.ComboTreeUnits(this.components);
      this.CHB_PrivRoutesPermission = new System.Windows.Forms.CheckBox();
      this.comboMPK1 = new Torlafen.CommonComp.ComboMPK();
      this.BtnMPK = new System.Windows.Forms.Button();
      this.LabelMPK = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // ComboBoxAppoint
      // 
      this.ComboBoxAppoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ComboBoxAppoint.DisplayMember = "Text";
      this.ComboBoxAppoint.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.ComboBoxAppoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboBoxAppoint.FormattingEnabled = true;
      this.ComboBoxAppoint.ItemHeight = 16;
      this.ComboBoxAppoint.Location = new System.Drawing.Point(204, 76);
      this.ComboBoxAppoint.MaxDropDownItems = 12;
      this.ComboBoxAppoint.Name = "ComboBoxAppoint";
      this.ComboBoxAppoint.Size = new System.Drawing.Size(243, 22);
      this.ComboBoxAppoint.TabIndex = 1;
      // 
      // LabelAppoint
      // 
      this.LabelAppoint.Location = new System.Drawing.Point(31, 76);
      this.LabelAppoint.Name = "LabelAppoint";
      this.LabelAppoint.Size = new System.Drawing.Size(167, 23);
      this.LabelAppoint.TabIndex = 5;
      this.LabelAppoint.Text = "Stanowisko pracy";
      this.LabelAppoint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelUnit
      // 
      this.LabelUnit.Location = new System.Drawing.Point(28, 40);
      this.LabelUnit.Name = "LabelUnit";
      this.LabelUnit.Size = new System.Drawing.Size(170, 23);
      this.LabelUnit.TabIndex = 4;
      this.LabelUnit.Text = "Jednostka organizacyjna";
      this.LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BtnAppointments
      // 
      this.BtnAppointments.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BtnAppointments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnAppointments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BtnAppointments.Location = new System.Drawing.Point(452, 77);
      this.BtnAppointments.Name = "BtnAppointments";
      this.BtnAppointments.Size = new System.Drawing.Size(24, 22);
      this.BtnAppointments.TabIndex = 2;
      this.BtnAppointments.Text = "...";
      this.BtnAppointments.Click += new System.EventHandler(this.OnBtnAppointmentsClick);
      // 
      // ComboBoxUnit
      // 
      this.ComboBoxUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ComboBoxUnit.BackColor = System.Drawing.SystemColors.Window;
      this.ComboBoxUnit.BackgroundStyle.Class = "TextBoxBorder";
      this.ComboBoxUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.ComboBoxUnit.ButtonDropDown.Visible = true;
      this.ComboBoxUnit.ImageIndex = 0;
      this.ComboBoxUnit.LicenseKey = "00000000-0000-0000-0000-000000000000";
      this.ComboBoxUnit.Location = new System.Drawing.Point(204, 42);
      this.ComboBoxUnit.Name = "ComboBoxUnit";
      this.ComboBoxUnit.SelectedUnit = null;
      this.ComboBoxUnit.SelectedUnitId = -1;
      this.ComboBoxUnit.Size = new System.Drawing.Size(272, 23);
      this.ComboBoxUnit.TabIndex = 0;
      this.ComboBoxUnit.ThemeAware = true;
      // 
      // CHB_PrivRoutesPermission
      // 
      this.CHB_PrivRoutesPermission.AutoSize = true;
      this.CHB_PrivRoutesPermission.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.CHB_PrivRoutesPermission.Location = new System.Drawing.Point(76, 108);
      this.CHB_PrivRoutesPermission.Name = "CHB_PrivRoutesPermission";
      this.CHB_PrivRoutesPermission.Size = new System.Drawing.Size(143, 17);
      this.CHB_PrivRoutesPermission.TabIndex = 7;
      this.CHB_PrivRoutesPermission.Text = "Zgoda na trasy prywatne";
      this.CHB_PrivRoutesPermission.UseVisualStyleBackColor = true;
      // 
      // comboMPK1
      // 
      this.comboMPK1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.comboMPK1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
      this.comboMPK1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
      this.comboMPK1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      this.comboMPK1.DisplayMember = "Text";
      this.comboMPK1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.comboMPK1.DropDownHeight = 150;
      this.comboMPK1.DropDownWidth = 300;
      this.comboMPK1.FormattingEnabled = true;
      this.comboMPK1.IntegralHeight = false;
      this.comboMPK1.ItemHeight = 14;
      this.comboMPK1.Location = new System.Drawing.Point(204, 141);
      this.comboMPK1.MaxDropDownItems = 25;
      this.comboMPK1.MPK = null;
      this.comboMPK1.Name = "comboMPK1";
      this.comboMPK1.Size = new System.Drawing.Size(243, 20);
      this.comboMPK1.Sorted = true;
      this.comboMPK1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.comboMPK1.TabIndex = 41;
      // 
      // BtnMPK
      // 
      this.BtnMPK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnMPK.Location = new System.Drawing.Point(452, 139);
      this.BtnMPK.Name = "BtnMPK";
      this.BtnMPK.Size = new System.Drawing.Size(24, 22);
      this.BtnMPK.TabIndex = 40;
      this.BtnMPK.Text = "...";
      this.BtnMPK.UseVisualStyleBackColor = true;
      this.BtnMPK.Click += new System.EventHandler(this.BtnMPK_Click);
      // 
      // LabelMPK
      // 
      this.LabelMPK.BackColor = System.Drawing.Color.Transparent;
      this.LabelMPK.Location = new System.Drawing.Point(24, 143);
      this.LabelMPK.Name = "LabelMPK";
      this.LabelMPK.Size = new System.Drawing.Size(174, 15);
      this.LabelMPK.TabIndex = 39;
      this.LabelMPK.Text = "Centrum kosztów MPK";
      this.LabelMPK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PersonOrgUnitCanv
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.comboMPK1);
      this.Controls.Add(this.BtnMPK);
      this.Controls.Add(this.LabelMPK);
      this.Controls.Add(this.CHB_PrivRoutesPermission);
      this.Controls.Add(this.BtnAppointments);
      this.Controls.Add(this.ComboBoxAppoint);
      this.Controls.Add(this.ComboBoxUnit);
      this.Controls.Add(this.LabelAppoint);
      this.Controls.Add(this.LabelUnit);
      this.Name = "PersonOrgUnitCanv";
      this.Size = new System.Drawing.Size(546, 275);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
