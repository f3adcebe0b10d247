namespace Torlafen.RoutePlanning.Privibex
{
	partial class PrivibexImportFinishCanv
	{
		/// <summary> 
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Wyczyść wszystkie używane zasoby.
		/// </summary>
		/// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Kod generowany przez Projektanta składników

		/// <summary> 
		/// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
		/// jej zawartości w edytorze kodu.
		/// </summary>
		private void InitializeComponent()
		{
			this.LvFinish = new System.Windows.Forms.ListView();
			this.ColLp = new System.Windows.Forms.ColumnHeader();
			this.ColNumberZIO = new System.Windows.Forms.ColumnHeader();
			this.ColPlaceZSEE = new System.Windows.Forms.ColumnHeader();
			this.ColPhone = new System.Windows.Forms.ColumnHeader();
			this.ColPostCode = new System.Windows.Forms.ColumnHeader();
			this.ColCity = new System.Windows.Forms.ColumnHeader();
			this.ColStreet = new System.Windows.Forms.ColumnHeader();
			this.ColStreetNumber = new System.Windows.Forms.ColumnHeader();
			this.ColFlatNumber = new System.Windows.Forms.ColumnHeader();
			this.ColAddrAnnotation = new System.Windows.Forms.ColumnHeader();
			this.ColCreatDate = new System.Windows.Forms.ColumnHeader();
			this.ColReceiptDate = new System.Windows.Forms.ColumnHeader();
			this.ColOperatorRole = new System.Windows.Forms.ColumnHeader();
			this.ColOrderAnnotation = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// LvFinish
			// 
			this.LvFinish.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.LvFinish.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColLp,
            this.ColNumberZIO,
            this.ColPlaceZSEE,
            this.ColPhone,
            this.ColPostCode,
            this.ColCity,
            this.ColStreet,
            this.ColStreetNumber,
            this.ColFlatNumber,
            this.ColAddrAnnotation,
            this.ColCreatDate,
            this.ColReceiptDate,
            this.ColOperatorRole,
            this.ColOrderAnnotation});
			this.LvFinish.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LvFinish.GridLines = true;
			this.LvFinish.Location = new System.Drawing.Point(0, 0);
			this.LvFinish.Name = "LvFinish";
			this.LvFinish.Size = new System.Drawing.Size(816, 228);
			this.LvFinish.TabIndex = 0;
			this.LvFinish.UseCompatibleStateImageBehavior = false;
			this.LvFinish.View = System.Windows.Forms.View.Details;
			// 
			// ColLp
			// 
			this.ColLp.Text = "Lp.";
			this.ColLp.Width = 30;
			// 
			// ColNumberZIO
			// 
			this.ColNumberZIO.Text = "Numer ZIO";
			// 
			// ColPlaceZSEE
			// 
			this.ColPlaceZSEE.Text = "Miejsce wytworzenia ZSEE";
			// 
			// ColPhone
			// 
			this.ColPhone.Text = "Telefon";
			// 
			// ColPostCode
			// 
			this.ColPostCode.Text = "Kod pocztowy";
			// 
			// ColCity
			// 
			this.ColCity.Text = "Miejscowość";
			// 
			// ColStreet
			// 
			this.ColStreet.Text = "Ulica";
			// 
			// ColStreetNumber
			// 
			this.ColStreetNumber.Text = "Numer domu";
			// 
			// ColFlatNumber
			// 
			this.ColFlatNumber.Text = "Numer lokalu";
			// 
			// ColAddrAnnotation
			// 
			this.ColAddrAnnotation.Text = "Uwagi do adresu";
			// 
			// ColCreatDate
			// 
			this.ColCreatDate.Text = "Data utworzenia zlecenia";
			// 
			// ColReceiptDate
			// 
			this.ColReceiptDate.Text = "Proponowana data odbioru";
			// 
			// ColOperatorRole
			// 
			this.ColOperatorRole.Text = "Rola operatora";
			// 
			// ColOrderAnnotation
			// 
			this.ColOrderAnnotation.Text = "Uwagi do zlecenia";
			// 
			// PrivibexImportFinishCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.LvFinish);
			this.Name = "PrivibexImportFinishCanv";
			this.Size = new System.Drawing.Size(816, 228);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ListView LvFinish;
		private System.Windows.Forms.ColumnHeader ColLp;
		private System.Windows.Forms.ColumnHeader ColNumberZIO;
		private System.Windows.Forms.ColumnHeader ColPlaceZSEE;
		private System.Windows.Forms.ColumnHeader ColPhone;
		private System.Windows.Forms.ColumnHeader ColPostCode;
		private System.Windows.Forms.ColumnHeader ColCity;
		private System.Windows.Forms.ColumnHeader ColStreet;
		private System.Windows.Forms.ColumnHeader ColStreetNumber;
		private System.Windows.Forms.ColumnHeader ColFlatNumber;
		private System.Windows.Forms.ColumnHeader ColAddrAnnotation;
		private System.Windows.Forms.ColumnHeader ColCreatDate;
		private System.Windows.Forms.ColumnHeader ColReceiptDate;
		private System.Windows.Forms.ColumnHeader ColOperatorRole;
		private System.Windows.Forms.ColumnHeader ColOrderAnnotation;
	}
}
