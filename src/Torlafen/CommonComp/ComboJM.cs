/*
 * A drop-down list of measurement units read from ParamUnitsCache, with a blank entry whose Index
 * is 0 added ahead of the cached units. The chosen ParamUnitObj is exposed in two ways over the
 * same Index. SelectedID gives it as a nullable int, and SelectedUnit casts it directly to
 * MeasureUnits. The list is sorted by display text, as set in InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Controls;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using MeasureUnits = BradeZaWebApi.Application.Shared.VehicleExpenses.MeasureUnits;

namespace Torlafen.CommonComp 
{
	/// <summary>
	/// Lista z jednostkami miary
	/// </summary>
  public class ComboJM : ComboBoxEx
  {
    #region VAR

    private System.ComponentModel.IContainer components;
        
    #endregion

    #region PROP
    public ComboJM()
    {
      InitializeComponent();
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
        this.Sorted = true;
        this.MaxDropDownItems = 25;
        this.ResumeLayout(false);

      }
      #endregion  
    #endregion

    public void RefreshCombo()
    {
      // When the cache is missing or is not a ParamUnitsCache, the method returns before adding
      // anything, not even the blank entry.
      ParamUnitsCache cache = Torlafen.Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.ParamUnits) as ParamUnitsCache;
      if (cache == null)
        return;

      // The blank entry lets the user choose no unit; SelectedID then returns 0, and SelectedUnit
      // returns the MeasureUnits member whose value is 0.
      ParamUnitObj noUnit = new ParamUnitObj();
      noUnit.Name = "";
      noUnit.Symbol = "";
      noUnit.Index = 0;
      Items.Add(noUnit);

      // The typed foreach throws InvalidCastException if the cache holds anything other than
      // ParamUnitObj.
      foreach (ParamUnitObj unit in cache.Items)
      {
        Items.Add(unit);
      }
    }

    /// <summary>
    /// Zwraca lub ustawia ID jednostki miary
    /// </summary>
    public Int32? SelectedID
    {
      get
      {
        if (DesignMode)
          return null;

        // Null in design mode or with nothing selected; otherwise the selected unit's Index.
        ParamUnitObj item = SelectedItem as ParamUnitObj;
        if (item != null)
          return item.Index;
        else
          return null;
      }
      set
      {
        if (DesignMode)
          return;

        if (Items.Count > 0)
        {
          foreach (Object o in Items)
          {
            ParamUnitObj item = o as ParamUnitObj;
            // Index is compared with an Int32?, so a null value never matches and keeps the
            // current selection; a value of 0 selects the blank entry.
            if ((item != null) && (item.Index == value))
            {
              SelectedItem = item;
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Zwraca lub ustawia jednostkę miary
    /// </summary>
    public MeasureUnits SelectedUnit
    {
      get
      {
        // Unknown is the fallback in design mode and when nothing is selected, in place of null.
        if (DesignMode)
          return MeasureUnits.Unknown;

        ParamUnitObj item = SelectedItem as ParamUnitObj;
        if (item != null)
          return (MeasureUnits)item.Index;
        else
          return MeasureUnits.Unknown;
      }
      set
      {
        if (DesignMode)
          return;

        if (Items.Count > 0)
        {
          foreach (Object o in Items)
          {
            ParamUnitObj item = o as ParamUnitObj;
            // Matches on the enum's int, so the item whose Index equals that number is selected;
            // if none matches, the selection is unchanged.
            if ((item != null) && (item.Index == (Int32)value))
            {
              SelectedItem = item;
              break;
            }
          }
        }
      }
    }
  }
}
