/*
 * Shows a no-permission notice for the CO2 report: a padlock, a heading, a message and fixed
 * contact details inside a panel, next to a large picture that opens an informational YouTube
 * video when clicked. Localize replaces only the heading and the message with localized texts; the
 * contact labels keep their designer values. InitContent always succeeds and FormImages is null. A
 * failure to open the video is logged, not raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Plugins;
using FentaTo.Log;

namespace Torlafen.BaseForms
{
    /// <summary>
    /// Klasa <see cref="FormNoPermissionForCo2Report"/> dziedzicząca po klasie <see cref="CFBaseForm"/>.
    /// </summary>
    public class FormNoPermissionForCo2Report : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Stałe

        /// <summary>
        /// Target of the picture-box click; it is passed to Process.Start, which hands it to the
        /// shell for opening.
        /// </summary>
        private const string YoutubeInformationalVideoLink = @"https://youtu.be/VIDEO_ID";

        #endregion Stałe

        #region Kontrolki

        private IContainer components;
        private Label LabelEmail;
        private Label LabelTelephoneNumber;
        private Label LabelMessage;
        private Panel PanelNoPermissionNotification;
        private PictureBox PicBoxYoutubeLink;
        private PictureBox PicBoxPadlock;
        private PictureBox PicBoxPhone;
        private PictureBox PicBoxEmail;
        private Label LabelNoPermission;

        #endregion Kontrolki

        #region Właściwości

        /// <summary>
        /// Właściwość <see cref="FormInfo"/>.
        /// </summary>
        public FormInfo Info { get; set; }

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
                return null;
            }
        }

        #endregion Właściwości

        #region Konstruktor

        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        public FormNoPermissionForCo2Report()
        {
            InitializeComponent();
        }

        #endregion Konstruktor

        #region Publiczne metody

        /// <summary>
        /// Metoda tłumacząca napisy na wskazany język.
        /// </summary>
        public void Localize()
        {
            // Each call reads the current translations, so repeated calls refresh both labels.
            LabelNoPermission.Text = LC.Localizer["Common.NoPermissionForCo2Report"];
            LabelMessage.Text = LC.Localizer["Common.NoPermissionForCo2ReportMessage"];
        }

        /// <summary>
        /// Metoda odpowiedzialna za inicjalizację zasobów okna.
        /// </summary>
        /// <returns></returns>
        public bool InitContent()
        {
            // There are no resources to load, so this always reports success.
            return true;
        }

        #endregion Publiczne metody

        #region Zdarzenia

        /// <summary>
        /// Runs when the video picture is clicked; the handler is attached in InitializeComponent.
        /// </summary>
        private void PicBoxYoutubeLink_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(YoutubeInformationalVideoLink);       // przejście do wideo instruktażkowego pod linkiem na YouTube
            }
            catch (Exception ex)
            {
                // Any launch error is written to the log at Error level and swallowed, so the form
                // stays open.
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        #endregion Zdarzenia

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
        /// The video picture sits outside the panel, to its right, and uses a hand cursor to show
        /// it can be clicked. Localize does not replace the contact label texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.PanelNoPermissionNotification = new Panel();
            this.LabelEmail = new Label();
            this.LabelTelephoneNumber = new Label();
            this.LabelMessage = new Label();
            this.LabelNoPermission = new Label();
            this.PicBoxEmail = new PictureBox();
            this.PicBoxPhone = new PictureBox();
            this.PicBoxPadlock = new PictureBox();
            this.PicBoxYoutubeLink = new PictureBox();
            this.PanelNoPermissionNotification.SuspendLayout();
            ((ISupportInitialize)(this.PicBoxEmail)).BeginInit();
            ((ISupportInitialize)(this.PicBoxPhone)).BeginInit();
            ((ISupportInitialize)(this.PicBoxPadlock)).BeginInit();
            ((ISupportInitialize)(this.PicBoxYoutubeLink)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelNoPermissionNotification
            // 
            this.PanelNoPermissionNotification.BackColor = Color.FromArgb(249, 251, 252);
            this.PanelNoPermissionNotification.Controls.Add(this.LabelEmail);
            this.PanelNoPermissionNotification.Controls.Add(this.LabelTelephoneNumber);
            this.PanelNoPermissionNotification.Controls.Add(this.LabelMessage);
            this.PanelNoPermissionNotification.Controls.Add(this.LabelNoPermission);
            this.PanelNoPermissionNotification.Controls.Add(this.PicBoxEmail);
            this.PanelNoPermissionNotification.Controls.Add(this.PicBoxPhone);
            this.PanelNoPermissionNotification.Controls.Add(this.PicBoxPadlock);
            this.PanelNoPermissionNotification.Location = new Point(75, 150);
            this.PanelNoPermissionNotification.Name = "PanelNoPermissionNotification";
            this.PanelNoPermissionNotification.Size = new Size(512, 400);
            this.PanelNoPermissionNotification.TabIndex = 0;
            // 
            // LabelEmail
            // 
            this.LabelEmail.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.LabelEmail.Location = new Point(293, 291);
            this.LabelEmail.Name = "LabelEmail";
            this.LabelEmail.Size = new Size(186, 27);
            this.LabelEmail.TabIndex = 6;
            this.LabelEmail.Text = "serwis@firma.example";
            this.LabelEmail.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelTelephoneNumber
            // 
            this.LabelTelephoneNumber.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.LabelTelephoneNumber.Location = new Point(81, 291);
            this.LabelTelephoneNumber.Name = "LabelTelephoneNumber";
            this.LabelTelephoneNumber.Size = new Size(164, 27);
            this.LabelTelephoneNumber.TabIndex = 5;
            this.LabelTelephoneNumber.Text = "600 000 000";
            this.LabelTelephoneNumber.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelMessage
            // 
            this.LabelMessage.Font = new Font("Open Sans", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.LabelMessage.Location = new Point(52, 214);
            this.LabelMessage.Name = "LabelMessage";
            this.LabelMessage.Size = new Size(389, 61);
            this.LabelMessage.TabIndex = 4;
            this.LabelMessage.Text = "Potrzebujesz tej funkcji? Skontaktuj się z nami – chętnie opowiemy Ci więcej!";
            // 
            // LabelNoPermission
            // 
            this.LabelNoPermission.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.LabelNoPermission.Location = new Point(52, 160);
            this.LabelNoPermission.Name = "LabelNoPermission";
            this.LabelNoPermission.Size = new Size(313, 39);
            this.LabelNoPermission.TabIndex = 3;
            this.LabelNoPermission.Text = "Brak uprawnień";
            // 
            // PicBoxEmail
            // 
            this.PicBoxEmail.Image = Properties.Resources.email;
            this.PicBoxEmail.Location = new Point(251, 291);
            this.PicBoxEmail.Name = "PicBoxEmail";
            this.PicBoxEmail.Size = new Size(36, 27);
            this.PicBoxEmail.SizeMode = PictureBoxSizeMode.StretchImage;
            this.PicBoxEmail.TabIndex = 2;
            this.PicBoxEmail.TabStop = false;
            // 
            // PicBoxPhone
            // 
            this.PicBoxPhone.Image = Properties.Resources.phone;
            this.PicBoxPhone.Location = new Point(54, 291);
            this.PicBoxPhone.Name = "PicBoxPhone";
            this.PicBoxPhone.Size = new Size(21, 27);
            this.PicBoxPhone.SizeMode = PictureBoxSizeMode.StretchImage;
            this.PicBoxPhone.TabIndex = 1;
            this.PicBoxPhone.TabStop = false;
            // 
            // PicBoxPadlock
            // 
            this.PicBoxPadlock.Image = Properties.Resources.padlock;
            this.PicBoxPadlock.Location = new Point(52, 100);
            this.PicBoxPadlock.Name = "PicBoxPadlock";
            this.PicBoxPadlock.Size = new Size(40, 40);
            this.PicBoxPadlock.SizeMode = PictureBoxSizeMode.StretchImage;
            this.PicBoxPadlock.TabIndex = 0;
            this.PicBoxPadlock.TabStop = false;
            // 
            // PicBoxYoutubeLink
            // 
            this.PicBoxYoutubeLink.Cursor = Cursors.Hand;
            this.PicBoxYoutubeLink.Image = Properties.Resources.esgYtLink;
            this.PicBoxYoutubeLink.Location = new Point(636, 150);
            this.PicBoxYoutubeLink.Margin = new Padding(46, 3, 75, 3);
            this.PicBoxYoutubeLink.Name = "PicBoxYoutubeLink";
            this.PicBoxYoutubeLink.Size = new Size(708, 400);
            this.PicBoxYoutubeLink.SizeMode = PictureBoxSizeMode.StretchImage;
            this.PicBoxYoutubeLink.TabIndex = 1;
            this.PicBoxYoutubeLink.TabStop = false;
            this.PicBoxYoutubeLink.Click += new EventHandler(this.PicBoxYoutubeLink_Click);
            // 
            // FormNoPermissionForCo2Report
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1423, 771);
            this.Controls.Add(this.PicBoxYoutubeLink);
            this.Controls.Add(this.PanelNoPermissionNotification);
            this.Name = "FormNoPermissionForCo2Report";
            this.Text = "FormNoPermissionForCo2Report";
            this.PanelNoPermissionNotification.ResumeLayout(false);
            ((ISupportInitialize)(this.PicBoxEmail)).EndInit();
            ((ISupportInitialize)(this.PicBoxPhone)).EndInit();
            ((ISupportInitialize)(this.PicBoxPadlock)).EndInit();
            ((ISupportInitialize)(this.PicBoxYoutubeLink)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
