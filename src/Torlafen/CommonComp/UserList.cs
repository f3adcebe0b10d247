/*
 * Shows the database's users in an XPTable table, limited to those the logged-in user's right
 * level may see, and lets callers filter, select and look them up. RefreshList runs one query and
 * builds a row per visible user, with an icon chosen by right level and a two-line markup text.
 * Each row is added both to the table and to mBuffor, so Filter can rebuild the shown rows from
 * memory without querying again. Each row's Tag holds a UserData that SelectedUser and GetUser
 * read. Selection changes rewrite the row markup so the detail line stays readable on the
 * highlight colour, and every reload, filter or resize recomputes the text column width.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;

using FentaTo.Log;

using XPTable;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;

namespace Torlafen.CommonComp
{
    public class UserList : XPTable.Models.Table, ILocalizable
    {
        /// <summary>
        /// Holds every row from the last RefreshList, whatever filter is applied. Filter re-adds
        /// rows from here, so it must be cleared and refilled together with TableModel. The 50 is
        /// only an initial capacity.
        /// </summary>
        private List<Row> mBuffor = new List<Row>(50);

        /// <summary>
        /// Per-row record kept in Row.Tag. idWorker is -1 when the joined user id column is null.
        /// </summary>
        private class UserData {
            public int idDbUser;
            public int idWorker;
            public string Login;
            public string Name;
            public string LastName;
        }

        private bool mShowArchived;


#region components
        private System.ComponentModel.IContainer components;

        private XPTable.Models.ColumnModel ColumnModelObj;
        private XPTable.Models.TableModel TableModelObj;
        private ImageColumn imageColumn1;
        private TextColumn textColumn1;
        private ImageList ImageListUsers;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();

            this.ColumnModelObj = new XPTable.Models.ColumnModel();
            this.imageColumn1 = new XPTable.Models.ImageColumn();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.TableModelObj = new XPTable.Models.TableModel();
            this.ImageListUsers = new System.Windows.Forms.ImageList(this.components);

            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            this.ColumnModelObj.Columns.AddRange(new XPTable.Models.Column[] {
                                    this.imageColumn1,
                                    this.textColumn1});

            this.imageColumn1.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.imageColumn1.DrawText = false;
            this.imageColumn1.Width = 20;

            this.textColumn1.Width = 175;
            this.TableModelObj.RowHeight = 32;

            this.ImageListUsers.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImageListUsers.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageListUsers.TransparentColor = System.Drawing.Color.Transparent;

            this.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.ColumnModel = this.ColumnModelObj;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.Size = new System.Drawing.Size(355, 309);
            this.TableModel = this.TableModelObj;
            this.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;

            this.Resize += new System.EventHandler(this.TableObjects_Resize);
            this.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnSelectionChanged);

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
      #endregion
        
        /// <summary>
        /// The images are added in order, and RefreshList picks one by the numeric rightLevel. A
        /// row with rightLevel n shows the n-th image added here, counting from 0, so reordering
        /// these lines changes which icon each level gets.
        /// </summary>
        public UserList()
            : base() {
            InitializeComponent();
            // This runs after InitializeComponent because textColumn1 is created there.
            this.textColumn1.Renderer = new GTextRenderer(GTextWrapMode.Normal);

            this.EnableWordWrap = true;

            this.ImageListUsers.Images.Add(Torlafen.CommonComp.Properties.Resources.RightsNotDefined16);
            this.ImageListUsers.Images.Add(Torlafen.CommonComp.Properties.Resources.AppUser16);
            this.ImageListUsers.Images.Add(Torlafen.CommonComp.Properties.Resources.PowerUser16);
            this.ImageListUsers.Images.Add(Torlafen.CommonComp.Properties.Resources.ServiceUser16);
            this.ImageListUsers.Images.Add(Torlafen.CommonComp.Properties.Resources.ServiceAdmin16);
            this.ImageListUsers.Images.Add(Torlafen.CommonComp.Properties.Resources.ClientAdmin16);
            this.ImageListUsers.Images.Add(Torlafen.CommonComp.Properties.Resources.MainAdmin16);
            this.ImageListUsers.Images.Add(Torlafen.CommonComp.Properties.Resources.SystemAdmin16);
            
            Localize();
        }

        /// <summary>
        /// When no localizer is set, NoItemsText keeps its previous value.
        /// </summary>
        public void Localize() {
            if (LC.Localizer != null) {
                NoItemsText = LC.Localizer["Common.NoItemsText"];
            }
        }


        [Description("")]
        [Browsable(false)]
        public int SelectedRow {
            // Returns the row's index in the current, possibly filtered, TableModel, not its
            // position in mBuffor. It gives -1 in the designer and when zero or several rows are
            // selected.
            get {
                if (DesignMode) { 
                    return -1; 
                }
                if ((SelectedItems.Length == 0) || (SelectedItems.Length > 1)) { 
                    return -1; 
                }

                Row selItem = SelectedItems[0];
                if (selItem == null) { 
                    return -1; 
                }

                return selItem.Index;
            }
        }

        [Description("")]
        [Browsable(false)]
        public int SelectedUser {
            // Returns the idDbUser of the single selected row, or -1 in the designer, with no
            // single selection, or when the row has no UserData.
            get {
                if (DesignMode) { return -1; }
                if ((SelectedItems.Length == 0) || (SelectedItems.Length > 1)) { return -1; }

                Row selItem = SelectedItems[0];
                if (selItem == null) { return -1; }

                UserData rd = selItem.Tag as UserData;
                if (rd != null) { return rd.idDbUser; }

                return -1;
            }
            // Only rows currently shown are searched, so a user hidden by Filter cannot be
            // selected. Cell column 1 is selected on each matching row, and with no match the
            // selection is left as it was.
            set {
                if (DesignMode) { return; }

                if (TableModel.Rows.Count > 0) {

                    foreach (Row trow in TableModel.Rows) {
                        UserData rd = trow.Tag as UserData;
                        if ((rd != null) && (rd.idDbUser == value)) {
                            TableModel.Selections.SelectCell(trow.Index, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search over the shown rows that returns the first idDbUser whose idWorker
        /// matches, else -1. Passing -1 matches the first row whose worker column was null.
        /// </summary>
        public int GetUser(int idWorker) {
            foreach (Row trow in TableModel.Rows) {
                UserData rd = trow.Tag as UserData;
                if ((rd != null) && (rd.idWorker == idWorker)) { 
                    return rd.idDbUser; 
                }
            }
            return -1;
        }

        /// <summary>
        /// The table and the buffer are cleared before the query, so after an SQL error the list
        /// stays empty. BeginUpdate is paired with the EndUpdate in finally.
        /// </summary>
        public void RefreshList() {
            BeginUpdate();
            TableModel.Clear();
            mBuffor.Clear();

            SqlStmt stmt = null;

            try {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();
                // The reads below go by ordinal, 0 to 6, in this select order. Inserting or
                // reordering a column shifts them.
                stmt.Append("SELECT a.idDbUser, RTRIM(a.login), RTRIM(a.userName), RTRIM(b.name), RTRIM(b.lastname), a.rightLevel, a.idUser ");
                stmt.Append("FROM Users a LEFT JOIN Persons b ON a.idUser = b.idUser ");
                stmt.Append("ORDER BY a.login ");
                stmt.PrepareQuery();
                stmt.Execute();


                CellStyle csCommon = new CellStyle();
                csCommon.WordWrap = true;

                while (stmt.Read()) {
                    // The right level in column 5 is read as Int16 and cast to the enum before the
                    // visibility test.
                    EUserRightLevel uright = (EUserRightLevel)stmt.GetInt16(5);

                    if (UserVisible(uright)) {
                        UserData rd = new UserData();
                        rd.idDbUser = stmt.GetInt32(0);
                        rd.Login = stmt.GetString(1);
                        rd.Name = stmt.GetString(3, "");
                        rd.LastName = stmt.GetString(4, "");

                        // Cell 0 is the icon chosen by column 5, or 0 when that column is null.
                        // Cell 1 shows the login through RemPrefix in bold, then a gray line such
                        // as "#00042: name lastname" for idDbUser 42.
                        Row trow = new Row();
                        trow.Cells.AddRange(new Cell[] {
                            new Cell("", this.ImageListUsers.Images[stmt.GetInt16(5, 0)]),
                            new Cell(String.Format("<p wrap='none'><b>{0}</b><br/><font color='gray'>{1}: {2} {3}</font></p>", AGS.RemPrefix(rd.Login), String.Format("#{0:00000}", stmt.GetInt32(0)), GMarkupLabel.Normalize(rd.Name), GMarkupLabel.Normalize(rd.LastName)), csCommon) });

                        // A user with no matching person row gets idWorker -1.
                        if (stmt.IsNull(6)) {
                            rd.idWorker = -1;
                        }
                        else {
                            rd.idWorker = stmt.GetInt32(6);
                        }
                        
                        trow.Tag = rd;
                        trow.Editable = false;
                        TableModel.Rows.Add(trow);
                        // The same Row instance goes into both collections, so Filter re-adds
                        // these very objects.
                        mBuffor.Add(trow);
                    }
                }

                stmt.Close();
            }
            catch (SqlException ex) {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Debug, ex);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
            }
            finally {
                    // EndUpdate and the width recalculation run on success and on failure alike.
                    if (stmt != null) { stmt.Close(); }
                    EndUpdate();
                    RecalcColumnSize();
            }
        }

        /// <summary>
        /// The logged-in user's level decides who is listed. NoRights and ServiceUser see no one.
        /// AppUser and PowerUser see only NoRights, AppUser and PowerUser users. ServiceAdmin,
        /// SystemAdmin and ApplicationAdmin see all users, and any other level sees no one.
        /// </summary>
        private bool UserVisible(EUserRightLevel right) {
            switch (AGS.Glob.User.UserLevel) {
                case EUserRightLevel.NoRights: {
                        return false;
                    }
                case EUserRightLevel.AppUser:
                case EUserRightLevel.PowerUser: {
                        if ((right == EUserRightLevel.NoRights) || (right == EUserRightLevel.AppUser) || (right == EUserRightLevel.PowerUser)) { return true; }
                        return false;
                    }
                case EUserRightLevel.ServiceUser: {
                        return false;
                    }
                case EUserRightLevel.ServiceAdmin:
                case EUserRightLevel.SystemAdmin:
                case EUserRightLevel.ApplicationAdmin: {
                        return true;
                    }
                default: {
                        return false;
                    }
            }
        }

        /// <summary>
        /// An empty mask restores every buffered row. The row text and the mask are both
        /// lowercased before the test, so the match ignores letter case.
        /// </summary>
        public void Filter(string mask) {
            // Clear empties only the shown table, and mBuffor keeps every row.
            BeginUpdate();
            TableModel.Clear();

            if (mask.Length > 0) {
                foreach (Row trow in mBuffor) {
                    // Splitting on the bold tags and dropping empty entries leaves the login at
                    // index 1. For example "<p wrap='none'><b>jan</b><br/>…" gives ["<p
                    // wrap='none'>", "jan", "<br/>…"], so only the login is matched, not the names
                    // or id.
                    if (trow.Cells[1].Text.ToLower().Split(new string[]{"<b>", "</b>"}, StringSplitOptions.RemoveEmptyEntries)[1].Contains(mask.ToLower())) {
                        TableModel.Rows.Add(trow);
                    }
                }
            }
            else {

                foreach (Row trow in mBuffor) {
                    TableModel.Rows.Add(trow);
                }
            }

            EndUpdate();
            RecalcColumnSize();
        }

        /// <summary>
        /// Acts only when exactly one row was or becomes selected. The markup built here must keep
        /// the bold login segment that Filter parses.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionEventArgs e) {
            if (e.OldSelectedIndicies.Length == 1) {
                // The row losing the selection gets back the gray detail line built by
                // RefreshList.
                Row trow = e.TableModel.Rows[e.OldSelectedIndicies[0]];
                UserData rd = e.TableModel.Rows[e.OldSelectedIndicies[0]].Tag as UserData;
                trow.Cells[1].Text = String.Format("<p wrap='none'><b>{0}</b><br/><font color='gray'>{1}: {2} {3}</font></p>", AGS.RemPrefix(rd.Login), String.Format("#{0:00000}", rd.idDbUser), GMarkupLabel.Normalize(rd.Name), GMarkupLabel.Normalize(rd.LastName));
            }
            if (e.NewSelectedIndicies.Length == 1) {
                Row trow = e.TableModel.Rows[e.NewSelectedIndicies[0]];
                UserData rd = e.TableModel.Rows[e.NewSelectedIndicies[0]].Tag as UserData;
                // Builds an HTML colour from the system highlight text colour. A white highlight
                // text gives "#FFFFFF".
                string htextcol = String.Format("#{0:X2}{1:X2}{2:X2}", SystemColors.HighlightText.R, SystemColors.HighlightText.G, SystemColors.HighlightText.B);
                trow.Cells[1].Text = String.Format("<p wrap='none'><b>{0}</b><br/><font color='{4}'>{1}: {2} {3}</font></p>", AGS.RemPrefix(rd.Login), String.Format("#{0:00000}", rd.idDbUser), GMarkupLabel.Normalize(rd.Name), GMarkupLabel.Normalize(rd.LastName), htextcol);
            }
        }

        /// <summary>
        /// The text column takes the client width minus the image column and 4 pixels, but never
        /// less than 170. With the designer size of 355 this gives 355 - 20 - 4 = 331.
        /// </summary>
        private void RecalcColumnSize() {
            if (textColumn1 != null) {
                textColumn1.Width = Math.Max(ClientSize.Width - imageColumn1.Width - 4, 170);
                // Integer division counts the rows that fit, for example 309 / 32 = 9. With 10 or
                // more shown rows, a vertical scrollbar is expected, so its width is subtracted.
                if (ClientSize.Height / TableModelObj.RowHeight < TableModelObj.Rows.Count) {
                    textColumn1.Width -= SystemInformation.VerticalScrollBarWidth;
                }
            }
        }

        private void TableObjects_Resize(object sender, EventArgs e) {
            RecalcColumnSize();
        }
    }
}
