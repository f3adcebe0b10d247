/*
 * Pairs a column drop-down with a search box that has a clear button. SetColumns refills the
 * drop-down: with items it opens the list, and with an empty list it adds one blank entry and
 * moves focus to the search box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.ResData.Properties;


namespace Torlafen.CardFiles
{
    public partial class FindSpecial : UserControl
    {
        public FindSpecial()
        {
            InitializeComponent();

			
			TBox_Find.ButtonCustom.Image = Resources.Delete12grey;
			TBox_Find.ButtonCustomClick += TBox_Find_ButtonCustomClick;
        }


		void TBox_Find_ButtonCustomClick(object sender, EventArgs e) {
			TBox_Find.Text = "";
		}

		public void SetFocus(){
			this.TBox_Find.Focus ();
		}

		public void SetColumns(List<ColumnItem> list)
		{
			CBox_Columns.Items.Clear();
			CBox_Columns.Items.AddRange (list.ToArray ());
			if (list.Count > 0) {
				CBox_Columns.DroppedDown = true;
				// Puts the cursor back to the default one after the list opens.
				Cursor.Current = Cursors.Default;
			} else {
				CBox_Columns.Items.Add (new ColumnItem(-1,""));
				CBox_Columns.DroppedDown = false;
				TBox_Find.Focus ();
			}
		}
    }
}
