namespace Torlafen.RoutePlanning.Lorranex
{
	partial class EditContrAreaForm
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.TBoxContrStreetNumber = new System.Windows.Forms.TextBox();
			this.TBoxContrPostCode = new System.Windows.Forms.TextBox();
			this.TBoxName = new System.Windows.Forms.TextBox();
			this.LContrStreetNumber = new System.Windows.Forms.Label();
			this.StateImgList = new System.Windows.Forms.ImageList(this.components);
			this.LName = new System.Windows.Forms.Label();
			this.LContrCity = new System.Windows.Forms.Label();
			this.TBoxContrStreet = new System.Windows.Forms.TextBox();
			this.TBoxContrCity = new System.Windows.Forms.TextBox();
			this.LContrStreet = new System.Windows.Forms.Label();
			this.LContrPostCode = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.LCrossAddress = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.TBoxStreetNumber = new System.Windows.Forms.TextBox();
			this.LStreetNumber = new System.Windows.Forms.Label();
			this.TBoxStreet = new System.Windows.Forms.TextBox();
			this.LStreet = new System.Windows.Forms.Label();
			this.TBoxPostCode = new System.Windows.Forms.TextBox();
			this.LPostCode = new System.Windows.Forms.Label();
			this.TBoxCity = new System.Windows.Forms.TextBox();
			this.LCity = new System.Windows.Forms.Label();
			this.MapView = new Torlafen.MapControl.MapCtrl();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.TBoxContrStreetNumber);
			this.groupBox1.Controls.Add(this.TBoxContrPostCode);
			this.groupBox1.Controls.Add(this.TBoxName);
			this.groupBox1.Controls.Add(this.LContrStreetNumber);
			this.groupBox1.Controls.Add(this.LName);
			this.groupBox1.Controls.Add(this.LContrCity);
			this.groupBox1.Controls.Add(this.TBoxContrStreet);
			this.groupBox1.Controls.Add(this.TBoxContrCity);
			this.groupBox1.Controls.Add(this.LContrStreet);
			this.groupBox1.Controls.Add(this.LContrPostCode);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(403, 178);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Dane kontrahenta z systemu Hermes";
			// 
			// TBoxContrStreetNumber
			// 
			this.TBoxContrStreetNumber.Location = new System.Drawing.Point(125, 100);
			this.TBoxContrStreetNumber.Name = "TBoxContrStreetNumber";
			this.TBoxContrStreetNumber.ReadOnly = true;
			this.TBoxContrStreetNumber.Size = new System.Drawing.Size(100, 20);
			this.TBoxContrStreetNumber.TabIndex = 24;
			// 
			// TBoxContrPostCode
			// 
			this.TBoxContrPostCode.Location = new System.Drawing.Point(125, 22);
			this.TBoxContrPostCode.Name = "TBoxContrPostCode";
			this.TBoxContrPostCode.ReadOnly = true;
			this.TBoxContrPostCode.Size = new System.Drawing.Size(100, 20);
			this.TBoxContrPostCode.TabIndex = 20;
			// 
			// TBoxName
			// 
			this.TBoxName.Location = new System.Drawing.Point(125, 126);
			this.TBoxName.Multiline = true;
			this.TBoxName.Name = "TBoxName";
			this.TBoxName.ReadOnly = true;
			this.TBoxName.Size = new System.Drawing.Size(266, 45);
			this.TBoxName.TabIndex = 9;
			// 
			// LContrStreetNumber
			// 
			this.LContrStreetNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LContrStreetNumber.ImageList = this.StateImgList;
			this.LContrStreetNumber.Location = new System.Drawing.Point(15, 99);
			this.LContrStreetNumber.Name = "LContrStreetNumber";
			this.LContrStreetNumber.Size = new System.Drawing.Size(104, 20);
			this.LContrStreetNumber.TabIndex = 23;
			this.LContrStreetNumber.Text = "-Numer";
			this.LContrStreetNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// StateImgList
			// 
			this.StateImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.StateImgList.ImageSize = new System.Drawing.Size(16, 16);
			this.StateImgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// LName
			// 
			this.LName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LName.ImageList = this.StateImgList;
			this.LName.Location = new System.Drawing.Point(18, 125);
			this.LName.Name = "LName";
			this.LName.Size = new System.Drawing.Size(101, 20);
			this.LName.TabIndex = 8;
			this.LName.Text = "-Pełna nazwa";
			this.LName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LContrCity
			// 
			this.LContrCity.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LContrCity.ImageList = this.StateImgList;
			this.LContrCity.Location = new System.Drawing.Point(15, 47);
			this.LContrCity.Name = "LContrCity";
			this.LContrCity.Size = new System.Drawing.Size(104, 20);
			this.LContrCity.TabIndex = 17;
			this.LContrCity.Text = "-Miejscowość";
			this.LContrCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxContrStreet
			// 
			this.TBoxContrStreet.Location = new System.Drawing.Point(125, 74);
			this.TBoxContrStreet.Name = "TBoxContrStreet";
			this.TBoxContrStreet.ReadOnly = true;
			this.TBoxContrStreet.Size = new System.Drawing.Size(266, 20);
			this.TBoxContrStreet.TabIndex = 22;
			// 
			// TBoxContrCity
			// 
			this.TBoxContrCity.Location = new System.Drawing.Point(125, 48);
			this.TBoxContrCity.Name = "TBoxContrCity";
			this.TBoxContrCity.ReadOnly = true;
			this.TBoxContrCity.Size = new System.Drawing.Size(266, 20);
			this.TBoxContrCity.TabIndex = 18;
			// 
			// LContrStreet
			// 
			this.LContrStreet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LContrStreet.ImageList = this.StateImgList;
			this.LContrStreet.Location = new System.Drawing.Point(15, 73);
			this.LContrStreet.Name = "LContrStreet";
			this.LContrStreet.Size = new System.Drawing.Size(104, 20);
			this.LContrStreet.TabIndex = 21;
			this.LContrStreet.Text = "-Ulica";
			this.LContrStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LContrPostCode
			// 
			this.LContrPostCode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LContrPostCode.ImageList = this.StateImgList;
			this.LContrPostCode.Location = new System.Drawing.Point(15, 21);
			this.LContrPostCode.Name = "LContrPostCode";
			this.LContrPostCode.Size = new System.Drawing.Size(104, 20);
			this.LContrPostCode.TabIndex = 19;
			this.LContrPostCode.Text = "-Kod";
			this.LContrPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.button1);
			this.groupBox3.Controls.Add(this.TBoxStreetNumber);
			this.groupBox3.Controls.Add(this.LStreetNumber);
			this.groupBox3.Controls.Add(this.TBoxStreet);
			this.groupBox3.Controls.Add(this.LStreet);
			this.groupBox3.Controls.Add(this.TBoxPostCode);
			this.groupBox3.Controls.Add(this.LPostCode);
			this.groupBox3.Controls.Add(this.TBoxCity);
			this.groupBox3.Controls.Add(this.LCity);
			this.groupBox3.Location = new System.Drawing.Point(421, 12);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(403, 178);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Dane adresowe";
			// 
			// LCrossAddress
			// 
			this.LCrossAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LCrossAddress.Location = new System.Drawing.Point(12, 652);
			this.LCrossAddress.Name = "LCrossAddress";
			this.LCrossAddress.Size = new System.Drawing.Size(810, 26);
			this.LCrossAddress.TabIndex = 16;
			this.LCrossAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(125, 127);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(100, 23);
			this.button1.TabIndex = 15;
			this.button1.Text = "Lokalizuj";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.OnBtnLocalizeClick);
			// 
			// TBoxStreetNumber
			// 
			this.TBoxStreetNumber.Location = new System.Drawing.Point(125, 101);
			this.TBoxStreetNumber.Name = "TBoxStreetNumber";
			this.TBoxStreetNumber.Size = new System.Drawing.Size(100, 20);
			this.TBoxStreetNumber.TabIndex = 13;
			// 
			// LStreetNumber
			// 
			this.LStreetNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LStreetNumber.ImageList = this.StateImgList;
			this.LStreetNumber.Location = new System.Drawing.Point(15, 100);
			this.LStreetNumber.Name = "LStreetNumber";
			this.LStreetNumber.Size = new System.Drawing.Size(104, 20);
			this.LStreetNumber.TabIndex = 12;
			this.LStreetNumber.Text = "-Numer";
			this.LStreetNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxStreet
			// 
			this.TBoxStreet.Location = new System.Drawing.Point(125, 75);
			this.TBoxStreet.Name = "TBoxStreet";
			this.TBoxStreet.Size = new System.Drawing.Size(265, 20);
			this.TBoxStreet.TabIndex = 11;
			// 
			// LStreet
			// 
			this.LStreet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LStreet.ImageList = this.StateImgList;
			this.LStreet.Location = new System.Drawing.Point(15, 74);
			this.LStreet.Name = "LStreet";
			this.LStreet.Size = new System.Drawing.Size(104, 20);
			this.LStreet.TabIndex = 10;
			this.LStreet.Text = "-Ulica";
			this.LStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxPostCode
			// 
			this.TBoxPostCode.Location = new System.Drawing.Point(125, 22);
			this.TBoxPostCode.Name = "TBoxPostCode";
			this.TBoxPostCode.Size = new System.Drawing.Size(100, 20);
			this.TBoxPostCode.TabIndex = 9;
			// 
			// LPostCode
			// 
			this.LPostCode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LPostCode.ImageList = this.StateImgList;
			this.LPostCode.Location = new System.Drawing.Point(15, 21);
			this.LPostCode.Name = "LPostCode";
			this.LPostCode.Size = new System.Drawing.Size(104, 20);
			this.LPostCode.TabIndex = 8;
			this.LPostCode.Text = "-Kod";
			this.LPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxCity
			// 
			this.TBoxCity.Location = new System.Drawing.Point(125, 48);
			this.TBoxCity.Name = "TBoxCity";
			this.TBoxCity.Size = new System.Drawing.Size(265, 20);
			this.TBoxCity.TabIndex = 7;
			// 
			// LCity
			// 
			this.LCity.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LCity.ImageList = this.StateImgList;
			this.LCity.Location = new System.Drawing.Point(15, 48);
			this.LCity.Name = "LCity";
			this.LCity.Size = new System.Drawing.Size(104, 20);
			this.LCity.TabIndex = 6;
			this.LCity.Text = "-Miejscowość";
			this.LCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MapView
			// 
			this.MapView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.MapView.AnimationPanelVisible = false;
			this.MapView.BackColor = System.Drawing.Color.Transparent;
			this.MapView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MapView.Cursor = System.Windows.Forms.Cursors.Default;
			this.MapView.EditedArea = null;
			this.MapView.EditorObj = null;
			this.MapView.EditorWindowVisibile = false;
			this.MapView.EmptyMap = false;
			this.MapView.Location = new System.Drawing.Point(12, 196);
			this.MapView.MapCrossVisible = false;
			this.MapView.MapFocusOnComplete = false;
			this.MapView.MapScaleVisible = false;
			this.MapView.MapSliderVisible = false;
			this.MapView.MapZoomBkgColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
			this.MapView.Name = "MapView";
			this.MapView.Size = new System.Drawing.Size(813, 453);
			this.MapView.TabIndex = 14;
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 681);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(834, 48);
			this.okCancelLogo1.TabIndex = 3;
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnOkClick);
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(353, 1);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(50, 55);
			this.groupBox2.TabIndex = 26;
			this.groupBox2.TabStop = false;
			this.groupBox2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// groupBox4
			// 
			this.groupBox4.Location = new System.Drawing.Point(761, 1);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(50, 55);
			this.groupBox4.TabIndex = 27;
			this.groupBox4.TabStop = false;
			this.groupBox4.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
			// 
			// EditContrAreaForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(834, 729);
			this.Controls.Add(this.LCrossAddress);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.okCancelLogo1);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.MapView);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditContrAreaForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edycja adresu";
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private System.Windows.Forms.TextBox TBoxName;
		private System.Windows.Forms.Label LName;
		private System.Windows.Forms.TextBox TBoxStreetNumber;
		private System.Windows.Forms.Label LStreetNumber;
		private System.Windows.Forms.TextBox TBoxStreet;
		private System.Windows.Forms.Label LStreet;
		private System.Windows.Forms.TextBox TBoxPostCode;
		private System.Windows.Forms.Label LPostCode;
		private System.Windows.Forms.TextBox TBoxCity;
		private System.Windows.Forms.Label LCity;
		private Torlafen.MapControl.MapCtrl MapView;
		private System.Windows.Forms.ImageList StateImgList;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label LCrossAddress;
		private System.Windows.Forms.TextBox TBoxContrStreetNumber;
		private System.Windows.Forms.TextBox TBoxContrPostCode;
		private System.Windows.Forms.Label LContrStreetNumber;
		private System.Windows.Forms.Label LContrCity;
		private System.Windows.Forms.TextBox TBoxContrStreet;
		private System.Windows.Forms.TextBox TBoxContrCity;
		private System.Windows.Forms.Label LContrStreet;
		private System.Windows.Forms.Label LContrPostCode;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox4;
	}
}
