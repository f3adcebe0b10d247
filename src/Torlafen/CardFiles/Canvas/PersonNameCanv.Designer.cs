namespace Torlafen.CardFiles.Canvas
{
    partial class PersonNameCanv
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label LabelAcronym;
		private System.Windows.Forms.Label LabelSurname;
		private System.Windows.Forms.Label LabelName;
		public System.Windows.Forms.TextBox TextBoxAcronym;
		public System.Windows.Forms.TextBox TextBoxSurname;
		public System.Windows.Forms.TextBox TextBoxName;
		public System.Windows.Forms.CheckBox CheckBoxAddress;
		public System.Windows.Forms.TextBox TextBoxIdentityCard;
		private System.Windows.Forms.Label LabelIdentityCard;
        public System.Windows.Forms.TextBox TextBoxDriverLicense;
        private System.Windows.Forms.Label LabelDriverLicense;
        private System.Windows.Forms.Label LabelPesel;
        public System.Windows.Forms.TextBox TextBoxPesel;
        private System.Windows.Forms.Label LabelPhoto;
        public System.Windows.Forms.PictureBox PBoxPhoto;
        private System.Windows.Forms.Button BtnEditPhoto;
        private System.Windows.Forms.OpenFileDialog PhotoFileDlg;
        private System.Windows.Forms.Button BtnDelPhoto;
		private System.Windows.Forms.Label LabelBirthDate;
        public DevComponents.Editors.DateTimeAdv.DateTimeInput BirthDatePicker;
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonNameCanv));
			this.TextBoxAcronym = new System.Windows.Forms.TextBox();
			this.TextBoxSurname = new System.Windows.Forms.TextBox();
			this.TextBoxName = new System.Windows.Forms.TextBox();
			this.CheckBoxAddress = new System.Windows.Forms.CheckBox();
			this.LabelAcronym = new System.Windows.Forms.Label();
			this.LabelSurname = new System.Windows.Forms.Label();
			this.LabelName = new System.Windows.Forms.Label();
			this.TextBoxIdentityCard = new System.Windows.Forms.TextBox();
			this.LabelIdentityCard = new System.Windows.Forms.Label();
            this.TextBoxDriverLicense = new System.Windows.Forms.TextBox();
            this.LabelDriverLicense = new System.Windows.Forms.Label();
            this.LabelPesel = new System.Windows.Forms.Label();
            this.TextBoxPesel = new System.Windows.Forms.TextBox();
            this.LabelPhoto = new System.Windows.Forms.Label();
            this.PBoxPhoto = new System.Windows.Forms.PictureBox();
            this.BtnEditPhoto = new System.Windows.Forms.Button();
            this.PhotoFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.BtnDelPhoto = new System.Windows.Forms.Button();
			this.LabelBirthDate = new System.Windows.Forms.Label();
            this.BirthDatePicker = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxPhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BirthDatePicker)).BeginInit();
            this.SuspendLayout();
            // 
            // TextBoxAcronym
            // 
            this.TextBoxAcronym.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxAcronym.Location = new System.Drawing.Point(133, 89);
            this.TextBoxAcronym.MaxLength = 30;
            this.TextBoxAcronym.Name = "TextBoxAcronym";
            this.TextBoxAcronym.Size = new System.Drawing.Size(167, 20);
            this.TextBoxAcronym.TabIndex = 2;
            // 
            // TextBoxSurname
            // 
            this.TextBoxSurname.Location = new System.Drawing.Point(133, 57);
            this.TextBoxSurname.MaxLength = 50;
            this.TextBoxSurname.Name = "TextBoxSurname";
            this.TextBoxSurname.Size = new System.Drawing.Size(167, 20);
            this.TextBoxSurname.TabIndex = 1;
            this.TextBoxSurname.TextChanged += new System.EventHandler(this.OnNameChange);
            // 
            // TextBoxName
            // 
            this.TextBoxName.Location = new System.Drawing.Point(133, 25);
            this.TextBoxName.MaxLength = 30;
            this.TextBoxName.Name = "TextBoxName";
            this.TextBoxName.Size = new System.Drawing.Size(167, 20);
            this.TextBoxName.TabIndex = 0;
            this.TextBoxName.TextChanged += new System.EventHandler(this.OnNameChange);
            // 
            // CheckBoxAddress
            // 
            this.CheckBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CheckBoxAddress.AutoSize = true;
            this.CheckBoxAddress.Checked = true;
            this.CheckBoxAddress.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxAddress.Location = new System.Drawing.Point(133, 258);
            this.CheckBoxAddress.Name = "CheckBoxAddress";
            this.CheckBoxAddress.Size = new System.Drawing.Size(118, 17);
            this.CheckBoxAddress.TabIndex = 5;
            this.CheckBoxAddress.Text = "Dane teleadresowe";
            this.CheckBoxAddress.UseVisualStyleBackColor = true;
            // 
            // LabelAcronym
            // 
            this.LabelAcronym.Location = new System.Drawing.Point(29, 89);
            this.LabelAcronym.Name = "LabelAcronym";
            this.LabelAcronym.Size = new System.Drawing.Size(98, 23);
            this.LabelAcronym.TabIndex = 8;
            this.LabelAcronym.Text = "Akronim";
            this.LabelAcronym.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelSurname
            // 
            this.LabelSurname.Location = new System.Drawing.Point(29, 57);
            this.LabelSurname.Name = "LabelSurname";
            this.LabelSurname.Size = new System.Drawing.Size(98, 23);
            this.LabelSurname.TabIndex = 6;
            this.LabelSurname.Text = "Nazwisko";
            this.LabelSurname.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelName
            // 
            this.LabelName.Location = new System.Drawing.Point(29, 25);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(98, 23);
            this.LabelName.TabIndex = 5;
            this.LabelName.Text = "Imię";
            this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxIdentityCard
            // 
            this.TextBoxIdentityCard.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxIdentityCard.Location = new System.Drawing.Point(133, 122);
            this.TextBoxIdentityCard.MaxLength = 10;
            this.TextBoxIdentityCard.Name = "TextBoxIdentityCard";
            this.TextBoxIdentityCard.Size = new System.Drawing.Size(167, 20);
            this.TextBoxIdentityCard.TabIndex = 3;
            // 
            // LabelIdentityCard
            // 
            this.LabelIdentityCard.Location = new System.Drawing.Point(29, 122);
            this.LabelIdentityCard.Name = "LabelIdentityCard";
            this.LabelIdentityCard.Size = new System.Drawing.Size(98, 23);
            this.LabelIdentityCard.TabIndex = 11;
            this.LabelIdentityCard.Text = "Dowód osobisty";
            this.LabelIdentityCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxDriverLicense
            // 
            this.TextBoxDriverLicense.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxDriverLicense.Location = new System.Drawing.Point(133, 157);
            this.TextBoxDriverLicense.MaxLength = 18;
            this.TextBoxDriverLicense.Name = "TextBoxDriverLicense";
            this.TextBoxDriverLicense.Size = new System.Drawing.Size(167, 20);
            this.TextBoxDriverLicense.TabIndex = 4;
            // 
            // LabelDriverLicense
            // 
            this.LabelDriverLicense.Location = new System.Drawing.Point(29, 157);
            this.LabelDriverLicense.Name = "LabelDriverLicense";
            this.LabelDriverLicense.Size = new System.Drawing.Size(98, 23);
            this.LabelDriverLicense.TabIndex = 13;
            this.LabelDriverLicense.Text = "Prawo jazdy";
            this.LabelDriverLicense.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelPesel
            // 
            this.LabelPesel.Location = new System.Drawing.Point(83, 189);
            this.LabelPesel.Name = "LabelPesel";
            this.LabelPesel.Size = new System.Drawing.Size(44, 23);
            this.LabelPesel.TabIndex = 11;
            this.LabelPesel.Text = "PESEL";
            this.LabelPesel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxPesel
            // 
            this.TextBoxPesel.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxPesel.Location = new System.Drawing.Point(133, 189);
            this.TextBoxPesel.MaxLength = 11;
            this.TextBoxPesel.Name = "TextBoxPesel";
            this.TextBoxPesel.Size = new System.Drawing.Size(167, 20);
            this.TextBoxPesel.TabIndex = 3;
            // 
            // LabelPhoto
            // 
            this.LabelPhoto.Location = new System.Drawing.Point(321, 57);
            this.LabelPhoto.Name = "LabelPhoto";
            this.LabelPhoto.Size = new System.Drawing.Size(44, 23);
            this.LabelPhoto.TabIndex = 11;
            this.LabelPhoto.Text = "Zdjęcie";
            this.LabelPhoto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PBoxPhoto
            // 
            this.PBoxPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PBoxPhoto.Location = new System.Drawing.Point(369, 57);
            this.PBoxPhoto.Name = "PBoxPhoto";
            this.PBoxPhoto.Size = new System.Drawing.Size(120, 160);
            this.PBoxPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PBoxPhoto.TabIndex = 14;
            this.PBoxPhoto.TabStop = false;
            // 
            // BtnEditPhoto
            // 
            this.BtnEditPhoto.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditPhoto.Image")));
            this.BtnEditPhoto.Location = new System.Drawing.Point(495, 194);
            this.BtnEditPhoto.Name = "BtnEditPhoto";
            this.BtnEditPhoto.Size = new System.Drawing.Size(26, 23);
            this.BtnEditPhoto.TabIndex = 209;
            this.BtnEditPhoto.Tag = "1";
            this.BtnEditPhoto.UseVisualStyleBackColor = true;
            this.BtnEditPhoto.Click += new System.EventHandler(this.BtnEditPhoto_Click);
            // 
            // PhotoFileDlg
            // 
            this.PhotoFileDlg.Filter = "AllFiles|*.jpg;*.png|JPG - JPG Grafics (*.jpg)|*.jpg|PNG - Portable Network Ggrafi" +
    "c (*.png)|*.png";
            this.PhotoFileDlg.Title = "---Wybierz zdjęcie";
            // 
			// BtnDelPhoto
			// 
			this.BtnDelPhoto.Location = new System.Drawing.Point(495, 165);
			this.BtnDelPhoto.Name = "BtnDelPhoto";
			this.BtnDelPhoto.Size = new System.Drawing.Size(26, 23);
			this.BtnDelPhoto.TabIndex = 210;
			this.BtnDelPhoto.Tag = "1";
			this.BtnDelPhoto.UseVisualStyleBackColor = true;
			this.BtnDelPhoto.Click += new System.EventHandler(this.OnBtnDelPhotoClick);
			// 
			// LabelBirthDate
			// 
			this.LabelBirthDate.Location = new System.Drawing.Point(32, 221);
			this.LabelBirthDate.Name = "LabelBirthDate";
			this.LabelBirthDate.Size = new System.Drawing.Size(95, 23);
			this.LabelBirthDate.TabIndex = 211;
			this.LabelBirthDate.Text = "Data urodzenia";
			this.LabelBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// BirthDatePicker
			// 
            // 
            // 
            // 
            this.BirthDatePicker.BackgroundStyle.Class = "DateTimeInputBackground";
            this.BirthDatePicker.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.BirthDatePicker.ButtonClear.Shortcut = DevComponents.DotNetBar.eShortcut.F3;
            this.BirthDatePicker.ButtonDropDown.Visible = true;
			this.BirthDatePicker.CustomFormat = " ";
            this.BirthDatePicker.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
			this.BirthDatePicker.Location = new System.Drawing.Point(133, 224);
            this.BirthDatePicker.LockUpdateChecked = false;
            // 
            // 
            // 
            this.BirthDatePicker.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.BirthDatePicker.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.BirthDatePicker.MonthCalendar.BackgroundStyle.Class = "";
            this.BirthDatePicker.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.BirthDatePicker.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.BirthDatePicker.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.BirthDatePicker.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.BirthDatePicker.MonthCalendar.DisplayMonth = new System.DateTime(2022, 5, 1, 0, 0, 0, 0);
            this.BirthDatePicker.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.BirthDatePicker.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.BirthDatePicker.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.BirthDatePicker.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.BirthDatePicker.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
			this.BirthDatePicker.Name = "BirthDatePicker";
			this.BirthDatePicker.ShowCheckBox = true;
			this.BirthDatePicker.Size = new System.Drawing.Size(167, 20);
			this.BirthDatePicker.TabIndex = 212;
			this.BirthDatePicker.ValueChanged += new System.EventHandler(this.OnBirthDatePickerValueChange);
            // 
            // PersonNameCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelBirthDate);
			this.Controls.Add(this.BtnDelPhoto);
            this.Controls.Add(this.BtnEditPhoto);
            this.Controls.Add(this.PBoxPhoto);
            this.Controls.Add(this.TextBoxDriverLicense);
            this.Controls.Add(this.LabelDriverLicense);
            this.Controls.Add(this.TextBoxPesel);
            this.Controls.Add(this.LabelPhoto);
            this.Controls.Add(this.LabelPesel);
            this.Controls.Add(this.TextBoxIdentityCard);
            this.Controls.Add(this.LabelIdentityCard);
            this.Controls.Add(this.TextBoxAcronym);
            this.Controls.Add(this.TextBoxSurname);
            this.Controls.Add(this.TextBoxName);
            this.Controls.Add(this.CheckBoxAddress);
            this.Controls.Add(this.LabelAcronym);
            this.Controls.Add(this.LabelSurname);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.BirthDatePicker);
            this.Name = "PersonNameCanv";
            this.Size = new System.Drawing.Size(584, 282);
            ((System.ComponentModel.ISupportInitialize)(this.PBoxPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BirthDatePicker)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
