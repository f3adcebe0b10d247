/*
 * A drop-down list of expense tags taken from the application cache. RefreshCombo rebuilds the
 * items from ExpenseTagsCache in the cache's own order, because sorting is off. The selected
 * ExpenseTagObj is exposed through SelectedName (read-only) and SelectedTag (read and write).
 * RefreshCombo must run before SelectedTag can select anything, because the setter only searches
 * items that are already loaded.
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
	/// Lista z rodzajami wydatków
	/// </summary>
  public class ComboExpenseTags : ComboBoxEx
  {
    #region VAR

    private System.ComponentModel.IContainer components;
        
    #endregion

    #region PROP
    public ComboExpenseTags()
    {
      InitializeComponent();
      // Keeps items in the order they are added rather than sorting them by display text.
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
      // BeginUpdate suspends repainting while the list is cleared and refilled, so every exit path
      // must call EndUpdate, including the early return below.
      BeginUpdate();
      Items.Clear();

      ExpenseTagsCache tags = Torlafen.Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.ExpenseTags) as ExpenseTagsCache;
      // If the cache is missing or is of another type, the list stays empty after the clear.
      if (tags == null)
      {
        EndUpdate();
        return;
      }
      // The typed foreach casts each cache item and throws InvalidCastException on anything that
      // is not an ExpenseTagObj.
      foreach (ExpenseTagObj tag in tags.Items)
      {
        Items.Add(tag);
      }

      EndUpdate();
    }

    /// <summary>
    /// Zwraca nazwę wybranego wydatku (RO)
    /// </summary>
    public String SelectedName
    {
      get
      {
        if (DesignMode)
          return null;

        // Yields null in design mode, with no selection, or when the selected item is not an
        // ExpenseTagObj.
        ExpenseTagObj obj = SelectedItem as ExpenseTagObj;
        if (obj != null)
          return obj.TagName;
        else
          return null;
      }
    }

    /// <summary>
    /// Zwraca lub ustawia rodzaj wydatków
    /// </summary>
    public Int32? SelectedTag
    {
      get
      {
        if (DesignMode)
          return null;

        ExpenseTagObj obj = SelectedItem as ExpenseTagObj;
        if (obj != null)
          return obj.TagValue;
        else
          return null;
      }
      set
      {
        if (DesignMode)
          return;

        // The first item whose TagValue equals value is selected and the search stops; an
        // unmatched value leaves the selection as it was.
        if (Items.Count > 0)
        {
          foreach (Object o in Items)
          {
            ExpenseTagObj obj = o as ExpenseTagObj;
            // A null value matches no item.
            if ((obj != null) && value.HasValue && (obj.TagValue == value.Value))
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
