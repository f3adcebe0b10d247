/*
 * Shows the shift layout of an entity picked in the tree on the left. Picking a node or finishing
 * the add wizard calls SetContent, which clears the three shift canvases, fills the history list
 * and reads the entity's shifts into mBaseShifts. The delete handler passes that same object to
 * the delete step. mAccessGranted and mIsArchived, together with whether an entity is loaded,
 * decide which toolbar buttons EnableButtons turns on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Organizer
{
    public partial class FormShift : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every FormShift instance reads and writes the same FormInfo through Info.
        /// </summary>
        private static FormInfo mFormInfo;
        // entity dla ktorego rysowany jest canvas
        private Entity mActEntity;
        // obiekt odczytu i zapisu dla canvases
        private BaseShifts mBaseShifts;
        /// <summary>
        /// Stays false until SetGrants runs, so the constructor's EnableButtons call leaves Add,
        /// Delete and Modify all disabled.
        /// </summary>
        private bool mAccessGranted;
        private bool mIsArchived;

        public FormShift()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // SetGrants only sets mAccessGranted, so the buttons change again only on a later
            // SetContent or ClearContent.
            EnableButtons(false);
        }

        public bool InitContent()
        {
            entityTreeView1.RefreshTree(false, false);
            ShiftCanva1.ClearContent();
            ShiftCanva2.ClearContent();
            ShiftCanva3.ClearContent();

            mActEntity = null;
            return true;
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get => mFormInfo;
            set => mFormInfo = value;
        }

        public Icon FormIcon => Icon;

        public System.Collections.Generic.Dictionary<EFormImage, Image> FormImages => null;

        #endregion IFormPlugin Members

        #region ILocalizable Members

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Organizer.FormShiftTitle"];
            }
        }

        #endregion ILocalizable Members

        #region Access to data

        public void SetContent(Entity en)
        {
            mActEntity = en;
            // en must be non-null, because its id and type are read here and below.
            BrwsOldShifts.SetContent(en.IdEntity, en.EntityType);
            ShiftCanva1.ClearContent();
            ShiftCanva2.ClearContent();
            ShiftCanva3.ClearContent();
            // mBaseShifts is cleared before the read and set only after ReadShifts returns, so a
            // failing read leaves it null rather than holding the previous entity's shifts.
            mBaseShifts = null;
            var bss = new BaseShiftsRead();
            bss.ReadShifts(en.IdEntity, en.EntityType);
            mBaseShifts = bss;
            // Must be set before EnableButtons(true), which reads it to keep an archived entity
            // read-only.
            mIsArchived = en.IsArchived;
            EnableButtons(true);
        }

        public void ClearContent()
        {
            entityTreeView1.RefreshTree(false, false);
            BrwsOldShifts.TableModel.Clear();
            ShiftCanva1.ClearContent();
            ShiftCanva2.ClearContent();
            ShiftCanva3.ClearContent();

            mActEntity = null;
            // Reset before EnableButtons(false) so that Add comes back for users with access even
            // though no entity is loaded.
            mIsArchived = false;
            EnableButtons(false);
        }

        public override void RefreshContent(ERefreshReason reason, Plugins.RefreshArgs param)
        {
            base.RefreshContent(reason, param);

            // Tree reloads and entity refreshes are ignored here, and so are application-token
            // refreshes for any card file other than Enterprise.
            if (reason == ERefreshReason.TreeReload)
            {
                return;
            }

            if (reason == ERefreshReason.EntityRefresh)
            {
                return;
            }

            if (param.Token == AGS.ApplicationToken && param.CardFile != DataTypes.CardFiles.Enterprise)
            {
                return;
            }

            // The selection is saved before the tree is rebuilt and put back afterwards, so the
            // user stays on the same entity.
            var ent = entityTreeView1.SelectedEntity;
            entityTreeView1.RefreshTree(false, false);
            entityTreeView1.SelectedEntity = ent;
        }

        #endregion Access to data

        /// <summary>
        /// Metoda ustawia dostepnosc przyciskow ToolBar zaleznie od parametru bool
        /// </summary>
        private void EnableButtons(bool enabled)
        {
            // Add ignores the enabled flag, since it does not need a loaded entity; Delete and
            // Modify also need one (enabled true).
            BItemAdd.Enabled = mAccessGranted && !mIsArchived;
            BItemDel.Enabled = enabled && mAccessGranted && !mIsArchived;
            BItemMod.Enabled = enabled && mAccessGranted && !mIsArchived;
        }

        #region ToolBar and TreeView

        private void BItemAdd_Click(object sender, EventArgs e)
        {
            var fws = new FWizShift();
            fws.InitContent();
            if (fws.ShowDialog() == DialogResult.OK)
            {
                // The entity the wizard worked on becomes the current one, and its shifts are read
                // again.
                SetContent(fws.ActEntity);
            }
        }

        private void BItemMod_Click(object sender, EventArgs e)
        {
        }

        private void BItemDel_Click(object sender, EventArgs e)
        {
            if (TorlafenMessageBox.Show
                (LC.Localizer["Organizer.QDelActShifts"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question)
                != DialogResult.Yes)
            {
                return;
            }

            var bsd = new BaseShiftsDel();
            // Reloading the same entity after a successful delete brings the canvases and history
            // up to date.
            if (bsd.Save(mBaseShifts, mActEntity))
            {
                SetContent(mActEntity);
            }
        }

        private void BItemSearch_Click(object sender, EventArgs e)
        {
        }

        private void BItemHelp_Click(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FormShift");
        }

        private void entityTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only nodes whose Tag holds an Entity load content; any other node leaves the form as
            // it is.
            if (!(e.Node.Tag is Entity ent))
            {
                return;
            }

            SetContent(ent);
        }

        #endregion ToolBar and TreeView

        #region IFormInitialize Members

        public override bool SetGrants(EUserRightLevel level)
        {
            // Reader and NoInsertModify lose editing; every other level grants it.
            if (level == EUserRightLevel.Reader || level == EUserRightLevel.NoInsertModify)
            {
                mAccessGranted = false;
            }
            else
            {
                mAccessGranted = true;
            }

            return true;
        }

        #endregion IFormInitialize Members
    }
}
