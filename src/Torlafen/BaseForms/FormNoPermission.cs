/*
 * Shows a fixed no-permission message with a link that opens the contact page taken from
 * AGS.Config.ContactPage. The plugin interface members are minimal: Localize leaves the designer
 * texts unchanged, InitContent always reports success, FormImages is null and FormIcon returns the
 * form's own icon.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;

namespace Torlafen.BaseForms
{
    /// <summary>
    /// Klasa <see cref="FormNoPermission"/> dziedzicząca po klasie <see cref="CFBaseForm"/>.
    /// </summary>
    public class FormNoPermission : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Per instance, so each form keeps its own Info.
        /// </summary>
        private Torlafen.Plugins.FormInfo mFormInfo;
        private IContainer components;
        private LabelX labelX1;
        private PictureBox pictureBox1;
        private LinkLabel LinkLabelBuyNow;
        
        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        public FormNoPermission()
        {
            InitializeComponent();
            // Attaches the contact page as the link's data; the click handler reads it back from
            // e.Link.LinkData.
            LinkLabelBuyNow.Links.Add(0, 0, AGS.Config.ContactPage);                        
        }
        
        /// <summary>
        /// Metoda tłumacząca napisy na wskazany język.
        /// </summary>
        public void Localize()
        {
            
        }

        /// <summary>
        /// Właściwość <see cref="FormInfo"/>.
        /// </summary>
        public FormInfo Info
        {
            get
            {
                return mFormInfo;
            }
            set
            {
                mFormInfo = value;
            }
        }
        /// <summary>
        /// Właściwość <see cref="FormIcon"/>.
        /// </summary>
        public Icon FormIcon { get { return this.Icon; } }
        /// <summary>
        /// Właściwość <see cref="FormImages"/>.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                // No per-state images are supplied; callers get null rather than an empty
                // dictionary.
                return null;
            }
        }
        /// <summary>
        /// Metoda odpowiedzialna za inicjalizację zasobów okna
        /// </summary>
        /// <returns></returns>
        public bool InitContent()
        {
            // There is nothing to load, so initialization always reports success.
            return true;
        }
        private void LinkLabelBuyNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start passes the stored string to the shell, which opens it with the default
            // handler for its type; exceptions from the launch are not caught here.
            Process.Start(e.Link.LinkData.ToString());            
        }

        /// <summary>
        /// Zwalnia używane zasoby.
        /// </summary>
        /// <param name="disposing">Określa, czy zwalniać zasoby zarządzane</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The message and link texts are fixed strings set here and never localized. The link
        /// label is placed over the end of the message area so that its word continues the
        /// sentence.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelX1 = new LabelX();
            this.pictureBox1 = new PictureBox();
            this.LinkLabelBuyNow = new LinkLabel();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            this.labelX1.BackgroundStyle.Class = "";
            this.labelX1.BackgroundStyle.CornerType = eCornerType.Square;
            this.labelX1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.labelX1.Location = new Point(56, 24);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new Size(342, 72);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "Nie masz uprawnień do tego okna.\r\nTa funkcjonalność wymaga wyższego pakietu uprawnień.\r\nSkontaktuj się z działem handlowym. Kliknij \r\n";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(56, 118);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(413, 292);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // LinkLabelBuyNow
            // 
            this.LinkLabelBuyNow.AutoSize = true;
            this.LinkLabelBuyNow.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.LinkLabelBuyNow.Location = new Point(308, 67);
            this.LinkLabelBuyNow.Name = "LinkLabelBuyNow";
            this.LinkLabelBuyNow.Size = new Size(32, 16);
            this.LinkLabelBuyNow.TabIndex = 2;
            this.LinkLabelBuyNow.TabStop = true;
            this.LinkLabelBuyNow.Text = "tutaj";
            this.LinkLabelBuyNow.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabelBuyNow_LinkClicked);
            // 
            // FormNoPermission
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(863, 565);
            this.Controls.Add(this.LinkLabelBuyNow);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelX1);
            this.Name = "FormNoPermission";
            this.Text = "FormNoPermission";
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
