/*
 * Edits a private clone of a map area in a fixed dialog and writes the name, description, width
 * and tags back into that clone only when OK passes validation. The caller builds the form, calls
 * InitContent to fill the boxes and tag list, shows it, and on DialogResult.OK reads Area and
 * ModType; on cancel the clone keeps the values it was created with. All controls are placed by
 * hand in the constructor, and Localize gives them their texts when a localizer exists.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;

namespace Torlafen.TrackAreas
{
    /// <summary>
    /// Properties of an area drawn or edited on the map (FormClientAreasMap.AreaFormShow): name,
    /// description, corridor width of a polyline and tags. Area is a copy of the edited area with
    /// them; ModType is Add for an area not stored yet, Mod otherwise. Name and description are
    /// required, as in the area wizard.
    /// </summary>
    public class FAddArea : Form, ILocalizable
    {
        private readonly BaseArea mArea;
        private readonly MapCtrl.EMoveMouseMapMode mMode;
        private Label LabelName = new Label(), LabelDesc = new Label(), LabelTolerance = new Label();
        internal TextBox TBoxName = new TextBox(), TBoxDesc = new TextBox(), TBoxTolerance = new TextBox();
        internal TagListView TagsAreasView = new TagListView();
        internal Button BtnOK = new Button();
        private Button BtnCancel = new Button();

        public BaseArea Area { get { return mArea; } }
        public ModTypes ModType { get; private set; }

        public FAddArea(MapCtrl.EMoveMouseMapMode mode, BaseArea editedArea)
        {
            mMode = mode;
            // Working on a clone keeps the caller's area unchanged whatever the user types; Area
            // hands the clone back.
            mArea = editedArea.CloneObject();
            // An id that is null or not positive marks an area never stored, e.g. IdArea 0 gives
            // Add and IdArea 17 gives Mod.
            ModType = (mArea.IdArea.IsNull || mArea.IdArea.Value <= 0) ? ModTypes.Add : ModTypes.Mod;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 330);
            LabelName.SetBounds(12, 15, 100, 20);
            TBoxName.SetBounds(118, 12, 230, 20);
            LabelDesc.SetBounds(12, 41, 100, 20);
            TBoxDesc.SetBounds(118, 38, 230, 20);
            LabelTolerance.SetBounds(12, 67, 100, 20);
            TBoxTolerance.SetBounds(118, 64, 80, 20);
            TagsAreasView.SetBounds(12, 92, 336, 196);
            BtnOK.SetBounds(192, 298, 75, 23);
            BtnCancel.SetBounds(273, 298, 75, 23);
            // Cancel closes the dialog through its DialogResult alone, with no handler; OK has no
            // DialogResult of its own, so a failed check keeps the dialog open.
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnOK.Click += BtnOK_Click;
            AcceptButton = BtnOK;
            CancelButton = BtnCancel;
            Controls.AddRange(new Control[] { LabelName, TBoxName, LabelDesc, TBoxDesc, LabelTolerance, TBoxTolerance, TagsAreasView, BtnOK, BtnCancel });
            Localize();
        }

        public void Localize()
        {
            // Without a localizer the title, labels and buttons stay empty.
            if (LC.Localizer == null) return;
            Text = LC.Localizer["TrackAreas.AreaProperties"];
            LabelName.Text = LC.Localizer["TrackAreas.LabelName"];
            LabelDesc.Text = LC.Localizer["TrackAreas.LabelDesc"];
            LabelTolerance.Text = LC.Localizer["TrackAreas.LabelTolerance"];
            BtnOK.Text = LC.Localizer["Buttons.OK"];
            BtnCancel.Text = LC.Localizer["Buttons.Cancel"];
        }

        /// <summary>
        /// Fills the boxes from the area and the tag list from the tags cache, the area's tags
        /// checked. The width applies to polylines only.
        /// </summary>
        public bool InitContent()
        {
            TBoxName.Text = mArea.Name ?? "";
            TBoxDesc.Text = mArea.Info ?? "";
            TBoxTolerance.Text = mArea.Tolerance.ToString(CultureInfo.CurrentCulture);
            bool polyline = mArea.AreaType == AreaTypes.Polyline;
            TBoxTolerance.Enabled = LabelTolerance.Enabled = polyline;
            TagsAreasView.BeginUpdate();
            TagsAreasView.Clear();
            // With no cache manager or no tags cache the list stays empty, so OK then leaves the
            // area with no tags.
            AreaTagsCache cache = AGS.CacheMgr == null ? null : AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.TrackAreaTag) as AreaTagsCache;
            if (cache != null)
                foreach (AreaTagsObj item in cache.Items)
                    TagsAreasView.Add(item, mArea.TagsList.Contains(new SqlInt32(item.TagValue)));
            TagsAreasView.EndUpdate();
            return true;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Text of spaces only counts as empty; both name and description are required.
            if (TBoxName.Text.Trim().Length <= 0 || TBoxDesc.Text.Trim().Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["TrackAreas.FeelRequiredFields"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return;
            }
            // Non-polyline areas keep their old width, because the disabled box is never parsed.
            double w = mArea.Tolerance;
            // Sep2Local turns the typed separator into the local one before parsing with the
            // current culture, the same culture InitContent printed the value in.
            if (TBoxTolerance.Enabled && !double.TryParse(UICulture.Sep2Local(TBoxTolerance.Text.Trim()), out w))
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrAreaTolerance"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                return;
            }
            mArea.Name = TBoxName.Text.Trim();
            mArea.Info = TBoxDesc.Text.Trim();
            mArea.Tolerance = w;
            // Tags are replaced, not merged: the list becomes exactly the checked items.
            mArea.TagsList.Clear();
            foreach (int tag in TagsAreasView.CheckedItemsLst())
                mArea.TagsList.Add(tag);
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
