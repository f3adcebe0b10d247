/*
 * Loads eco-cup comments through EcoCupComment.Get, lists them in a grid sorted by type, min and
 * max, and edits the selected one in a side panel. Each grid row's Tag is an int key that equals
 * the row's position and indexes CommentDict, so grid cells, editor and dictionary all point at
 * the same EcoCupComment object. Editor events go through TextChange, which writes into that
 * object and the row, records the key, and reruns the row checks and the overlap check. Deleted
 * rows are only hidden, which keeps keys aligned with positions. Save replays the recorded keys as
 * Add, Mod or Del calls and is refused while any overlap is flagged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Dialog listing eco-cup comments in a grid with an editor for the selected row. All edits
    /// stay in memory until Save.
    /// </summary>
    public class EcoCupCommentsForm : Form, ILocalizable
    {
        /// <summary>
        /// Holds the objects returned by EcoCupComment.Get. SetContent puts these same objects into
        /// CommentDict, so edits change them in place.
        /// </summary>
        private List<EcoCupComment> CommentList = new List<EcoCupComment>();
        private Dictionary<int, EcoCupComment> OriginalDict = new Dictionary<int, EcoCupComment>();
        /// <summary>
        /// Maps a row key (its grid position) to the comment it shows. Deleting a row removes its
        /// entry while the hidden row stays, so this can hold fewer entries than the grid has rows.
        /// </summary>
        private Dictionary<int, EcoCupComment> CommentDict = new Dictionary<int, EcoCupComment>();
        /// <summary>
        /// Keys of rows added, edited or deleted since loading. Save walks only these.
        /// </summary>
        private HashSet<int> CommentChangesList = new HashSet<int>();
        /// <summary>
        /// While true, TextChange returns at once. This lets code fill or clear the editor without
        /// its events writing back.
        /// </summary>
        private bool IsHold = false;
        /// <summary>
        /// Set only by VerifyMinMax and read by BtnSave_Click to refuse saving.
        /// </summary>
        private bool IsMinMaxError = false;
        private System.ComponentModel.IContainer components;
        private Panel PanelMain;
        private Panel PanelEdit;
        public TextBoxX TBoxMin;
        private Label LNone;
        public TextBoxX TBoxComment;
        private Label LComment;
        private Label LMax;
        private Label LMin;
        private Label LType;
        public TextBoxX TBoxMax;
        private Panel PanelTypeEdit;
        private DevComponents.DotNetBar.ButtonX BtnDelUser;
        private Panel PanelBorder;
        /// <summary>
        /// These XPTable columns are configured in InitializeComponent but are not added to the
        /// grid, which uses the DataGridView columns below.
        /// </summary>
        private XPTable.Models.TextColumn ColMin;
        private XPTable.Models.TextColumn ColMax;
        private Panel panel5;
        private Panel PanelSave;
        private DevComponents.DotNetBar.ButtonX BtnSave;
        private Panel panel2;
        private XPTable.Models.TextColumn ColType;
        private XPTable.Models.TextColumn textColumn1;
        private DevComponents.DotNetBar.ButtonX BtnAddUser;
        private DataGridViewX GridComments;
        /// <summary>
        /// Column order is fixed in InitializeComponent. Verify and VerifyMinMax use cell 0 for the
        /// icon, and TextChange writes cells 1 to 4 (type, min, max, comment) by index in this
        /// order.
        /// </summary>
        private DataGridViewImageColumn ColImg;
        private ComboBoxEx CBoxType;
        private DataGridViewTextBoxColumn C_Type;
        private DataGridViewTextBoxColumn C_Min;
        private DataGridViewTextBoxColumn C_Max;
        private DataGridViewTextBoxColumn C_Comment;
        private Panel B2;
        private DevComponents.DotNetBar.ButtonX BtnCancel;
        private Panel panel1;
        private Panel B1;
        /// <summary>
        /// Shown when any row fails EcoCupComment.Verify or overlaps a neighbour. Verify and
        /// VerifyMinMax set it.
        /// </summary>
        private Panel PanelError;
        private Label LabError;
        private PictureBox PictureError;
        /// <summary>
        /// These per-field alert icons belong to the row in the editor and are set only by
        /// VerifyActive.
        /// </summary>
        private PictureBox ErrorMax;
        private PictureBox ErrorMin;
        private PictureBox ErrorComment;
        private PictureBox ErrorType;

        /// <summary>
        /// Order matters. Localize needs the controls that InitializeComponent creates, and Init
        /// fills the grid, whose first selection fills the editor controls.
        /// </summary>
        public EcoCupCommentsForm()
        {
            InitializeComponent();
            Localize();
            Init();
        }

        /// <summary>
        /// When LC.Localizer is null, the designer's default texts stay. Labels get the lower-cased
        /// lookup plus a colon, and grid headers use the same keys without the colon.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["TorlafenClient.EcoCupCommentsTitle"];

                BtnCancel.Text = LC.Localizer["CardFiles.BtnCancel"];
                BtnSave.Text = LC.Localizer["AlarmMod.BtnSave"];

                LType.Text = LC.Localizer["TorlafenClient.EcoCupConstans"].ToLower() + ":";
                LMin.Text = LC.Localizer["GpsReports.StandFilterMeasUnit"].ToLower() + ":";
                LMax.Text = LC.Localizer["TorlafenClient.Max"].ToLower() + ":";
                LComment.Text = LC.Localizer["TorlafenClient.Comment"].ToLower() + ":";
                LNone.Text = LC.Localizer["TorlafenClient.RowSelect"];

                C_Type.HeaderText = LC.Localizer["TorlafenClient.EcoCupConstans"].ToLower();
                C_Min.HeaderText = LC.Localizer["GpsReports.StandFilterMeasUnit"].ToLower();
                C_Max.HeaderText = LC.Localizer["TorlafenClient.Max"].ToLower();
                C_Comment.HeaderText = LC.Localizer["TorlafenClient.Comment"].ToLower();

                LabError.Text = LC.Localizer["TorlafenClient.EcoCupCommentsRowError"];
            }
        }

        /// <summary>
        /// EcoCupComment.Get may return null or an empty list. SetContent then leaves the grid
        /// empty and the editor cleared.
        /// </summary>
        private void Init()
        {
            CommentList = EcoCupComment.Get();

            Icon = System.Drawing.Icon.FromHandle(Torlafen.ResData.Properties.Resources.Comments16.GetHicon());
            BtnAddUser.Image = Torlafen.ResData.Properties.Resources.Addx19;
            BtnDelUser.Image = Torlafen.ResData.Properties.Resources.Trashx19;

            PictureError.BackgroundImage = Torlafen.ResData.Properties.Resources.Alert_24;
            ErrorType.BackgroundImage = ErrorMin.BackgroundImage = ErrorMax.BackgroundImage = ErrorComment.BackgroundImage = ResData.Properties.Resources.Alert_24;

            // Stretches the "select a row" placeholder over the edit panel. Clear shows it and
            // SetContent(param) hides it.
            LNone.Dock = DockStyle.Fill;
            InitComboBox();
            SetContent();
        }

        /// <summary>
        /// NONE is not offered as a choice. SelectComboBox maps NONE to no selection.
        /// </summary>
        private void InitComboBox()
        {
            CBoxType.Items.Clear();
            CBoxType.Items.Add(new CEcoCupCommentsType(EcoCupCommentsType.CONST));
            CBoxType.Items.Add(new CEcoCupCommentsType(EcoCupCommentsType.START));
            CBoxType.Items.Add(new CEcoCupCommentsType(EcoCupCommentsType.END));
        }

        /// <summary>
        /// Combo items are separate CEcoCupCommentsType objects, so the match is by Type. No match
        /// leaves SelectedItem null.
        /// </summary>
        private void SelectComboBox(EcoCupCommentsType type)
        {
            if (CBoxType.Items.Count <= 0 || type == EcoCupCommentsType.NONE)
            {
                CBoxType.SelectedIndex = -1;
                return;
            }

            CEcoCupCommentsType value = null;
            foreach (var item in CBoxType.Items)
            {
                if (item != null)
                {
                    CEcoCupCommentsType temp = item as CEcoCupCommentsType;
                    if (temp != null && temp.Type == type)
                    {
                        value = temp;
                        break;
                    }
                }
            }
            CBoxType.SelectedItem = value;
        }

        /// <summary>
        /// Rebuilds the grid from CommentList. Because the grid is cleared first, the keys 0..n-1
        /// given in sorted order match the row positions.
        /// </summary>
        private void SetContent()
        {
            Clear();
            OriginalDict.Clear();
            CommentDict.Clear();
            GridComments.Rows.Clear();

            if (CommentList == null || CommentList.Count <= 0)
                return;

            // Nulls sort before any number, so rows lacking Min or Max come first within their
            // type.
            var comments = CommentList.OrderBy(x => x.Type).ThenBy(y => y.Min).ThenBy(z => z.Max);
            int index = 0;
            foreach (var item in comments)
            {
                AddRow(item, index);
                // OriginalDict holds the same objects as CommentDict under the same keys. It is
                // read only to find the Id of a deleted row at save time.
                OriginalDict.Add(index, item);
                ++index;
            }
            // Selecting the first row raises SelectionChanged, which fills the editor. The early
            // return above guarantees the row exists.
            GridComments.Rows[0].Selected = true;
        }

        /// <summary>
        /// The image cell starts as a blank one-pixel image until Verify sets an icon. The type
        /// cell holds a CEcoCupCommentsType object, and null Min or Max values stay null in their
        /// cells.
        /// </summary>
        private void AddRow(EcoCupComment param, int index)
        {
            DataGridViewRow gridRow = new DataGridViewRow();
            gridRow.Cells.AddRange(
                    new DataGridViewImageCell(false) { Value = ResData.Properties.Resources.White_1pix },
                    new DataGridViewTextBoxCell() { Value = new CEcoCupCommentsType(param.Type) },
                    new DataGridViewTextBoxCell() { Value = param.Min },
                    new DataGridViewTextBoxCell() { Value = param.Max },
                    new DataGridViewTextBoxCell() { Value = param.Comment }
                );

            gridRow.Tag = index;
            // The dictionary entry exists before Rows.Add, so a SelectionChanged raised while the
            // row is added can already look up its key.
            CommentDict.Add(index, param);
            GridComments.Rows.Add(gridRow);
        }

        /// <summary>
        /// Fills the editor from one comment. A null Min or Max shows as an empty box, and the
        /// field icons are refreshed for this comment.
        /// </summary>
        private void SetContent(EcoCupComment param)
        {
            // IsHold keeps the TextChanged and SelectedIndexChanged handlers from writing the
            // loaded values back and marking the row changed.
            IsHold = true;
            LNone.Visible = false;

            CBoxType.Visible = TBoxMin.Visible = TBoxMax.Visible = TBoxComment.Visible = B2.Visible = true;
            
            SelectComboBox(param.Type);
            TBoxMin.Text = param.Min.HasValue ? param.Min.Value.ToString() : null;
            TBoxMax.Text = param.Max.HasValue ? param.Max.Value.ToString() : null;
            TBoxComment.Text = param.Comment;

            VerifyActive(param);

            IsHold = false;
        }

        private void Clear()
        {
            // Without IsHold, setting SelectedIndex to -1 would reach TextChange's Type case with
            // a null SelectedItem.
            IsHold = true;
            
            CBoxType.SelectedIndex = -1;
            TBoxMin.Text = TBoxMax.Text = TBoxComment.Text = "";
            LNone.Visible = true;

            IsHold = false;
        }

        /// <summary>
        /// Returns the selected row's key, or -1 when no single row with an int Tag is selected.
        /// </summary>
        private int GetSelectedID()
        {
            // MultiSelect is off in the designer, so at most one row is selected. "as int?"
            // unboxes the Tag and gives null for any non-int Tag.
            DataGridViewSelectedRowCollection list = GridComments.SelectedRows;
            if (list == null || list.Count != 1)
                return -1;

            object tag = list[0].Tag;
            if (tag == null)
                return -1;

            int? id = tag as int?;
            if (id.HasValue && id.Value >= 0)
                return id.Value;
            return -1;
        }

        /// <summary>
        /// Recomputes every remaining row's icon and the error panel. Hidden deleted rows are not
        /// in CommentDict, so their icon cells are left as they were. The delete button is enabled
        /// whenever any comment remains.
        /// </summary>
        private void Verify()
        {
            if (CommentDict == null || CommentDict.Count <= 0)
            {
                BtnDelUser.Enabled = PanelError.Visible = false;
                return;
            }

            BtnDelUser.Enabled = true;

            bool value = false;
            foreach (var item in CommentDict)
            {
                if (!EcoCupComment.Verify(item.Value))
                {
                    // The 24-pixel alert image is shrunk to 16×16 to fit the 25-pixel rows.
                    GridComments.Rows[item.Key].Cells[0].Value = GraphicProp.GetResizedImage(ResData.Properties.Resources.Alert_24, 16, 16);
                    value = true;
                }
                else
                {
                    GridComments.Rows[item.Key].Cells[0].Value = ResData.Properties.Resources.White_1pix;
                }
            }
            PanelError.Visible = value;

            // This must run after the loop above, which resets every icon cell. VerifyMinMax then
            // adds the overlap icons and can turn the error panel back on.
            VerifyMinMax();
        }

        /// <summary>
        /// A null argument hides all four field icons. BtnDelUser_Click uses this once no row is
        /// being edited.
        /// </summary>
        private void VerifyActive(EcoCupComment param)
        {
            if(param == null)
            {
                ErrorType.Visible = ErrorMin.Visible = ErrorMax.Visible = ErrorComment.Visible = false;
                return;
            }

            ErrorType.Visible = param.Type == EcoCupCommentsType.NONE;
            ErrorComment.Visible = string.IsNullOrEmpty(param.Comment);
            // Min and max icons show only when both are set and min exceeds max, e.g. min 20 with
            // max 10.
            ErrorMin.Visible = ErrorMax.Visible = param.Min.HasValue && param.Max.HasValue && param.Min.Value > param.Max.Value;
        }

        private void VerifyMinMax()
        {
            // Reset first so an overlap that has since been fixed no longer blocks saving.
            IsMinMaxError = false;
            if (CommentDict == null || CommentDict.Count <= 0)
                return;

            // A key of -1 marks that no previous row has been seen yet. Real keys are never
            // negative, so the first sorted entry is always stored here.
            var prev = new KeyValuePair<int, EcoCupComment>(-1,null);
            // Sorting keeps the dictionary keys, which are row positions, so both rows of a
            // flagged pair can be marked in the grid.
            var sorted = CommentDict.OrderBy(x => x.Value.Type).ThenBy(y => y.Value.Min).ThenBy(z => z.Value.Max);
            foreach(var item in sorted)
            {
                if(prev.Key < 0)
                {
                    prev = item;
                    continue;
                }

                // Only neighbours in Type, Min, Max order are compared. A shared Min counts as an
                // overlap, and the other bounds are strict.
                // After 0–10, a row 5–15 is flagged because 5 lies inside, while 10–20 only
                // touches 10 and passes. A null Min or Max makes the lifted comparisons false, so
                // such rows never count as overlapping.
                if(item.Value.Type == prev.Value.Type && 
                    ((item.Value.Min >= prev.Value.Min && item.Value.Min < prev.Value.Max) ||
                    (item.Value.Max > prev.Value.Min && item.Value.Max < prev.Value.Max)))
                {
                    GridComments.Rows[prev.Key].Cells[0].Value = GraphicProp.GetResizedImage(ResData.Properties.Resources.Alert_24, 16, 16);
                    GridComments.Rows[item.Key].Cells[0].Value = GraphicProp.GetResizedImage(ResData.Properties.Resources.Alert_24, 16, 16);

                    PanelError.Visible = true;
                    IsMinMaxError = true;
                }

                prev = item;
            }
        }

        /// <summary>
        /// The single write-back path for all four editor controls. It writes into the selected
        /// comment and its row, then rechecks. While IsHold is set or no row is selected it does
        /// nothing.
        /// </summary>
        private void TextChange(ETypeChange state)
        {
            if (IsHold)
                return;

            int id = GetSelectedID();
            if (id < 0)
                return;

            // This is the same row GetSelectedID read, and its key is id because keys equal row
            // positions.
            DataGridViewRow row = GridComments.SelectedRows[0];
            int result = 0;
            switch (state)
            {
                case ETypeChange.Type:
                    row.Cells[1].Value = CBoxType.SelectedItem;
                    CommentDict[id].Type = ((CEcoCupCommentsType)CBoxType.SelectedItem).Type;
                    break;
                case ETypeChange.Min:
                    // Text that does not parse as an int, including an empty box, stores null
                    // rather than keeping the previous value.
                    if (int.TryParse(TBoxMin.Text, out result))
                    {
                        row.Cells[2].Value = (CommentDict[id].Min = result);
                    }
                    else
                    {
                        row.Cells[2].Value = (CommentDict[id].Min = null);
                    }
                    break;
                case ETypeChange.Max:
                    if (int.TryParse(TBoxMax.Text, out result))
                    {
                        row.Cells[3].Value = (CommentDict[id].Max = result);
                    }
                    else
                    {
                        row.Cells[3].Value = (CommentDict[id].Max = null);
                    }
                    break;
                case ETypeChange.Comment:
                    // The text is stored as typed, so an empty comment is kept and VerifyActive
                    // flags it.
                    row.Cells[4].Value = (CommentDict[id].Comment = TBoxComment.Text);
                    break;
            }
            // The HashSet records repeated edits to one row only once. The key stays even if the
            // old value is typed back.
            CommentChangesList.Add(id);

            // Verify refreshes all grid icons and the panel, while VerifyActive refreshes only the
            // editor icons of this row.
            Verify();
            VerifyActive(CommentDict[id]);
            VerifyMinMax();
        }

        private void CBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            TextChange(ETypeChange.Type);
        }

        private void TBoxMin_TextChanged(object sender, EventArgs e)
        {
            TextChange(ETypeChange.Min);
        }

        private void TBoxMax_TextChanged(object sender, EventArgs e)
        {
            TextChange(ETypeChange.Max);
        }

        private void TBoxComment_TextChanged(object sender, EventArgs e)
        {
            TextChange(ETypeChange.Comment);
        }

        /// <summary>
        /// Clearing first means a selection that yields no valid key leaves the placeholder and an
        /// empty editor.
        /// </summary>
        private void GridComments_SelectionChanged(object sender, EventArgs e)
        {
            Clear();

            int id = GetSelectedID();
            if (id < 0)
                return;

            // The designer starts these disabled, and a valid selection enables them.
            CBoxType.Enabled = TBoxMin.Enabled = TBoxMax.Enabled = TBoxComment.Enabled = BtnDelUser.Enabled = true;

            SetContent(CommentDict[id]);
        }

        /// <summary>
        /// Handling the event without action stops DataGridView from showing its default error
        /// dialog.
        /// </summary>
        private void GridComments_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// The row is hidden rather than removed so the positions of later rows, and thus their
        /// keys, stay unchanged.
        /// </summary>
        private void BtnDelUser_Click(object sender, EventArgs e)
        {
            int id = GetSelectedID();
            if (id < 0)
                return;

            CommentDict.Remove(id);

            int rowIndex = -1;
            // Finds the row whose Tag matches the key. The key is recorded as changed only when
            // such a row exists.
            foreach (DataGridViewRow row in GridComments.Rows)
            {
                if (row.Tag != null)
                {
                    int? temp = row.Tag as int?;
                    if (temp.HasValue && temp.Value == id)
                    {
                        rowIndex = row.Index;
                        CommentChangesList.Add(id);
                        break;
                    }
                }
            }

            Clear();

            if (rowIndex >= 0)
                GridComments.Rows[rowIndex].Visible = false;

            Verify();
            // No row is being edited after the delete, so all field icons are hidden.
            VerifyActive(null);
        }

        private void BtnAddUser_Click(object sender, EventArgs e)
        {
            // Rows.Count still counts hidden, deleted rows, so the new key never reuses a deleted
            // key and stays equal to the new row's position.
            int index = GridComments.Rows.Count;
            AddRow(new EcoCupComment(), index);
            // Selecting the new row loads its empty fields into the editor through
            // SelectionChanged.
            GridComments.Rows[GridComments.Rows.Count - 1].Selected = true;
            // The new row counts as changed even if left untouched, so Save sends it through
            // EcoCupComment.Add or Mod according to its Id.
            CommentChangesList.Add(index);
            Verify();
        }

        /// <summary>
        /// Calls go out in the HashSet's enumeration order, not grid order. Setting DialogResult
        /// closes the dialog when it is shown modally.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            // Only the overlap flag stops the save; rows marked by EcoCupComment.Verify are still
            // written.
            if(IsMinMaxError)
            {
                TorlafenMessageBox.Show(LC.Localizer["UserReports.CommentMinMaxError"], LC.Localizer["ConfigTools.ErrConfigSave"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            // With nothing added, edited or deleted, the dialog closes as Cancel without calling
            // EcoCupComment.
            if (CommentChangesList == null || CommentChangesList.Count <= 0)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }

            // A key missing from CommentDict is a deleted row. It is deleted through EcoCupComment
            // only when it came from the loaded list, so rows added and removed in this session
            // are skipped. Entries with Id zero or below are added and the rest modified.
            foreach(var item in CommentChangesList)
            {
                if (!CommentDict.ContainsKey(item))
                {
                    if(OriginalDict.ContainsKey(item))
                    {
                        EcoCupComment.Del(OriginalDict[item].Id);
                    }
                    continue;
                }

                EcoCupComment comment = CommentDict[item];
                if (comment.Id <= 0)
                {
                    EcoCupComment.Add(comment);
                }
                else
                {
                    EcoCupComment.Mod(comment);
                }
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Nothing is sent through EcoCupComment. Edits already written into the loaded objects
        /// stay in those objects.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: a read-only grid fills the left, with the error strip below it, and
        /// the editor panel is docked right with the save bar at the bottom. Grid columns sort only
        /// programmatically, so users cannot reorder rows, and keys stay equal to row positions.
        /// The editor inputs and the delete button start disabled. All event handlers of the form
        /// are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.PanelMain = new System.Windows.Forms.Panel();
            this.GridComments = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.PanelError = new System.Windows.Forms.Panel();
            this.PictureError = new System.Windows.Forms.PictureBox();
            this.LabError = new System.Windows.Forms.Label();
            this.PanelTypeEdit = new System.Windows.Forms.Panel();
            this.PanelEdit = new System.Windows.Forms.Panel();
            this.ErrorComment = new System.Windows.Forms.PictureBox();
            this.ErrorType = new System.Windows.Forms.PictureBox();
            this.ErrorMax = new System.Windows.Forms.PictureBox();
            this.ErrorMin = new System.Windows.Forms.PictureBox();
            this.LNone = new System.Windows.Forms.Label();
            this.B2 = new System.Windows.Forms.Panel();
            this.TBoxMin = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.TBoxComment = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.LComment = new System.Windows.Forms.Label();
            this.LMax = new System.Windows.Forms.Label();
            this.LMin = new System.Windows.Forms.Label();
            this.LType = new System.Windows.Forms.Label();
            this.TBoxMax = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.CBoxType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.B1 = new System.Windows.Forms.Panel();
            this.BtnAddUser = new DevComponents.DotNetBar.ButtonX();
            this.BtnDelUser = new DevComponents.DotNetBar.ButtonX();
            this.PanelBorder = new System.Windows.Forms.Panel();
            this.ColType = new XPTable.Models.TextColumn();
            this.ColMin = new XPTable.Models.TextColumn();
            this.ColMax = new XPTable.Models.TextColumn();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.panel5 = new System.Windows.Forms.Panel();
            this.PanelSave = new System.Windows.Forms.Panel();
            this.BtnCancel = new DevComponents.DotNetBar.ButtonX();
            this.BtnSave = new DevComponents.DotNetBar.ButtonX();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ColImg = new System.Windows.Forms.DataGridViewImageColumn();
            this.C_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Min = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Max = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Comment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridComments)).BeginInit();
            this.PanelError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureError)).BeginInit();
            this.PanelTypeEdit.SuspendLayout();
            this.PanelEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorMin)).BeginInit();
            this.panel1.SuspendLayout();
            this.PanelSave.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelMain
            // 
            this.PanelMain.Controls.Add(this.GridComments);
            this.PanelMain.Controls.Add(this.PanelError);
            this.PanelMain.Controls.Add(this.PanelTypeEdit);
            this.PanelMain.Controls.Add(this.PanelBorder);
            this.PanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelMain.Location = new System.Drawing.Point(0, 1);
            this.PanelMain.Name = "PanelMain";
            this.PanelMain.Size = new System.Drawing.Size(984, 484);
            this.PanelMain.TabIndex = 55;
            // 
            // GridComments
            // 
            this.GridComments.AllowUserToAddRows = false;
            this.GridComments.AllowUserToDeleteRows = false;
            this.GridComments.AllowUserToOrderColumns = true;
            this.GridComments.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            this.GridComments.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.GridComments.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.GridComments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridComments.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Cyan;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridComments.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.GridComments.ColumnHeadersHeight = 40;
            this.GridComments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColImg,
            this.C_Type,
            this.C_Min,
            this.C_Max,
            this.C_Comment});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridComments.DefaultCellStyle = dataGridViewCellStyle3;
            this.GridComments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridComments.EnableHeadersVisualStyles = false;
            this.GridComments.GridColor = System.Drawing.Color.WhiteSmoke;
            this.GridComments.Location = new System.Drawing.Point(1, 0);
            this.GridComments.MultiSelect = false;
            this.GridComments.Name = "GridComments";
            this.GridComments.ReadOnly = true;
            this.GridComments.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridComments.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.GridComments.RowHeadersVisible = false;
            this.GridComments.RowHeadersWidth = 50;
            this.GridComments.RowTemplate.Height = 25;
            this.GridComments.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridComments.Size = new System.Drawing.Size(713, 459);
            this.GridComments.TabIndex = 49;
            this.GridComments.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.GridComments_DataError);
            this.GridComments.SelectionChanged += new System.EventHandler(this.GridComments_SelectionChanged);
            // 
            // PanelError
            // 
            this.PanelError.BackColor = System.Drawing.Color.White;
            this.PanelError.Controls.Add(this.PictureError);
            this.PanelError.Controls.Add(this.LabError);
            this.PanelError.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelError.Location = new System.Drawing.Point(1, 459);
            this.PanelError.Name = "PanelError";
            this.PanelError.Size = new System.Drawing.Size(713, 25);
            this.PanelError.TabIndex = 50;
            this.PanelError.Visible = false;
            // 
            // PictureError
            // 
            this.PictureError.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureError.Location = new System.Drawing.Point(8, 3);
            this.PictureError.Name = "PictureError";
            this.PictureError.Size = new System.Drawing.Size(18, 18);
            this.PictureError.TabIndex = 1;
            this.PictureError.TabStop = false;
            // 
            // LabError
            // 
            this.LabError.AutoSize = true;
            this.LabError.ForeColor = System.Drawing.Color.Red;
            this.LabError.Location = new System.Drawing.Point(30, 5);
            this.LabError.Name = "LabError";
            this.LabError.Size = new System.Drawing.Size(10, 13);
            this.LabError.TabIndex = 0;
            this.LabError.Text = "-";
            // 
            // PanelTypeEdit
            // 
            this.PanelTypeEdit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.PanelTypeEdit.Controls.Add(this.PanelEdit);
            this.PanelTypeEdit.Controls.Add(this.panel1);
            this.PanelTypeEdit.Dock = System.Windows.Forms.DockStyle.Right;
            this.PanelTypeEdit.Location = new System.Drawing.Point(714, 0);
            this.PanelTypeEdit.Name = "PanelTypeEdit";
            this.PanelTypeEdit.Size = new System.Drawing.Size(270, 484);
            this.PanelTypeEdit.TabIndex = 32;
            // 
            // PanelEdit
            // 
            this.PanelEdit.BackColor = System.Drawing.Color.White;
            this.PanelEdit.Controls.Add(this.ErrorComment);
            this.PanelEdit.Controls.Add(this.ErrorType);
            this.PanelEdit.Controls.Add(this.ErrorMax);
            this.PanelEdit.Controls.Add(this.ErrorMin);
            this.PanelEdit.Controls.Add(this.LNone);
            this.PanelEdit.Controls.Add(this.B2);
            this.PanelEdit.Controls.Add(this.TBoxMin);
            this.PanelEdit.Controls.Add(this.TBoxComment);
            this.PanelEdit.Controls.Add(this.LComment);
            this.PanelEdit.Controls.Add(this.LMax);
            this.PanelEdit.Controls.Add(this.LMin);
            this.PanelEdit.Controls.Add(this.LType);
            this.PanelEdit.Controls.Add(this.TBoxMax);
            this.PanelEdit.Controls.Add(this.CBoxType);
            this.PanelEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelEdit.Location = new System.Drawing.Point(0, 40);
            this.PanelEdit.Name = "PanelEdit";
            this.PanelEdit.Size = new System.Drawing.Size(270, 444);
            this.PanelEdit.TabIndex = 48;
            // 
            // ErrorComment
            // 
            this.ErrorComment.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ErrorComment.Location = new System.Drawing.Point(241, 190);
            this.ErrorComment.Name = "ErrorComment";
            this.ErrorComment.Size = new System.Drawing.Size(18, 18);
            this.ErrorComment.TabIndex = 52;
            this.ErrorComment.TabStop = false;
            this.ErrorComment.Visible = false;
            // 
            // ErrorType
            // 
            this.ErrorType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ErrorType.Location = new System.Drawing.Point(241, 33);
            this.ErrorType.Name = "ErrorType";
            this.ErrorType.Size = new System.Drawing.Size(18, 18);
            this.ErrorType.TabIndex = 51;
            this.ErrorType.TabStop = false;
            this.ErrorType.Visible = false;
            // 
            // ErrorMax
            // 
            this.ErrorMax.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ErrorMax.Location = new System.Drawing.Point(148, 138);
            this.ErrorMax.Name = "ErrorMax";
            this.ErrorMax.Size = new System.Drawing.Size(18, 18);
            this.ErrorMax.TabIndex = 50;
            this.ErrorMax.TabStop = false;
            this.ErrorMax.Visible = false;
            // 
            // ErrorMin
            // 
            this.ErrorMin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ErrorMin.Location = new System.Drawing.Point(148, 85);
            this.ErrorMin.Name = "ErrorMin";
            this.ErrorMin.Size = new System.Drawing.Size(18, 18);
            this.ErrorMin.TabIndex = 49;
            this.ErrorMin.TabStop = false;
            this.ErrorMin.Visible = false;
            // 
            // LNone
            // 
            this.LNone.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(238)));
            this.LNone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.LNone.Location = new System.Drawing.Point(16, 274);
            this.LNone.Name = "LNone";
            this.LNone.Size = new System.Drawing.Size(198, 36);
            this.LNone.TabIndex = 45;
            this.LNone.Text = "wybierz wiersz w celu edycji";
            this.LNone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LNone.Visible = false;
            // 
            // B2
            // 
            this.B2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.B2.Location = new System.Drawing.Point(16, 53);
            this.B2.Margin = new System.Windows.Forms.Padding(0);
            this.B2.Name = "B2";
            this.B2.Size = new System.Drawing.Size(219, 1);
            this.B2.TabIndex = 48;
            this.B2.Visible = false;
            // 
            // TBoxMin
            // 
            this.TBoxMin.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.TBoxMin.Border.BackColor = System.Drawing.Color.White;
            this.TBoxMin.Border.BackColor2 = System.Drawing.Color.White;
            this.TBoxMin.Border.BorderBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.TBoxMin.Border.BorderBottomWidth = 1;
            this.TBoxMin.Border.BorderColor = System.Drawing.Color.White;
            this.TBoxMin.Border.BorderTopWidth = 2;
            this.TBoxMin.Border.Class = "TextBoxBorder";
            this.TBoxMin.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBoxMin.Enabled = false;
            this.TBoxMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(238)));
            this.TBoxMin.Location = new System.Drawing.Point(16, 81);
            this.TBoxMin.MaxLength = 50;
            this.TBoxMin.Name = "TBoxMin";
            this.TBoxMin.Size = new System.Drawing.Size(97, 22);
            this.TBoxMin.TabIndex = 37;
            this.TBoxMin.WatermarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.TBoxMin.TextChanged += new System.EventHandler(this.TBoxMin_TextChanged);
            // 
            // TBoxComment
            // 
            this.TBoxComment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            // 
            // 
            // 
            this.TBoxComment.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.TBoxComment.Border.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.TBoxComment.Border.BorderBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.TBoxComment.Border.BorderBottomWidth = 2;
            this.TBoxComment.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.TBoxComment.Border.BorderLeftWidth = 2;
            this.TBoxComment.Border.BorderRightWidth = 2;
            this.TBoxComment.Border.BorderTopWidth = 2;
            this.TBoxComment.Border.Class = "TextBoxBorder";
            this.TBoxComment.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBoxComment.Enabled = false;
            this.TBoxComment.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(238)));
            this.TBoxComment.Location = new System.Drawing.Point(16, 190);
            this.TBoxComment.MaxLength = 500;
            this.TBoxComment.Multiline = true;
            this.TBoxComment.Name = "TBoxComment";
            this.TBoxComment.Size = new System.Drawing.Size(219, 213);
            this.TBoxComment.TabIndex = 39;
            this.TBoxComment.WatermarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.TBoxComment.TextChanged += new System.EventHandler(this.TBoxComment_TextChanged);
            // 
            // LComment
            // 
            this.LComment.AutoSize = true;
            this.LComment.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(238)));
            this.LComment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.LComment.Location = new System.Drawing.Point(16, 170);
            this.LComment.Name = "LComment";
            this.LComment.Size = new System.Drawing.Size(58, 13);
            this.LComment.TabIndex = 43;
            this.LComment.Text = "komentarz:";
            // 
            // LMax
            // 
            this.LMax.AutoSize = true;
            this.LMax.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(238)));
            this.LMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.LMax.Location = new System.Drawing.Point(16, 118);
            this.LMax.Name = "LMax";
            this.LMax.Size = new System.Drawing.Size(30, 13);
            this.LMax.TabIndex = 42;
            this.LMax.Text = "max:";
            // 
            // LMin
            // 
            this.LMin.AutoSize = true;
            this.LMin.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(238)));
            this.LMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.LMin.Location = new System.Drawing.Point(16, 65);
            this.LMin.Name = "LMin";
            this.LMin.Size = new System.Drawing.Size(28, 13);
            this.LMin.TabIndex = 41;
            this.LMin.Text = "min:";
            // 
            // LType
            // 
            this.LType.AutoSize = true;
            this.LType.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(238)));
            this.LType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.LType.Location = new System.Drawing.Point(16, 14);
            this.LType.Name = "LType";
            this.LType.Size = new System.Drawing.Size(32, 13);
            this.LType.TabIndex = 40;
            this.LType.Text = "stała:";
            // 
            // TBoxMax
            // 
            this.TBoxMax.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.TBoxMax.Border.BackColor = System.Drawing.Color.White;
            this.TBoxMax.Border.BackColor2 = System.Drawing.Color.White;
            this.TBoxMax.Border.BorderBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.TBoxMax.Border.BorderBottomWidth = 1;
            this.TBoxMax.Border.BorderColor = System.Drawing.Color.White;
            this.TBoxMax.Border.BorderTopWidth = 2;
            this.TBoxMax.Border.Class = "TextBoxBorder";
            this.TBoxMax.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBoxMax.Enabled = false;
            this.TBoxMax.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(238)));
            this.TBoxMax.Location = new System.Drawing.Point(16, 134);
            this.TBoxMax.MaxLength = 50;
            this.TBoxMax.Name = "TBoxMax";
            this.TBoxMax.Size = new System.Drawing.Size(97, 22);
            this.TBoxMax.TabIndex = 38;
            this.TBoxMax.WatermarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.TBoxMax.TextChanged += new System.EventHandler(this.TBoxMax_TextChanged);
            // 
            // CBoxType
            // 
            this.CBoxType.DisplayMember = "Text";
            this.CBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxType.FormattingEnabled = true;
            this.CBoxType.ItemHeight = 13;
            this.CBoxType.Location = new System.Drawing.Point(16, 30);
            this.CBoxType.Name = "CBoxType";
            this.CBoxType.Size = new System.Drawing.Size(219, 21);
            this.CBoxType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxType.TabIndex = 47;
            this.CBoxType.SelectedIndexChanged += new System.EventHandler(this.CBoxType_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.B1);
            this.panel1.Controls.Add(this.BtnAddUser);
            this.panel1.Controls.Add(this.BtnDelUser);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(270, 40);
            this.panel1.TabIndex = 62;
            // 
            // B1
            // 
            this.B1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.B1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.B1.Location = new System.Drawing.Point(0, 39);
            this.B1.Name = "B1";
            this.B1.Size = new System.Drawing.Size(270, 1);
            this.B1.TabIndex = 62;
            // 
            // BtnAddUser
            // 
            this.BtnAddUser.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAddUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.BtnAddUser.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.BtnAddUser.Location = new System.Drawing.Point(14, 11);
            this.BtnAddUser.Name = "BtnAddUser";
            this.BtnAddUser.Size = new System.Drawing.Size(25, 21);
            this.BtnAddUser.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAddUser.TabIndex = 59;
            this.BtnAddUser.Click += new System.EventHandler(this.BtnAddUser_Click);
            // 
            // BtnDelUser
            // 
            this.BtnDelUser.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnDelUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.BtnDelUser.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.BtnDelUser.Enabled = false;
            this.BtnDelUser.Location = new System.Drawing.Point(230, 11);
            this.BtnDelUser.Name = "BtnDelUser";
            this.BtnDelUser.Size = new System.Drawing.Size(25, 21);
            this.BtnDelUser.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnDelUser.TabIndex = 60;
            this.BtnDelUser.Click += new System.EventHandler(this.BtnDelUser_Click);
            // 
            // PanelBorder
            // 
            this.PanelBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.PanelBorder.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelBorder.Location = new System.Drawing.Point(0, 0);
            this.PanelBorder.Name = "PanelBorder";
            this.PanelBorder.Size = new System.Drawing.Size(1, 484);
            this.PanelBorder.TabIndex = 44;
            // 
            // ColType
            // 
            this.ColType.Editable = false;
            this.ColType.Width = 120;
            // 
            // ColMin
            // 
            this.ColMin.Editable = false;
            this.ColMin.Width = 50;
            // 
            // ColMax
            // 
            this.ColMax.Editable = false;
            this.ColMax.Width = 50;
            // 
            // textColumn1
            // 
            this.textColumn1.Editable = false;
            this.textColumn1.Width = 250;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(984, 1);
            this.panel5.TabIndex = 47;
            // 
            // PanelSave
            // 
            this.PanelSave.Controls.Add(this.BtnCancel);
            this.PanelSave.Controls.Add(this.panel5);
            this.PanelSave.Controls.Add(this.BtnSave);
            this.PanelSave.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelSave.Location = new System.Drawing.Point(0, 485);
            this.PanelSave.Name = "PanelSave";
            this.PanelSave.Size = new System.Drawing.Size(984, 50);
            this.PanelSave.TabIndex = 53;
            // 
            // BtnCancel
            // 
            this.BtnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.BackColor = System.Drawing.Color.Gray;
            this.BtnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.BtnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnCancel.ForeColor = System.Drawing.Color.White;
            this.BtnCancel.Location = new System.Drawing.Point(862, 8);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.BtnCancel.Size = new System.Drawing.Size(110, 30);
            this.BtnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnCancel.TabIndex = 48;
            this.BtnCancel.Text = "Anuluj";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnSave
            // 
            this.BtnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(155)))), ((int)(((byte)(255)))));
            this.BtnSave.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.BtnSave.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnSave.ForeColor = System.Drawing.Color.White;
            this.BtnSave.Location = new System.Drawing.Point(728, 8);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.BtnSave.Size = new System.Drawing.Size(110, 30);
            this.BtnSave.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnSave.TabIndex = 2;
            this.BtnSave.Text = "Zapisz zmiany";
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(984, 1);
            this.panel2.TabIndex = 52;
            // 
            // ColImg
            // 
            this.ColImg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColImg.FillWeight = 30F;
            this.ColImg.Frozen = true;
            this.ColImg.HeaderText = "";
            this.ColImg.Name = "ColImg";
            this.ColImg.ReadOnly = true;
            this.ColImg.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColImg.Width = 37;
            // 
            // C_Type
            // 
            this.C_Type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.C_Type.FillWeight = 160F;
            this.C_Type.Frozen = true;
            this.C_Type.HeaderText = "stała";
            this.C_Type.Name = "C_Type";
            this.C_Type.ReadOnly = true;
            this.C_Type.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.C_Type.Width = 196;
            // 
            // C_Min
            // 
            this.C_Min.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.C_Min.FillWeight = 60F;
            this.C_Min.Frozen = true;
            this.C_Min.HeaderText = "min";
            this.C_Min.Name = "C_Min";
            this.C_Min.ReadOnly = true;
            this.C_Min.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.C_Min.Width = 74;
            // 
            // C_Max
            // 
            this.C_Max.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.C_Max.FillWeight = 60F;
            this.C_Max.Frozen = true;
            this.C_Max.HeaderText = "max";
            this.C_Max.Name = "C_Max";
            this.C_Max.ReadOnly = true;
            this.C_Max.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.C_Max.Width = 74;
            // 
            // C_Comment
            // 
            this.C_Comment.FillWeight = 270F;
            this.C_Comment.HeaderText = "komentarz";
            this.C_Comment.Name = "C_Comment";
            this.C_Comment.ReadOnly = true;
            this.C_Comment.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.C_Comment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // EcoCupCommentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 535);
            this.Controls.Add(this.PanelMain);
            this.Controls.Add(this.PanelSave);
            this.Controls.Add(this.panel2);
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "EcoCupCommentsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.PanelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridComments)).EndInit();
            this.PanelError.ResumeLayout(false);
            this.PanelError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureError)).EndInit();
            this.PanelTypeEdit.ResumeLayout(false);
            this.PanelEdit.ResumeLayout(false);
            this.PanelEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorMin)).EndInit();
            this.panel1.ResumeLayout(false);
            this.PanelSave.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
