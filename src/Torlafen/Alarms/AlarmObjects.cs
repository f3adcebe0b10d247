/*
 * Shows a tree of objects with a toolbar that sets the alarm relation of the selected object (for
 * all, allow, deny or none) and then saves or cancels those edits. InitContent has to run first,
 * because it creates mHelper, which SetContent, ClearContent, the button handlers and both
 * properties use. The helper holds the working list, while mObjects keeps the list last given to
 * SetContent so Cancel can load it again. After each selection or button press, the current
 * relation is read back from the helper. EnableButtons then recomputes every button from
 * mEditAllow, mEditMode, mCurrRelation and mIsMO, and Save hands the actual storing to the
 * SaveObjects subscriber.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;

using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.CommonComp;
#endregion

namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class AlarmObjects : UserControl,ILocalizable
    {
        #region  construnctors
        /// <summary>
        /// Constructor
        /// </summary>
        public AlarmObjects ()
        {
            InitializeComponent ();
            // ChangeColors and Localize depend on the buttons and Tooltips created just above;
            // ChangeColors replaces the designer's placeholder images.
            ChangeColors ();
            Localize ();
        }
        #endregion

        #region  public methods
        /// <summary>
        /// Localizer
        /// </summary>
        public void Localize ()
        {
            // Without a localizer no tooltips are attached; every hint is given an empty footer.
            if (LC.Localizer != null) {
                AddHint (BtnAllow, LC.Localizer["AlarmMod.BtnAllowTitle"], "",
                         LC.Localizer["AlarmMod.BtnAllowHint"]);
                AddHint (BtnAllowForAll, LC.Localizer["AlarmMod.BtnAllowForAllTitle"], "",
                         LC.Localizer["AlarmMod.BtnAllowForAllHint"]);
                AddHint (BtnDeny, LC.Localizer["AlarmMod.BtnDenyTitle"], "",
                         LC.Localizer["AlarmMod.BtnDenyHint"]);
                AddHint (BtnReset, LC.Localizer["AlarmMod.BtnResetTitle"], "",
                         LC.Localizer["AlarmMod.BtnResetHint"]);
                AddHint (BtnSave, LC.Localizer["AlarmMod.BtnSaveTitle"], "",
                         LC.Localizer["AlarmMod.BtnSaveHint"]);
                AddHint (BtnCancel, LC.Localizer["AlarmMod.BtnCancelTitle"], "",
                         LC.Localizer["AlarmMod.BtnCancelHint"]);
            }
        }
        /// <summary>
        /// Creates the helper the tree uses, refreshes the FileSpecialMO cache before the tree
        /// rebuilds, and starts with every button disabled; call it before any other member that
        /// touches mHelper.
        /// </summary>
        public void InitContent (bool allowToEdit)
        {
            // Инициализируем хелпер дерева
            mHelper = new AlarmObjectHelper ();
            ObjectsTree.InitializeHelper (mHelper);
            // запоминаем режим работы
            mEditAllow = allowToEdit;
            // Обновим кэши объектов
            AGS.CacheMgr.RefreshCache (CardFiles.FileSpecialMO);
            // Обновим дерево
            ObjectsTree.RefreshTree ();
            // Запретим все кнопки
            EnableButtons (false);
        }
        /// <summary>
        /// FAlarmObjects calls this because it supplies its own confirm button; EnableButtons still
        /// sets Enabled on these two while they are hidden.
        /// </summary>
        public void HideSaveBtns ()
        {
            BtnSave.Visible = false;
            BtnCancel.Visible = false;
        }
        /// <summary>
        /// Set current objects to tree
        /// </summary>
        /// <param name="objs">Source objects</param>
        /// <param name="allowToEdit"></param>
        public void SetContent (List<AlarmObject> objs, bool allowToEdit)
        {
            // The same list reference is kept for Cancel, which passes it back to the helper's
            // SetObjects.
            mObjects = objs;
            mHelper.SetObjects (objs);
            mEditAllow = allowToEdit;
            // Выделим null
            ObjectsTree.SelectedNode = null;
            // Запретим все кнопки
            EnableButtons (false);
        }
        public void ClearContent ()
        {
            // With mEditAllow false every button stays disabled until SetContent or InitContent
            // supplies a new edit flag.
            mHelper.SetObjects (null);
            mEditAllow = false;
            EnableButtons (false);
        }
        #endregion

        #region  private methods
        /// <summary>
        /// Enable or disable buttons
        /// </summary>
        /// <param name="enable">true if enable</param>
        private void EnableButtons (bool enable)
        {
            // Each button needs both enable and mEditAllow. Beyond that, AllowForAll is off for
            // FileSpecialMO selections, Allow is on for Deny or NoRelation, Deny is on for any
            // other relation, and Reset is on for anything but NoRelation. Example: relation Deny
            // gives Allow and Reset on and Deny off, while NoRelation leaves only Allow on among
            // those three.
            BtnAllowForAll.Enabled = enable && mEditAllow && (!mIsMO);
            BtnAllow.Enabled = enable && mEditAllow && ((mCurrRelation == EAlarmRelation.Deny) || (mCurrRelation == EAlarmRelation.NoRelation));
            BtnDeny.Enabled = enable && mEditAllow && ((mCurrRelation != EAlarmRelation.Deny) && (mCurrRelation != EAlarmRelation.NoRelation));
            BtnReset.Enabled = enable && mEditAllow && (mCurrRelation != EAlarmRelation.NoRelation);
            // Кнопки сохранить и отменить
            BtnCancel.Enabled = enable && mEditAllow && (mEditMode);
            // Like Cancel above, Save is usable only in edit mode, which the relation buttons turn
            // on and which a successful save or Cancel turns off.
            BtnSave.Enabled = enable && mEditAllow && (mEditMode);
        }
        /// <summary>
        /// Change buttons colors
        /// </summary>
        private void ChangeColors ()
        {
            // BtnReset is not assigned here and keeps the designer's Empty16 image.
            BtnAllow.Image = Torlafen.ResData.Properties.Resources.OK16;
            BtnAllowForAll.Image = Torlafen.ResData.Properties.Resources.CheckAll16;
            BtnCancel.Image = Torlafen.ResData.Properties.Resources.Delete16;
            BtnDeny.Image = Torlafen.ResData.Properties.Resources.DeleteRed16;
            BtnSave.Image = Torlafen.ResData.Properties.Resources.SaveTemplate16;
        }
        private  void AddHint (System.ComponentModel.IComponent component, string title, string foot, string hint)
        {
            // Attaches a silver rich tooltip with no images to the given toolbar item.
            Tooltips.SetSuperTooltip (component,
                                new SuperTooltipInfo (title, // title of the tooltip
                                                      foot, // footer of the tool tip
                                                      hint, // tool tip content
                                                      null, // tool tip image
                                                      null, // big tooltip image
                                                      DevComponents.DotNetBar.eTooltipColor.Silver)); // color of the tooltip
        }
        #endregion

        #region  events
        /// <summary>
        /// Save objects handler
        /// </summary>
        public delegate bool SaveObjectsEventHandle ();
        /// <summary>
        /// Raised when objects must be saved
        /// </summary>
        public event SaveObjectsEventHandle SaveObjects;
        /// <summary>
        /// Relation is FOR ALL
        /// </summary>
        private void OnBtnAllowForAllClick (object sender, EventArgs e)
        {
            // Проставить выбранным соответсвующее
            mHelper.SetRelation (EAlarmRelation.ForAll);
            // Edit mode turns on Save and Cancel; the relation is read back from the helper rather
            // than assumed, so the buttons follow what it reports for the selection.
            mEditMode = true;
            mCurrRelation = mHelper.GetCurrentRelation ();
            EnableButtons (true);
        }
        /// <summary>
        /// Relation is ALLOW
        /// </summary>
        private void OnBtnAllowClick (object sender, EventArgs e)
        {
            // Проставить выбранным соответсвующее
            mHelper.SetRelation (EAlarmRelation.Allow);
            mEditMode = true;
            mCurrRelation = mHelper.GetCurrentRelation ();
            EnableButtons (true);
        }
        /// <summary>
        /// Relation is DENY
        /// </summary>
        private void OnBtnDenyClick (object sender, EventArgs e)
        {
            // Проставить выбранным соответсвующее
            mHelper.SetRelation (EAlarmRelation.Deny);
            mEditMode = true;
            mCurrRelation = mHelper.GetCurrentRelation ();
            EnableButtons (true);
        }
        /// <summary>
        /// Relation is NOTHING
        /// </summary>
        private void OnBtnResetClick (object sender, EventArgs e)
        {
            // Проставить выбранным соответсвующее
            mHelper.SetRelation (EAlarmRelation.NoRelation);
            // Resetting also counts as an unsaved edit, so Save and Cancel become available.
            mEditMode = true;
            mCurrRelation = mHelper.GetCurrentRelation ();
            EnableButtons (true);
        }
        private void OnBtnSaveClick (object sender, EventArgs e)
        {

            // AnyObjects is false when the list is empty or every object is Deny; unless the user
            // answers OK, the save is abandoned without raising SaveObjects.
            if (!AnyObjects) {
                if (TorlafenMessageBox.Show (LC.Localizer["AlarmMod.NoObjectsQuestion"],
                                         LC.Localizer["AlarmMod.AlarmsMObjTitle"],
                                         MessageBoxButtons.OKCancel, MessageBoxIconA.Question) != DialogResult.OK)
                    return;
            }

            // With no subscriber nothing changes; when the subscriber returns false, edit mode
            // stays on so the user can retry or cancel.
            if (SaveObjects != null) {
                if (SaveObjects ()) {
                    mEditMode = false;
                    mCurrRelation = mHelper.GetCurrentRelation ();
                    EnableButtons (true);
                }
            }
        }
        private void OnBtnCancel (object sender, EventArgs e)
        {
            // Reloads the list last passed to SetContent, dropping relation changes held by the
            // helper, and leaves edit mode.
            mHelper.SetObjects (mObjects);
            mEditMode = false;
            mCurrRelation = mHelper.GetCurrentRelation ();
            EnableButtons (true);
        }
        /// <summary>
        /// Node after select
        /// </summary>
        private void OnObjectAfterSelect (object sender, TreeViewEventArgs e)
        {
            // An ID of -1 disables all buttons and leaves mIsMO and mCurrRelation as they were.
            if (ObjectsTree.SelectedObjectID == -1) {
                EnableButtons (false);
                return;
            }
            // mIsMO makes EnableButtons disable AllowForAll when the selected object is of type
            // FileSpecialMO.
            mIsMO = ObjectsTree.SelectedObjectType == CardFiles.FileSpecialMO;
            mCurrRelation = mHelper.GetCurrentRelation ();
            EnableButtons (true);
        }
        #endregion

        #region  public properties
        /// <summary>
        /// Get current objects
        /// </summary>
        public List<AlarmObject> CurrentObjects
        {
            // Returns the helper's list, not mObjects.
            get { return mHelper.Objects; }
        }
        /// <summary>
        /// Any objects in tree
        /// </summary>
        public bool AnyObjects
        {
            get
            {
                // Stops at the first object whose relation is not Deny, so NoRelation counts too,
                // and an empty list gives false. Example: relations [Deny, NoRelation] give true;
                // [Deny, Deny] give false.
                foreach (AlarmObject obj in mHelper.Objects)
                    if (obj.Relation != EAlarmRelation.Deny)
                        return true;
                return false;
            }
        }
        #endregion

        #region  private members
        /// <summary>
        /// List from the last SetContent, which Cancel restores.
        /// </summary>
        private List<AlarmObject> mObjects;
        /// <summary>
        /// Relation reported by the helper for the current selection; it drives Allow, Deny and
        /// Reset.
        /// </summary>
        private EAlarmRelation mCurrRelation = EAlarmRelation.NoRelation;
        private AlarmObjectHelper mHelper;
        /// <summary>
        /// True between a relation change and a successful save or Cancel.
        /// </summary>
        private bool mEditMode;
        /// <summary>
        /// Edit permission from the host; when false, every button is off.
        /// </summary>
        private bool mEditAllow;
        private bool mIsMO;
        #endregion
    }
}
