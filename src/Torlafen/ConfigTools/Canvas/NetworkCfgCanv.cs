/*
 * Edits the server connection settings in AGS.Config.Server: database address, Torlafen server
 * address and port, and the SSL flag. SetContent copies these settings into the controls, and
 * GetContent checks the port and writes the edited values back. The constructor calls Localize
 * after InitializeComponent because Localize needs the controls to exist. The overloads that take
 * an object throw NotSupportedException.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;

#endregion

namespace Torlafen.ConfigTools.Canvas
{
    public partial class NetworkCfgCanv : UserControl, IConfigCanvas, ILocalizable
    {
        private IContainer components;

        public NetworkCfgCanv()
        {
            InitializeComponent();

            Localize();
        }

        #region ILocalizable Member

        public void Localize()
        {
            // Without a localizer, the labels keep the texts set by InitializeComponent.
            if (LC.Localizer != null)
            {
                LabelDBAddress.Text = LC.Localizer["ConfigTools.LabelIP"];
                LabelTorlafenSrv.Text = LC.Localizer["ConfigTools.LabelTorlafenSrv"];
                LabelPort.Text = LC.Localizer["ConfigTools.LabelTorlafenSrvPort"];

                BevelDatabase.Text = LC.Localizer["ConfigTools.BevelDatabase"];
                BevelTorlafen.Text = LC.Localizer["ConfigTools.BevelTorlafen"];
                BevelCrypt.Text = LC.Localizer["ConfigTools.BevelCrypt"];
                ChBoxSSL.Text = LC.Localizer["ConfigTools.ChBoxSSL"];
            }
        }

        #endregion

        #region IConfigCanvas Member

        public string MenuItemName
        {
            get { return LC.Localizer["ConfigTools.NetworkConfig"]; }
        }

        public void InitContent()
        {
        }

        public void SetContent()
        {
            TBoxDBAddress.Text = AGS.Config.Server.DBAddress;
            TBoxTorlafenSrv.Text = AGS.Config.Server.Address;
            TBoxPort.Text = AGS.Config.Server.Port.ToString();
            ChBoxSSL.Checked = AGS.Config.Server.UsingSSL;
        }

        public bool GetContent()
        {
            var port = 0;

            // Any text that int.TryParse accepts passes, including negative numbers. Empty or
            // non-numeric text shows the warning instead.
            if (!int.TryParse(TBoxPort.Text, out port))
            {
                TorlafenMessageBox.Show("Podaj prawidłowy port połączenia z serwerem", LC.Localizer["ConfigTools.FormConfig"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                // Returning before any assignment leaves all four settings unchanged when the port
                // is invalid.
                return false;
            }

            AGS.Config.Server.DBAddress = TBoxDBAddress.Text.Trim();
            AGS.Config.Server.Address = TBoxTorlafenSrv.Text.Trim();
            AGS.Config.Server.Port = port;
            AGS.Config.Server.UsingSSL = ChBoxSSL.Checked;

            return true;
        }

        #region Члены IConfigCanvas

        /// <summary>
        /// The explicit interface property forwards to the control's own Name.
        /// </summary>
        string IConfigCanvas.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        public void SetContent(object cnt)
        {
            throw new NotSupportedException();
        }

        public bool GetContent(ref object cnt)
        {
            throw new NotSupportedException();
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
