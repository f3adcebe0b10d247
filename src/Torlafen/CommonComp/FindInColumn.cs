using System;
using System.Windows.Forms;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// A search box laid over a grid column: the text typed is raised through OnFilterTextChange,
    /// and the grid filters ColumnIndex by FindText.
    /// </summary>
    public class FindInColumn : UserControl
    {
        public delegate void FilterTextChangeDelegate(object sender, string txt);

        private readonly TextBox mTextBox;

        public FindInColumn()
        {
            mTextBox = new TextBox();
            mTextBox.Dock = DockStyle.Fill;
            mTextBox.TextChanged += (s, e) => { if (OnFilterTextChange != null) OnFilterTextChange(this, mTextBox.Text); };
            Controls.Add(mTextBox);
            Visible = false;
        }

        /// <summary>Raised whenever the search text changes.</summary>
        public event FilterTextChangeDelegate OnFilterTextChange;

        /// <summary>The grid column the text is searched in; -1 means none.</summary>
        public int ColumnIndex { get; set; } = -1;

        public string FindText
        {
            get { return mTextBox.Text; }
            set { mTextBox.Text = value ?? ""; }
        }
    }
}
