/*
 * Offers a drop-down of localized choices for an extra parameter, Empty, Temperature or Refueling,
 * and maps the chosen entry to an RslotPoOtherParamType. Entries are RslotPoOtherParamComboItem
 * objects: their Name is shown and their Type is returned. The SelectedType setter searches the
 * current items, so RefreshCombo must have added them first.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using DevComponents.DotNetBar.Controls;
using Torlafen.LangTools;
using Torlafen.MapInterface;


namespace Torlafen.CommonComp
{
    public class ComboRslotPoParamTypes : ComboBoxEx
    {
        private System.ComponentModel.IContainer components;
        public ComboRslotPoParamTypes()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Appends the three entries in this order, and with Sorted false they are shown the same
        /// way.
        /// </summary>
        public void RefreshCombo()
        {            
            // The Empty entry also serves as the "empty" choice and matches the getter's
            // fallback.
            Items.Add(new RslotPoOtherParamComboItem(LC.Localizer["Common.RslotPoOtherParamType_Empty"], RslotPoOtherParamType.Empty));
            Items.Add(new RslotPoOtherParamComboItem(LC.Localizer["Common.RslotPoOtherParamType_Temperature"], RslotPoOtherParamType.Temperature));
            Items.Add(new RslotPoOtherParamComboItem(LC.Localizer["Common.RslotPoOtherParamType_Refueling"], RslotPoOtherParamType.Refueling));
        }
        /// <summary>
        /// Returns Empty in the designer or when nothing is selected, which makes that state the
        /// same as picking the empty entry.
        /// </summary>
        public RslotPoOtherParamType SelectedType
        {
            get
            {
                if (DesignMode) 
                {
                    return RslotPoOtherParamType.Empty;
                }
                RslotPoOtherParamComboItem type = SelectedItem as RslotPoOtherParamComboItem;
                if (type != null)
                {
                    return type.Type;
                }
                return RslotPoOtherParamType.Empty;
            }
            // Selects the first item with a matching Type and stops. An unmatched value, or an
            // empty list, leaves the selection as it was.
            set
            {
                if (DesignMode)
                {
                    return ;
                }
                if (Items.Count > 0)
                {
                    foreach(object o in Items)
                    {
                        RslotPoOtherParamComboItem type = o as RslotPoOtherParamComboItem;
                        if (type != null)
                        {
                            if (type.Type == value)
                            {
                                SelectedItem = o;
                                break;
                            }
                        }
                    }                   
                }
            }
        }
        /// <summary>
        /// The designer container is disposed only when disposing is true; the base class always
        /// gets the call.
        /// </summary>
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
            this.Sorted = false;
            this.MaxDropDownItems = 25;
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Both properties are get-only and set once in the constructor, so an item's label and type
    /// never change after it is added.
    /// </summary>
    public class RslotPoOtherParamComboItem
    {
        public RslotPoOtherParamComboItem(string name, RslotPoOtherParamType type)
        {
            this.Name = name;
            this.Type = type;
        }
        /// <summary>
        /// The value SelectedType hands back for this entry.
        /// </summary>
        public RslotPoOtherParamType Type { get; }
        public string Name { get; }
        public override string ToString()
        {
            return Name;
        }
    }
}
