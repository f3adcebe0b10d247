/*
 * Lets the user choose which kinds of data are kept locally and clear the local cache folder.
 * InitContent builds the fixed list of data kinds and must run before SetContent. SetContent reads
 * /Main/LocalData/Allow and the Item entries under /Main/LocalData/Items, and ticks the list
 * entries that match by ID. GetContent writes the master switch back and rebuilds the Items node
 * from every list entry. The checkbox enables or disables the list, and the clear button deletes
 * the cache folder after confirmation.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Utils;

using Logs = FentaTo.Log.Logs;
using LvL = FentaTo.Log.Logs.LogLevel;

/* Dane lokalne:
 * /Main/LocalData/Allow (bool)
 * /Main/LocalData/Items (xmlnodes)
 * **/
namespace Torlafen.ConfigTools.Canvas
{
    public partial class LocalDataCfgCanv : UserControl, IConfigCanvas, ILocalizable
    {
        public LocalDataCfgCanv()
        {
            this.InitializeComponent();
            this.Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.BevelLineLocalData.Text = LC.Localizer["ConfigTools.BevelLocalData"];
                this.ChBoxAllowLocalData.Text = LC.Localizer["ConfigTools.ChBoxAllowLocalData"];
                this.LLocalDataDir.Text = LC.Localizer["ConfigTools.LabelLocalDataDir"];
                this.BtnClear.Text = LC.Localizer["ConfigTools.BtnClear"];
                this.LComment.Text = LC.Localizer["ConfigTools.LocalDataComment"];
            }
        }

        #endregion

        #region IConfigCanvas Members

        public string MenuItemName
        {
            get { return LC.Localizer["ConfigTools.LocalDataConfig"]; }
        }

        public void InitContent()
        {
            // The folder shown here is the one the clear button deletes; the box is read-only, so
            // only this line sets it.
            this.TBoxLocalDataDir.Text = AGS.ApplicationDataPath + @"\CacheData";
            this.CLBoxLocalData.Items.Clear();
            // trackAreas
            this.CLBoxLocalData.Items.Add(new LocalData(
                46,
                LC.Localizer["TrackAreas.FormClientAreasMapTitle"]));

        }

//=========================================================================================
// Nieużywane.
//=========================================================================================
        public void SetContent(object cnt) { }
        public bool GetContent(ref object cnt) { return false; }
//=========================================================================================

        public void SetContent()
        {
            // Setting Checked fires OnAllowDataChange only if the value changes; the list starts
            // disabled, so a stored false keeps it disabled and a stored true enables it.
            this.ChBoxAllowLocalData.Checked = AGS.Config.GetValue("/Main/LocalData/Allow", false);

            foreach (XmlNode item in AGS.Config.SelectNodes("/Main/LocalData/Items/Item"))
            {
                XMLDocSupport xmlDoc = new XMLDocSupport("Item");
                xmlDoc.LoadXML(item.OuterXml);
                int id = xmlDoc.GetValue("/ID", 0);
                // search
                for (int i = 0; i < this.CLBoxLocalData.Items.Count; i++)
                {
                    if (((LocalData)this.CLBoxLocalData.Items[i]).ID == id)
                    {
                        this.CLBoxLocalData.SetItemChecked(i, xmlDoc.GetValue("/Allow", false));
                        break;
                    }
                }
            }
        }

        public bool GetContent()
        {
            AGS.Config.PutValue("/Main/LocalData/Allow",this.ChBoxAllowLocalData.Checked);

            // clear nodes
            XmlNode items = AGS.Config.SelectSingleNode("/Main/LocalData/Items");
            if (items == null)
            {
                AGS.Config.CreateNode(@"/Main/LocalData/Items");
                items = AGS.Config.SelectSingleNode("/Main/LocalData/Items");
            }
            // All old children and attributes of Items are removed first, so entries for data
            // kinds no longer listed disappear on save.
            items.RemoveAll();

            for (int i = 0; i < this.CLBoxLocalData.Items.Count; i++)
            {
                LocalData data = (LocalData)this.CLBoxLocalData.Items[i];
                XmlNode idata = AGS.Config.CreateNode(items,XmlNodeType.Element,"Item");
                AGS.Config.CreateNode(idata, XmlNodeType.Element, "ID", data.ID.ToString());
                // Every entry is written, ticked or not, with Allow as the text of bool.ToString,
                // e.g. True or False.
                AGS.Config.CreateNode(idata, XmlNodeType.Element, "Allow", this.CLBoxLocalData.GetItemChecked(i).ToString());
            }

            return true;
        }

        #endregion

        private void OnAllowDataChange(object sender, EventArgs e)
        {
            this.CLBoxLocalData.Enabled = this.ChBoxAllowLocalData.Checked;
        }

        private void OnBtnClearClick(object sender, EventArgs e)
        {
            if (TorlafenMessageBox.Show(LC.Localizer["ConfigTools.ConfirmClearData"],
                LC.Localizer["Messages.Confirmation"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                return;

            this.Cursor = Cursors.WaitCursor;
            try
            {
                // A missing folder is not an error: nothing is deleted and the cursor is simply
                // reset.
                if (Directory.Exists(this.TBoxLocalDataDir.Text))
                    Directory.Delete(this.TBoxLocalDataDir.Text, true);
            }
            catch (Exception ex)
            {
                // The cursor is reset before the error box so it does not stay busy while the
                // message is shown.
                this.Cursor = Cursors.Default;
                TorlafenMessageBox.Show(string.Format(LC.Localizer["ConfigTools.ClearDataError"],ex.Message), 
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                Logs.Log(LvL.Error,ex);
                return;
            }
            this.Cursor = Cursors.Default;
        }

    }

    class LocalData
    {
        public int ID;
        public string Name = "";

        public LocalData(int id, string name)
        {
            this.ID = id;
            this.Name = name;
        }

        /// <summary>
        /// The list box shows entries through ToString, so Name is both the displayed text and the
        /// sort key.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }

}
