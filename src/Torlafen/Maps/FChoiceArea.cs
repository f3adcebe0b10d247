/*
 * Lets the user pick geofence areas from a modal list: the constructor builds a two-column
 * ListView and fills it once from the areas cache, and OK, Enter or a double-click runs Accept,
 * which turns the chosen rows back into BaseArea objects kept for Area and AreaLst. The
 * multi-select constructor switches the list to checkboxes, so rows are chosen by ticking them.
 * The id-list constructor keeps single selection but shows only areas whose Index is in that list.
 * Both go through the private constructor, so mOnly is set before FillList reads it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;

namespace Torlafen.Maps
{
    /// <summary>
    /// Dialog choosing areas (geofences) from the areas cache, archived ones left out: one area
    /// (Area), several when made with multiSelect (AreaLst), or one of the given areas when made
    /// with a list of area ids.
    /// </summary>
    public class FChoiceArea : Form
    {
        private readonly ListView mList = new ListView();
        /// <summary>
        /// Area indexes allowed in the list; null means every non-archived area is shown, and an
        /// empty list shows none.
        /// </summary>
        private readonly List<int> mOnly;
        /// <summary>
        /// Accept fills this list and AreaLst hands it out as is, so a caller holds the same list
        /// that the next Accept clears.
        /// </summary>
        private readonly List<BaseArea> mAreaLst = new List<BaseArea>();

        public FChoiceArea(bool multiSelect)
            : this(multiSelect, null)
        {
        }

        public FChoiceArea(List<int> idAreas)
            : this(false, idAreas)
        {
        }

        private FChoiceArea(bool multiSelect, List<int> idAreas)
        {
            mOnly = idAreas;
            Text = LC.Localizer != null ? LC.Localizer["Maps.ChoiceArea"] : "";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 400);
            MinimizeBox = false;
            MaximizeBox = false;

            mList.Dock = DockStyle.Fill;
            mList.View = View.Details;
            mList.FullRowSelect = true;
            mList.HideSelection = false;
            mList.MultiSelect = multiSelect;
            // With checkboxes the choice is the ticked rows, not the highlighted ones, and Accept
            // reads it that way.
            mList.CheckBoxes = multiSelect;
            mList.Columns.Add(LC.Localizer != null ? LC.Localizer["Maps.AreaName"] : "", 170);
            mList.Columns.Add(LC.Localizer != null ? LC.Localizer["Maps.AreaInfo"] : "", 170);
            mList.DoubleClick += (s, e) => { if (!mList.CheckBoxes && mList.SelectedItems.Count > 0) Accept(); };

            Button ok = new Button { Text = "OK", Dock = DockStyle.Right, Width = 80 };
            ok.Click += (s, e) => Accept();
            Button cancel = new Button { Text = LC.Localizer != null ? LC.Localizer["Messages.Cancel"] : "Cancel", Dock = DockStyle.Right, Width = 80, DialogResult = DialogResult.Cancel };
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            bottom.Controls.Add(ok);
            bottom.Controls.Add(cancel);
            Controls.Add(mList);
            // Docking runs from the last added control, so the bottom panel takes its strip first
            // and the filled list gets the rest; for the same reason Cancel sits to the right of
            // OK.
            Controls.Add(bottom);
            AcceptButton = ok;
            CancelButton = cancel;

            FillList();
        }

        /// <summary>The chosen area (the first one with multiSelect), null when none.</summary>
        public BaseArea Area
        {
            get { return mAreaLst.Count > 0 ? mAreaLst[0] : null; }
        }

        /// <summary>Every chosen area.</summary>
        public List<BaseArea> AreaLst
        {
            get { return mAreaLst; }
        }

        private void FillList()
        {
            AreaCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Areas, FentaTo.CacheRefreshType.Refresh) as AreaCache;
            if (cache == null)
                return;
            foreach (AreaObj ao in cache.Items.Where(a => !a.IsArchived && (mOnly == null || mOnly.Contains(a.Index))).OrderBy(a => a.Name))
            {
                ListViewItem item = new ListViewItem(ao.Name);
                item.SubItems.Add(ao.Info);
                // Accept reads the cache object back from Tag, so every row must carry one.
                item.Tag = ao;
                mList.Items.Add(item);
            }
        }

        private void Accept()
        {
            mAreaLst.Clear();
            IEnumerable<ListViewItem> chosen = mList.CheckBoxes ? mList.CheckedItems.Cast<ListViewItem>() : mList.SelectedItems.Cast<ListViewItem>();
            foreach (ListViewItem item in chosen)
            {
                BaseArea area = new BaseArea();
                area.BaseAreaFromCacheObj((AreaObj)item.Tag);
                mAreaLst.Add(area);
            }
            // Nothing chosen keeps the dialog open.
            if (mAreaLst.Count == 0)
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
