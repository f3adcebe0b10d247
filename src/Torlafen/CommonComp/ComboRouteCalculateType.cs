/*
 * Offers a drop-down of three localized route calculation modes and turns the chosen entry back
 * into a RouteCalculateTypes value. Each entry is a RouteCalcType whose ToString gives the shown
 * text, and SelectedType reads or sets the selection through the entry's Type. RefreshCombo has to
 * run before SelectedType is set, since the setter only searches items already in the list.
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
    public class ComboRouteCalculateTypes : ComboBoxEx
    {
        private System.ComponentModel.IContainer components;
        public ComboRouteCalculateTypes()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clears the list first, so each call leaves the three items once.
        /// </summary>
        public void RefreshCombo()
        {            
            Items.Clear();
            // Sorted is false for this control, so the entries appear in the order added here:
            // Quickest, Cheapest, Shortest.
            Items.Add(new RouteCalcType(LC.Localizer["Common.Quickest"], RouteCalculateTypes.Quickest));
            Items.Add(new RouteCalcType(LC.Localizer["Common.Cheapest"], RouteCalculateTypes.Cheapest));
            Items.Add(new RouteCalcType(LC.Localizer["Common.Shortest"], RouteCalculateTypes.Shortest ));
        }
        /// <summary>
        /// Falls back to Quickest in the designer and when nothing is selected, so callers never see
        /// an empty value.
        /// </summary>
        public RouteCalculateTypes SelectedType
        {
            get
            {
                if (DesignMode) 
                {
                    return RouteCalculateTypes.Quickest;
                }
                RouteCalcType type = SelectedItem as RouteCalcType;
                if (type != null)
                {
                    return type.Type;
                }
                return RouteCalculateTypes.Quickest;
            }
            // Scans the items in list order and selects the first whose Type equals the value. If
            // none matches, or the list is empty, the current selection stays as it was.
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
                        RouteCalcType type = o as RouteCalcType;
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
    /// Pairs a localized label with a route calculation mode. The combo shows ToString, so Name is
    /// what the user sees, while Type is what SelectedType returns.
    /// </summary>
    public class RouteCalcType
    {
        public RouteCalculateTypes Type;
        public string Name = "";
        public RouteCalcType(string name, RouteCalculateTypes type)
        {
            this.Name = name;
            this.Type = type;
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
