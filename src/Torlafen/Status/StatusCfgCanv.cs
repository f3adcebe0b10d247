/*
 * Provides the status module's settings page. SetContent loads each option from AGS.Config, using
 * a default when the key is missing, and GetContent writes the options back. GetContent returns
 * false when the user declines a confirmation or a minutes field fails to parse, and this stops
 * the save. InitContent has to run before SetContent, because SetContent selects the zoom from the
 * list that InitContent fills. mGroupsDeleted is cleared on each load and set during a confirmed
 * save. A separate button resets the saved dock layouts for the status table and map views by
 * deleting their files.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Utils;
using Torlafen.Kernel;
using FentaTo.Log;

namespace Torlafen.Status
{
	public partial class StatusCfgCanv : UserControl, Kernel.IConfigCanvas, ILocalizable
	{
		public StatusCfgCanv()
		{
            // Localize must run after InitializeComponent, because it sets text on controls that
            // exist only once this returns.
            InitializeComponent();
            Localize();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region IConfigWindow Members

        public string MenuItemName
        {
            get
            {
                return LC.Localizer["StatusMod.StatusCfgName"];
            }
        }

        /// <summary>
        /// Fills the zoom list with boxed ints 3 to 16. SetContent needs these items present so
        /// that its stored zoom value can match one of them.
        /// </summary>
        public void InitContent()
        {
            FillComboBoxes();
        }
        public void SetContent()
        {
            // Cleared on every load, so the flag reflects only the current save.
            mGroupsDeleted = false;

            // The stored value (default 13) is selected by equality against the boxed int items. A
            // value outside 3 to 16 matches nothing and leaves SelectedIndex at -1.
            CBZoom.SelectedItem = AGS.Config.GetValue("/Status/StartZoom", 13);
            CBoxSound.Checked = AGS.Config.GetValue("/Status/PlaySound", false);
            EBoxSound.Text = AGS.Config.GetValue("/Status/SoundFile", "");
            // Setting Checked fires CBoxSound_CheckedChanged only when the value changes. These
            // lines set the enabled state for the case where it stays the same.
            EBoxSound.Enabled = CBoxSound.Checked;
            BtnChooseSound.Enabled = CBoxSound.Checked;
            CBoxOnLine.Checked = AGS.Config.GetValue("/Status/OnLineOnly", false);
            CBoxShortFrame.Checked = AGS.Config.GetValue("/Status/ShortFrame", false);
            // The shared AGS flag is updated as soon as settings load, not only when they are
            // saved.
            AGS.StatusShortFrames = CBoxShortFrame.Checked;
            CBoxFrameDriver.Checked = AGS.Config.GetValue("/Status/FrameDriver", false);
            AGS.StatusFrameDriver = CBoxFrameDriver.Checked;
            // The minute thresholds are shown as text, and GetContent parses them back to int. The
            // defaults match the designer's initial text of 10 and 120.
            TBoxNonActual.Text = AGS.Config.GetValue("/Status/StatusNonActual", "10");
            TBoxOld.Text = AGS.Config.GetValue("/Status/StatusOldData", "120");
            CBoxReciveStatusData.Checked = AGS.Config.GetValue("/Status/StartReciveOnLoad", true);
            CBoxAddToAllForms.Checked = AGS.Config.GetValue("/Status/AddToAllForms", true);
            ChBoxShowSN.Checked = AGS.Config.GetValue("/Status/ShowDevSNNum", false);
            ChBoxDoubleWidth.Checked = AGS.Config.GetValue("/Status/DoubleWidth", false);
        }

        public bool GetContent()
        {
            // A negative index means no zoom is selected, for example after a stored value outside
            // 3 to 16. In that case the default 13 is saved instead.
            if (CBZoom.SelectedIndex >= 0)
            {
                AGS.Config.PutValue("/Status/StartZoom", (int)CBZoom.SelectedItem);
            }
            else
            {
                AGS.Config.PutValue("/Status/StartZoom", 13);
            }

            AGS.Config.PutValue("/Status/PlaySound", CBoxSound.Checked);
            AGS.Config.PutValue("/Status/OnLineOnly", CBoxOnLine.Checked);
            AGS.Config.PutValue("/Status/ShortFrame", CBoxShortFrame.Checked);
            AGS.StatusShortFrames = CBoxShortFrame.Checked;
            AGS.Config.PutValue("/Status/FrameDriver", CBoxFrameDriver.Checked);
            AGS.StatusFrameDriver = CBoxFrameDriver.Checked;
            AGS.Config.PutValue("/Status/StartReciveOnLoad", CBoxReciveStatusData.Checked);

            AGS.Config.PutValue("/Status/ShowDevSNNum", ChBoxShowSN.Checked);
            AGS.Config.PutValue("/Status/DoubleWidth", ChBoxDoubleWidth.Checked);

            // The user is asked only when the checkbox differs from the stored value. Answering No
            // returns false before the sound file and the minute thresholds are written. Values
            // written above this point remain stored.
            if (CBoxAddToAllForms.Checked != AGS.Config.GetValue("/Status/AddToAllForms", true))
            {
                if (TorlafenMessageBox.Show(LC.Localizer["StatusMod.AddToAllFormsConfirm"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    AGS.Config.PutValue("/Status/AddToAllForms", CBoxAddToAllForms.Checked);
                    // Records the result of DeleteGroups after the new setting has been stored.
                    mGroupsDeleted = DeleteGroups();
                }
                else return false;
            }

            // An empty path is stored whenever sound is off. As a result, SetContent later reloads
            // an empty file box even if a path was typed.
            if (CBoxSound.Checked)
            {
                AGS.Config.PutValue("/Status/SoundFile", EBoxSound.Text);
            }
            else
            {
                AGS.Config.PutValue("/Status/SoundFile", "");
            }

            // Convert.ToInt32 throws on text such as "abc" or a value past int range, for example
            // "3000000000". The error is logged, a message is shown, and false aborts the save, so
            // the old value stays. Each field has its own try, so the message identifies which
            // threshold failed.
            try
            {
                int OldValue;
                OldValue = Convert.ToInt32(TBoxNonActual.Text);
                AGS.Config.PutValue("/Status/StatusNonActual", OldValue);
            }
            catch (Exception e)
            {                
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["StatusMod.ErrStatusNonActual"], LC.Localizer["Messages.Error"], 
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            try
            {
                int OldValue;
                OldValue = Convert.ToInt32(TBoxOld.Text);
                AGS.Config.PutValue("/Status/StatusOldData", OldValue);
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["StatusMod.ErrStatusOldDatat"], LC.Localizer["Messages.Error"], 
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            return true;
        }

		/// <summary>
		/// The object-based overloads are not supported, so callers have to use the parameterless
		/// SetContent and GetContent.
		/// </summary>
		public void SetContent(object cnt)
		{
			throw new System.NotSupportedException();
		}
		public bool GetContent(ref object cnt)
		{
		    throw new System.NotSupportedException();
		}
		#endregion

        #region ILocalizable Members

        public void Localize()
        {
            // When no localizer is set, the controls keep the texts assigned by the designer.
            if (LC.Localizer != null)
            {
                BevelMap.Text = LC.Localizer["StdReports.CfgCvBevelMap"];
                BevelOther.Text = LC.Localizer["StdReports.CfgCvBevelOther"];
                CBoxSound.Text = LC.Localizer["StdReports.CfgCvCBoxSound"];
                LabelZoom.Text = LC.Localizer["StdReports.CfgCvLabelZoom"];
                LabelSound.Text = LC.Localizer["StdReports.CfgCvLabelSound"];
                CBoxOnLine.Text = LC.Localizer["StdReports.CfgCvCBoxOnLine"];
                LabelNonActual.Text = LC.Localizer["StdReports.CfgCvLabelNonAct"];
                LabelOld.Text = LC.Localizer["StdReports.CfgCvLabelOld"];
                LabelMin1.Text = LC.Localizer["StdReports.CfgCvLabelMin"];
                LabelMin2.Text = LC.Localizer["StdReports.CfgCvLabelMin"];
                CBoxReciveStatusData.Text = LC.Localizer["StdReports.CfgCvCBoxReciveStatusData"];
                CBoxAddToAllForms.Text = LC.Localizer["StdReports.CfgCvCBoxAddToAllForms"];
                ChBoxShowSN.Text = LC.Localizer["StatusMod.CfgLabelShowDevNum"];
                ChBoxDoubleWidth.Text = LC.Localizer["StatusMod.CfgLabelDoubleWidth"];
                BtnDelSettings.Text = LC.Localizer["StatusMod.CfgLabelBtnResetStatus"];
                LabelResetViewInfo.Text = LC.Localizer["StatusMod.CfgLabelResetViewInfo"];
            }
        }

        #endregion

        private void FillComboBoxes()
        {
            // Clearing first keeps the list from growing with duplicates when InitContent is
            // called more than once.
            CBZoom.Items.Clear();
            for (int i = 3; i <= 16; i++)
            {
                CBZoom.Items.Add(i);
            }
        }

        private void BtnChooseSound_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = LC.Localizer["StatusMod.FindSoundFile"];
            // RestoreDirectory resets the process current directory after the dialog closes. The
            // path box changes only when the user confirms with OK.
            ofd.InitialDirectory = "c:\\";
            ofd.Filter = LC.Localizer["StatusMod.WavFiles"] + " (*.wav)|*.wav";
            ofd.FilterIndex = 2;
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog() == DialogResult.OK) EBoxSound.Text = ofd.FileName;
        }

        private void CBoxSound_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the file path box and the chooser button usable only while sound playback is
            // enabled.
            BtnChooseSound.Enabled = CBoxSound.Checked;
            EBoxSound.Enabled = CBoxSound.Checked;
        }

        private bool DeleteGroups()
        {
            return true;
        }

        #region IConfigCanvas Members

        /// <summary>
        /// The explicit interface property forwards to the control's own Name, so both report the
        /// same value.
        /// </summary>
        string Kernel.IConfigCanvas.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

        #endregion

        private void OnBtnDelSettingsClick(object sender, EventArgs e)
        {
            try
            {
                var tableStatusFolder = Path.Combine(AGS.ApplicationDataPath, "TableStatusDockPanels.cfg");
                if (File.Exists(tableStatusFolder))
                {
                    // The table layout file is copied, overwriting any earlier copy, to the same
                    // name with "1" appended before it is deleted, so one backup remains. If the
                    // copy throws, neither file is deleted.
                    File.Copy(tableStatusFolder, tableStatusFolder + "1", true);
                    File.Delete(tableStatusFolder);
                }

                var mapStatusFolder = Path.Combine(AGS.ApplicationDataPath, "MapStatusDockPanels.cfg");
                if (File.Exists(mapStatusFolder))
                {
                    // The map layout file is removed without a backup.
                    File.Delete(mapStatusFolder);
                }   
            }
            catch (Exception ex)
            {
                // Any file error is logged only as a warning, and the user is told the reset
                // failed.
                Logs.Log(Logs.LogLevel.Warning, ex);
                TorlafenMessageBox.Show(LC.Localizer["StatusMod.ResetStatusViewSettingsFail"], LC.Localizer["Messages.Error"]);
            }
        }
    }
}
