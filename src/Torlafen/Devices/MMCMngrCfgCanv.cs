/*
 * Configuration page for the MMC manager settings: a connection port, three folders, a move-files
 * switch and a compression switch. SetContent copies values from AGS.Config into the controls. The
 * user edits them directly or through the shared folder dialog, and GetContent checks them and
 * writes them back. GetContent shows a warning and returns false on bad input. Localize swaps the
 * designer captions for localized ones once the controls exist.
 */
using System;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration;
using Torlafen.CommonComp;

namespace Torlafen.Devices
{
    public partial class MMCMngrCfgCanv : UserControl, IConfigCanvas, ILocalizable
    {
        public MMCMngrCfgCanv()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because Localize writes to controls that only exist
            // after it runs.
            Localize();
        }

        #region IConfigCanvas Members

        public string MenuItemName
        {
            get { return LC.Localizer["Devices.MMCCfgName"]; }
        }

        public void InitContent()
        {

        }

        public void SetContent()
        {
            TBoxPort.Text = AGS.Config.Server.MMCPort.ToString();
            TBoxWorkDir.Text = AGS.Config.GetValue("/Main/MMCManager/WorkDir", AGS.MmcDir);
            TBoxCalibDir.Text = AGS.Config.GetValue("/Main/MMCManager/CalibrationDir", AGS.MmcCalibrationDir);
            ChbMoveFiles.Checked = AGS.Config.GetValue("/Main/MMCManager/MoveFiles", false);
            TBoxMoveDir.Text = AGS.Config.GetValue("/Main/MMCManager/MoveDir", AGS.MmcSendedCopyDir);
            ChbCompress.Checked = AGS.Config.GetValue("/Main/MMCManager/CompressFiles", true);

            // Setting Checked to false on a fresh control raises no CheckedChanged, so the handler
            // would not run; this sync keeps the move-folder box and button matching the loaded
            // value.
            TBoxMoveDir.Enabled = ChbMoveFiles.Checked;
            BtnChoseMoveDir.Enabled = ChbMoveFiles.Checked;
        }

        public bool GetContent()
        {
            int val = -1;

            // All checks run before any write, so a rejected page leaves AGS.Config untouched; the
            // port text only has to parse as an Int32.
            if (!Int32.TryParse(TBoxPort.Text, out val))
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MMConfigWrongPort"], LC.Localizer["ConfigTools.FormConfig"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // Plain string equality: the same folder written with different case or a trailing
            // backslash passes this check.
            if (ChbMoveFiles.Checked && TBoxWorkDir.Text == TBoxMoveDir.Text)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MMConfigDirDupl"], LC.Localizer["ConfigTools.FormConfig"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // Unlike the move-folder check, this one applies whether or not moving is enabled.
            if (TBoxCalibDir.Text == TBoxWorkDir.Text )
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MMConfigCalibDirDupl"], LC.Localizer["ConfigTools.FormConfig"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            AGS.Config.Server.MMCPort = val;
            AGS.Config.PutValue("/Main/MMCManager/WorkDir", TBoxWorkDir.Text);
            AGS.Config.PutValue("/Main/MMCManager/MoveFiles", ChbMoveFiles.Checked);
            // The move folder is stored even when moving is off, so it comes back on the next
            // SetContent.
            AGS.Config.PutValue("/Main/MMCManager/MoveDir", TBoxMoveDir.Text);
            AGS.Config.PutValue("/Main/MMCManager/CalibrationDir", TBoxCalibDir.Text);
            AGS.Config.PutValue("/Main/MMCManager/CompressFiles", ChbCompress.Checked);            

            return true;
        }

        /// <summary>
        /// Only the parameterless SetContent/GetContent pair is usable on this page.
        /// </summary>
        public void SetContent(object cnt)
        {
            throw new NotSupportedException();
        }

        public bool GetContent(ref object cnt)
        {
            throw new NotSupportedException();
        }

        #endregion
        #region ILocalizable Members
        public void Localize()
        {
            // With no localizer the designer captions stay as they are.
            if (LC.Localizer != null)
            {
                LabelPort.Text = LC.Localizer["Devices.MMCCfgSrvPort"];
                LabelWorkDir.Text = LC.Localizer["Devices.MMCCfgWorkDir"];
                LabelCalibDir.Text = LC.Localizer["Devices.MMCCfgCalibDir"];
                LabelMoveDir.Text = LC.Localizer["Devices.MMCCfgMoveDir"];
                ChbMoveFiles.Text = LC.Localizer["Devices.MMCCfgMoveFiles"];
                BevelConnection.Text = LC.Localizer["Devices.MMCCfgBevConnection"];
                BevelFolders.Text = LC.Localizer["Devices.MMCCfgBevFolders"];
                BevelOptionEx.Text = LC.Localizer["Devices.MMCCfgBevOptionEx"];
                ChbCompress.Text = LC.Localizer["Devices.MMCCfgCompressFiles"];
            }
        }

        #endregion

        private void OnBtnChoseWorkDirClick(object sender, EventArgs e)
        {
            if (FolderBrowserDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // jeśli katalogi są takie same - "Przenieś do..." lub lokalizacja kalibracji ustawi wartość proponowaną (bo nie można przenosić plików jeśli są w tym samym miejscu)            
            if ( TBoxMoveDir.Text.IndexOf(TBoxWorkDir.Text) == 0 || TBoxMoveDir.Text == "" )
            {
                // Example: work dir "C:\Data", move dir "C:\Data\Sended"; IndexOf gives 0, so
                // picking "D:\Mmc" sets the move dir to "D:\Mmc\Sended". An empty work-dir text
                // also gives IndexOf 0, so both derived folders are then reset.
                TBoxMoveDir.Text = FolderBrowserDlg.SelectedPath + "\\Sended";
            }
            if (TBoxCalibDir.Text.IndexOf(TBoxWorkDir.Text) == 0 || TBoxCalibDir.Text == "")
            {
                TBoxCalibDir.Text = FolderBrowserDlg.SelectedPath + "\\Calibration";
            }
            // Written last because both checks above compare against the previous work folder.
            TBoxWorkDir.Text = FolderBrowserDlg.SelectedPath;
        }

        private void OnBtnChoseMoveDirClick(object sender, EventArgs e)
        {
            if (FolderBrowserDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            TBoxMoveDir.Text = FolderBrowserDlg.SelectedPath;
        }

        private void OnBtnChoseCalibDirClick(object sender, EventArgs e)
        {
            if (FolderBrowserDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            TBoxCalibDir.Text = FolderBrowserDlg.SelectedPath;
        }

 
        /// <summary>
        /// Keeps the move-folder box and its button usable only while moving is on.
        /// </summary>
        private void OnMoveFilesCheckChanged(object sender, EventArgs e)
        {
            TBoxMoveDir.Enabled = ChbMoveFiles.Checked;
            BtnChoseMoveDir.Enabled = ChbMoveFiles.Checked;
        }

    }
}
