/*
 * Shows the DictMPK cache entries in a drop-down list and maps the selected entry to and from its
 * Index. RefreshCombo fills the list. The MPK setter can only select something after RefreshCombo
 * has run, and the getter gives null in design mode or when nothing is selected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Controls;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;

namespace Torlafen.CommonComp 
{
	/// <summary>
	/// Lista MPK
	/// </summary>
  public class ComboMPK : ComboBoxEx
  {
    #region VAR

    private System.ComponentModel.IContainer components;
        
    #endregion

    #region PROP
    public ComboMPK()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Zwraca lub ustawia indeks wybranego MPK
    /// </summary>
    public int? MPK
    {
      get 
      { 
        if (DesignMode)
          return null;
        // A selected object that is not a DictMPKObj gives null, just like an empty selection.
        DictMPKObj obj = SelectedItem as DictMPKObj;
        if (obj != null)
          return obj.Index;
        else
          return null;
      }
      set
      {
        if (DesignMode)
          return;
        // Assigning a value that matches no item, or null, clears the selection instead of keeping
        // the old one.
        foreach (Object o in Items)
        {
          DictMPKObj obj = o as DictMPKObj;
          if (obj != null)
            if (obj.Index == value)
            {
              SelectedItem = obj;
              // Returning here skips the reset below, so a matched item stays selected.
              return;
            }
        }
        SelectedIndex = -1;
      }
    }
    #endregion

    #region CODE
    public void RefreshCombo()
    {
      // The list is cleared before the cache check, so a missing cache leaves it empty.
      Items.Clear();
      // Anything other than a DictMPKCache is treated the same as a missing cache.
      DictMPKCache cache = Torlafen.Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.DictMPK) as DictMPKCache;
      if (cache == null)
        return;

      foreach (DictMPKObj obj in cache.Items)
      {
        Items.Add(obj);
      }
    }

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

      /// <summary>
      /// Sorted is true, so entries appear in the order of their display text, not the order of the
      /// cache.
      /// </summary>
      private void InitializeComponent()
      {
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
        this.Name = "ComboMPK";
        this.ResumeLayout(false);

      }
    #endregion  
    #endregion
  }
}
