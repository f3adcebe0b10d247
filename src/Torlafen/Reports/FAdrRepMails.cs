/*
 * Dialog that collects up to three e-mail addresses for sending a report. The boxes are pre-filled
 * from configuration when the form is built. Pressing OK trims the entries and exposes them
 * through Adr1–Adr3. If all three are blank the dialog stays open with an error message.
 */
using System;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using System.Drawing;
using System.Data;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
	/// <summary>
	/// Opis okna umożliwiajacego wpisanie adresu mail odbiorcy raportu.
	/// </summary>
	public class FAdrRepMails : Form, ILocalizable
	{
		#region Designer Variables
		/// <summary>
		/// Wymagana zmienna projektanta
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private System.Windows.Forms.Label Label1;
		private System.Windows.Forms.Label Label2;
		private Torlafen.Kernel.BevelLine BevelAddresses;
		private System.Windows.Forms.TextBox TBAdr3;
		private System.Windows.Forms.TextBox TBAdr2;
		private System.Windows.Forms.TextBox TBAdr1;
		private System.Windows.Forms.Label Label3;
		#endregion YACS_Exclude_Block

		#region Public Properties
		/// <summary>
		/// These stay empty strings until OK succeeds, so after Cancel the caller sees no addresses
		/// even if the boxes were filled.
		/// </summary>
		public string Adr1 { get { return mAdr1; } }
		public string Adr2 { get { return mAdr2; } }
		public string Adr3 { get { return mAdr3; } }
		#endregion YACS_Exclude_Block

		#region Private Properties
		private string mAdr1 = "";
		private string mAdr2 = "";
		private string mAdr3 = "";
		#endregion YACS_Exclude_Block

		#region Constructor
		/// <summary>
		/// Konstruktor klasy.
		/// </summary>
		public FAdrRepMails()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Localize();
			// Wires Enter and Esc to the buttons of the shared OK/Cancel panel.
			this.AcceptButton = okCancelLogo1.AcceptButton;
			this.CancelButton = okCancelLogo1.CancelButton;

			InitContent();

		}
		#endregion YACS_Exclude_Block

		#region Destructor
		/// <summary>
		/// Wyczyszczenie wszelkich używanych zasobów.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion YACS_Exclude_Block
		
		#region Public Methods
		#region Localize
		/// <summary>
		/// Metoda tłumacząca tekst okna na język z bazy.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer == null)
				return;
		}
		#endregion YACS_Exclude_Block

		#region InitContent
		/// <summary>
		/// Wypełnia kontrolki danymi.
		/// </summary>
		/// <returns>true gdy wypełnienie się powiodło</returns>
		public bool InitContent()
		{
			// Each address falls back to an empty string when the configuration key is absent; the
			// dialog only reads these keys and does not write them.
			TBAdr1.Text = AGS.Config.GetValue("/Main/StdReports/Mail/Adr1", "");
			TBAdr2.Text = AGS.Config.GetValue("/Main/StdReports/Mail/Adr2", "");
			TBAdr3.Text = AGS.Config.GetValue("/Main/StdReports/Mail/Adr3", "");

			return true;
		}
		#endregion YACS_Exclude_Block
		#endregion YACS_Exclude_Block

		#region InitializeComponent
		/// <summary>
		/// Wymagana metoda obsługi projektanta - nie należy modyfikować
		/// zawartość tej metody z edytorem kodu.
		/// </summary>
		private void InitializeComponent()
		{
			this.Label1 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.BevelAddresses = new Torlafen.Kernel.BevelLine();
			this.TBAdr3 = new System.Windows.Forms.TextBox();
			this.TBAdr2 = new System.Windows.Forms.TextBox();
			this.TBAdr1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(31, 40);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(35, 20);
			this.Label1.TabIndex = 1;
			this.Label1.Text = "1";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Label2
			// 
			this.Label2.Location = new System.Drawing.Point(31, 65);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(35, 20);
			this.Label2.TabIndex = 2;
			this.Label2.Text = "2";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Label3
			// 
			this.Label3.Location = new System.Drawing.Point(31, 91);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(35, 20);
			this.Label3.TabIndex = 3;
			this.Label3.Text = "3";
			this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 135);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(411, 48);
			this.okCancelLogo1.TabIndex = 3;
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
			// 
			// BevelAddresses
			// 
			this.BevelAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.BevelAddresses.Angle = 90;
			this.BevelAddresses.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelAddresses.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelAddresses.Location = new System.Drawing.Point(5, 7);
			this.BevelAddresses.Name = "BevelAddresses";
			this.BevelAddresses.Size = new System.Drawing.Size(400, 18);
			this.BevelAddresses.TabIndex = 12;
			this.BevelAddresses.Text = "Adresy e-mail";
			// 
			// TBAdr3
			// 
			this.TBAdr3.Location = new System.Drawing.Point(75, 91);
			this.TBAdr3.MaxLength = 250;
			this.TBAdr3.Name = "TBAdr3";
			this.TBAdr3.Size = new System.Drawing.Size(281, 20);
			this.TBAdr3.TabIndex = 11;
			// 
			// TBAdr2
			// 
			this.TBAdr2.Location = new System.Drawing.Point(75, 65);
			this.TBAdr2.MaxLength = 250;
			this.TBAdr2.Name = "TBAdr2";
			this.TBAdr2.Size = new System.Drawing.Size(281, 20);
			this.TBAdr2.TabIndex = 9;
			// 
			// TBAdr1
			// 
			this.TBAdr1.Location = new System.Drawing.Point(75, 40);
			this.TBAdr1.MaxLength = 250;
			this.TBAdr1.Name = "TBAdr1";
			this.TBAdr1.Size = new System.Drawing.Size(281, 20);
			this.TBAdr1.TabIndex = 10;
			// 
			// FAdrRepMails
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(411, 183);
			this.Controls.Add(this.BevelAddresses);
			this.Controls.Add(this.TBAdr3);
			this.Controls.Add(this.TBAdr2);
			this.Controls.Add(this.TBAdr1);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.okCancelLogo1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FAdrRepMails";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wysłanie raportu przez email";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion YACS_Exclude_Block

		#region Event Handlers
		#region okCancelLogo1_ClickOk
		/// <summary>
		/// Akcja wykonywana, po naciśnięciu przycisku Aceptu.
		/// </summary>
		private void okCancelLogo1_ClickOk(object sender, EventArgs e)
		{
			mAdr1 = TBAdr1.Text.Trim();
			mAdr2 = TBAdr2.Text.Trim();
			mAdr3 = TBAdr3.Text.Trim();

			// A box with only spaces counts as empty after Trim. Setting DialogResult to None
			// cancels the close, so the user can correct the entries without losing them.
			if (string.IsNullOrEmpty(mAdr1) && string.IsNullOrEmpty(mAdr2) && string.IsNullOrEmpty(mAdr3))
			{
				TorlafenMessageBox.Show("Uzupełnij przynajmniej jeden adres email", "Błąd", MessageBoxButtons.OK, MessageBoxIconA.Error);
				base.DialogResult = DialogResult.None;
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
		#endregion YACS_Exclude_Block

		#endregion YACS_Exclude_Block
	}
}
