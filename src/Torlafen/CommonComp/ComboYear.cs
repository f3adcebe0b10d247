/*
 * Fills a DevComponents combo box with Year items counting down from next year to 1900, followed
 * by a blank item whose year is null. SelectedYearNr reads the chosen year back. Its setter
 * selects a matching item and, when there is none, appends a new Year and selects it, so any value
 * can be shown even if RefreshCombo did not list it.
 */
using System;
using Torlafen.Kernel;
using DevComponents.DotNetBar.Controls;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using Torlafen.DBTools;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// Wyœwietla liste roczników.
    /// </summary>
    public class ComboYear : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ComboYear()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }



        public void RefreshCombo()
        {
            // Turning sorting off keeps the items in the order they are added: newest year first
            // and the blank item last.
            this.Sorted = false;
            DateTime now = DateTime.Now;
            // If the current year is Y, this adds Y+1 down to 1900, which is Y-1898 items. Items
            // already in the list are not cleared first.
            for (short i = (short)(now.Year + 1); i >= 1900; i--)
            {
                Year item = new Year(i);
                this.Items.Add(item);
            }

            Year allItem = new Year();
            this.Items.Add(allItem);
        }

        /// <summary>
        /// Numer wybranego roku
        /// </summary>
        public short? SelectedYearNr
        {
            get
            {
                if (DesignMode) return null;
                Year sel = SelectedItem as Year;
                if (sel != null) return sel.YearNr;
                return null;
            }
            set
            {
                if (DesignMode) return;
                if (this.Items.Count > 0)
                {
                    foreach (Object o in this.Items)
                    {
                        Year item = o as Year;
                        if (item != null)
                        {
                            // A null value matches the blank Year whose YearNr is null, so setting
                            // null selects that existing item.
                            if (item.YearNr == value)
                            {
                                this.SelectedItem = o;
                                return;
                            }
                        }
                    }
                }
                // Reached only when no item matched. The new item goes to the end of the list,
                // after the blank item, not into year order.
                if (value != null)
                {
                    Year newItem = new Year(value.Value);
                    this.Items.Add(newItem);
                    this.SelectedItem = newItem;
                }
                else
                {
                    Year allItem = new Year();
                    this.Items.Add(allItem);
                    this.SelectedItem = allItem;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ComboYear
            // 
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DropDownHeight = 150;
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormattingEnabled = true;
            this.IntegralHeight = false;
            this.ItemHeight = 16;
            this.Size = new System.Drawing.Size(194, 22);
            this.ResumeLayout(false);
            this.MaxDropDownItems = 25;
        }
        #endregion
    }

    public class Year
    {
        public short? YearNr;

        public Year()
        {
            YearNr = null;
        }
        public Year(short year)
        {
            YearNr = year;
        }
        public override string ToString()
        {
            return Name;
        }
        public string Name
        {
            get
            {
                // A null year shows as an empty string; that is the blank entry in the combo list.
                if (YearNr == null)
                {
                    return "";
                }
                return YearNr.ToString();
            }
        }
    }
}
