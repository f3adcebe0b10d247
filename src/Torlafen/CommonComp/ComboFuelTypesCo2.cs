/*
 * A drop-down list of CO2 fuel categories from FuelTypesCo2Dict.Dict. RefreshCombo rebuilds it as
 * ObjectItem entries in the dictionary's order. SelectedName and SelectedType read the chosen
 * entry's text and its value as FuelTypesCo2. The SelectedType setter can only pick entries that
 * are already loaded, so RefreshCombo must run first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Controls;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.CommonComp 
{
	/// <summary>
	/// Lista z rodzajami paliwa CO2
	/// </summary>
  public class ComboFuelTypesCo2 : ComboBoxEx
  {
    #region VAR

    private System.ComponentModel.IContainer components;
        
    #endregion

    #region PROP
    public ComboFuelTypesCo2()
    {
      InitializeComponent();
      // Entries keep the order in which RefreshCombo adds them.
      Sorted = false;
    }

    #endregion

    #region CODE
    #region DISPOSE
      protected override void Dispose( bool disposing ) 
      {      
          if( disposing && components != null)
          {    
              components.Dispose( );
          }
          base.Dispose( disposing );
      }
    #endregion
    
    #region WINDOWS FORM DESIGNER GENERATED CODE

      private void InitializeComponent()
      {
        this.components = new System.ComponentModel.Container();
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
      #endregion  
    #endregion

    public void RefreshCombo()
    {
      // The list is cleared inside an update block, so refilling it replaces the old entries and
      // suppresses repaints.
      BeginUpdate();
      Items.Clear();

      foreach (FuelTypesCo2 typ in FuelTypesCo2Dict.Dict.Keys)
      {
        // Each key is stored as its underlying int so that it can be compared with, and cast back
        // to, FuelTypesCo2.
        ObjectItem obj = new ObjectItem((int)typ, FuelTypesCo2Dict.Dict[typ]);
        Items.Add(obj);
      }

      EndUpdate();
    }

    /// <summary>
    /// Zwraca nazwę wybranego typu paliwa (RO)
    /// </summary>
    public String SelectedName
    {
      get
      {
        if (DesignMode)
          return null;

        ObjectItem obj = SelectedItem as ObjectItem;
        if (obj != null)
          return obj.TagName;
        else
          return null;
      }
    }

    /// <summary>
    /// Zwraca lub ustawia rodzaj paliwa
    /// </summary>
    public FuelTypesCo2? SelectedType
    {
      get
      {
        // Returns null in design mode or with nothing selected; only the setter turns null into
        // Unknown.
        if (DesignMode)
          return null;

        ObjectItem obj = SelectedItem as ObjectItem;
        if (obj != null)
          return (FuelTypesCo2)obj.TagValue;
        else
          return null;
      }
      set
      {
        if (DesignMode)
          return;

        if (Items.Count > 0)
        {
          // Null selects the Unknown entry when the dictionary contains one; otherwise the current
          // selection stays.
          if (!value.HasValue)
            value = FuelTypesCo2.Unknown;
          foreach (Object o in Items)
          {
            ObjectItem obj = o as ObjectItem;
            // Selects the first item whose int equals the requested value.
            if ((obj != null) && (obj.TagValue == (int)value.Value))
            {
              SelectedItem = obj;
              break;
            }
          }
        }
      }
    }
  }
}
