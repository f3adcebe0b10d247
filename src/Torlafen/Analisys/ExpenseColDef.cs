/*
 * Edits one configurable cost column of the per-day distance and cost report: a visibility check
 * box, a column title and a set of expense tags. Init records the column key, loads the title from
 * CfgPath and each tag's checked flag from /Reports/KmPol/{key}/Tags/ID{id} in AGS.Config, and
 * Save writes both back to the same paths. Toggling the check box enables or disables the editors
 * and raises OnCheckedChangedCol. Editing the title raises OnTextChangedCol and stores the title
 * at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.Utils;
using static Torlafen.Kernel.AGS;
using Torlafen.DBTools;

namespace Torlafen.Analisys
{
    public partial class ExpenseColDef : UserControl
    {
        /// <summary>
        /// Config key of the column. It stays empty until Init runs, and while it is empty
        /// SaveColName writes nothing.
        /// </summary>
        private string mName = "";

        public ExpenseColDef()
        {
            InitializeComponent();
        }

        public void RefreshTags()
        {
            TagListView.FillExpenseTags();
        }


        public void Init(string name, string def)
        {
            // mName is assigned before TBName.Text. That way the TextChanged event raised by the
            // assignment saves the loaded title under this column's path instead of being skipped.
            // def is the title used while the config holds no value yet.
            mName = name;
            string path = CfgPath(name);
            TBName.Text = AGS.Config.GetValue(path, def);
            LoadTags();
        }
        //==================================================
        public static string CfgPath(string col)
        {
            // Title path for a column: for example, col "Col1" gives /Reports/KmPol/ColName/Col1.
            // Init and SaveColName both use it.
            return string.Format("/Reports/KmPol/ColName/{0}", col);
        }
        //==================================================
        public bool ColVisible
        {
            get { return ChBVisibleCol.Checked; }
            set { ChBVisibleCol.Checked = value; }
        }
        //==================================================
        public string ColName
        {
            // The title is trimmed, so one made only of spaces reads as empty.
            get { return TBName.Text.Trim(); }
        }
        //==================================================
        public List<int> TagsCol
        {
            get
            {
                return TagListView.CheckedItemsLst();
           }
        }
        //==================================================
        private void LoadTags()
        {
            // Only tags already listed in TagListView get a stored state. A listed tag with no
            // config entry comes back unchecked.
            Dictionary<int, bool>.KeyCollection keys = TagListView.GetAllItems().Keys;
            foreach (int id in keys)
            {
                LoadOneTag(id);
            }
        }
        //====================================================
        private void LoadOneTag(int id)
        {
            string path = string.Format("/Reports/KmPol/{0}/Tags/ID{1}", mName, id);
            bool check = AGS.Config.GetValue(path, false);
            TagListView.CheckItem(id, check);
        }
        //========================================
        public void Save()
        {
            SaveColName();
            SaveTags();
        }
        //========================================
        private void SaveColName()
        {
            if (string.IsNullOrEmpty(mName))
                return;
            string path = CfgPath(mName);
            AGS.Config.PutValue(path, TBName.Text.Trim());
        }
        //========================================
        private void SaveTags()
        {
            // Every listed tag is written, unchecked ones as false. A tag cleared here therefore
            // replaces an earlier true in config.
            Dictionary<int, bool> dct = TagListView.GetAllItems();
            Dictionary<int, bool>.KeyCollection keys = dct.Keys;
            foreach (int id in keys)
            {
                SaveOneTagToCfg(id, dct[id]);
            }
        }
        //========================================
        private void SaveOneTagToCfg(int id, bool check)
        {
            string path = string.Format("/Reports/KmPol/{0}/Tags/ID{1}", mName, id);
            AGS.Config.PutValue(path, check);
        }
        //=====================================================
        private void ChBVisibleCol_CheckedChanged(object sender, EventArgs e)
        {
            bool check = ChBVisibleCol.Checked;
            // Hiding the column only greys out its title and tags. Their values are kept, so Save
            // still stores them.
            TBName.Enabled = check;
            TagListView.Enabled = check;
            LabelTags.Enabled = check;
            CheckedChanged();
        }
        //==========================================================
        public event CheckedChangedDelegate OnCheckedChangedCol;

        private void CheckedChanged()
        {
            if (OnCheckedChangedCol != null)
                OnCheckedChangedCol(this);
        }
        //==========================================================
        public event TextChangedDelegate OnTextChangedCol;

        private void TextChangedCol()
        {
            if (OnTextChangedCol != null)
                OnTextChangedCol(this);
        }
        //==========================================================
        private void TBName_TextChanged(object sender, EventArgs e)
        {
            TextChangedCol();
            //W przypadku zmiany nazwy - natychmiast zapisz - bez tego
            // nie jest wywoływana metoda SaveColName
            // w odpowiednim czasie
            SaveColName();
        }
    }
}
