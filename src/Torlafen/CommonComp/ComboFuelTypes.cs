/*
 * A drop-down list of fuel types taken from FuelTypesDict.Dict, where each key is wrapped in an
 * ObjectItem with its int value and display text. RefreshCombo refills the list and keeps it
 * unsorted. SelectedType maps between the chosen item and the FuelTypes enum through that int, and
 * SelectedName returns the item's text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Controls;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using Torlafen.Kernel;

namespace Torlafen.CommonComp 
{
	/// <summary>
  /// Lista z rodzajami paliwa
	/// </summary>
  public class ComboFuelTypes : ComboBoxEx
  {
    #region VAR

    private System.ComponentModel.IContainer components;
        
    #endregion

    #region PROP
    public ComboFuelTypes()
    {
      InitializeComponent();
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
      // Clearing inside BeginUpdate and EndUpdate means a repeated call replaces the list instead
      // of appending to it, without repainting as each item is added.
      BeginUpdate();
      Items.Clear();

      foreach (FuelTypes typ in FuelTypesDict.Dict.Keys)
      {
        // Storing (int)typ is what allows SelectedType to compare against the enum and cast it
        // back.
        ObjectItem obj = new ObjectItem((int)typ, FuelTypesDict.Dict[typ]);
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
    public FuelTypes? SelectedType
    {
      get
      {
        if (DesignMode)
          return null;

        // In design mode or with no selection the getter gives null, not Unknown; only the setter
        // maps null to Unknown.
        ObjectItem obj = SelectedItem as ObjectItem;
        if (obj != null)
          return (FuelTypes)obj.TagValue;
        else
          return null;
      }
      set
      {
        if (DesignMode)
          return;

        if (Items.Count > 0)
        {
          // Null becomes FuelTypes.Unknown before the search, so it selects that entry if present
          // and otherwise leaves the selection unchanged.
          if (!value.HasValue)
            value = FuelTypes.Unknown;
          foreach (Object o in Items)
          {
            ObjectItem obj = o as ObjectItem;
            // The first item whose stored int equals the enum's int is selected, and the loop
            // stops there.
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
