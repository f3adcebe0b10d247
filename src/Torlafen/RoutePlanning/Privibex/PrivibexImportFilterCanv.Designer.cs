namespace Torlafen.RoutePlanning.Privibex
{
	partial class PrivibexImportFilterCanv
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.CBoxNumberZIO = new System.Windows.Forms.ComboBox();
			this.LabNumberZIO = new System.Windows.Forms.Label();
			this.CBoxPlaceZSEE = new System.Windows.Forms.ComboBox();
			this.LabPlaceZSEE = new System.Windows.Forms.Label();
			this.CBoxPhone = new System.Windows.Forms.ComboBox();
			this.LabPhone = new System.Windows.Forms.Label();
			this.CBoxPostCode = new System.Windows.Forms.ComboBox();
			this.LabPostCode = new System.Windows.Forms.Label();
			this.CBoxCity = new System.Windows.Forms.ComboBox();
			this.LabCity = new System.Windows.Forms.Label();
			this.CBoxBuildingNumber = new System.Windows.Forms.ComboBox();
			this.LabBuildingNumber = new System.Windows.Forms.Label();
			this.CBoxStreet = new System.Windows.Forms.ComboBox();
			this.LabStreet = new System.Windows.Forms.Label();
			this.CBoxFlatNumber = new System.Windows.Forms.ComboBox();
			this.LabFlatNumber = new System.Windows.Forms.Label();
			this.CBoxCreatDate = new System.Windows.Forms.ComboBox();
			this.LabCreatDate = new System.Windows.Forms.Label();
			this.CBoxReceiptDate = new System.Windows.Forms.ComboBox();
			this.LabReceiptDate = new System.Windows.Forms.Label();
			this.CBoxOperatorRole = new System.Windows.Forms.ComboBox();
			this.LabOperatorRole = new System.Windows.Forms.Label();
			this.CBoxOrderAnnotation = new System.Windows.Forms.ComboBox();
			this.LabOrderAnnotation = new System.Windows.Forms.Label();
			this.CBoxAddrAnnotation = new System.Windows.Forms.ComboBox();
			this.LabAddrAnnotation = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// CBoxNumberZIO
			// 
			this.CBoxNumberZIO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxNumberZIO.FormattingEnabled = true;
			this.CBoxNumberZIO.Location = new System.Drawing.Point(248, 5);
			this.CBoxNumberZIO.MaxDropDownItems = 12;
			this.CBoxNumberZIO.Name = "CBoxNumberZIO";
			this.CBoxNumberZIO.Size = new System.Drawing.Size(207, 21);
			this.CBoxNumberZIO.TabIndex = 28;
			this.CBoxNumberZIO.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxNumberZIO.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabNumberZIO
			// 
			this.LabNumberZIO.Location = new System.Drawing.Point(35, 4);
			this.LabNumberZIO.Name = "LabNumberZIO";
			this.LabNumberZIO.Size = new System.Drawing.Size(207, 23);
			this.LabNumberZIO.TabIndex = 27;
			this.LabNumberZIO.Text = "NumberZIO";
			this.LabNumberZIO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxPlaceZSEE
			// 
			this.CBoxPlaceZSEE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxPlaceZSEE.FormattingEnabled = true;
			this.CBoxPlaceZSEE.Location = new System.Drawing.Point(248, 32);
			this.CBoxPlaceZSEE.MaxDropDownItems = 12;
			this.CBoxPlaceZSEE.Name = "CBoxPlaceZSEE";
			this.CBoxPlaceZSEE.Size = new System.Drawing.Size(207, 21);
			this.CBoxPlaceZSEE.TabIndex = 30;
			this.CBoxPlaceZSEE.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxPlaceZSEE.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabPlaceZSEE
			// 
			this.LabPlaceZSEE.Location = new System.Drawing.Point(35, 31);
			this.LabPlaceZSEE.Name = "LabPlaceZSEE";
			this.LabPlaceZSEE.Size = new System.Drawing.Size(207, 23);
			this.LabPlaceZSEE.TabIndex = 29;
			this.LabPlaceZSEE.Text = "PlaceZSEE";
			this.LabPlaceZSEE.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxPhone
			// 
			this.CBoxPhone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxPhone.FormattingEnabled = true;
			this.CBoxPhone.Location = new System.Drawing.Point(248, 59);
			this.CBoxPhone.MaxDropDownItems = 12;
			this.CBoxPhone.Name = "CBoxPhone";
			this.CBoxPhone.Size = new System.Drawing.Size(207, 21);
			this.CBoxPhone.TabIndex = 32;
			this.CBoxPhone.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxPhone.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabPhone
			// 
			this.LabPhone.Location = new System.Drawing.Point(35, 58);
			this.LabPhone.Name = "LabPhone";
			this.LabPhone.Size = new System.Drawing.Size(207, 23);
			this.LabPhone.TabIndex = 31;
			this.LabPhone.Text = "Phone";
			this.LabPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxPostCode
			// 
			this.CBoxPostCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxPostCode.FormattingEnabled = true;
			this.CBoxPostCode.Location = new System.Drawing.Point(248, 86);
			this.CBoxPostCode.MaxDropDownItems = 12;
			this.CBoxPostCode.Name = "CBoxPostCode";
			this.CBoxPostCode.Size = new System.Drawing.Size(207, 21);
			this.CBoxPostCode.TabIndex = 34;
			this.CBoxPostCode.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxPostCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabPostCode
			// 
			this.LabPostCode.Location = new System.Drawing.Point(35, 85);
			this.LabPostCode.Name = "LabPostCode";
			this.LabPostCode.Size = new System.Drawing.Size(207, 23);
			this.LabPostCode.TabIndex = 33;
			this.LabPostCode.Text = "PostCode";
			this.LabPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxCity
			// 
			this.CBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxCity.FormattingEnabled = true;
			this.CBoxCity.Location = new System.Drawing.Point(248, 113);
			this.CBoxCity.MaxDropDownItems = 12;
			this.CBoxCity.Name = "CBoxCity";
			this.CBoxCity.Size = new System.Drawing.Size(207, 21);
			this.CBoxCity.TabIndex = 36;
			this.CBoxCity.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxCity.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabCity
			// 
			this.LabCity.Location = new System.Drawing.Point(35, 112);
			this.LabCity.Name = "LabCity";
			this.LabCity.Size = new System.Drawing.Size(207, 23);
			this.LabCity.TabIndex = 35;
			this.LabCity.Text = "City";
			this.LabCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxBuildingNumber
			// 
			this.CBoxBuildingNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxBuildingNumber.FormattingEnabled = true;
			this.CBoxBuildingNumber.Location = new System.Drawing.Point(248, 167);
			this.CBoxBuildingNumber.MaxDropDownItems = 12;
			this.CBoxBuildingNumber.Name = "CBoxBuildingNumber";
			this.CBoxBuildingNumber.Size = new System.Drawing.Size(207, 21);
			this.CBoxBuildingNumber.TabIndex = 38;
			this.CBoxBuildingNumber.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxBuildingNumber.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabBuildingNumber
			// 
			this.LabBuildingNumber.Location = new System.Drawing.Point(35, 166);
			this.LabBuildingNumber.Name = "LabBuildingNumber";
			this.LabBuildingNumber.Size = new System.Drawing.Size(207, 23);
			this.LabBuildingNumber.TabIndex = 37;
			this.LabBuildingNumber.Text = "BuildingNumber";
			this.LabBuildingNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxStreet
			// 
			this.CBoxStreet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxStreet.FormattingEnabled = true;
			this.CBoxStreet.Location = new System.Drawing.Point(248, 140);
			this.CBoxStreet.MaxDropDownItems = 12;
			this.CBoxStreet.Name = "CBoxStreet";
			this.CBoxStreet.Size = new System.Drawing.Size(207, 21);
			this.CBoxStreet.TabIndex = 40;
			this.CBoxStreet.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxStreet.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabStreet
			// 
			this.LabStreet.Location = new System.Drawing.Point(35, 139);
			this.LabStreet.Name = "LabStreet";
			this.LabStreet.Size = new System.Drawing.Size(207, 23);
			this.LabStreet.TabIndex = 39;
			this.LabStreet.Text = "Street";
			this.LabStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxFlatNumber
			// 
			this.CBoxFlatNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxFlatNumber.FormattingEnabled = true;
			this.CBoxFlatNumber.Location = new System.Drawing.Point(248, 194);
			this.CBoxFlatNumber.MaxDropDownItems = 12;
			this.CBoxFlatNumber.Name = "CBoxFlatNumber";
			this.CBoxFlatNumber.Size = new System.Drawing.Size(207, 21);
			this.CBoxFlatNumber.TabIndex = 42;
			this.CBoxFlatNumber.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxFlatNumber.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabFlatNumber
			// 
			this.LabFlatNumber.Location = new System.Drawing.Point(35, 193);
			this.LabFlatNumber.Name = "LabFlatNumber";
			this.LabFlatNumber.Size = new System.Drawing.Size(207, 23);
			this.LabFlatNumber.TabIndex = 41;
			this.LabFlatNumber.Text = "FlatNumber";
			this.LabFlatNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxCreatDate
			// 
			this.CBoxCreatDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxCreatDate.FormattingEnabled = true;
			this.CBoxCreatDate.Location = new System.Drawing.Point(248, 248);
			this.CBoxCreatDate.MaxDropDownItems = 12;
			this.CBoxCreatDate.Name = "CBoxCreatDate";
			this.CBoxCreatDate.Size = new System.Drawing.Size(207, 21);
			this.CBoxCreatDate.TabIndex = 44;
			this.CBoxCreatDate.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxCreatDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabCreatDate
			// 
			this.LabCreatDate.Location = new System.Drawing.Point(35, 247);
			this.LabCreatDate.Name = "LabCreatDate";
			this.LabCreatDate.Size = new System.Drawing.Size(207, 23);
			this.LabCreatDate.TabIndex = 43;
			this.LabCreatDate.Text = "CreatDate";
			this.LabCreatDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxReceiptDate
			// 
			this.CBoxReceiptDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxReceiptDate.FormattingEnabled = true;
			this.CBoxReceiptDate.Location = new System.Drawing.Point(248, 275);
			this.CBoxReceiptDate.MaxDropDownItems = 12;
			this.CBoxReceiptDate.Name = "CBoxReceiptDate";
			this.CBoxReceiptDate.Size = new System.Drawing.Size(207, 21);
			this.CBoxReceiptDate.TabIndex = 46;
			this.CBoxReceiptDate.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxReceiptDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabReceiptDate
			// 
			this.LabReceiptDate.Location = new System.Drawing.Point(35, 274);
			this.LabReceiptDate.Name = "LabReceiptDate";
			this.LabReceiptDate.Size = new System.Drawing.Size(207, 23);
			this.LabReceiptDate.TabIndex = 45;
			this.LabReceiptDate.Text = "ReceiptDate";
			this.LabReceiptDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxOperatorRole
			// 
			this.CBoxOperatorRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxOperatorRole.FormattingEnabled = true;
			this.CBoxOperatorRole.Location = new System.Drawing.Point(248, 302);
			this.CBoxOperatorRole.MaxDropDownItems = 12;
			this.CBoxOperatorRole.Name = "CBoxOperatorRole";
			this.CBoxOperatorRole.Size = new System.Drawing.Size(207, 21);
			this.CBoxOperatorRole.TabIndex = 48;
			this.CBoxOperatorRole.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxOperatorRole.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabOperatorRole
			// 
			this.LabOperatorRole.Location = new System.Drawing.Point(35, 301);
			this.LabOperatorRole.Name = "LabOperatorRole";
			this.LabOperatorRole.Size = new System.Drawing.Size(207, 23);
			this.LabOperatorRole.TabIndex = 47;
			this.LabOperatorRole.Text = "OperatorRole";
			this.LabOperatorRole.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxOrderAnnotation
			// 
			this.CBoxOrderAnnotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxOrderAnnotation.FormattingEnabled = true;
			this.CBoxOrderAnnotation.Location = new System.Drawing.Point(248, 329);
			this.CBoxOrderAnnotation.MaxDropDownItems = 12;
			this.CBoxOrderAnnotation.Name = "CBoxOrderAnnotation";
			this.CBoxOrderAnnotation.Size = new System.Drawing.Size(207, 21);
			this.CBoxOrderAnnotation.TabIndex = 50;
			this.CBoxOrderAnnotation.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxOrderAnnotation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabOrderAnnotation
			// 
			this.LabOrderAnnotation.Location = new System.Drawing.Point(35, 328);
			this.LabOrderAnnotation.Name = "LabOrderAnnotation";
			this.LabOrderAnnotation.Size = new System.Drawing.Size(207, 23);
			this.LabOrderAnnotation.TabIndex = 49;
			this.LabOrderAnnotation.Text = "OrderAnnotation";
			this.LabOrderAnnotation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxAddrAnnotation
			// 
			this.CBoxAddrAnnotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxAddrAnnotation.FormattingEnabled = true;
			this.CBoxAddrAnnotation.Location = new System.Drawing.Point(248, 221);
			this.CBoxAddrAnnotation.MaxDropDownItems = 12;
			this.CBoxAddrAnnotation.Name = "CBoxAddrAnnotation";
			this.CBoxAddrAnnotation.Size = new System.Drawing.Size(207, 21);
			this.CBoxAddrAnnotation.TabIndex = 56;
			this.CBoxAddrAnnotation.SelectedIndexChanged += new System.EventHandler(this.OnFilterSettingsChange);
			this.CBoxAddrAnnotation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCBoxKeyUp);
			// 
			// LabAddrAnnotation
			// 
			this.LabAddrAnnotation.Location = new System.Drawing.Point(35, 220);
			this.LabAddrAnnotation.Name = "LabAddrAnnotation";
			this.LabAddrAnnotation.Size = new System.Drawing.Size(207, 23);
			this.LabAddrAnnotation.TabIndex = 55;
			this.LabAddrAnnotation.Text = "AddrAnnotation";
			this.LabAddrAnnotation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PrivibexImportFilterCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CBoxAddrAnnotation);
			this.Controls.Add(this.LabAddrAnnotation);
			this.Controls.Add(this.CBoxOrderAnnotation);
			this.Controls.Add(this.LabOrderAnnotation);
			this.Controls.Add(this.CBoxOperatorRole);
			this.Controls.Add(this.LabOperatorRole);
			this.Controls.Add(this.CBoxReceiptDate);
			this.Controls.Add(this.LabReceiptDate);
			this.Controls.Add(this.CBoxCreatDate);
			this.Controls.Add(this.LabCreatDate);
			this.Controls.Add(this.CBoxFlatNumber);
			this.Controls.Add(this.LabFlatNumber);
			this.Controls.Add(this.CBoxStreet);
			this.Controls.Add(this.LabStreet);
			this.Controls.Add(this.CBoxBuildingNumber);
			this.Controls.Add(this.LabBuildingNumber);
			this.Controls.Add(this.CBoxCity);
			this.Controls.Add(this.LabCity);
			this.Controls.Add(this.CBoxPostCode);
			this.Controls.Add(this.LabPostCode);
			this.Controls.Add(this.CBoxPhone);
			this.Controls.Add(this.LabPhone);
			this.Controls.Add(this.CBoxPlaceZSEE);
			this.Controls.Add(this.LabPlaceZSEE);
			this.Controls.Add(this.CBoxNumberZIO);
			this.Controls.Add(this.LabNumberZIO);
			this.Name = "PrivibexImportFilterCanv";
			this.Size = new System.Drawing.Size(587, 358);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ComboBox CBoxNumberZIO;
		private System.Windows.Forms.Label LabNumberZIO;
		private System.Windows.Forms.ComboBox CBoxPlaceZSEE;
		private System.Windows.Forms.Label LabPlaceZSEE;
		private System.Windows.Forms.ComboBox CBoxPhone;
		private System.Windows.Forms.Label LabPhone;
		private System.Windows.Forms.ComboBox CBoxPostCode;
		private System.Windows.Forms.Label LabPostCode;
		private System.Windows.Forms.ComboBox CBoxCity;
		private System.Windows.Forms.Label LabCity;
		private System.Windows.Forms.ComboBox CBoxBuildingNumber;
		private System.Windows.Forms.Label LabBuildingNumber;
		private System.Windows.Forms.ComboBox CBoxStreet;
		private System.Windows.Forms.Label LabStreet;
		private System.Windows.Forms.ComboBox CBoxFlatNumber;
		private System.Windows.Forms.Label LabFlatNumber;
		private System.Windows.Forms.ComboBox CBoxCreatDate;
		private System.Windows.Forms.Label LabCreatDate;
		private System.Windows.Forms.ComboBox CBoxReceiptDate;
		private System.Windows.Forms.Label LabReceiptDate;
		private System.Windows.Forms.ComboBox CBoxOperatorRole;
		private System.Windows.Forms.Label LabOperatorRole;
		private System.Windows.Forms.ComboBox CBoxOrderAnnotation;
		private System.Windows.Forms.Label LabOrderAnnotation;
		private System.Windows.Forms.ComboBox CBoxAddrAnnotation;
		private System.Windows.Forms.Label LabAddrAnnotation;
	}
}
