/*
 * A drop-down list of expense types built from ExpenseTypesDict.Dict. Each key becomes an
 * ObjectItem that holds the enum as an int together with the dictionary's text for it.
 * SelectedName reads that text, and SelectedType converts between the item's int and
 * FMExpenseTypes. Selection only round-trips because RefreshCombo stored each key's underlying
 * value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Controls;
using Torlafen.DataTypes;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;
using Torlafen.Kernel;

namespace Torlafen.CommonComp 
{
	/// <summary>
	/// Lista z rodzajami wydatków
	/// </summary>
  public class ComboExpenseTypes : ComboBoxEx
  {
    #region VAR

    private System.ComponentModel.IContainer components;
        
    #endregion

    #region PROP
    public ComboExpenseTypes()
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
      BeginUpdate();
      Items.Clear();

      // Items keep the dictionary's enumeration order, because Sorted is false.
      foreach (FMExpenseTypes typ in ExpenseTypesDict.Dict.Keys)
      {
        // The key is stored as its underlying int; for example, a key with value 3 becomes
        // TagValue 3, and SelectedType casts it back to the same member.
        ObjectItem obj = new ObjectItem((int)typ, ExpenseTypesDict.Dict[typ]);
        Items.Add(obj);
      }

      EndUpdate();
    }

    /// <summary>
    /// Zwraca nazwę wybranego typu wydatków (RO)
    /// </summary>
    public String SelectedName
    {
      get
      {
        if (DesignMode)
          return null;

        // Null when nothing is selected, when the selected item is not an ObjectItem, or in design
        // mode.
        ObjectItem obj = SelectedItem as ObjectItem;
        if (obj != null)
          return obj.TagName;
        else
          return null;
      }
    }

    /// <summary>
    /// Zwraca lub ustawia rodzaj wydatków
    /// </summary>
    public FMExpenseTypes? SelectedType
    {
      get
      {
        if (DesignMode)
          return null;

        ObjectItem obj = SelectedItem as ObjectItem;
        if (obj != null)
          return (FMExpenseTypes)obj.TagValue;
        else
          return null;
      }
      set
      {
        if (DesignMode)
          return;

        // With no items loaded, for instance before RefreshCombo, the setter does nothing.
        if (Items.Count > 0)
        {
          // A null type is treated as Unknown, so clearing the value selects the Unknown entry if
          // the dictionary has one; otherwise the selection stays unchanged.
          if (!value.HasValue)
            value = FMExpenseTypes.Unknown;
          foreach (Object o in Items)
          {
            ObjectItem obj = o as ObjectItem;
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
