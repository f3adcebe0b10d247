using System;
using System.Windows.Forms;
using XPTable.Models;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// The card files' search dialog: the helper names the fields and fills the result table from
    /// them (name, second text, number); OK hands back the chosen row's Tag as TagResult.
    /// </summary>
    public class SearchForm : Form
    {
        private readonly Label LabelParam1 = new Label();
        private readonly Label LabelParam2 = new Label();
        private readonly Label LabelParam3 = new Label();
        private readonly TextBox TBoxParam1 = new TextBox();
        private readonly TextBox TBoxParam2 = new TextBox();
        private readonly TextBox TBoxParam3 = new TextBox();
        private readonly Button BtnSearch = new Button();
        private readonly Button BtnOk = new Button();
        private readonly Button BtnCancel = new Button();
        private readonly Table TableResult = new Table();

        public SearchForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 360);
            int top = 10;
            foreach (var pair in new[] { Tuple.Create(LabelParam1, TBoxParam1), Tuple.Create(LabelParam2, TBoxParam2), Tuple.Create(LabelParam3, TBoxParam3) })
            {
                pair.Item1.SetBounds(10, top + 3, 140, 20);
                pair.Item2.SetBounds(150, top, 200, 20);
                Controls.Add(pair.Item1);
                Controls.Add(pair.Item2);
                top += 26;
            }
            BtnSearch.Text = "...";
            BtnSearch.SetBounds(360, 10, 90, 23);
            BtnSearch.Click += (s, e) => Search();
            TableResult.SetBounds(10, top + 4, 440, 360 - top - 44);
            TableResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TableResult.FullRowSelect = true;
            TableResult.CellDoubleClick += (s, e) => Accept();
            BtnOk.Text = "OK";
            BtnOk.SetBounds(290, 330, 75, 23);
            BtnOk.Click += (s, e) => Accept();
            BtnCancel.Text = "Cancel";
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.SetBounds(375, 330, 75, 23);
            Controls.AddRange(new Control[] { BtnSearch, TableResult, BtnOk, BtnCancel });
            AcceptButton = BtnSearch;
            CancelButton = BtnCancel;
        }

        public ISearchFormHelper Helper { get; set; }

        /// <summary>The Tag of the row chosen with OK; null when none was.</summary>
        public object TagResult { get; private set; }

        /// <summary>Takes the title, the field names and the row icons from the helper.</summary>
        public void InitContent()
        {
            if (Helper == null)
                return;
            Text = Helper.SearchFormTitle;
            LabelParam1.Text = Helper.Param1Label;
            LabelParam2.Text = Helper.Param2Label;
            LabelParam3.Text = Helper.Param3Label;
        }

        /// <summary>The third field is a number; an empty or not numeric one is -1 (any).</summary>
        private void Search()
        {
            if (Helper == null)
                return;
            int index;
            if (!int.TryParse(TBoxParam3.Text.Trim(), out index))
                index = -1;
            Helper.FillList(TableResult, TBoxParam1.Text.Trim(), TBoxParam2.Text.Trim(), index);
        }

        private void Accept()
        {
            Row[] sel = TableResult.SelectedItems;
            if (sel.Length == 0)
                return;
            TagResult = sel[0].Tag;
            DialogResult = DialogResult.OK;
        }
    }
}
