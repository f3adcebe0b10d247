using FentaTo;
using Torlafen.CommonComp;
using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
    partial class FormReservEmail
    {

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TagListWorkers = new Torlafen.CommonComp.TagListView();
            this.bevelLine2 = new Torlafen.Kernel.BevelLine();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.BtnMailAccount = new DevComponents.DotNetBar.ButtonX();
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
            this.bevelLine3 = new Torlafen.Kernel.BevelLine();
            this.CHBEditYoursReserv = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.SuspendLayout();
            // 
            // TagListWorkers
            // 
            this.TagListWorkers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TagListWorkers.AutoScroll = true;
            this.TagListWorkers.Location = new System.Drawing.Point(0, 41);
            this.TagListWorkers.Name = "TagListWorkers";
            this.TagListWorkers.Size = new System.Drawing.Size(340, 78);
            this.TagListWorkers.TabIndex = 4;
            this.TagListWorkers.TopLabelVisible = false;
            // 
            // bevelLine2
            // 
            this.bevelLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine2.Angle = 90;
            this.bevelLine2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine2.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine2.Location = new System.Drawing.Point(0, 12);
            this.bevelLine2.Name = "bevelLine2";
            this.bevelLine2.Size = new System.Drawing.Size(340, 23);
            this.bevelLine2.TabIndex = 3;
            this.bevelLine2.Text = "Lista osób informowanych mailowo o rezerwacjach";
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 272);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(340, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // BtnMailAccount
            // 
            this.BtnMailAccount.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnMailAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnMailAccount.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnMailAccount.Location = new System.Drawing.Point(12, 163);
            this.BtnMailAccount.Name = "BtnMailAccount";
            this.BtnMailAccount.Size = new System.Drawing.Size(27, 25);
            this.BtnMailAccount.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnMailAccount.TabIndex = 5;
            this.BtnMailAccount.Click += new System.EventHandler(this.BtnMailAccount_Click);
            // 
            // bevelLine1
            // 
            this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine1.Angle = 90;
            this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine1.Location = new System.Drawing.Point(0, 125);
            this.bevelLine1.Name = "bevelLine1";
            this.bevelLine1.Size = new System.Drawing.Size(340, 23);
            this.bevelLine1.TabIndex = 3;
            this.bevelLine1.Text = "Konfiguracja poczty wychodzącej";
            // 
            // bevelLine3
            // 
            this.bevelLine3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine3.Angle = 90;
            this.bevelLine3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine3.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine3.Location = new System.Drawing.Point(0, 208);
            this.bevelLine3.Name = "bevelLine3";
            this.bevelLine3.Size = new System.Drawing.Size(340, 23);
            this.bevelLine3.TabIndex = 3;
            this.bevelLine3.Text = "Dodatkowe opcje";
            // 
            // CHBEditYoursReserv
            // 
            this.CHBEditYoursReserv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CHBEditYoursReserv.AntiAlias = false;
            this.CHBEditYoursReserv.BackgroundStyle.Class = "";
            this.CHBEditYoursReserv.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CHBEditYoursReserv.Location = new System.Drawing.Point(17, 233);
            this.CHBEditYoursReserv.Name = "CHBEditYoursReserv";
            this.CHBEditYoursReserv.Size = new System.Drawing.Size(312, 23);
            this.CHBEditYoursReserv.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CHBEditYoursReserv.TabIndex = 6;
            this.CHBEditYoursReserv.Text = "Użytkownik podstawowy może edytować swoje rezerwacje";
            // 
            // FormReservEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 320);
            this.Controls.Add(this.CHBEditYoursReserv);
            this.Controls.Add(this.BtnMailAccount);
            this.Controls.Add(this.TagListWorkers);
            this.Controls.Add(this.bevelLine3);
            this.Controls.Add(this.bevelLine1);
            this.Controls.Add(this.bevelLine2);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormReservEmail";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Powiadomienia o rezerwacjach";
            this.Load += new System.EventHandler(this.FormReservEmail_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private TagListView TagListWorkers;
        private BevelLine bevelLine2;
        private OkCancelLogo okCancelLogo1;
        private DevComponents.DotNetBar.ButtonX BtnMailAccount;
        private BevelLine bevelLine1;
        private BevelLine bevelLine3;
        private DevComponents.DotNetBar.Controls.CheckBoxX CHBEditYoursReserv;
    }
}
