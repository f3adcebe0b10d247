/*
 * Offers the five comparison signs =, >, >=, < and <= and exposes the chosen one as the integer
 * value of its BoolSign. Each entry is a Signs object shown by its symbol, and SelectedSign reads
 * and sets the choice through that integer.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using DevComponents.DotNetBar.Controls;


namespace Torlafen.CommonComp
{
    public class ComboSigns : ComboBoxEx
    {
        private System.ComponentModel.IContainer components;
        public ComboSigns()
        {
            InitializeComponent();
        }
        public void RefreshCombo()
        {            
            // Sorted is set, so the list orders these by their symbol text rather than by the
            // order they are added here.
            Items.Add(new Signs("=", BoolSign.Eq));
            Items.Add(new Signs(">", BoolSign.Gr));
            Items.Add(new Signs(">=", BoolSign.GrEq));
            Items.Add(new Signs("<", BoolSign.Le));
            Items.Add(new Signs("<=", BoolSign.LeEq));
        }
        public void FillCombo(List<Signs> tab)
        {
            foreach (Signs item in tab)
            {
                Items.Add(item);
            }
        }
        /// <summary>
        /// Null in the designer or when no sign is selected; otherwise the selected BoolSign cast
        /// to int.
        /// </summary>
        public int? SelectedSign
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }
                Signs shift = SelectedItem as Signs;
                if (shift != null)
                {
                    return (int)shift.Sign;
                }
                return null;
            }
            // Casts each item's BoolSign to int and selects the first one equal to the value. A
            // null value, or a value no item has, leaves the selection unchanged.
            set
            {
                if (DesignMode)
                {
                    return;
                }
                if (Items.Count > 0)
                {
                    foreach (object o in Items)
                    {
                        Signs sign = o as Signs;
                        if (sign != null)
                        {
                            if ((int)sign.Sign == value)
                            {
                                SelectedItem = o;
                                break;
                            }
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
            components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DropDownHeight = 150;
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormattingEnabled = true;
            this.IntegralHeight = false;
            this.ItemHeight = 16;
            this.Size = new System.Drawing.Size(194, 22);
            this.Sorted = true;
            this.MaxDropDownItems = 25;
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Pairs a displayed symbol with its BoolSign. ToString returns the symbol, which is also the
    /// text the sorted list orders by.
    /// </summary>
    public class Signs
    {
        public BoolSign Sign;
        public string Name = "";
        public Signs(string name, BoolSign sign)
        {
            this.Name = name;
            this.Sign = sign;
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
