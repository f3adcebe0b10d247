/*
 * A dialog that adds or edits one trailer record, in edit mode when the constructor gets a
 * BaseTrailer and in add mode when it gets null. InitContent prepares the name canvas and hooks
 * its text boxes, and on Load the form opens the page chosen through EditPage and fills the fields
 * in SetContent. On save, CheckData checks the fields and copies them into a trailer. That trailer
 * is then modified or added, a card file message is posted over the client connection, and the
 * dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.CardFiles.Base;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using FentaTo.Communication;
using Shared.Communication3;
using System.Data.SqlTypes;

namespace Torlafen.CardFiles
{
    public partial class FEditTrailer : Form, ILocalizable, IFormPlugin
    {
        #region Constructors
        public FEditTrailer(BaseTrailer bt)
        {
            InitializeComponent();
            
            mBaseTrailer = bt;
            //
            // Inicjalizacja przycisków menu
            //
            BItemIdName.Tag = 0;
            // Localize runs after mBaseTrailer is assigned because the title it picks depends on
            // it; the Tag of 0 set just above is the tab index used by BItem_Click and
            // FEditTrailer_Load.
            Localize();
        }

        /// <summary>
        /// Both the name and RFID boxes share one handler, so an edit to either marks NeedToRefresh
        /// once watching is on.
        /// </summary>
        public void InitContent()
        {
            NameCanv.Init();
            NameCanv.TextBoxName.TextChanged += TextBoxName_TextChanged;
            NameCanv.TextBoxRFID.TextChanged += TextBoxName_TextChanged;
        }
        #endregion
        #region ILocalizable Members

        public void Localize()
        {
            // Without a localizer the designer texts stay in place.
            if (Torlafen.LangTools.LC.Localizer != null)
            {
                if (mBaseTrailer != null)
                    Text = Torlafen.LangTools.LC.Localizer["CardFiles.FEditTrailerTitle"];
                else
                    Text = Torlafen.LangTools.LC.Localizer["CardFiles.FAddTrailerTitle"];

                this.BItemIdName.Text = Torlafen.LangTools.LC.Localizer["CardFiles.ECTabTrName"];
            }
        }

        #endregion

        #region IFormPlugin Members

        public Torlafen.Plugins.FormInfo Info { get; set; }
        public Icon FormIcon { get { return null; } }
        public Dictionary<Torlafen.Plugins.EFormImage, Image> FormImages { get { return null; } }

        #endregion
        #region Local declaration
        public enum EPageEditTrailer
        {
            TabName = 0
        }
        #endregion
        #region Local variables
        BaseTrailer mBaseTrailer;
        /// <summary>
        /// Holds -1 until AddTrailer runs; the caller reads the new id through IdTrailer.
        /// </summary>
        int mIdTrailer = -1;
        EPageEditTrailer mTabNr = EPageEditTrailer.TabName;
        bool mWatchForChanges = false;
        /// <summary>
        /// Set only by text changes made after SetContent has loaded an existing trailer.
        /// </summary>
        bool mNeedToRefresh = false;
        #endregion
        #region Public properties
        public int IdTrailer{get { return mIdTrailer; } set { mIdTrailer = value; } }
        public bool NeedToRefresh{get { return mNeedToRefresh; } set { mNeedToRefresh = value; } }
        public EPageEditTrailer EditPage{get { return mTabNr; } set { mTabNr = value; } }
        #endregion
        #region Local method

        /// <summary>
        /// In add mode the fields are blanked, the unit is set to -1 and watching stays off. In
        /// edit mode watching is switched on only after the fields are filled, so these
        /// programmatic assignments are not counted as user edits.
        /// </summary>
        public void SetContent()
        {
            if (mBaseTrailer == null)
            {
                NameCanv.TextBoxName.Text = "";
                NameCanv.TextBoxRFID.Text = "";
                NameCanv.ComboBoxUnit.SelectedUnitId = -1;
                return;
            }

            NameCanv.TextBoxName.Text = mBaseTrailer.Name.ToString().Trim();
            NameCanv.TextBoxRFID.Text = mBaseTrailer.Rfid.ToString();
            NameCanv.ComboBoxUnit.SelectedUnitId = mBaseTrailer.IdOwner.Value;
            mWatchForChanges = true;
        }

        private void ClearContent()
        {
        }
        #endregion
        #region Local Event handlers

        private void TextBoxName_TextChanged(object sender, EventArgs e)
        {
            if (!mWatchForChanges)
                return;
            mNeedToRefresh = true;
        }

        private void FEditTrailer_Load(object sender, EventArgs e)
        {
            // Replaces the designer's initial tab index with the page requested through EditPage,
            // and checks the menu button only when its Tag equals that page.
            tabControl1.SelectedTabIndex = (int)mTabNr;
            BItemIdName.Checked = ((int)BItemIdName.Tag) == (int)mTabNr;
            SetContent();
        }

        private void BItem_Click(object sender, EventArgs e)
        {
            // The sender's Tag must hold an int tab index.
            var bi = sender as DevComponents.DotNetBar.ButtonItem;
            tabControl1.SelectedTabIndex = (int)bi.Tag;
        }

        #endregion

        /// <summary>
        /// Checks the name, the RFID and then the owner, and stops with a warning at the first
        /// failure. Values that already passed are written into dat before a later check fails, and
        /// in edit mode dat is mBaseTrailer itself.
        /// </summary>
        private bool CheckData(ref BaseTrailer dat)
        {
            if (NameCanv.TextBoxName.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.msgErrVehName"],
                    LangTools.LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            dat.Name = NameCanv.TextBoxName.Text.Trim();

            long rfid = -1;
            // For example " 12345 " is trimmed and parses to 12345, while "12a" or an empty box
            // fails.
            if (!long.TryParse(NameCanv.TextBoxRFID.Text.Trim(), out rfid))
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.msgErrNrEw"],
                    LangTools.LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            dat.Rfid = rfid;
            // -1, as set by SetContent in add mode, means no unit was chosen.
            if (NameCanv.ComboBoxUnit.SelectedUnitId < 0)
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.msgErrNullOwner"],
                    LangTools.LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            dat.IdOwner = NameCanv.ComboBoxUnit.SelectedUnitId;

            return true;
        }
        
        /// <summary>
        /// In the edit branch &amp;&amp; ensures ModTrailer runs only after CheckData succeeds. In
        /// the add branch a fresh trailer is filled, and a non-negative id from AddTrailer counts
        /// as success. On any failure the form stays open.
        /// </summary>
        private void saveCancelLogo1_ClickSave(object sender, EventArgs e)
        {
            if (mBaseTrailer != null)
            {
                if (CheckData(ref mBaseTrailer) && mBaseTrailer.ModTrailer())
                {
                    // Notifies others of the modification with the trailer id and the application
                    // token.
                    AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(
                                        Torlafen.DataTypes.CardFiles.Trailer,
                                        ModTypes.Mod,
                                        mBaseTrailer.IdTrailer.Value, AGS.ApplicationToken),
                                        typeof(MSG_CardFileMsgReply));
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            else
            {
                BaseTrailer buff = new BaseTrailer();
                if (CheckData(ref buff))
                {
                    // Stored even when negative, so IdTrailer then reports the failed result.
                    mIdTrailer = buff.AddTrailer();
                    if (mIdTrailer >= 0)
                    {
                        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(
                                Torlafen.DataTypes.CardFiles.Trailer,
                                ModTypes.Add,
                                mIdTrailer, AGS.ApplicationToken),
                                typeof(MSG_CardFileMsgReply));
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
        }

        private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
        {
            // The help topic is keyed by the form's name.
            AGS.ShowHelp(this, "FEditTrailer");
        }
    }
}
