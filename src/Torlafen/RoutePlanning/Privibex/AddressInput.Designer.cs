namespace Torlafen.RoutePlanning.Privibex
{
    partial class AddressInput
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LPostCode = new System.Windows.Forms.Label();
            this.StateImgList = new System.Windows.Forms.ImageList(this.components);
            this.LCity = new System.Windows.Forms.Label();
            this.LDistrict = new System.Windows.Forms.Label();
            this.TBoxCity = new System.Windows.Forms.TextBox();
            this.TBoxDistrict = new System.Windows.Forms.TextBox();
            this.TBoxPostCode = new System.Windows.Forms.TextBox();
            this.LStreet = new System.Windows.Forms.Label();
            this.TBoxFlatNumber = new System.Windows.Forms.TextBox();
            this.TBoxStreet = new System.Windows.Forms.TextBox();
            this.LFlatNumber = new System.Windows.Forms.Label();
            this.LStreetNumber = new System.Windows.Forms.Label();
            this.TBoxStreetNumber = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // LPostCode
            // 
            this.LPostCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LPostCode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LPostCode.ImageList = this.StateImgList;
            this.LPostCode.Location = new System.Drawing.Point(3, 3);
            this.LPostCode.Name = "LPostCode";
            this.LPostCode.Size = new System.Drawing.Size(114, 20);
            this.LPostCode.TabIndex = 37;
            this.LPostCode.Text = "-Kod";
            this.LPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StateImgList
            // 
            this.StateImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.StateImgList.ImageSize = new System.Drawing.Size(16, 16);
            this.StateImgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // LCity
            // 
            this.LCity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LCity.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LCity.ImageList = this.StateImgList;
            this.LCity.Location = new System.Drawing.Point(3, 29);
            this.LCity.Name = "LCity";
            this.LCity.Size = new System.Drawing.Size(114, 20);
            this.LCity.TabIndex = 35;
            this.LCity.Text = "-Miejscowość";
            this.LCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LDistrict
            // 
            this.LDistrict.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LDistrict.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LDistrict.ImageList = this.StateImgList;
            this.LDistrict.Location = new System.Drawing.Point(3, 55);
            this.LDistrict.Name = "LDistrict";
            this.LDistrict.Size = new System.Drawing.Size(114, 20);
            this.LDistrict.TabIndex = 46;
            this.LDistrict.Text = "-Dzielnica";
            this.LDistrict.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxCity
            // 
            this.TBoxCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxCity.Location = new System.Drawing.Point(123, 30);
            this.TBoxCity.MaxLength = 40;
            this.TBoxCity.Name = "TBoxCity";
            this.TBoxCity.Size = new System.Drawing.Size(209, 20);
            this.TBoxCity.TabIndex = 36;
            // 
            // TBoxDistrict
            // 
            this.TBoxDistrict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxDistrict.Location = new System.Drawing.Point(123, 56);
            this.TBoxDistrict.MaxLength = 50;
            this.TBoxDistrict.Name = "TBoxDistrict";
            this.TBoxDistrict.Size = new System.Drawing.Size(209, 20);
            this.TBoxDistrict.TabIndex = 45;
            // 
            // TBoxPostCode
            // 
            this.TBoxPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxPostCode.Location = new System.Drawing.Point(123, 4);
            this.TBoxPostCode.MaxLength = 10;
            this.TBoxPostCode.Name = "TBoxPostCode";
            this.TBoxPostCode.Size = new System.Drawing.Size(111, 20);
            this.TBoxPostCode.TabIndex = 38;
            // 
            // LStreet
            // 
            this.LStreet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LStreet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LStreet.ImageList = this.StateImgList;
            this.LStreet.Location = new System.Drawing.Point(3, 81);
            this.LStreet.Name = "LStreet";
            this.LStreet.Size = new System.Drawing.Size(114, 20);
            this.LStreet.TabIndex = 39;
            this.LStreet.Text = "-Ulica";
            this.LStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxFlatNumber
            // 
            this.TBoxFlatNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFlatNumber.Location = new System.Drawing.Point(123, 134);
            this.TBoxFlatNumber.MaxLength = 10;
            this.TBoxFlatNumber.Name = "TBoxFlatNumber";
            this.TBoxFlatNumber.Size = new System.Drawing.Size(111, 20);
            this.TBoxFlatNumber.TabIndex = 44;
            // 
            // TBoxStreet
            // 
            this.TBoxStreet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxStreet.Location = new System.Drawing.Point(123, 82);
            this.TBoxStreet.MaxLength = 100;
            this.TBoxStreet.Name = "TBoxStreet";
            this.TBoxStreet.Size = new System.Drawing.Size(209, 20);
            this.TBoxStreet.TabIndex = 40;
            // 
            // LFlatNumber
            // 
            this.LFlatNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LFlatNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LFlatNumber.ImageList = this.StateImgList;
            this.LFlatNumber.Location = new System.Drawing.Point(3, 133);
            this.LFlatNumber.Name = "LFlatNumber";
            this.LFlatNumber.Size = new System.Drawing.Size(114, 20);
            this.LFlatNumber.TabIndex = 43;
            this.LFlatNumber.Text = "-Nr lokalu";
            this.LFlatNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LStreetNumber
            // 
            this.LStreetNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LStreetNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LStreetNumber.ImageList = this.StateImgList;
            this.LStreetNumber.Location = new System.Drawing.Point(3, 107);
            this.LStreetNumber.Name = "LStreetNumber";
            this.LStreetNumber.Size = new System.Drawing.Size(114, 20);
            this.LStreetNumber.TabIndex = 41;
            this.LStreetNumber.Text = "-Nr domu";
            this.LStreetNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxStreetNumber
            // 
            this.TBoxStreetNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxStreetNumber.Location = new System.Drawing.Point(123, 108);
            this.TBoxStreetNumber.MaxLength = 10;
            this.TBoxStreetNumber.Name = "TBoxStreetNumber";
            this.TBoxStreetNumber.Size = new System.Drawing.Size(111, 20);
            this.TBoxStreetNumber.TabIndex = 42;
            // 
            // AddressInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LPostCode);
            this.Controls.Add(this.LCity);
            this.Controls.Add(this.LDistrict);
            this.Controls.Add(this.TBoxCity);
            this.Controls.Add(this.TBoxDistrict);
            this.Controls.Add(this.TBoxPostCode);
            this.Controls.Add(this.LStreet);
            this.Controls.Add(this.TBoxFlatNumber);
            this.Controls.Add(this.TBoxStreet);
            this.Controls.Add(this.LFlatNumber);
            this.Controls.Add(this.LStreetNumber);
            this.Controls.Add(this.TBoxStreetNumber);
            this.Name = "AddressInput";
            this.Size = new System.Drawing.Size(336, 158);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LPostCode;
        private System.Windows.Forms.Label LCity;
        private System.Windows.Forms.Label LDistrict;
        private System.Windows.Forms.TextBox TBoxCity;
        private System.Windows.Forms.TextBox TBoxDistrict;
        private System.Windows.Forms.TextBox TBoxPostCode;
        private System.Windows.Forms.Label LStreet;
        private System.Windows.Forms.TextBox TBoxFlatNumber;
        private System.Windows.Forms.TextBox TBoxStreet;
        private System.Windows.Forms.Label LFlatNumber;
        private System.Windows.Forms.Label LStreetNumber;
        private System.Windows.Forms.TextBox TBoxStreetNumber;
        private System.Windows.Forms.ImageList StateImgList;
    }
}
