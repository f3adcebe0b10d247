/*
 * Lists the database users in a five-column table, one row for each BaseUsersReadEx, which is kept
 * in the row's Tag. RefreshContent rebuilds every row from a fresh read. The add and edit buttons
 * open ShowEditForm, which rereads the list and reselects the saved user, and Goto messages reach
 * the same SelectUser lookup. GetRightLevel and GetGrantsString turn the numeric level and the
 * grant bits into the text of the third and fourth columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using XPTable.Models;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// The users card: every database user with login, right level, basic grants and the
    /// organisational units it may see, read by BaseUsersReadEx; the list exports to CSV as
    /// EksportUsers writes it. FEditUser adds a user and edits the selected one; a Goto message
    /// (the workers card's user item) selects the user of the worker it names.
    /// </summary>
    public class FUsers : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        private static FormInfo mFormInfo;
        private readonly Table UsersList = new Table();
        private readonly ToolStrip Bar = new ToolStrip();
        private readonly ToolStripButton BItemAdd = new ToolStripButton();
        private readonly ToolStripButton BItemMod = new ToolStripButton();
        private readonly ToolStripButton BItemRefresh = new ToolStripButton();
        private readonly ToolStripButton BItemCSV = new ToolStripButton();
        private readonly SaveFileDialog SaveDialog = new SaveFileDialog();

        public FUsers()
        {
            Text = "FUsers";
            UsersList.Dock = DockStyle.Fill;
            UsersList.FullRowSelect = true;
            // The headers start empty and get their text in Localize.
            UsersList.ColumnModel = new ColumnModel(new Column[]
            {
                new TextColumn("", 180), new TextColumn("", 120), new TextColumn("", 120), new TextColumn("", 200), new TextColumn("", 200)
            });
            UsersList.TableModel = new TableModel();
            // -1 tells ShowEditForm that a new user is being added.
            BItemAdd.Click += (s, e) => ShowEditForm(-1);
            // The first selected row's user is edited; with nothing selected, the click does
            // nothing.
            BItemMod.Click += (s, e) => { if (UsersList.SelectedItems.Length > 0) ShowEditForm(((BaseUsersReadEx)UsersList.SelectedItems[0].Tag).IdDbUser.Value); };
            BItemRefresh.Click += (s, e) => RefreshContent();
            BItemCSV.Click += (s, e) => ExportCsv();
            Bar.Items.Add(BItemAdd);
            Bar.Items.Add(BItemMod);
            Bar.Items.Add(BItemRefresh);
            Bar.Items.Add(BItemCSV);
            SaveDialog.Filter = "CSV (*.csv)|*.csv";
            Controls.Add(UsersList);
            Controls.Add(Bar);
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            BItemAdd.Text = LC.Localizer["CardFiles.AddTitle"];
            BItemMod.Text = LC.Localizer["CardFiles.ModTitle"];
            BItemRefresh.Text = LC.Localizer["Common.Refresh"];
            BItemCSV.Text = LC.Localizer["StdReports.BItemCsvTitle"];
            UsersList.ColumnModel.Columns[0].Text = LC.Localizer["CardFiles.LabelFullName"];
            UsersList.ColumnModel.Columns[1].Text = LC.Localizer["TorlafenClient.Login"];
            UsersList.ColumnModel.Columns[2].Text = LC.Localizer["CardFiles.LabelRLevel"];
            UsersList.ColumnModel.Columns[3].Text = LC.Localizer["CardFiles.ECTabGrants"];
            UsersList.ColumnModel.Columns[4].Text = LC.Localizer["CardFiles.ECTabOrgUnits"];
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return this.Icon; }
        }

        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            get { return null; }
        }

        public bool InitContent()
        {
            return RefreshContent();
        }

        #endregion

        #region IFormInitialize Members

        /// <summary>Reads the users again and fills the list.</summary>
        public bool RefreshContent()
        {
            List<BaseUsersReadEx> users = BaseUsersReadEx.ReadUsers();
            // Rows are cleared before the null check, so a failed read leaves an empty table and
            // returns false.
            UsersList.TableModel.Rows.Clear();
            if (users == null)
                return false;
            foreach (BaseUsersReadEx u in users)
            {
                // First and last name are joined by a space and trimmed, so a null first name with
                // last name X gives "X". A null login, level or unit list shows as empty, and the
                // login is shown through AGS.RemPrefix.
                Row r = new Row(new[]
                {
                    new Cell(string.Format("{0} {1}", u.Name.IsNull ? "" : u.Name.Value, u.LastName.IsNull ? "" : u.LastName.Value).Trim()),
                    new Cell(u.Login.IsNull ? "" : AGS.RemPrefix(u.Login.Value)),
                    new Cell(u.RightLevel.IsNull ? "" : GetRightLevel(u.RightLevel.Value)),
                    new Cell(GetGrantsString(u.Grants, ", ")),
                    new Cell(u.OrgUnitList != null ? string.Join(", ", u.OrgUnitList.ToArray()) : "")
                });
                r.Tag = u;
                UsersList.TableModel.Rows.Add(r);
            }
            // ObjectCount gets the number of users read.
            ObjectCount = users.Count;
            return true;
        }

        #endregion

        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
        }

        /// <summary>
        /// The user editor on a new user (-1) or the given one, with the web API's permissions; after
        /// a save the list is read again and shows the saved user.
        /// </summary>
        private void ShowEditForm(int idDbUser)
        {
            using (FEditUser edit = new FEditUser())
            {
                edit.InitContent(new Users.BradeZaWebPermissionService(), true);
                edit.IdDbUser = idDbUser;
                if (edit.ShowDialog() != DialogResult.OK)
                    return;
                // The list is rebuilt before selecting, so the saved user's row exists; it is
                // found by the editor's IdDbUser after the dialog closes.
                RefreshContent();
                SelectUser(u => u.IdDbUser.Value == edit.IdDbUser);
            }
        }

        /// <summary>Goto: Index names a worker, whose user is selected.</summary>
        public override void FormMessageProc(Form sender, FormMessageArgs args)
        {
            // The base handling runs first; only Goto is handled here.
            base.FormMessageProc(sender, args);
            // args.Index is cast to int and compared with each user's IdUser. Users with no IdUser
            // never match, and no match leaves the selection as it was.
            if (args.MessageType == EFormMessageType.Goto)
                SelectUser(u => !u.IdUser.IsNull && u.IdUser.Value == (int)args.Index);
        }

        private void SelectUser(Predicate<BaseUsersReadEx> which)
        {
            // Only the first matching row is taken: its first cell is selected and the table
            // scrolls to show it.
            foreach (Row r in UsersList.TableModel.Rows)
                if (which((BaseUsersReadEx)r.Tag))
                {
                    UsersList.TableModel.Selections.SelectCell(r.Index, 0);
                    UsersList.EnsureVisible(r.Index, 0);
                    return;
                }
        }

        private void ExportCsv()
        {
            if (SaveDialog.ShowDialog(this) != DialogResult.OK)
                return;
            // Semicolons separate the fields of the file.
            new EksportUsers().SaveToFile(new int[0], SaveDialog.FileName, ';', new List<int>());
        }

        /// <summary>
        /// The right level as the login canvas names it; other levels by their name, the top level
        /// (whose number the administrator's names share) as TopLevel.
        /// </summary>
        public static string GetRightLevel(int level)
        {
            string key;
            // Six levels go through the localizer under "TorlafenClient." plus the key. Without a
            // localizer the bare key is returned, e.g. PowerUser gives "PowerUser".
            switch ((EUserRightLevel)level)
            {
                case EUserRightLevel.Limited: key = "AppUser"; break;
                case EUserRightLevel.PowerUser: key = "PowerUser"; break;
                case EUserRightLevel.Specialist: key = "Specialist"; break;
                case EUserRightLevel.ClientAdmin: key = "ClientAdmin"; break;
                case EUserRightLevel.ServiceUser: key = "ServiceUser"; break;
                case EUserRightLevel.ServiceAdmin: key = "ServiceAdmin"; break;
                // TopLevel is returned by its enum name and is never localized.
                case EUserRightLevel.TopLevel: return nameof(EUserRightLevel.TopLevel);
                // Any other value comes out as Enum.ToString gives it, which is a plain number for
                // a value that no member has.
                default: return ((EUserRightLevel)level).ToString();
            }
            return LC.Localizer != null ? LC.Localizer["TorlafenClient." + key] : key;
        }

        /// <summary>The names of the grants whose bits are set, joined by the separator.</summary>
        public static string GetGrantsString(uint grants, string separator)
        {
            List<string> names = new List<string>();
            // All 32 bits are tested from lowest to highest, so names come out in bit order. E.g.
            // grants 5 has bits 0 and 2 set and looks up GrantObj(1) and GrantObj(4).
            for (int bit = 0; bit < 32; bit++)
            {
                uint value = 1u << bit;
                if ((grants & value) == 0)
                    continue;
                string name = new GrantObj(value).Name;
                // Bits whose GrantObj has no name are left out; grants 0 gives an empty string.
                if (!string.IsNullOrEmpty(name))
                    names.Add(name);
            }
            return string.Join(separator, names.ToArray());
        }
    }
}
