using System;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// A search box: a text box with a watermark that raises FilterTextChanged as the text changes.
    /// </summary>
    public class SearchControl : UserControl
    {
        private readonly TextBoxX mTextBox;

        public SearchControl()
        {
            mTextBox = new TextBoxX();
            mTextBox.Dock = DockStyle.Fill;
            mTextBox.TextChanged += (s, e) => OnFilterTextChanged();
            Controls.Add(mTextBox);
        }

        /// <summary>Raised when the search text changes.</summary>
        public event EventHandler<EventArgs> FilterTextChanged;

        /// <summary>The text searched for.</summary>
        public string SearchText
        {
            get { return mTextBox.Text; }
            set { mTextBox.Text = value; }
        }

        /// <summary>Text shown while the box is empty.</summary>
        public string WatermarkSearchText
        {
            get { return mTextBox.WatermarkText; }
            set { mTextBox.WatermarkText = value; }
        }

        /// <summary>Puts the cursor into the search box.</summary>
        public void SetFocus()
        {
            mTextBox.Focus();
        }

        protected virtual void OnFilterTextChanged()
        {
            EventHandler<EventArgs> handler = FilterTextChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
