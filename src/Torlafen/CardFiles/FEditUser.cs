/*
 * Creates a new application user or edits an existing one in a dialog with six pages: login data,
 * organisational units, basic grant bits, per-form rights, a special route-edit checkbox and web
 * permissions. The caller sets IdDbUser and EditPage and must call InitContent before the form is
 * shown. The Load handler then selects the page and calls SetContent to read the stored user. The
 * basic grants form a bit mask built from the checked list items. Each form row compares its own
 * grant bits with that mask to get a default, and its view, edit and block boxes override that
 * default. Saving first sends the account to the server as an add or modify message, then stores
 * org units and form rights, and may mail a password notice to the linked worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using Shared.Communication3;
using FentaTo.Communication;
using FentaTo.Log;
using XPTable.Models;
using Torlafen.ResData.Properties;

namespace Torlafen.CardFiles
{
    public partial class FEditUser : Form, ILocalizable, IFormPlugin
    {
        /// <summary>
        /// Each value equals the index of its tab in tabControl1.Tabs, in the order Login,
        /// OrgUnits, Grants, FormRights, SpecialGrants, WebAPIPermissions. FEditUser_Load and
        /// BItem_Click cast these values straight to SelectedTabIndex, so reordering either the
        /// enum or the designer tabs would open the wrong page.
        /// </summary>
        public enum EPageEditUser
        {
            TabLogin = 0,
            TabOrgUnits = 1,
            TabGrants = 2,
            TabFromRights = 3,
            TabSpecialRights = 4,
            TabWebAPIPermissions = 5
        }

        /// <summary>
        /// Form id that the special edit-routes checkbox controls.
        /// </summary>
        private const int JPJSEditFormId = 8020;

        /// <summary>
        /// Page to open at load. The default 0 is the login page.
        /// </summary>
        private EPageEditUser mTabNr;
        /// <summary>
        /// A value of -1 means a new user. After a successful AddUser it holds the id assigned by
        /// the server. Reading, relation saving and the mail lookup in ClickSave all use this
        /// value.
        /// </summary>
        private int mIdDbUser = -1;
        /// <summary>
        /// The user as read by SetContent. The edit branch of CheckData takes login and name from
        /// it and compares level and grants with it to decide whether the server must be contacted.
        /// It is only assigned when SetContent receives a non-negative id.
        /// </summary>
        private BaseUsersReadEx mRead;
        /// <summary>
        /// Row fonts used by MarkDefaultAccess: italic for forms the current grants allow by
        /// default, regular for the rest. The form owns both fonts and disposes them in Dispose.
        /// </summary>
        private Font mFontItalic = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        private Font mFontNormal = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        /// <summary>
        /// Selects which password mail ClickSave sends. It is reset to notDefinied at the start of
        /// each save, set to addNewUser after an add attempt, and set to modPassword by CheckData
        /// when an existing user's password boxes hold text.
        /// </summary>
        private PassChangeType mMailMode = PassChangeType.notDefinied;
        /// <summary>
        /// Set by InitContent and read once in FEditUser_Load. It controls the web-permission menu
        /// item for existing users only, because for new users that item is always hidden.
        /// </summary>
        private bool ApiPermissionsVisible = true;

        /// <summary>
        /// Form ids whose view-only checkbox may be edited in the rights table.
        /// </summary>
        private readonly HashSet<int> ViewReadyForms = new HashSet<int>() { 1501, 1503, 1504, 3003 };
        /// <summary>
        /// Level for which ChListBoxGrants was last rebuilt. BItem_Click compares it with the level
        /// in the login canvas on each visit to the grants page.
        /// </summary>
        private EUserRightLevel mLastUserLevel;
        /// <summary>
        /// Source of the available web permissions in SetContent and target of
        /// SaveWebAPIPermissions. When it is null the grid is neither filled nor saved.
        /// </summary>
        private Users.IBradeZaWebPermissionService BradeZaWebPermissionService;

        public FEditUser()
        {
            InitializeComponent();
            Localize();
            // Each menu button carries its page in Tag. BItem_Click and FEditUser_Load cast the
            // Tag back to EPageEditUser, so every button wired to BItem_Click needs one.
            BItemLogin.Tag = EPageEditUser.TabLogin;
            BItemGrants.Tag = EPageEditUser.TabGrants;
            BItemOrgUnits.Tag = EPageEditUser.TabOrgUnits;
            BItemFormRights.Tag = EPageEditUser.TabFromRights;
            BItemSpecialGrants.Tag = EPageEditUser.TabSpecialRights;
            BItemWebAPIPermissions.Tag = EPageEditUser.TabWebAPIPermissions;

            GridPermissionsFromAPI.IsEditStyle = true;

            BtnGps.Image = Resources.VisibleSatellites16;
            BtnFuel.Image = Resources.FuelBlue16;
            BtnRfid.Image = Resources.RFID16;
            BtnClear.Image = Resources.DeleteAll16;
            BtnBradeZa.Image = Resources.BradeZa29;
            BIBradeZaAll.Image = Resources.Allowed;
            BIBradeZaBlockAll.Image = Resources.Denided;
            BIBradeZaPrimary.Image = Resources.Allowed;
            BIClearFuel.Image = Resources.Denided;
            BIClearGps.Image = Resources.Denided;
            BIClearRfid.Image = Resources.Denided;
            BISetFuel.Image = Resources.Allowed;
            BISetGps.Image = Resources.Allowed;
            BISetRfid.Image = Resources.Allowed;

        }

        /// <summary>
        /// Must be set before the form loads, because FEditUser_Load passes it to SetContent. A
        /// negative value leaves the dialog in add mode.
        /// </summary>
        public int IdDbUser
        {
            get { return mIdDbUser; }
            set
            {
                mIdDbUser = value;
            }
        }

        /// <summary>
        /// Read only in FEditUser_Load. Changing it after load does not switch the page.
        /// </summary>
        public EPageEditUser EditPage
        {
            get { return mTabNr; }
            set { mTabNr = value; }
        }

        #region IFormPlugin Members

        public FormInfo Info { get; set; }

        public Icon FormIcon
        {
            get { return this.Icon; }
        }

        /// <summary>
        /// Returns null rather than an empty dictionary, so the plugin host receives no images for
        /// this form.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        #endregion

        public void Localize()
        {
            // Without a localizer the designer texts stay in place, including the window title.
            if (LC.Localizer == null)
            {
                return;
            }
            this.Text = LC.Localizer["CardFiles.FEditUserTitle"];
            BItemLogin.Text = LC.Localizer["CardFiles.ECTabLogin"];
            BItemGrants.Text = LC.Localizer["CardFiles.ECTabGrants"];
            BItemFormRights.Text = LC.Localizer["CardFiles.ECTabFormRights"];
            BItemOrgUnits.Text = LC.Localizer["CardFiles.ECTabOrgUnits"];
            // These two menu captions are fixed strings and do not come from the localizer. The
            // label for the grants list reuses the grants page key.
            BItemSpecialGrants.Text = "Uprawnienia specjalne";
            BItemWebAPIPermissions.Text = "Uprawnienia dodatkowe";
            LabelUnits.Text = LC.Localizer["CardFiles.LabelUnits"];
            LabelModList.Text = LC.Localizer["CardFiles.ECTabGrants"];
            LabelFormRights.Text = LC.Localizer["CardFiles.ECTabFormRights"];
            SuperTooltip1.SetSuperTooltip(BtnGps, new SuperTooltipInfo(LC.Localizer["CardFiles.BtnGpsTitle"], "", LC.Localizer["CardFiles.BtnGpsHint"], null, null, eTooltipColor.Yellow));
            SuperTooltip1.SetSuperTooltip(BtnFuel, new SuperTooltipInfo(LC.Localizer["CardFiles.BtnFuelTitle"], "", LC.Localizer["CardFiles.BtnFuelHint"], null, null, eTooltipColor.Yellow));
            SuperTooltip1.SetSuperTooltip(BtnRfid, new SuperTooltipInfo(LC.Localizer["CardFiles.BtnRfidTitle"], "", LC.Localizer["CardFiles.BtnRfidHint"], null, null, eTooltipColor.Yellow));
            SuperTooltip1.SetSuperTooltip(BtnClear, new SuperTooltipInfo(LC.Localizer["CardFiles.BtnClearTitle"], "", LC.Localizer["CardFiles.BtnClearHint"], null, null, eTooltipColor.Yellow));
            SuperTooltip1.SetSuperTooltip(BtnBradeZa, new SuperTooltipInfo(LC.Localizer["CardFiles.BtnBradeZaTitle"], "", LC.Localizer["CardFiles.BtnBradeZaHint"], null, null, eTooltipColor.Yellow));
            BIBradeZaAll.Text = LC.Localizer["CardFiles.BIBradeZa"];
            BIBradeZaBlockAll.Text = LC.Localizer["CardFiles.BIBradeZaBlockAll"];
            BIBradeZaPrimary.Text = LC.Localizer["CardFiles.BIBradeZaPrimary"];
            BISetGps.Text = LC.Localizer["CardFiles.BISetGps"];
            BIClearGps.Text = LC.Localizer["CardFiles.BIClearGps"];
            BISetFuel.Text = LC.Localizer["CardFiles.BISetFuel"];
            BIClearFuel.Text = LC.Localizer["CardFiles.BIClearFuel"];
            BISetRfid.Text = LC.Localizer["CardFiles.BISetRfid"];
            BIClearRfid.Text = LC.Localizer["CardFiles.BIClearRfid"];
        }

        /// <summary>
        /// Overload without forced blocking. Every GPS, fuel and RFID set or clear button goes
        /// through it.
        /// </summary>
        void CheckGroup(bool allow, List<int> forms)
        {
            CheckGroup(allow, forms, false);
        }

        /// <summary>
        /// Applies one bulk action to every row whose form id is in forms. Column 1 is view, 2 is
        /// edit and 3 is block. "Parent access" is the default that the basic grant bits give the
        /// row. Allowing a row the grant already covers clears all three boxes, so it inherits.
        /// Otherwise view and edit are ticked. Denying a row the grant does not cover clears the
        /// boxes, so it inherits the denial. forceBlock also ticks block so the denial is stored
        /// explicitly. A row the grant does cover is always explicitly blocked.
        /// </summary>
        void CheckGroup(bool allow, List<int> forms, bool forceBlock)
        {
            foreach (Row r in UserFormRightsList.TableModel.Rows)
            {
                // Tag holds the form id that FillFormList stores on each row, so every row built
                // there has one.
                int FormNr = (int)r.Tag;
                if (forms.Contains(FormNr))
                {
                    if (allow)
                    {
                        // Example: the row's grant bits are 4 and the checked grants are 5. The
                        // AND gives 4, which is greater than 0, so the grant already allows the
                        // form. Allowing it then clears the boxes and leaves no stored override.
                        if (GetParentAccess(r))
                        {
                            r.Cells[1].Checked = false;
                            r.Cells[2].Checked = false;
                            r.Cells[3].Checked = false;
                        }
                        else
                        {
                            r.Cells[1].Checked = true;
                            r.Cells[2].Checked = true;
                            r.Cells[3].Checked = false;
                        }
                    }
                    else
                    {
                        // Example: the row's grant bits are 8 and the checked grants are 5. The
                        // AND gives 0, so the form is denied by default. Clearing the boxes keeps
                        // it denied unless forceBlock also ticks block.
                        if (!GetParentAccess(r))
                        {
                            r.Cells[1].Checked = false;
                            r.Cells[2].Checked = false;
                            r.Cells[3].Checked = false;
                            if (forceBlock)
                            {
                                r.Cells[3].Checked = true;
                            }
                        }
                        else
                        {
                            // The grant would allow this form, so denial has to be stored as an
                            // explicit block.
                            r.Cells[1].Checked = false;
                            r.Cells[2].Checked = false;
                            r.Cells[3].Checked = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Each set or clear handler receives a fresh list from its group method, so the groups
        /// cannot be changed through a call.
        /// </summary>
        private void BISetGps_Click(object sender, EventArgs e)
        {
            CheckGroup(true, GpsList());
        }

        private void BIClearGps_Click(object sender, EventArgs e)
        {
            CheckGroup(false, GpsList());
        }

        private void BISetFuel_Click(object sender, EventArgs e)
        {
            CheckGroup(true, FuelList());
        }

        private void BIClearFuel_Click(object sender, EventArgs e)
        {
            CheckGroup(false, FuelList());
        }

        private void BISetRfid_Click(object sender, EventArgs e)
        {
            CheckGroup(true, RfidList());
        }

        private void BIClearRfid_Click(object sender, EventArgs e)
        {
            CheckGroup(false, RfidList());
        }

        /// <summary>
        /// Clears all overrides, so every form returns to its grant default.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            // Only the boxes change. Row font and colour depend on the grants alone and therefore
            // stay correct.
            foreach (Row r in UserFormRightsList.TableModel.Rows)
            {
                r.Cells[1].Checked = false;
                r.Cells[2].Checked = false;
                r.Cells[3].Checked = false;
            }
        }

        /// <summary>
        /// Clicking the main button does the same as the allow-all sub item.
        /// </summary>
        private void BtnBradeZa_Click(object sender, EventArgs e)
        {
            CheckGroup(true, BradeZaAllList());
        }

        private void BIBradeZaAll_Click(object sender, EventArgs e)
        {
            CheckGroup(true, BradeZaAllList());
        }

        /// <summary>
        /// Blocks every form in the group explicitly, including forms the grants would not allow
        /// anyway.
        /// </summary>
        private void BIBradeZaBlockAll_Click(object sender, EventArgs e)
        {
            CheckGroup(false, BradeZaAllList(), true);
        }

        /// <summary>
        /// Allows the basic set and denies the rest of the group without forcing a block, so forms
        /// the grant covers end up blocked and the others inherit.
        /// </summary>
        private void BIBradeZaPrimary_Click(object sender, EventArgs e)
        {
            // The two groups share no id. Together they cover BradeZaAllList except 4033 and 4036,
            // which this action leaves unchanged.
            CheckGroup(true, BradeZaViewList());
            CheckGroup(false, BradeZaNegativeViewList());
        }



        /// <summary>
        /// Fixed form-id groups for the bulk buttons. One id may belong to several groups, for
        /// example 4504 is in both the GPS and the group from BradeZaAllList.
        /// </summary>
        List<int> GpsList()
        {
            // The array is copied into a new List on each call.
            int[] FormList = {
                4002,
                4017,
                4018,
                4019,
                4020,
                4025,
                4501,
                4502,
                4504,
                4505,
                4509,
                8009,
                8010,
                8011
            };
            List<int> l = new List<int>();
            l.AddRange(FormList);
            return l;
        }
        List<int> FuelList()
        {
            int[] FormList = {
                4001,
                4004,
                4005,
                4009,
                4011,
                4012,
                4013,
                4010
            };
            List<int> l = new List<int>();
            l.AddRange(FormList);
            return l;
        }
        List<int> RfidList()
        {
            int[] FormList = {
                4003,
                4008,
                4015,
                4016
            };
            List<int> l = new List<int>();
            l.AddRange(FormList);
            return l;
        }
        List<int> BradeZaAllList()
        {
            // 4033 and 4036 occur only in this group, so only the allow-all and block-all actions
            // change them.
            int[] FormList = {
                1501,
                1503,
                8101,
                4029,
                3501,
                4504,
                9501,
                9507,
                9601,
                7001,
                6001,
                6002,
                9001,
                9003,
                4033,
                4036
            };
            List<int> l = new List<int>();
            l.AddRange(FormList);
            return l;
        }
        List<int> BradeZaViewList()
        {
            int[] FormList = {
                1501,
                4029,
                4504,
                9501,
                6001,
                6002
            };
            List<int> l = new List<int>();
            l.AddRange(FormList);
            return l;
        }

        List<int> BradeZaNegativeViewList()
        {
            int[] FormList = {
                1503,
                8101,
                3501,
                9507,
                9601,
                7001,
                9001,
                9003
            };
            List<int> l = new List<int>();
            l.AddRange(FormList);
            return l;
        }

        /// <summary>
        /// Only the icon follows a checkbox change. Font and colour depend on grants and are
        /// refreshed by MarkDefaultAccess.
        /// </summary>
        void UserFormRightsList_CellCheckChanged(object sender, XPTable.Events.CellCheckBoxEventArgs e)
        {
            // GetAccess reads the checked grants again on every box change, so the icon reflects
            // the current grants page.
            e.Cell.Row.Cells[0].Image = FormRightsList.GetImg(GetAccess(e.Cell.Row));
        }

        /// <summary>
        /// The tab given by EditPage is preselected and its menu button checked. Content is loaded
        /// here, after InitContent has built the lists.
        /// </summary>
        private void FEditUser_Load(object sender, EventArgs e)
        {
            // Valid only because the enum values match the designer tab order.
            tabControl1.SelectedTabIndex = (int)mTabNr;
            // Exactly the menu button whose Tag equals mTabNr is shown checked, which keeps the
            // menu in step with the preselected page.
            BItemLogin.Checked = ((EPageEditUser)BItemLogin.Tag == mTabNr);
            BItemGrants.Checked = ((EPageEditUser)BItemGrants.Tag == mTabNr);
            BItemOrgUnits.Checked = ((EPageEditUser)BItemOrgUnits.Tag == mTabNr);
            BItemFormRights.Checked = ((EPageEditUser)BItemFormRights.Tag == mTabNr);
            BItemSpecialGrants.Checked = ((EPageEditUser)BItemSpecialGrants.Tag == mTabNr);
            BItemWebAPIPermissions.Checked = ((EPageEditUser)BItemWebAPIPermissions.Tag == mTabNr);
            // Runs after InitContent has built the rows. With a negative id SetContent returns at
            // once and the add-mode defaults stay.
            SetContent(mIdDbUser);

            if (mIdDbUser > 0)
            {
                // With the "hidepassmod" argument the password of an existing user cannot be
                // changed in this dialog.
                bool pass_visible = AGS.Args["hidepassmod"] == null;
                LoginCanv.SecTextBoxPass.Enabled = pass_visible;
                LoginCanv.SecTextBoxRepPass.Enabled = pass_visible;
                BItemWebAPIPermissions.Visible = ApiPermissionsVisible;
            }
            else
            {
                // Web permissions need a stored user id, so the menu item is hidden for a new
                // account.
                BItemWebAPIPermissions.Visible = false;
            }

            // The database name must contain "VelnoLin" after its first character, with case
            // ignored, and the user must already exist. Example: a name whose match starts at
            // index 2 shows the item, while a match at index 0 hides it.
            BItemSpecialGrants.Visible = (AGS.CurrentDBName.IndexOf("VelnoLin", StringComparison.CurrentCultureIgnoreCase) > 0 && mIdDbUser > 0);

            // The menu name of that form is inserted into the checkbox caption, so the caption
            // names the report whose routes the box controls.
            FormInfo info = AGS.GetFormByName("JPJS_W");
            ChBEditJPJS.Text = String.Format("Możliwość edycji tras prywatnych i służbowych w raporcie: {0} ", info.MenuItemName);

        }

        private void BItem_Click(object sender, EventArgs e)
        {
            // Senders that are not ButtonItem, or handlers fired without a button, do nothing.
            ButtonItem r = sender as ButtonItem;
            if (r == null)
            {
                return;
            }
            // The Tag is cast to int here and to the enum below, so it must hold an EPageEditUser.
            tabControl1.SelectedTabIndex = (int)r.Tag;
            if ((EPageEditUser)r.Tag == EPageEditUser.TabGrants)
            {
                // The list is rebuilt from the level defaults only when the level changed since
                // the last rebuild. Manual ticks survive tab switches but are replaced after a
                // level change.
                if ((mLastUserLevel != LoginCanv.UserRightLevel) || LoginCanv.UserRightChanged)
                {
                    RefreshGrants(AGS.Glob.User.GetUserDefGrants(LoginCanv.UserRightLevel));
                    // Recording the level and clearing the change flag stops the next visit from
                    // rebuilding the list and discarding manual ticks.
                    mLastUserLevel = LoginCanv.UserRightLevel;
                    LoginCanv.UserRightChanged = false;
                }
            }
            //uprawnienia formularzy
            if ((EPageEditUser)r.Tag == EPageEditUser.TabFromRights)
            {
                // Grant changes alter the default column, so icons and styling are refreshed on
                // every visit to the form-rights tab.
                MarkDefaultAccess();
            }
        }

        /// <summary>
        /// Rebuilds the basic-grant list from a bit mask. A bit set in the level's revoke mask is
        /// never offered. Because GetUserGrants only ORs checked items, such a bit is also dropped
        /// on save. Example: grants 5 with no revokes gives items 1 and 4 checked. The list order
        /// follows the code below, not bit order, so 32 appears after 512.
        /// </summary>
        private void RefreshGrants(uint grants)
        {
            // BeginUpdate suspends repainting during the rebuild. Clear discards all earlier
            // ticks, so every call fully replaces the current selection with the mask passed in.
            ChListBoxGrants.BeginUpdate();
            ChListBoxGrants.Items.Clear();

            uint GrantVal;
            // The revoke mask comes from the level currently chosen in the login canvas, not from
            // the level the grants were read for.
            uint Revoke = AGS.Glob.User.GetUserDefRevoke(LoginCanv.UserRightLevel);
            GrantVal = 1;
            if ((Revoke & GrantVal) == 0)
            {
                // An item is checked when its bit is set in grants. Example: with grants 6, bit 1
                // is unchecked and bit 2 is checked.
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 2;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 4;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 8;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 16;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 64;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 128;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 256;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 512;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 32;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 1024;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 2048;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 4096;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 8192;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            GrantVal = 16384;
            if ((Revoke & GrantVal) == 0)
            {
                ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
            }
            // Bit 65536 is offered only when the ecoMode module is registered. Without it the bit
            // cannot survive a save.
            if (AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.ecoMode))
            {
                GrantVal = 65536;
                if ((Revoke & GrantVal) == 0)
                {
                    ChListBoxGrants.Items.Add(new GrantObj(GrantVal), ((GrantVal & grants) == GrantVal));
                }
            }
            ChListBoxGrants.EndUpdate();
        }

        /// <summary>
        /// Saves in a fixed order. The account goes to the server first (add or edit), then the
        /// org-unit and form relations go to the database. The dialog closes only if both succeed.
        /// For an existing user the web permissions are written before EditUser, so they persist
        /// even when the later steps fail.
        /// </summary>
        private void ClickSave(object sender, EventArgs e)
        {
            // Reset so that a mode left by an earlier failed save attempt in this dialog cannot
            // trigger a mail.
            mMailMode = PassChangeType.notDefinied;
            bool result;
            if (mIdDbUser <= 0)
            {
                result = AddUser();
                // Set after AddUser so that a new account always triggers the mail when it was
                // created. After a successful add mIdDbUser holds the new id, which lets the mail
                // branch below run.
                mMailMode = PassChangeType.addNewUser;
            }
            else
            {
                Logs.Log(Logs.LogLevel.Trace, "Edit User - Part. 1. SaveWebAPIPermissions();");
                SaveWebAPIPermissions();
                Logs.Log(Logs.LogLevel.Trace, "Edit User - Part. 2. Connect to GaltavanCollector MSG_ModUserPacket();" );
                result = EditUser();
            }

            // Relations are saved only after the account step succeeded, because a new user needs
            // the server-assigned id first. The mail block below runs whenever the account step
            // succeeded, even when SaveRelUser returned false and the dialog stays open.
            if (result == true)
            {
                Logs.Log(Logs.LogLevel.Trace, "Edit User - Part. 3. Save to DB;");
                if (SaveRelUser() == true)
                {
                    Logs.Log(Logs.LogLevel.Trace, "Edit User - Part. 4. All done;");
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            // notDefinied here means an edit without a password change, so no mail is sent.
            if (mMailMode == PassChangeType.notDefinied)
            {
                return;
            }
            // After a failed add mIdDbUser is still negative, so no mail is sent for an account
            // that was never created.
            if (mIdDbUser > 0)
            {
                if (result)
                {
                    // Looks up the user in the client cache by its database id to find the linked
                    // worker.
                    UserCache uc = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Users) as UserCache;
                    UserCacheObj uco = null;
                    uco = uc.GetItem(mIdDbUser);
                    // The mail needs a linked worker with a non-empty e-mail address. Users
                    // without a worker are skipped silently.
                    if (uco != null && uco.IdUser != null)
                    {
                        WorkersCache wc = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Workers) as WorkersCache;
                        if (wc != null)
                        {

                            // IdUser of the user cache object is the worker id used as the key in
                            // the workers cache.
                            WorkerCacheObj wco = wc.GetItem(uco.IdUser.Value);
                            if (wco != null && wco.Email.Length > 0)
                            {
                                // The mail names the account and the worker, in the form user name
                                // followed by first and last name in parentheses.
                                string UserAndWorker = String.Format("{0} ({1} {2})", uco.UserName, wco.Name, wco.LastName);
                                CardFilesTools.SendChangedPass(wco.Email.Trim(), UserAndWorker, mMailMode);
                            }
                        }


                    }
                }
            }

        }

        private void SaveWebAPIPermissions()
        {
            if (BradeZaWebPermissionService != null)
            {
                // The grid turns its current rows into permission data for this user id, which the
                // service then stores.
                BradeZaWebPermissionService.SetPermissionsForUser(GridPermissionsFromAPI.GetPermissionsFromUI(mIdDbUser));
            }
        }

        private bool SaveRelUser()
        {
            var rels = new BaseUsersSave();
            // The && operator stops before SaveRel if CheckData returns false. Because CheckData
            // always returns true here, the result comes from SaveRel.
            return CheckData(ref rels) && rels.SaveRel(mIdDbUser);
        }

        private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
        {
            // Opens the help topic keyed by the form name.
            AGS.ShowHelp(this, "FEditUser");
        }

        /// <summary>
        /// A level change clears all unit ticks. Only the Operator level may pick units, and the
        /// rights table is told the new level.
        /// </summary>
        private void OnSelectedItemChanged(object sender, EventArgs e)
        {
            TreeViewUnits.Enabled = (LoginCanv.UserRightLevel == EUserRightLevel.Operator);
            // An empty sequence unchecks every unit, so units chosen for one level never carry
            // over to another.
            TreeViewUnits.CheckGroups(Enumerable.Empty<int>());
            // Keeps the rights table informed of the edited level each time the combo changes.
            UserFormRightsList.EditedUserRightLevel = LoginCanv.UserRightLevel;
        }

        /// <summary>
        /// Must run before the form loads. It builds the form-rights rows that SetContent later
        /// fills, and it hooks the level combo. A null service leaves the web-permission grid
        /// unfilled.
        /// </summary>
        public void InitContent(Users.IBradeZaWebPermissionService bradeZaWebPermissionService, bool apiPermissionsVisible)
        {
            ApiPermissionsVisible = apiPermissionsVisible;
            BradeZaWebPermissionService = bradeZaWebPermissionService;
            // The login canvas is initialised before its level is read for the default grants
            // below.
            LoginCanv.Init();
            TreeViewUnits.Initialize(FilteredOrganizationUnitsTreeView.InitializeOption.CheckBoxesAutoCheckOff);
            LoginCanv.CBTreeUnits.RefreshTree();
            LoginCanv.ComboBoxRLevel.SelectedIndexChanged += OnSelectedItemChanged;

            // The initial grants are the defaults of the level the login canvas starts with.
            RefreshGrants(AGS.Glob.User.GetUserDefGrants(LoginCanv.UserRightLevel));
            // FillFormList must come before MarkDefaultAccess, because MarkDefaultAccess only
            // styles rows that already exist.
            FillFormList();
            MarkDefaultAccess();
            TreeViewUnits.Enabled = (LoginCanv.UserRightLevel == EUserRightLevel.Operator);
        }


        /// <summary>
        /// Loads an existing user into every tab. A negative id does nothing, which leaves the
        /// dialog in add mode. Login, name, owner unit and worker are locked because an edit never
        /// changes them.
        /// </summary>
        public void SetContent(int id)
        {
            if (id < 0)
            {
                return;
            }
            // The id is kept even if the read below fails, so a later save treats the dialog as an
            // edit.
            mIdDbUser = id;
            mRead = new BaseUsersReadEx();
            // When Read fails, the login page and grants stay empty, but org units and form rights
            // are still read.
            if (mRead.Read((int)id))
            {
                // RemPrefix strips the prefix that CheckData adds on creation, so the box shows
                // the login as it was typed.
                LoginCanv.TextBoxLogin.Text = AGS.RemPrefix(mRead.Login.Value);
                LoginCanv.TextBoxLogin.Enabled = false;
                LoginCanv.TextBoxUserName.Text = mRead.UserName.Value;
                LoginCanv.TextBoxUserName.Enabled = false;
                // The stored level is narrowed to ushort and then cast to the enum.
                LoginCanv.UserRightLevel = (EUserRightLevel)((ushort)mRead.RightLevel.Value);
                // Clearing the flag and recording the level means the first visit to the grants
                // page keeps the stored grants and does not reset them to the level defaults.
                LoginCanv.UserRightChanged = false;
                mLastUserLevel = LoginCanv.UserRightLevel;
                if (mRead.IdOwner.IsNull)
                {
                    // A null owner maps to -1, which selects no unit.
                    LoginCanv.CBTreeUnits.SelectedUnitId = -1;
                }
                else
                {
                    LoginCanv.CBTreeUnits.SelectedUnitId = mRead.IdOwner.Value;
                }
                LoginCanv.CBTreeUnits.Enabled = false;
                if (mRead.IdUser.IsNull)
                {
                    LoginCanv.CBWorkers.Text = "";
                }
                else
                {
                    // The worker is shown with last name first, the reverse of the argument order.
                    LoginCanv.CBWorkers.Text = String.Format("{1} {0}", mRead.Name, mRead.LastName);
                }
                LoginCanv.CBWorkers.Enabled = false;
                // The stored grants replace the level defaults that InitContent put into the list.
                RefreshGrants(mRead.Grants);
            }
            // Org units and form rights are read separately. A failed read leaves that tab at its
            // defaults.
            if (mRead.ReadOrgUnits(id))
            {
                // Units are ticked after the level was set above, so any clearing done by
                // OnSelectedItemChanged has already happened.
                TreeViewUnits.CheckGroups(mRead.OrgUnits);
            }
            if (mRead.ReadForms(id))
            {
                foreach (Row r in UserFormRightsList.TableModel.Rows)
                {
                    int FormNr = (int)r.Tag;
                    // Forms with no stored right keep empty boxes and so show the grant default.
                    if (mRead.FormRights.ContainsKey(FormNr))
                    {
                        // View is ticked for OnlyView and any right ordered above it, so an
                        // OnlyEdit row shows both view and edit. This mirrors what CheckData
                        // writes back.
                        r.Cells[1].Checked = (mRead.FormRights[FormNr] >= EObjectRights.OnlyView);
                        r.Cells[2].Checked = (mRead.FormRights[FormNr] == EObjectRights.OnlyEdit);
                        r.Cells[3].Checked = (mRead.FormRights[FormNr] == EObjectRights.NoAccess);
                        r.Cells[0].Image = FormRightsList.GetImg(GetAccess(r));
                    }
                }
            }
            // Restyles all rows for the grants just loaded, including rows that had no stored
            // right.
            MarkDefaultAccess();
            TreeViewUnits.Enabled = (LoginCanv.UserRightLevel == EUserRightLevel.Operator);

            if ((AGS.CurrentDBName).ToLower().Trim().Contains("velnolin"))
            {
                // When the form has no stored right, the checkbox keeps its current state.
                if (mRead.FormRights.ContainsKey(JPJSEditFormId))
                {
                    ChBEditJPJS.Checked = (mRead.FormRights[JPJSEditFormId] == EObjectRights.OnlyEdit);
                }
            }
            if (BradeZaWebPermissionService != null)
            {
                // Only the web permissions available for this id are listed in the grid.
                GridPermissionsFromAPI.RefreshPermissions(BradeZaWebPermissionService.GetAvailablePermissionsForUser(id));
            }
        }

        /// <summary>
        /// Effective access shown by the row icon. The grant default is overridden by ticked view
        /// or edit, and block wins over both. Example: grant bit 4 checked and the row's bit is 4,
        /// so the default is allowed. Ticking block makes the result false whatever the other boxes
        /// hold.
        /// </summary>
        bool GetAccess(Row r)
        {
            // The checked grants are read from the list on each call, so the result follows the
            // grants page as it stands.
            uint Grants = GetUserGrants();
            bool isAllowed = true;
            // A non-zero AND means at least one of the row's grant bits is among the checked basic
            // grants.
            if ((((GrantObj)r.Cells[5].Data).Value & Grants) > 0)
            {
                isAllowed = true;
            }
            else
            {
                isAllowed = false;
            }
            if (r.Cells[1].Checked) isAllowed = true;
            if (r.Cells[2].Checked) isAllowed = true;
            if (r.Cells[3].Checked) isAllowed = false;
            return isAllowed;
        }

        /// <summary>
        /// Grant default only, with the boxes ignored. CheckGroup uses it to decide whether
        /// inheriting already gives the wanted result.
        /// </summary>
        bool GetParentAccess(Row r)
        {
            GrantObj go = (GrantObj)r.Cells[5].Data;
            uint Grants = GetUserGrants();
            if ((go.Value & Grants) > 0)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Same test for a bare GrantObj. FillFormList uses it for the first icon, before a row
        /// exists.
        /// </summary>
        bool GetAccess(GrantObj go)
        {
            uint Grants = GetUserGrants();
            if ((go.Value & Grants) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recolours every row. Navy italic marks forms the current basic grants allow by default,
        /// and black normal marks the rest. The icon uses the effective access, which includes
        /// explicit overrides.
        /// </summary>
        void MarkDefaultAccess()
        {
            // The grant mask is read once here for styling. The icon still calls GetAccess per
            // row, which reads the mask again.
            uint Grants = GetUserGrants();
            UserFormRightsList.BeginUpdate();
            foreach (Row r in UserFormRightsList.TableModel.Rows)
            {
                GrantObj go = (GrantObj)r.Cells[5].Data;
                r.Cells[0].Image = FormRightsList.GetImg(GetAccess(r));
                if ((go.Value & Grants) > 0)
                {
                    r.ForeColor = Color.Navy;
                    r.Font = mFontItalic;
                }
                else
                {
                    r.ForeColor = Color.Black;
                    r.Font = mFontNormal;
                }
            }
            UserFormRightsList.EndUpdate();
            // Refresh repaints at once, so the new styling shows even when the table is already
            // visible.
            UserFormRightsList.Refresh();
        }

        void FillFormList()
        {
            UserFormRightsList.BeginUpdate();
            // Clearing first prevents duplicate rows if the list is built again.
            if (UserFormRightsList.TableModel.Rows.Count > 0)
            {
                UserFormRightsList.TableModel.Rows.Clear();
            }
            // cs is used for the three checkbox cells and cs2 for the text cells, which do not
            // wrap.
            CellStyle cs = new CellStyle();
            cs.Padding = new XPTable.Models.CellPadding(2, 3, 10, 3);
            CellStyle cs2 = new CellStyle();
            cs2.Padding = new XPTable.Models.CellPadding(2, 2, 2, 2);
            cs2.WordWrap = false;

            // One row is added for each form of each registered module, in the enumeration order
            // of the module dictionary.
            foreach (IModulePlugin plg in AGS.Glob.ModuleList.Values)
            {
                foreach (FormInfo finf in plg.Forms)
                {
                    // The view checkbox can be edited only for forms in ViewReadyForms. The edit
                    // and block boxes are always editable.
                    bool FormReady = ViewReadyForms.Contains((int)finf.IdObject);
                    // The form's ObjectType holds its grant bits. They are compared with the
                    // checked grants to get the default.
                    GrantObj go = new GrantObj(finf.ObjectType);
                    Row r = new Row();
                    // Column layout: 0 icon, 1 view, 2 edit, 3 block, 4 id text, 5 GrantObj with
                    // the form's grant bits, 6 menu name.
                    r.Cells.AddRange(new Cell[] {
                        new Cell("", FormRightsList.GetImg(GetAccess(go))),
                        new Cell("", false, cs) {Editable=FormReady,Enabled=FormReady},
                        new Cell("", false, cs),
                        new Cell("", false, cs),
                        new Cell(finf.IdObject.ToString(),cs2),
                        new Cell(go,cs2),
                        new Cell(finf.MenuItemName,cs2)
                    });
                    // The form id in Tag is the key used by every bulk action, by loading and by
                    // saving.
                    r.Tag = (int)finf.IdObject;
                    UserFormRightsList.TableModel.Rows.Add(r);

                }
            }
            UserFormRightsList.EndUpdate();

        }

        /// <summary>
        /// Builds the relation data saved after the account itself. Rows with no box ticked are
        /// left out, so they fall back to the grant default. The method always returns true.
        /// Warnings shown here do not stop the save.
        /// </summary>
        bool CheckData(ref BaseUsersSave dat)
        {
            // Only checked units are stored, and their count is kept beside the list.
            dat.OrgUnits = TreeViewUnits.GetCheckedGroupsIDs().ToList();
            dat.OrgUnitsCnt = dat.OrgUnits.Count;
            // The owner unit comes from the login canvas, which is locked for existing users, so
            // it keeps the value read.
            dat.IdOwner = LoginCanv.CBTreeUnits.SelectedUnitId;
            // Clear reuses an existing dictionary. A fresh object may have none, so one is
            // created.
            if (dat.FormRights != null)
            {
                dat.FormRights.Clear();
            }
            else
            {
                dat.FormRights = new Dictionary<int, EObjectRights>();
            }
            foreach (Row r in UserFormRightsList.TableModel.Rows)
            {
                int FormNum = (int)r.Tag;
                // Priority is block, then edit, then view. With several boxes ticked only the
                // strongest one is stored, and each form id appears at most once.
                if (r.Cells[3].Checked)
                {
                    dat.FormRights.Add(FormNum, EObjectRights.NoAccess);
                }
                else if (r.Cells[2].Checked)
                {
                    dat.FormRights.Add(FormNum, EObjectRights.OnlyEdit);
                }
                else if (r.Cells[1].Checked)
                {
                    dat.FormRights.Add(FormNum, EObjectRights.OnlyView);
                }
            }

            // For this database the edit-routes checkbox overrides the stored right of the JPJS
            // form. If the form is blocked or has no row, the box cannot grant edit, and only a
            // warning is shown. Otherwise checked stores OnlyEdit and unchecked downgrades the
            // form to OnlyView.
            if (AGS.CurrentDBName.ToLower().Trim().Contains("velnolin"))
            {
                // The override applies only when the rows already produced a right for the form.
                if (dat.FormRights.ContainsKey(JPJSEditFormId))
                {
                    EObjectRights right = dat.FormRights[JPJSEditFormId];
                    if (right == EObjectRights.NoAccess)
                    {
                        if (ChBEditJPJS.Checked)
                        {
                            TorlafenMessageBox.Show("Aby nadać uprawnienia edycji należy odblokować dostęp do raportu. ", LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        }
                        dat.FormRights[JPJSEditFormId] = EObjectRights.NoAccess;
                    }
                    // After the NoAccess branch the stored value is still NoAccess, so this test
                    // cannot also match it.
                    if ((right == EObjectRights.OnlyView) || (right == EObjectRights.OnlyEdit))
                    {
                        if (ChBEditJPJS.Checked)
                        {
                            dat.FormRights[JPJSEditFormId] = EObjectRights.OnlyEdit;
                        }
                        else
                        {
                            dat.FormRights[JPJSEditFormId] = EObjectRights.OnlyView;
                        }
                    }
                }
                else if (ChBEditJPJS.Checked)
                {
                    TorlafenMessageBox.Show("Aby nadać uprawnienia edycji należy odblokować dostęp do raportu. ", LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                }
            }

            return true;
        }

        /// <summary>
        /// Validates the login tab and fills dat. A new user (negative id) needs the login, name,
        /// level and a matching password. An existing user keeps the login and name as read, and
        /// only level, grants and an optional new password are taken. Returning false aborts the
        /// save, and a message is shown for each rule in this method.
        /// </summary>
        bool CheckData(ref BaseUsers dat)
        {
            if (mIdDbUser < 0)
            {
                // The negative id marks the record as new.
                dat.IdDbUser = mIdDbUser;
                // Without a selected worker, driver, RFID driver and operator levels are rejected.
                // Other levels may continue after confirmation, with no worker linked.
                if (LoginCanv.CBWorkers.SelectedIndex < 0)
                {
                    if (LoginCanv.UserRightLevel == EUserRightLevel.Driver ||
                        LoginCanv.UserRightLevel == EUserRightLevel.RFIDDriver ||
                        LoginCanv.UserRightLevel == EUserRightLevel.Operator)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Messages.NullWorkerError"], LC.Localizer["Messages.Warning"],
                                            MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        return false;
                    }
                    else
                    {
                        if (TorlafenMessageBox.Show(LC.Localizer["Messages.NullWorker"], LC.Localizer["Messages.Question"],
                                                MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                        {
                            dat.IdUser = SqlInt32.Null;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // The selected worker's Index is stored as the user's worker id.
                    dat.IdUser = ((WorkerCacheObj)LoginCanv.CBWorkers.SelectedItem).Index;

                }

                if (LoginCanv.TextBoxLogin.Text.Length <= 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullLogin"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                // Trimming happens after the length check, and the trimmed login is what gets
                // validated and prefixed.
                string Login = LoginCanv.TextBoxLogin.Text.Trim();
                if (!TestCharset(Login))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.LoginNameCharset"], LC.Localizer["Messages.Warning"],
                           MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }

                // With a licence prefix the login is prefixed via AddPrefix. Otherwise the prefix
                // is taken from the admin login in the cache. Example: prefix "abc" and login
                // "jan" give "abc_jan".
                string UserPrefix = AGS.LicenseKey.UserPrefix;
                if (UserPrefix != null && UserPrefix.Length > 0)
                {
                    dat.Login = AGS.AddPrefix(Login);
                }
                else
                {
                    // When no admin login in the cache carries the marker, a save error is shown
                    // and nothing is sent.
                    UserPrefix = GetAdminPrefix();
                    if (UserPrefix == null)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"], LC.Localizer["Messages.Warning"],
                       MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        return false;
                    }
                    dat.Login = String.Format("{0}_{1}", UserPrefix, Login);
                }

                if (LoginCanv.TextBoxUserName.Text.Length <= 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullDbUserName"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                string LoginName = LoginCanv.TextBoxUserName.Text.Trim();
                if (!TestCharset(LoginName))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.UserNameCharset"], LC.Localizer["Messages.Warning"],
                           MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                dat.UserName = LoginName;
                if (LoginCanv.ComboBoxRLevel.SelectedIndex < 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullRLevel"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                // The level enum is stored as a short.
                dat.RightLevel = (short)LoginCanv.UserRightLevel;
                // Whatever is checked on the grants page is saved, whether or not the page was
                // visited.
                dat.Grants = GetUserGrants();
                if (LoginCanv.SecTextBoxPass.SecureText.Length <= 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullPassword"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                // A password rejected by this length rule aborts the save.
                if (!AGS.IsMin15CharsPasswordTaltevan(LoginCanv.SecTextBoxPass.SecureText.Length))
                {
                    return false;
                }
                if (!AGS.SecureStrEquals(LoginCanv.SecTextBoxRepPass.SecureText, LoginCanv.SecTextBoxPass.SecureText))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrPrsDiffPass"],
                        LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                // Taken from the repeat box, which the check above has just proven equal to the
                // first box.
                dat.SecPassword = LoginCanv.SecTextBoxRepPass.SecureText;
                // The plain password for the server packet is taken from the secure text.
                dat.Password = AGS.DecryptString(dat.SecPassword);

            }
            else
            {
                // Login and name are taken as read, so the stored prefixed login is sent back
                // unchanged.
                dat.Login = mRead.Login.Value;
                dat.UserName = mRead.UserName.Value;
                if (LoginCanv.ComboBoxRLevel.SelectedIndex < 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullRLevel"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                dat.RightLevel = (short)LoginCanv.UserRightLevel;
                // Level and grants are compared with the values read at open, and only a
                // difference marks the edit for sending to the server.
                if (dat.RightLevel != mRead.RightLevel)
                {
                    dat.NeedConnectToAC = true;
                }
                dat.Grants = GetUserGrants();
                if (dat.Grants != mRead.Grants)
                {
                    dat.NeedConnectToAC = true;
                }
                // Both password boxes empty means "keep the current password". A null password is
                // sent and no mail is triggered.
                if (LoginCanv.SecTextBoxPass.SecureText.Length <= 0 && LoginCanv.SecTextBoxRepPass.SecureText.Length <= 0)
                {
                    // A null password leads EditUser to send an empty string, which keeps the
                    // current password.
                    dat.Password = SqlString.Null;
                    mMailMode = PassChangeType.notDefinied;
                }
                else
                {
                    // Any text in a password box forces a server call and a password mail, even
                    // when level and grants are unchanged.
                    dat.NeedConnectToAC = true;
                    if (!AGS.IsMin15CharsPasswordTaltevan(LoginCanv.SecTextBoxPass.SecureText.Length))
                    {
                        return false;
                    }
                    if (!AGS.SecureStrEquals(LoginCanv.SecTextBoxRepPass.SecureText, LoginCanv.SecTextBoxPass.SecureText))
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrPrsDiffPass"],
                            LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        return false;
                    }
                    dat.SecPassword = LoginCanv.SecTextBoxRepPass.SecureText;
                    dat.Password = AGS.DecryptString(dat.SecPassword);
                    mMailMode = PassChangeType.modPassword;
                }
            }

            return true;
        }

        /// <summary>
        /// Accepts only ASCII digits, ASCII letters and '.'. An empty string passes, so callers
        /// check the length first.
        /// </summary>
        bool TestCharset(string str)
        {
            // Example: "user.01" passes. "user_01" fails at '_' because only 0x30-0x39, 0x61-0x7a,
            // 0x41-0x5A and '.' are accepted.
            for (int i = 0; i < str.Length; i++)
            {
                bool test_c = (str[i] >= 0x30 && str[i] <= 0x39) || (str[i] >= 0x61 && str[i] <= 0x7a) ||
                    (str[i] >= 0x41 && str[i] <= 0x5A) || str[i] == '.';
                if (!test_c)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the text before the character preceding "galtavanadmin" in the first cached login
        /// that contains it. Example: "abc_galtavanadmin" has pos 4 and yields "abc". Returns null
        /// when the cache is missing or no login matches.
        /// </summary>
        string GetAdminPrefix()
        {
            UserCache uc = (UserCache)AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Users);
            if (uc == null)
            {
                return null;
            }
            foreach (UserCacheObj uo in uc.Items)
            {
                // The test pos > 0 skips a login that starts with the marker, so Substring never
                // receives -1.
                int pos = uo.Login.IndexOf("galtavanadmin");
                if (pos > 0)
                {
                    return uo.Login.Substring(0, pos - 1);
                }
            }
            return null;
        }

        /// <summary>
        /// OR of all checked grant items. An empty selection gives 0, which makes every form
        /// default to denied.
        /// </summary>
        uint GetUserGrants()
        {
            // Example: items 1 and 4 checked give 1 | 4 = 5.
            uint ret = 0;
            foreach (GrantObj go in ChListBoxGrants.CheckedItems)
            {
                ret |= go.Value;
            }
            return ret;
        }

        private bool AddUser()
        {
            // A BaseUsersSave object is used through its BaseUsers type, so the account overload
            // of CheckData validates it.
            BaseUsers user = new BaseUsersSave();
            if (CheckData(ref user))
            {
                try
                {
                    // Waits for a MSG_AddUserReply. A missing worker is sent as a null int?, and
                    // the grant mask is cast to int for the packet.
                    var response = AGS.CliConn.SendMsg(new MSG_AddUserPacket(user.Login.Value, user.UserName.Value,
                                                user.Password.Value, (EUserRightLevel)((ushort)user.RightLevel.Value),
                                                user.IdUser.IsNull ? (int?)null : user.IdUser.Value, (int)user.Grants), typeof(MSG_AddUserReply)) as MSG_AddUserReply;
                    if (response != null && response.RequestAccepted())
                    {
                        // Tells other clients the user card file changed. It is posted without
                        // waiting for a reply.
                        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(Torlafen.DataTypes.CardFiles.Users, ModTypes.Add, response.S_IdDbUser, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                        // The server-assigned id replaces the negative one, so SaveRelUser and the
                        // mail refer to the new account.
                        mIdDbUser = response.S_IdDbUser;
                        return true;
                    }
                    else if (response != null)
                    {
                        // A status not listed here shows no message, and the method returns false.
                        switch (response.Status)
                        {
                            case AddUserStatus.DataBaseError:
                                Logs.Log(Logs.LogLevel.Error, "AddUserStatus.DataBaseError: {0}, {1}", response.DBErrorCode.ToString(),user.Login.Value);
                                TorlafenMessageBox.Show(ParseAddError(response.DBErrorCode),
                                                    LC.Localizer["Messages.DbSaveError"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                                break;
                            case AddUserStatus.PacketDataFail:
                                Logs.Log(Logs.LogLevel.Error, "AddUserStatus.PacketDataFail");
                                TorlafenMessageBox.Show(LC.Localizer["Messages.AUPacketDataFail"],
                                                    LC.Localizer["Messages.Error"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                                break;
                            case AddUserStatus.SqlError:
                                Logs.Log(Logs.LogLevel.Error, "AddUserStatus.SqlError: {0}, {1}", user.Login.Value,response.S_ErrorString);
                                TorlafenMessageBox.Show(LC.Localizer["Messages.AUSqlError"] + "\n " + response.S_ErrorString,
                                                    LC.Localizer["Messages.SqlError"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                                break;
                            case AddUserStatus.SrvInternalError:
                                Logs.Log(Logs.LogLevel.FatalError, "AddUserStatus.SrvInternalError: {0}", response.S_ErrorString);
                                TorlafenMessageBox.Show(LC.Localizer["Messages.AUSrvInternalError"] + "\n " + response.S_ErrorString,
                                                    LC.Localizer["Messages.Error"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                                break;
                        }
                    }
                    else
                    {
                        Logs.Log(Logs.LogLevel.FatalError, "MSG_AddUserReply is null. SendMsg(new Shared.Communication3.MSG_AddUserPacket)  returned null");
                        TorlafenMessageBox.Show(LC.Localizer["Messages.SendDataError"],
                                                    LC.Localizer["Messages.Error"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                    }
                }
                catch (System.TimeoutException tex)
                {
                    Logs.Log(Logs.LogLevel.Error, tex);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.SrvTimeoutException"], LC.Localizer["Messages.Error"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Stop);
                }
            }
            // Reached after every failed path, whether validation, a server refusal, a null reply
            // or a timeout.
            return false;
        }

        private bool EditUser()
        {
            // Edit requires an existing id, and a negative one throws.
            if (mIdDbUser < 0)
            {
                throw new ArgumentNullException("mIdDbUser");
            }
            BaseUsers user = new BaseUsersEdit();
            user.IdDbUser = mIdDbUser;
            if (CheckData(ref user))
            {
                // Nothing the server stores changed (level, grants, password), so no message is
                // sent. ClickSave still saves the relations afterwards.
                if (user.NeedConnectToAC == false)
                {
                    return true;
                }
                try
                {
                    // An unchanged password is sent as an empty string. The level goes through
                    // ushort to the enum.
                    MSG_ModUserReply response = AGS.CliConn.SendMsg(new MSG_ModUserPacket(user.Login.Value, user.UserName.Value,
                                                                user.Password.IsNull ? "" : user.Password.Value,
                                                                (EUserRightLevel)(ushort)user.RightLevel.Value,
                                                                mIdDbUser, (int)user.Grants), typeof(MSG_ModUserReply)) as MSG_ModUserReply;

                    if (response != null && response.RequestAccepted())
                    {
                        // Same notification as after an add, with ModTypes.Mod for the existing
                        // id.
                        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(Torlafen.DataTypes.CardFiles.Users, ModTypes.Mod, mIdDbUser, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                        return true;
                    }
                    else if (response != null)
                    {
                        // As in AddUser, a status not listed shows nothing and the method returns
                        // false.
                        switch (response.Status)
                        {
                            case ModUserStatus.DataBaseError:
                                Logs.Log(Logs.LogLevel.Error, "ModUserStatus.DataBaseError:{0}, {1}", response.DBErrorCode.ToString(),user.Login.Value);
                                TorlafenMessageBox.Show(ParseModError(response.DBErrorCode),
                                                    LC.Localizer["Messages.DbSaveError"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                                break;
                            case ModUserStatus.PacketDataFail:
                                Logs.Log(Logs.LogLevel.Error, "ModUserStatus.PacketDataFail");
                                TorlafenMessageBox.Show(LC.Localizer["Messages.MUPacketDataFail"],
                                                    LC.Localizer["Messages.Error"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                                break;
                            case ModUserStatus.SqlError:
                                Logs.Log(Logs.LogLevel.Error, "ModUserStatus.SqlError:{0}, {1}", user.Login.Value, response.S_ErrorString);
                                TorlafenMessageBox.Show(response.S_ErrorString, LC.Localizer["Messages.SqlError"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                                break;
                            case ModUserStatus.SrvInternalError:
                                Logs.Log(Logs.LogLevel.FatalError, "ModUserStatus.SrvInternalError: {0}", response.S_ErrorString);
                                TorlafenMessageBox.Show(LC.Localizer["Messages.MUSrvInternalError"],
                                                    LC.Localizer["Messages.Error"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                                break;
                        }
                    }
                    else
                    {
                        Logs.Log(Logs.LogLevel.FatalError, "MSG_ModUserReply is null. SendMsg(new Shared.Communication3.MSG_ModUserPacket)  returned null");
                        TorlafenMessageBox.Show(LC.Localizer["Messages.SendDataError"],
                                                    LC.Localizer["Messages.Error"],
                                                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                    }

                }
                catch (System.TimeoutException tex)
                {
                    Logs.Log(Logs.LogLevel.Error, tex);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.SrvTimeoutException"], LC.Localizer["Messages.Error"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Stop);
                }
            }
            return false;
        }

        /// <summary>
        /// Maps server add-error codes to localized text. An unlisted code yields the generic
        /// unknown-error text.
        /// </summary>
        private string ParseAddError(AddUserDBErrorCodes code)
        {
            // The switch has no side effects. Each case returns the localized text for one code.
            switch (code)
            {
                case AddUserDBErrorCodes.AUCreateLoginError:
                    return LC.Localizer["Messages.AULoginCreateError"];
                case AddUserDBErrorCodes.AULoginExists:
                    return LC.Localizer["Messages.AULoginExists"];
                case AddUserDBErrorCodes.AUSPermisionCriticalError:
                    return LC.Localizer["Messages.AUSetPermisionCriticalError"];
                case AddUserDBErrorCodes.AUSetPermisionError:
                    return LC.Localizer["Messages.AUSetPermisionError"];
                case AddUserDBErrorCodes.AUUserCreateCriticalError:
                    return LC.Localizer["Messages.AUUserCreateCriticalError"];
                case AddUserDBErrorCodes.AUUserCreateError:
                    return LC.Localizer["Messages.AUUserCreateError"];
                case AddUserDBErrorCodes.AUUserExists:
                    return LC.Localizer["Messages.AUUserExists"];
                case AddUserDBErrorCodes.AUWorkerNotExists:
                    return LC.Localizer["Messages.AUWorkerNotExists"];
                default:
                    return LC.Localizer["Messages.UnknownError"];
            }
        }

        /// <summary>
        /// Same mapping for edit errors.
        /// </summary>
        private string ParseModError(ModUserDBErrorCodes code)
        {
            switch (code)
            {
                case ModUserDBErrorCodes.MUChangePermisionError:
                    return LC.Localizer["Messages.MUChangePermisionError"];
                case ModUserDBErrorCodes.MULoginNotExists:
                    return LC.Localizer["Messages.MULoginNotExists"];
                case ModUserDBErrorCodes.MUPasswordChangeError:
                    return LC.Localizer["Messages.MUPasswordChangeError"];
                case ModUserDBErrorCodes.MUUpdateUserError:
                    return LC.Localizer["Messages.MUUpdateUserError"];
                case ModUserDBErrorCodes.MUUserNotExists:
                    return LC.Localizer["Messages.MUUserNotExists"];
                case ModUserDBErrorCodes.MUChangeForbidden:
                    return LC.Localizer["Messages.MUChangeForbidden"];
                default:
                    return LC.Localizer["Messages.UnknownError"];
            }
        }


        /// <summary>
        /// The two row fonts are created by this form and disposed here together with the designer
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The fonts are disposed even when disposing is false, together with the designer
            // components when it is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            mFontItalic.Dispose();
            mFontNormal.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The tab strip is hidden, so the left menu is the only way to change
        /// pages. The main GPS, fuel and RFID buttons are wired to their clear handlers, while
        /// their sub items set or clear. The group button allows its whole group.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
            this.BItemLogin = new DevComponents.DotNetBar.ButtonItem();
            this.BItemOrgUnits = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGrants = new DevComponents.DotNetBar.ButtonItem();
            this.BItemFormRights = new DevComponents.DotNetBar.ButtonItem();
            this.BItemSpecialGrants = new DevComponents.DotNetBar.ButtonItem();
            this.BItemWebAPIPermissions = new DevComponents.DotNetBar.ButtonItem();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel7 = new DevComponents.DotNetBar.TabControlPanel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.LabelAdditionalPermissions = new System.Windows.Forms.Label();
            this.GridPermissionsFromAPI = new Users.TabPermissionsFromAPI();
            this.TabWebAPIPermissions = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TreeViewUnits = new FilteredOrganizationUnitsTreeView();
            this.LabelUnits = new System.Windows.Forms.Label();
            this.TabOrgUnits = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.LoginCanv = new Torlafen.CardFiles.Canvas.PersonLoginCanv();
            this.TabLogin = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ChListBoxGrants = new System.Windows.Forms.CheckedListBox();
            this.LabelModList = new System.Windows.Forms.Label();
            this.TabGrants = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel5 = new DevComponents.DotNetBar.TabControlPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.BtnBradeZa = new DevComponents.DotNetBar.ButtonX();
            this.BIBradeZaAll = new DevComponents.DotNetBar.ButtonItem();
            this.BIBradeZaBlockAll = new DevComponents.DotNetBar.ButtonItem();
            this.BIBradeZaPrimary = new DevComponents.DotNetBar.ButtonItem();
            this.BtnClear = new DevComponents.DotNetBar.ButtonX();
            this.BtnRfid = new DevComponents.DotNetBar.ButtonX();
            this.BIClearRfid = new DevComponents.DotNetBar.ButtonItem();
            this.BISetRfid = new DevComponents.DotNetBar.ButtonItem();
            this.BtnFuel = new DevComponents.DotNetBar.ButtonX();
            this.BIClearFuel = new DevComponents.DotNetBar.ButtonItem();
            this.BISetFuel = new DevComponents.DotNetBar.ButtonItem();
            this.BtnGps = new DevComponents.DotNetBar.ButtonX();
            this.BIClearGps = new DevComponents.DotNetBar.ButtonItem();
            this.BISetGps = new DevComponents.DotNetBar.ButtonItem();
            this.UserFormRightsList = new Torlafen.CardFiles.FormRightsList();
            this.LabelFormRights = new System.Windows.Forms.Label();
            this.TabFormRights = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel6 = new DevComponents.DotNetBar.TabControlPanel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ChBEditJPJS = new System.Windows.Forms.CheckBox();
            this.TabSpecialGrants = new DevComponents.DotNetBar.TabItem(this.components);
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.SuperTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel7.SuspendLayout();
            this.panel7.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tabControlPanel5.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UserFormRightsList)).BeginInit();
            this.tabControlPanel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelMenu
            // 
            this.PanelMenu.AutoScroll = true;
            // 
            // 
            // 
            this.PanelMenu.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.PanelMenu.BackgroundStyle.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.tlo_kartoteka_uzyt;
            this.PanelMenu.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomRight;
            this.PanelMenu.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderBottomWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.PanelMenu.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderLeftWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderRightWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderTopWidth = 1;
            this.PanelMenu.BackgroundStyle.Class = "";
            this.PanelMenu.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.PanelMenu.BackgroundStyle.PaddingBottom = 1;
            this.PanelMenu.BackgroundStyle.PaddingLeft = 1;
            this.PanelMenu.BackgroundStyle.PaddingRight = 1;
            this.PanelMenu.BackgroundStyle.PaddingTop = 1;
            this.PanelMenu.ContainerControlProcessDialogKey = true;
            this.PanelMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelMenu.FadeEffect = false;
            this.PanelMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemLogin,
            this.BItemOrgUnits,
            this.BItemGrants,
            this.BItemFormRights,
            this.BItemSpecialGrants,
            this.BItemWebAPIPermissions});
            this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.PanelMenu.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.PanelMenu.Location = new System.Drawing.Point(0, 0);
            this.PanelMenu.Name = "PanelMenu";
            this.PanelMenu.Size = new System.Drawing.Size(176, 301);
            this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PanelMenu.TabIndex = 11;
            this.PanelMenu.Text = "itemPanel1";
            // 
            // BItemLogin
            // 
            this.BItemLogin.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemLogin.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemLogin.Name = "BItemLogin";
            this.BItemLogin.OptionGroup = "Menu";
            this.BItemLogin.Text = "Login";
            this.BItemLogin.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemOrgUnits
            // 
            this.BItemOrgUnits.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemOrgUnits.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemOrgUnits.Name = "BItemOrgUnits";
            this.BItemOrgUnits.OptionGroup = "Menu";
            this.BItemOrgUnits.Text = "Jednostki organizacyjne";
            this.BItemOrgUnits.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemGrants
            // 
            this.BItemGrants.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemGrants.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemGrants.Name = "BItemGrants";
            this.BItemGrants.OptionGroup = "Menu";
            this.BItemGrants.Text = "Uprawnienia podstawowe";
            this.BItemGrants.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemFormRights
            // 
            this.BItemFormRights.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemFormRights.Name = "BItemFormRights";
            this.BItemFormRights.OptionGroup = "Menu";
            this.BItemFormRights.Text = "Uprawnienie szczegółowe";
            this.BItemFormRights.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemSpecialGrants
            // 
            this.BItemSpecialGrants.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemSpecialGrants.Name = "BItemSpecialGrants";
            this.BItemSpecialGrants.OptionGroup = "Menu";
            this.BItemSpecialGrants.Text = "Uprawnienia specjalne";
            this.BItemSpecialGrants.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemWebAPIPermissions
            // 
            this.BItemWebAPIPermissions.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemWebAPIPermissions.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemWebAPIPermissions.Name = "BItemWebAPIPermissions";
            this.BItemWebAPIPermissions.OptionGroup = "Menu";
            this.BItemWebAPIPermissions.Text = "Uprawnienia dodatkowe";
            this.BItemWebAPIPermissions.Click += new System.EventHandler(this.BItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel7);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Controls.Add(this.tabControlPanel3);
            this.tabControl1.Controls.Add(this.tabControlPanel5);
            this.tabControl1.Controls.Add(this.tabControlPanel6);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(176, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(572, 301);
            this.tabControl1.TabIndex = 12;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.TabLogin);
            this.tabControl1.Tabs.Add(this.TabOrgUnits);
            this.tabControl1.Tabs.Add(this.TabGrants);
            this.tabControl1.Tabs.Add(this.TabFormRights);
            this.tabControl1.Tabs.Add(this.TabSpecialGrants);
            this.tabControl1.Tabs.Add(this.TabWebAPIPermissions);
            this.tabControl1.TabsVisible = false;
            this.tabControl1.Text = "tabControl1";
            // 
            // tabControlPanel7
            // 
            this.tabControlPanel7.Controls.Add(this.panel7);
            this.tabControlPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel7.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel7.Name = "tabControlPanel7";
            this.tabControlPanel7.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel7.Size = new System.Drawing.Size(572, 275);
            // 
            // 
            // 
            this.tabControlPanel7.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel7.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel7.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel7.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel7.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel7.Style.GradientAngle = 90;
            this.tabControlPanel7.TabIndex = 7;
            this.tabControlPanel7.TabItem = this.TabWebAPIPermissions;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.LabelAdditionalPermissions);
            this.panel7.Controls.Add(this.GridPermissionsFromAPI);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(1, 1);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(570, 273);
            this.panel7.TabIndex = 0;
            // 
            // LabelAdditionalPermissions
            // 
            this.LabelAdditionalPermissions.AutoSize = true;
            this.LabelAdditionalPermissions.Location = new System.Drawing.Point(9, 8);
            this.LabelAdditionalPermissions.Name = "LabelAdditionalPermissions";
            this.LabelAdditionalPermissions.Size = new System.Drawing.Size(122, 13);
            this.LabelAdditionalPermissions.TabIndex = 7;
            this.LabelAdditionalPermissions.Text = "Uprawnienia dodatkowe";
            this.LabelAdditionalPermissions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GridPermissionsFromAPI
            // 
            this.GridPermissionsFromAPI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridPermissionsFromAPI.IsEditStyle = true;
            this.GridPermissionsFromAPI.Location = new System.Drawing.Point(12, 24);
            this.GridPermissionsFromAPI.Name = "GridPermissionsFromAPI";
            this.GridPermissionsFromAPI.Size = new System.Drawing.Size(544, 237);
            this.GridPermissionsFromAPI.TabIndex = 0;
            // 
            // TabWebAPIPermissions
            // 
            this.TabWebAPIPermissions.AttachedControl = this.tabControlPanel7;
            this.TabWebAPIPermissions.Name = "TabWebAPIPermissions";
            this.TabWebAPIPermissions.Text = "tabItem7";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.panel1);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(572, 275);
            // 
            // 
            // 
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.TabOrgUnits;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TreeViewUnits);
            this.panel1.Controls.Add(this.LabelUnits);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(570, 273);
            this.panel1.TabIndex = 0;
            // 
            // TreeViewUnits
            // 
            this.TreeViewUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TreeViewUnits.DefaultChecked = false;
            this.TreeViewUnits.GroupsFilterWatermarkText = "";
            this.TreeViewUnits.Location = new System.Drawing.Point(12, 24);
            this.TreeViewUnits.Name = "TreeViewUnits";
            this.TreeViewUnits.ObjectsFilterWatermarkText = "";
            this.TreeViewUnits.ShowArchived = false;
            this.TreeViewUnits.ShowArchivedLocalizeText = "ShowArchived";
            this.TreeViewUnits.Size = new System.Drawing.Size(544, 237);
            this.TreeViewUnits.TabIndex = 7;
            this.TreeViewUnits.UserCanDisplayArchivedItems = false;
            // 
            // LabelUnits
            // 
            this.LabelUnits.AutoSize = true;
            this.LabelUnits.Location = new System.Drawing.Point(12, 8);
            this.LabelUnits.Name = "LabelUnits";
            this.LabelUnits.Size = new System.Drawing.Size(120, 13);
            this.LabelUnits.TabIndex = 6;
            this.LabelUnits.Text = "Jednostki organizacyjne";
            this.LabelUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TabOrgUnits
            // 
            this.TabOrgUnits.AttachedControl = this.tabControlPanel2;
            this.TabOrgUnits.Name = "TabOrgUnits";
            this.TabOrgUnits.Text = "tabItem3";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.LoginCanv);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(572, 275);
            // 
            // 
            // 
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.TabLogin;
            // 
            // LoginCanv
            // 
            this.LoginCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoginCanv.Location = new System.Drawing.Point(1, 1);
            this.LoginCanv.Name = "LoginCanv";
            this.LoginCanv.Size = new System.Drawing.Size(570, 273);
            this.LoginCanv.TabIndex = 0;
            this.LoginCanv.UserRightChanged = false;
            this.LoginCanv.UserRightLevel = Torlafen.DataTypes.EUserRightLevel.Guest;
            // 
            // TabLogin
            // 
            this.TabLogin.AttachedControl = this.tabControlPanel1;
            this.TabLogin.Name = "TabLogin";
            this.TabLogin.Text = "tabItem2";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.panel2);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(572, 275);
            // 
            // 
            // 
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 3;
            this.tabControlPanel3.TabItem = this.TabGrants;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel6);
            this.panel2.Controls.Add(this.LabelModList);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(570, 273);
            this.panel2.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.Controls.Add(this.ChListBoxGrants);
            this.panel6.Location = new System.Drawing.Point(12, 24);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(544, 237);
            this.panel6.TabIndex = 9;
            // 
            // ChListBoxGrants
            // 
            this.ChListBoxGrants.CheckOnClick = true;
            this.ChListBoxGrants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChListBoxGrants.FormattingEnabled = true;
            this.ChListBoxGrants.Location = new System.Drawing.Point(0, 0);
            this.ChListBoxGrants.Name = "ChListBoxGrants";
            this.ChListBoxGrants.Size = new System.Drawing.Size(544, 237);
            this.ChListBoxGrants.TabIndex = 8;
            // 
            // LabelModList
            // 
            this.LabelModList.AutoSize = true;
            this.LabelModList.Location = new System.Drawing.Point(12, 8);
            this.LabelModList.Name = "LabelModList";
            this.LabelModList.Size = new System.Drawing.Size(199, 13);
            this.LabelModList.TabIndex = 7;
            this.LabelModList.Text = "Uprawnienia do funkcjonalności aplikacji";
            this.LabelModList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TabGrants
            // 
            this.TabGrants.AttachedControl = this.tabControlPanel3;
            this.TabGrants.Name = "TabGrants";
            this.TabGrants.Text = "tabItem4";
            // 
            // tabControlPanel5
            // 
            this.tabControlPanel5.Controls.Add(this.panel4);
            this.tabControlPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel5.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel5.Name = "tabControlPanel5";
            this.tabControlPanel5.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel5.Size = new System.Drawing.Size(572, 275);
            // 
            // 
            // 
            this.tabControlPanel5.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel5.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel5.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel5.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel5.Style.GradientAngle = 90;
            this.tabControlPanel5.TabIndex = 5;
            this.tabControlPanel5.TabItem = this.TabFormRights;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.BtnBradeZa);
            this.panel4.Controls.Add(this.BtnClear);
            this.panel4.Controls.Add(this.BtnRfid);
            this.panel4.Controls.Add(this.BtnFuel);
            this.panel4.Controls.Add(this.BtnGps);
            this.panel4.Controls.Add(this.UserFormRightsList);
            this.panel4.Controls.Add(this.LabelFormRights);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(1, 1);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(570, 273);
            this.panel4.TabIndex = 1;
            // 
            // BtnBradeZa
            // 
            this.BtnBradeZa.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnBradeZa.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnBradeZa.Location = new System.Drawing.Point(486, 3);
            this.BtnBradeZa.Name = "BtnBradeZa";
            this.BtnBradeZa.Size = new System.Drawing.Size(32, 24);
            this.BtnBradeZa.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.BtnBradeZa.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BIBradeZaAll,
            this.BIBradeZaBlockAll,
            this.BIBradeZaPrimary});
            this.BtnBradeZa.TabIndex = 10;
            this.BtnBradeZa.Click += new System.EventHandler(this.BtnBradeZa_Click);
            // 
            // BIBradeZaAll
            // 
            this.BIBradeZaAll.GlobalItem = false;
            this.BIBradeZaAll.Name = "BIBradeZaAll";
            this.BIBradeZaAll.Text = "BIBradeZaAll";
            this.BIBradeZaAll.Click += new System.EventHandler(this.BIBradeZaAll_Click);
            // 
            // BIBradeZaBlockAll
            // 
            this.BIBradeZaBlockAll.GlobalItem = false;
            this.BIBradeZaBlockAll.Name = "BIBradeZaBlockAll";
            this.BIBradeZaBlockAll.Text = "BIBradeZaBlockAll";
            this.BIBradeZaBlockAll.Click += new System.EventHandler(this.BIBradeZaBlockAll_Click);
            // 
            // BIBradeZaPrimary
            // 
            this.BIBradeZaPrimary.GlobalItem = false;
            this.BIBradeZaPrimary.Name = "BIBradeZaPrimary";
            this.BIBradeZaPrimary.Text = "BIBradeZaPrimary";
            this.BIBradeZaPrimary.Click += new System.EventHandler(this.BIBradeZaPrimary_Click);
            // 
            // BtnClear
            // 
            this.BtnClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnClear.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnClear.Location = new System.Drawing.Point(524, 3);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(32, 24);
            this.BtnClear.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.BtnClear.TabIndex = 9;
            this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // BtnRfid
            // 
            this.BtnRfid.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnRfid.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnRfid.Location = new System.Drawing.Point(448, 3);
            this.BtnRfid.Name = "BtnRfid";
            this.BtnRfid.Size = new System.Drawing.Size(32, 24);
            this.BtnRfid.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.BtnRfid.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BIClearRfid,
            this.BISetRfid});
            this.BtnRfid.TabIndex = 9;
            this.BtnRfid.Click += new System.EventHandler(this.BIClearRfid_Click);
            // 
            // BIClearRfid
            // 
            this.BIClearRfid.Name = "BIClearRfid";
            this.BIClearRfid.Text = "---Odbiera uprawnienia RFID";
            this.BIClearRfid.Click += new System.EventHandler(this.BIClearRfid_Click);
            // 
            // BISetRfid
            // 
            this.BISetRfid.Name = "BISetRfid";
            this.BISetRfid.Text = "---Nadaje uprawnienia RFID";
            this.BISetRfid.Click += new System.EventHandler(this.BISetRfid_Click);
            // 
            // BtnFuel
            // 
            this.BtnFuel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnFuel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnFuel.Location = new System.Drawing.Point(410, 3);
            this.BtnFuel.Name = "BtnFuel";
            this.BtnFuel.Size = new System.Drawing.Size(32, 24);
            this.BtnFuel.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.BtnFuel.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BIClearFuel,
            this.BISetFuel});
            this.BtnFuel.TabIndex = 9;
            this.BtnFuel.Click += new System.EventHandler(this.BIClearFuel_Click);
            // 
            // BIClearFuel
            // 
            this.BIClearFuel.Name = "BIClearFuel";
            this.BIClearFuel.Text = "---Odbiera uprawnienia PALIWO";
            this.BIClearFuel.Click += new System.EventHandler(this.BIClearFuel_Click);
            // 
            // BISetFuel
            // 
            this.BISetFuel.Name = "BISetFuel";
            this.BISetFuel.Text = "---Nadaje uprawnienia PALIWO";
            this.BISetFuel.Click += new System.EventHandler(this.BISetFuel_Click);
            // 
            // BtnGps
            // 
            this.BtnGps.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnGps.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnGps.Location = new System.Drawing.Point(372, 3);
            this.BtnGps.Name = "BtnGps";
            this.BtnGps.Size = new System.Drawing.Size(32, 24);
            this.BtnGps.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.BtnGps.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BIClearGps,
            this.BISetGps});
            this.BtnGps.TabIndex = 9;
            this.BtnGps.Click += new System.EventHandler(this.BIClearGps_Click);
            // 
            // BIClearGps
            // 
            this.BIClearGps.Name = "BIClearGps";
            this.BIClearGps.Text = "---Odbiera uprawnienia GPS";
            this.BIClearGps.Click += new System.EventHandler(this.BIClearGps_Click);
            // 
            // BISetGps
            // 
            this.BISetGps.Name = "BISetGps";
            this.BISetGps.Text = "---Nadaje uprawnienia GPS";
            this.BISetGps.Click += new System.EventHandler(this.BISetGps_Click);
            // 
            // UserFormRightsList
            // 
            this.UserFormRightsList.AlternatingRowColor = System.Drawing.Color.MintCream;
            this.UserFormRightsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UserFormRightsList.EnableWordWrap = true;
            this.UserFormRightsList.FullRowSelect = true;
            this.UserFormRightsList.GridLines = XPTable.Models.GridLines.Both;
            this.UserFormRightsList.Location = new System.Drawing.Point(12, 32);
            this.UserFormRightsList.Name = "UserFormRightsList";
            this.UserFormRightsList.Size = new System.Drawing.Size(544, 229);
            this.UserFormRightsList.TabIndex = 8;
            this.UserFormRightsList.Text = "formRightsList1";
            this.UserFormRightsList.CellCheckChanged += new XPTable.Events.CellCheckBoxEventHandler(this.UserFormRightsList_CellCheckChanged);
            // 
            // LabelFormRights
            // 
            this.LabelFormRights.AutoSize = true;
            this.LabelFormRights.Location = new System.Drawing.Point(10, 8);
            this.LabelFormRights.Name = "LabelFormRights";
            this.LabelFormRights.Size = new System.Drawing.Size(194, 13);
            this.LabelFormRights.TabIndex = 7;
            this.LabelFormRights.Text = "Uprawnienia do form i raportów aplikacji";
            this.LabelFormRights.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TabFormRights
            // 
            this.TabFormRights.AttachedControl = this.tabControlPanel5;
            this.TabFormRights.Name = "TabFormRights";
            this.TabFormRights.Text = "tabItem5";
            // 
            // tabControlPanel6
            // 
            this.tabControlPanel6.Controls.Add(this.panel5);
            this.tabControlPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel6.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel6.Name = "tabControlPanel6";
            this.tabControlPanel6.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel6.Size = new System.Drawing.Size(572, 275);
            // 
            // 
            // 
            this.tabControlPanel6.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel6.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel6.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel6.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel6.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel6.Style.GradientAngle = 90;
            this.tabControlPanel6.TabIndex = 6;
            this.tabControlPanel6.TabItem = this.TabSpecialGrants;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.ChBEditJPJS);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(1, 1);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(570, 273);
            this.panel5.TabIndex = 2;
            // 
            // ChBEditJPJS
            // 
            this.ChBEditJPJS.AutoSize = true;
            this.ChBEditJPJS.Location = new System.Drawing.Point(17, 22);
            this.ChBEditJPJS.Name = "ChBEditJPJS";
            this.ChBEditJPJS.Size = new System.Drawing.Size(80, 17);
            this.ChBEditJPJS.TabIndex = 0;
            this.ChBEditJPJS.Text = "checkBox1";
            this.ChBEditJPJS.UseVisualStyleBackColor = true;
            // 
            // TabSpecialGrants
            // 
            this.TabSpecialGrants.AttachedControl = this.tabControlPanel6;
            this.TabSpecialGrants.Name = "TabSpecialGrants";
            this.TabSpecialGrants.Text = "tabItem6";
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 301);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(748, 48);
            this.saveCancelLogo1.TabIndex = 2;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.ClickSave);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
            // 
            // SuperTooltip1
            // 
            this.SuperTooltip1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            // 
            // FEditUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(748, 349);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.PanelMenu);
            this.Controls.Add(this.saveCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditUser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edycja danych użytkownika aplikacji";
            this.Load += new System.EventHandler(this.FEditUser_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel7.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.tabControlPanel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.tabControlPanel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UserFormRightsList)).EndInit();
            this.tabControlPanel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer-created controls. The handlers above reach the pages through these fields.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private DevComponents.DotNetBar.ItemPanel PanelMenu;
        private DevComponents.DotNetBar.ButtonItem BItemLogin;
        private DevComponents.DotNetBar.ButtonItem BItemOrgUnits;
        private DevComponents.DotNetBar.ButtonItem BItemGrants;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem TabLogin;
        private Torlafen.CardFiles.Canvas.PersonLoginCanv LoginCanv;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem TabOrgUnits;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem TabGrants;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LabelUnits;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label LabelModList;
        private FilteredOrganizationUnitsTreeView TreeViewUnits;
        private DevComponents.DotNetBar.ButtonItem BItemFormRights;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem TabFormRights;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label LabelFormRights;
        /// <summary>
        /// Items are GrantObj values. GetUserGrants ORs the checked ones into the grant mask.
        /// </summary>
        private System.Windows.Forms.CheckedListBox ChListBoxGrants;
        /// <summary>
        /// Rows carry the form id in Tag and a GrantObj in cell 5. Cells 1, 2 and 3 are the view,
        /// edit and block boxes.
        /// </summary>
        private FormRightsList UserFormRightsList;
        private DevComponents.DotNetBar.ButtonX BtnGps;
        private DevComponents.DotNetBar.ButtonItem BISetGps;
        private DevComponents.DotNetBar.ButtonItem BIClearGps;
        private DevComponents.DotNetBar.ButtonX BtnClear;
        private DevComponents.DotNetBar.ButtonX BtnRfid;
        private DevComponents.DotNetBar.ButtonItem BISetRfid;
        private DevComponents.DotNetBar.ButtonItem BIClearRfid;
        private DevComponents.DotNetBar.ButtonX BtnFuel;
        private DevComponents.DotNetBar.ButtonItem BISetFuel;
        private DevComponents.DotNetBar.ButtonItem BIClearFuel;
        private DevComponents.DotNetBar.SuperTooltip SuperTooltip1;
        private DevComponents.DotNetBar.ButtonX BtnBradeZa;
        private DevComponents.DotNetBar.ButtonItem BIBradeZaAll;
        private DevComponents.DotNetBar.ButtonItem BIBradeZaBlockAll;
        private DevComponents.DotNetBar.ButtonItem BIBradeZaPrimary;
        private DevComponents.DotNetBar.ButtonItem BItemSpecialGrants;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private DevComponents.DotNetBar.TabItem TabSpecialGrants;
        private System.Windows.Forms.Panel panel5;
        /// <summary>
        /// Applied in CheckData and SetContent only when the database name contains "velnolin".
        /// </summary>
        private System.Windows.Forms.CheckBox ChBEditJPJS;
        private System.Windows.Forms.Panel panel6;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel7;
        private System.Windows.Forms.Panel panel7;
        private DevComponents.DotNetBar.TabItem TabWebAPIPermissions;
        private DevComponents.DotNetBar.ButtonItem BItemWebAPIPermissions;
        private System.Windows.Forms.Label LabelAdditionalPermissions;
        /// <summary>
        /// Filled by SetContent from the service and read back by SaveWebAPIPermissions.
        /// </summary>
        private Users.TabPermissionsFromAPI GridPermissionsFromAPI;

    }
}
