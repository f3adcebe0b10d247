/*
 * Provides a drop-down limited to the two operators OR and AND, hidden at first, with a string
 * property to read and set the choice.
 */
using System.Windows.Forms;

namespace Torlafen.CommonComp
{
    public class ComboBinaryAction : DevComponents.DotNetBar.Controls.ComboBoxEx
    {        
        private System.ComponentModel.IContainer components = null;

        public ComboBinaryAction()
        {
            InitializeComponent();
            this.RefreshCombo();
            // Sorted is already true, so the items are ordered AND, OR and index 0 selects AND.
            this.SelectedIndex = 0;
            this.Visible = false;
        }
        public void RefreshCombo()
        {
            this.Items.Clear();
            this.Items.Add("OR");
            this.Items.Add("AND");
        }  
        /// <summary>
        /// Hides the base SelectedText; the getter returns the chosen operator and relies on a
        /// selection existing.
        /// </summary>
        public string SelectedText
        {
            get
            {
                if (this.DesignMode)
                {
                    return (null);
                }
                else
                {
                    return (this.SelectedItem.ToString());
                }
            }
            set
            {
                if (this.DesignMode)
                {
                    return;
                }

                if (this.Items.Count > 0)
                {
                    foreach (object item in this.Items)
                    {
                        string s = item as string;
                        // Matches the text exactly and case-sensitively; an unknown value leaves
                        // the selection as it was.
                        if ((s != null)&&(s == value))
                        {
                            this.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
        }   

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownHeight = 150;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FormattingEnabled = true;
            this.IntegralHeight = false;
            this.ItemHeight = 16;
            this.Size = new System.Drawing.Size(194, 22);
            this.Sorted = true;
            this.MaxDropDownItems = 25;
            this.ResumeLayout(false);
        }
    }
}
