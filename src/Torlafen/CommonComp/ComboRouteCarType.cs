/*
 * Offers a drop-down of three localized vehicle kinds and turns the chosen entry back into a
 * VehicleTypes value. Items are RouteCarType pairs: the list shows their Name through ToString and
 * SelectedType works on their Type. Setting SelectedType before RefreshCombo has filled the list
 * selects nothing.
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
    public class ComboRouteCarTypes : ComboBoxEx
    {
        private System.ComponentModel.IContainer components;
        public ComboRouteCarTypes()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clears the list first, so each call leaves the three entries once.
        /// </summary>
        public void RefreshCombo()
        {            
            Items.Clear();
            // With Sorted false the entries keep this order, so PassengerCar, which is also the
            // getter's fallback, comes first.
            Items.Add(new RouteCarType(LC.Localizer["Common.PassengerCar"], VehicleTypes.PassengerCar));
            Items.Add(new RouteCarType(LC.Localizer["Common.DeliveryTruck"], VehicleTypes.DeliveryTruck));
            Items.Add(new RouteCarType(LC.Localizer["Common.TransportTruck"], VehicleTypes.TransportTruck ));
        }
        /// <summary>
        /// Reports PassengerCar in the designer or when there is no selection.
        /// </summary>
        public VehicleTypes SelectedType
        {
            get
            {
                if (DesignMode) 
                {
                    return VehicleTypes.PassengerCar;
                }
                RouteCarType type = SelectedItem as RouteCarType;
                if (type != null)
                {
                    return type.Type;
                }
                return VehicleTypes.PassengerCar;
            }
            // Picks the first item whose Type equals the value and stops. An unmatched value
            // leaves the current selection in place.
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
                        RouteCarType type = o as RouteCarType;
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
        /// Disposes the designer container only on an explicit Dispose call, when disposing is
        /// true; a finalizer pass goes straight to the base class.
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
    /// Holds one list entry: Name is the localized label returned by ToString, and Type is the
    /// vehicle kind handed back by SelectedType.
    /// </summary>
    public class RouteCarType
    {
        public VehicleTypes Type;
        public string Name = "";
        public RouteCarType(string name, VehicleTypes type)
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
