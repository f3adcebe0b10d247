namespace Torlafen.RoutePlanning.Sollenia
{
    partial class ImportFilterCanv
    {
        private System.ComponentModel.IContainer components;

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
            this.CBoxDepartment = new System.Windows.Forms.ComboBox();
            this.LabelDepartment = new System.Windows.Forms.Label();
            this.CBoxSeller = new System.Windows.Forms.ComboBox();
            this.LabelSeller = new System.Windows.Forms.Label();
            this.CBoxClientID = new System.Windows.Forms.ComboBox();
            this.LabelClientID = new System.Windows.Forms.Label();
            this.CBoxShortName = new System.Windows.Forms.ComboBox();
            this.LabelShortName = new System.Windows.Forms.Label();
            this.CBoxName = new System.Windows.Forms.ComboBox();
            this.LabelName = new System.Windows.Forms.Label();
            this.CBoxCity = new System.Windows.Forms.ComboBox();
            this.LabelCity = new System.Windows.Forms.Label();
            this.CBoxPostCode = new System.Windows.Forms.ComboBox();
            this.LabelPostCode = new System.Windows.Forms.Label();
            this.CBoxStreet = new System.Windows.Forms.ComboBox();
            this.LabelStreet = new System.Windows.Forms.Label();
            this.CBoxPn = new System.Windows.Forms.ComboBox();
            this.LabelPn = new System.Windows.Forms.Label();
            this.CBoxWt = new System.Windows.Forms.ComboBox();
            this.LabelWt = new System.Windows.Forms.Label();
            this.CBoxSr = new System.Windows.Forms.ComboBox();
            this.LabelSr = new System.Windows.Forms.Label();
            this.CBoxCz = new System.Windows.Forms.ComboBox();
            this.LabelCz = new System.Windows.Forms.Label();
            this.CBoxPt = new System.Windows.Forms.ComboBox();
            this.LabelPt = new System.Windows.Forms.Label();
            this.CBoxSo = new System.Windows.Forms.ComboBox();
            this.LabelSo = new System.Windows.Forms.Label();
            this.CBoxStreetNumber = new System.Windows.Forms.ComboBox();
            this.LStreetNumber = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // CBoxDepartment
            // 
            this.CBoxDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxDepartment.FormattingEnabled = true;
            this.CBoxDepartment.Location = new System.Drawing.Point(135, 14);
            this.CBoxDepartment.MaxDropDownItems = 12;
            this.CBoxDepartment.Name = "CBoxDepartment";
            this.CBoxDepartment.Size = new System.Drawing.Size(142, 21);
            this.CBoxDepartment.TabIndex = 28;
            this.CBoxDepartment.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxDepartment.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelDepartment
            // 
            this.LabelDepartment.Location = new System.Drawing.Point(11, 12);
            this.LabelDepartment.Name = "LabelDepartment";
            this.LabelDepartment.Size = new System.Drawing.Size(118, 23);
            this.LabelDepartment.TabIndex = 27;
            this.LabelDepartment.Text = "label5";
            this.LabelDepartment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxSeller
            // 
            this.CBoxSeller.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxSeller.FormattingEnabled = true;
            this.CBoxSeller.Location = new System.Drawing.Point(135, 68);
            this.CBoxSeller.MaxDropDownItems = 12;
            this.CBoxSeller.Name = "CBoxSeller";
            this.CBoxSeller.Size = new System.Drawing.Size(142, 21);
            this.CBoxSeller.TabIndex = 30;
            this.CBoxSeller.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxSeller.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelSeller
            // 
            this.LabelSeller.Location = new System.Drawing.Point(11, 66);
            this.LabelSeller.Name = "LabelSeller";
            this.LabelSeller.Size = new System.Drawing.Size(118, 23);
            this.LabelSeller.TabIndex = 29;
            this.LabelSeller.Text = "label5";
            this.LabelSeller.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxClientID
            // 
            this.CBoxClientID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxClientID.FormattingEnabled = true;
            this.CBoxClientID.Location = new System.Drawing.Point(135, 122);
            this.CBoxClientID.MaxDropDownItems = 12;
            this.CBoxClientID.Name = "CBoxClientID";
            this.CBoxClientID.Size = new System.Drawing.Size(142, 21);
            this.CBoxClientID.TabIndex = 32;
            this.CBoxClientID.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxClientID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelClientID
            // 
            this.LabelClientID.Location = new System.Drawing.Point(11, 120);
            this.LabelClientID.Name = "LabelClientID";
            this.LabelClientID.Size = new System.Drawing.Size(118, 23);
            this.LabelClientID.TabIndex = 31;
            this.LabelClientID.Text = "label5";
            this.LabelClientID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxShortName
            // 
            this.CBoxShortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxShortName.FormattingEnabled = true;
            this.CBoxShortName.Location = new System.Drawing.Point(135, 149);
            this.CBoxShortName.MaxDropDownItems = 12;
            this.CBoxShortName.Name = "CBoxShortName";
            this.CBoxShortName.Size = new System.Drawing.Size(142, 21);
            this.CBoxShortName.TabIndex = 34;
            this.CBoxShortName.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxShortName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelShortName
            // 
            this.LabelShortName.Location = new System.Drawing.Point(11, 147);
            this.LabelShortName.Name = "LabelShortName";
            this.LabelShortName.Size = new System.Drawing.Size(118, 23);
            this.LabelShortName.TabIndex = 33;
            this.LabelShortName.Text = "label5";
            this.LabelShortName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxName
            // 
            this.CBoxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxName.FormattingEnabled = true;
            this.CBoxName.Location = new System.Drawing.Point(135, 176);
            this.CBoxName.MaxDropDownItems = 12;
            this.CBoxName.Name = "CBoxName";
            this.CBoxName.Size = new System.Drawing.Size(142, 21);
            this.CBoxName.TabIndex = 36;
            this.CBoxName.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelName
            // 
            this.LabelName.Location = new System.Drawing.Point(11, 174);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(118, 23);
            this.LabelName.TabIndex = 35;
            this.LabelName.Text = "label5";
            this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxCity
            // 
            this.CBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxCity.FormattingEnabled = true;
            this.CBoxCity.Location = new System.Drawing.Point(135, 248);
            this.CBoxCity.MaxDropDownItems = 12;
            this.CBoxCity.Name = "CBoxCity";
            this.CBoxCity.Size = new System.Drawing.Size(142, 21);
            this.CBoxCity.TabIndex = 38;
            this.CBoxCity.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxCity.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelCity
            // 
            this.LabelCity.Location = new System.Drawing.Point(11, 246);
            this.LabelCity.Name = "LabelCity";
            this.LabelCity.Size = new System.Drawing.Size(118, 23);
            this.LabelCity.TabIndex = 37;
            this.LabelCity.Text = "label5";
            this.LabelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxPostCode
            // 
            this.CBoxPostCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxPostCode.FormattingEnabled = true;
            this.CBoxPostCode.Location = new System.Drawing.Point(135, 221);
            this.CBoxPostCode.MaxDropDownItems = 12;
            this.CBoxPostCode.Name = "CBoxPostCode";
            this.CBoxPostCode.Size = new System.Drawing.Size(142, 21);
            this.CBoxPostCode.TabIndex = 40;
            this.CBoxPostCode.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxPostCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelPostCode
            // 
            this.LabelPostCode.Location = new System.Drawing.Point(11, 219);
            this.LabelPostCode.Name = "LabelPostCode";
            this.LabelPostCode.Size = new System.Drawing.Size(118, 23);
            this.LabelPostCode.TabIndex = 39;
            this.LabelPostCode.Text = "label5";
            this.LabelPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxStreet
            // 
            this.CBoxStreet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxStreet.FormattingEnabled = true;
            this.CBoxStreet.Location = new System.Drawing.Point(135, 275);
            this.CBoxStreet.MaxDropDownItems = 12;
            this.CBoxStreet.Name = "CBoxStreet";
            this.CBoxStreet.Size = new System.Drawing.Size(142, 21);
            this.CBoxStreet.TabIndex = 42;
            this.CBoxStreet.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxStreet.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelStreet
            // 
            this.LabelStreet.Location = new System.Drawing.Point(11, 273);
            this.LabelStreet.Name = "LabelStreet";
            this.LabelStreet.Size = new System.Drawing.Size(118, 23);
            this.LabelStreet.TabIndex = 41;
            this.LabelStreet.Text = "label5";
            this.LabelStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxPn
            // 
            this.CBoxPn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxPn.FormattingEnabled = true;
            this.CBoxPn.Location = new System.Drawing.Point(430, 14);
            this.CBoxPn.MaxDropDownItems = 12;
            this.CBoxPn.Name = "CBoxPn";
            this.CBoxPn.Size = new System.Drawing.Size(142, 21);
            this.CBoxPn.TabIndex = 44;
            this.CBoxPn.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxPn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelPn
            // 
            this.LabelPn.Location = new System.Drawing.Point(306, 12);
            this.LabelPn.Name = "LabelPn";
            this.LabelPn.Size = new System.Drawing.Size(118, 23);
            this.LabelPn.TabIndex = 43;
            this.LabelPn.Text = "label5";
            this.LabelPn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxWt
            // 
            this.CBoxWt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxWt.FormattingEnabled = true;
            this.CBoxWt.Location = new System.Drawing.Point(430, 41);
            this.CBoxWt.MaxDropDownItems = 12;
            this.CBoxWt.Name = "CBoxWt";
            this.CBoxWt.Size = new System.Drawing.Size(142, 21);
            this.CBoxWt.TabIndex = 46;
            this.CBoxWt.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxWt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelWt
            // 
            this.LabelWt.Location = new System.Drawing.Point(306, 39);
            this.LabelWt.Name = "LabelWt";
            this.LabelWt.Size = new System.Drawing.Size(118, 23);
            this.LabelWt.TabIndex = 45;
            this.LabelWt.Text = "label5";
            this.LabelWt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxSr
            // 
            this.CBoxSr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxSr.FormattingEnabled = true;
            this.CBoxSr.Location = new System.Drawing.Point(430, 68);
            this.CBoxSr.MaxDropDownItems = 12;
            this.CBoxSr.Name = "CBoxSr";
            this.CBoxSr.Size = new System.Drawing.Size(142, 21);
            this.CBoxSr.TabIndex = 48;
            this.CBoxSr.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxSr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelSr
            // 
            this.LabelSr.Location = new System.Drawing.Point(306, 66);
            this.LabelSr.Name = "LabelSr";
            this.LabelSr.Size = new System.Drawing.Size(118, 23);
            this.LabelSr.TabIndex = 47;
            this.LabelSr.Text = "label5";
            this.LabelSr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxCz
            // 
            this.CBoxCz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxCz.FormattingEnabled = true;
            this.CBoxCz.Location = new System.Drawing.Point(430, 95);
            this.CBoxCz.MaxDropDownItems = 12;
            this.CBoxCz.Name = "CBoxCz";
            this.CBoxCz.Size = new System.Drawing.Size(142, 21);
            this.CBoxCz.TabIndex = 50;
            this.CBoxCz.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxCz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelCz
            // 
            this.LabelCz.Location = new System.Drawing.Point(306, 93);
            this.LabelCz.Name = "LabelCz";
            this.LabelCz.Size = new System.Drawing.Size(118, 23);
            this.LabelCz.TabIndex = 49;
            this.LabelCz.Text = "label5";
            this.LabelCz.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxPt
            // 
            this.CBoxPt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxPt.FormattingEnabled = true;
            this.CBoxPt.Location = new System.Drawing.Point(430, 122);
            this.CBoxPt.MaxDropDownItems = 12;
            this.CBoxPt.Name = "CBoxPt";
            this.CBoxPt.Size = new System.Drawing.Size(142, 21);
            this.CBoxPt.TabIndex = 52;
            this.CBoxPt.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxPt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelPt
            // 
            this.LabelPt.Location = new System.Drawing.Point(306, 120);
            this.LabelPt.Name = "LabelPt";
            this.LabelPt.Size = new System.Drawing.Size(118, 23);
            this.LabelPt.TabIndex = 51;
            this.LabelPt.Text = "label5";
            this.LabelPt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxSo
            // 
            this.CBoxSo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxSo.FormattingEnabled = true;
            this.CBoxSo.Location = new System.Drawing.Point(430, 149);
            this.CBoxSo.MaxDropDownItems = 12;
            this.CBoxSo.Name = "CBoxSo";
            this.CBoxSo.Size = new System.Drawing.Size(142, 21);
            this.CBoxSo.TabIndex = 54;
            this.CBoxSo.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxSo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LabelSo
            // 
            this.LabelSo.Location = new System.Drawing.Point(306, 147);
            this.LabelSo.Name = "LabelSo";
            this.LabelSo.Size = new System.Drawing.Size(118, 23);
            this.LabelSo.TabIndex = 53;
            this.LabelSo.Text = "label5";
            this.LabelSo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxStreetNumber
            // 
            this.CBoxStreetNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxStreetNumber.FormattingEnabled = true;
            this.CBoxStreetNumber.Location = new System.Drawing.Point(135, 302);
            this.CBoxStreetNumber.MaxDropDownItems = 12;
            this.CBoxStreetNumber.Name = "CBoxStreetNumber";
            this.CBoxStreetNumber.Size = new System.Drawing.Size(142, 21);
            this.CBoxStreetNumber.TabIndex = 56;
            this.CBoxStreetNumber.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
            this.CBoxStreetNumber.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
            // 
            // LStreetNumber
            // 
            this.LStreetNumber.Location = new System.Drawing.Point(11, 300);
            this.LStreetNumber.Name = "LStreetNumber";
            this.LStreetNumber.Size = new System.Drawing.Size(118, 23);
            this.LStreetNumber.TabIndex = 55;
            this.LStreetNumber.Text = "label5";
            this.LStreetNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ImportFilterCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CBoxStreetNumber);
            this.Controls.Add(this.LStreetNumber);
            this.Controls.Add(this.CBoxSo);
            this.Controls.Add(this.LabelSo);
            this.Controls.Add(this.CBoxPt);
            this.Controls.Add(this.LabelPt);
            this.Controls.Add(this.CBoxCz);
            this.Controls.Add(this.LabelCz);
            this.Controls.Add(this.CBoxSr);
            this.Controls.Add(this.LabelSr);
            this.Controls.Add(this.CBoxWt);
            this.Controls.Add(this.LabelWt);
            this.Controls.Add(this.CBoxPn);
            this.Controls.Add(this.LabelPn);
            this.Controls.Add(this.CBoxStreet);
            this.Controls.Add(this.LabelStreet);
            this.Controls.Add(this.CBoxPostCode);
            this.Controls.Add(this.LabelPostCode);
            this.Controls.Add(this.CBoxCity);
            this.Controls.Add(this.LabelCity);
            this.Controls.Add(this.CBoxName);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.CBoxShortName);
            this.Controls.Add(this.LabelShortName);
            this.Controls.Add(this.CBoxClientID);
            this.Controls.Add(this.LabelClientID);
            this.Controls.Add(this.CBoxSeller);
            this.Controls.Add(this.LabelSeller);
            this.Controls.Add(this.CBoxDepartment);
            this.Controls.Add(this.LabelDepartment);
            this.Name = "ImportFilterCanv";
            this.Size = new System.Drawing.Size(587, 346);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox CBoxDepartment;
        private System.Windows.Forms.Label LabelDepartment;
        private System.Windows.Forms.ComboBox CBoxSeller;
        private System.Windows.Forms.Label LabelSeller;
        private System.Windows.Forms.ComboBox CBoxClientID;
        private System.Windows.Forms.Label LabelClientID;
        private System.Windows.Forms.ComboBox CBoxShortName;
        private System.Windows.Forms.Label LabelShortName;
        private System.Windows.Forms.ComboBox CBoxName;
        private System.Windows.Forms.Label LabelName;
        private System.Windows.Forms.ComboBox CBoxCity;
        private System.Windows.Forms.Label LabelCity;
        private System.Windows.Forms.ComboBox CBoxPostCode;
        private System.Windows.Forms.Label LabelPostCode;
        private System.Windows.Forms.ComboBox CBoxStreet;
        private System.Windows.Forms.Label LabelStreet;
        private System.Windows.Forms.ComboBox CBoxPn;
        private System.Windows.Forms.Label LabelPn;
        private System.Windows.Forms.ComboBox CBoxWt;
        private System.Windows.Forms.Label LabelWt;
        private System.Windows.Forms.ComboBox CBoxSr;
        private System.Windows.Forms.Label LabelSr;
        private System.Windows.Forms.ComboBox CBoxCz;
        private System.Windows.Forms.Label LabelCz;
        private System.Windows.Forms.ComboBox CBoxPt;
        private System.Windows.Forms.Label LabelPt;
        private System.Windows.Forms.ComboBox CBoxSo;
        private System.Windows.Forms.Label LabelSo;
        private System.Windows.Forms.ComboBox CBoxStreetNumber;
        private System.Windows.Forms.Label LStreetNumber;
    }
}
