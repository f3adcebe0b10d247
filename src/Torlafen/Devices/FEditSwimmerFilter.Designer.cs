 using System;
 using System.Drawing;
 using System.Windows.Forms;
using System.ComponentModel;

namespace Torlafen.Devices
{
    partial class FEditSwimmerFilter
    {
        private IContainer components;
        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private CanvSwimmerFilter CanvSwimmerFilter1;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.CanvSwimmerFilter1 = new Torlafen.Devices.CanvSwimmerFilter();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 239);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(310, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // CanvSwimmerFilter1
            // 
            this.CanvSwimmerFilter1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CanvSwimmerFilter1.Location = new System.Drawing.Point(0, 0);
            this.CanvSwimmerFilter1.Name = "CanvSwimmerFilter1";
            this.CanvSwimmerFilter1.Size = new System.Drawing.Size(310, 239);
            this.CanvSwimmerFilter1.TabIndex = 1;
            // 
            // FEditSwimmerFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(310, 287);
            this.Controls.Add(this.CanvSwimmerFilter1);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditSwimmerFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FEditSwimmerFilter";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
