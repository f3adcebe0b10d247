/*
 * Shows the non-archived parameters of one mobile object, read from the shared parameters cache,
 * as a checkable list with a context menu to check or uncheck all. It has two modes. RefreshList
 * shows plain parameters, skips Driver ones and pre-checks Fuel ones, and mFuel then keeps those
 * Fuel items from being unchecked. RefreshList2 shows every parameter wrapped in ParameterObjExt,
 * unchecked, with no such lock. CheckedParams reads and sets the checks for the first mode, and
 * CheckedParamsExt for the second.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  /// <summary>
  /// Komponent 
  /// </summary>
  public class ParametersList : CheckedListBox, ILocalizable
  {    
    public ParametersList()
    {
      InitializeComponent();
      Localize();
    }
    public ParametersList(IContainer container)
    {
      container.Add(this);
      InitializeComponent();
      Localize();
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    

    /// <summary>
    /// Odświeża liste parametrów pojazdu
    /// </summary>
    public void RefreshList(int obj)
    {
      // Turns on the Fuel lock in ParametersList_ItemCheck for this mode.
      mFuel = true;

      //odświeżanie listy
      Items.Clear();
      // The list was cleared first, so when no parameters cache is available it stays empty.
      ParametersCache cache = Torlafen.Kernel.AGS.CacheMgr.GetCache(CardFiles.Parameters) as ParametersCache;
      if (cache == null)
        return;
      foreach (ParameterObj mObj in cache.Items)
      {
        if (mObj.ParamType == ParamTypes.Driver)
          continue;
        if (!mObj.IsArchived && mObj.IdMObject == obj)
        {
          // Fuel parameters start checked, and every other parameter starts unchecked.
          Items.Add(mObj, (mObj.ParamType == ParamTypes.Fuel) ? true : false);
        }
      }
    }

    // To odswieza tylko druga liste parametrow pomocniczych
    public void RefreshList2(int obj)
    {
      // Turns off the Fuel lock, so in this mode Fuel items can be unchecked like any other.
      mFuel = false;

      //odświeżanie listy
      Items.Clear();
      ParametersCache cache = Torlafen.Kernel.AGS.CacheMgr.GetCache(CardFiles.Parameters) as ParametersCache;
      if (cache == null)
        return;
      foreach (ParameterObj mObj in cache.Items)
      {
        if (!mObj.IsArchived && mObj.IdMObject == obj)
        {
          // A new wrapper is made on each refresh, which is why CheckedParamsExt matches items by
          // Index rather than by reference.
          ParameterObjExt p = new ParameterObjExt(mObj);
          Items.Add(p,false);
        }
      }
    }

    /// <summary>
    /// Zwraca tablice wybranych parametrów
    /// </summary>
    public List<ParameterObj> CheckedParams
    {
      get
      {
        // Returns null, not an empty list, when nothing is checked, so callers must test for null.
        if (CheckedItems.Count > 0)
        {
          List<ParameterObj> checkedParams = new List<ParameterObj>(CheckedItems.Count);
          foreach (ParameterObj p in CheckedItems)
            checkedParams.Add(p);

          return checkedParams;
        }

        return null;
      }
      set
      {
        // Each item ends up checked exactly when value contains it, so the list must not be null;
        // Fuel items stay checked anyway in RefreshList mode.
        for (int i = 0; i < Items.Count; i++)
        {
          bool isContains = value.Contains((ParameterObj)Items[i]);
          SetItemChecked(i, isContains);
        }
      }
    }

    /// <summary>
    /// Zwraca tablice wybranych parametrów
    /// </summary>
    public List<ParameterObjExt> CheckedParamsExt
    {
      get
      {
        if (CheckedItems.Count > 0)
        {
          List<ParameterObjExt> checkedParams = new List<ParameterObjExt>(CheckedItems.Count);
          foreach (ParameterObjExt p in CheckedItems)
            checkedParams.Add(p);

          return checkedParams;
        }

        return null;
      }
      set
      {
        for (int i = 0; i < Items.Count; i++)
        {
          // Matching by Index lets wrappers from an earlier refresh restore the checks on new
          // wrappers of the same parameters.
          int idx = ((ParameterObjExt)Items[i]).Index;

          bool isContains = ContainsIdx(value, idx);
          SetItemChecked(i, isContains);
        }
      }
    }

    bool ContainsIdx(List<ParameterObjExt> lst, int idx)
    {
      foreach (ParameterObjExt p in lst)
        if (p.Index == idx)
          return true;

      return false;
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ContextMenuStrip MenuStrip;
    private System.Windows.Forms.ToolStripMenuItem PopMItemCheck;
    private System.Windows.Forms.ToolStripMenuItem PopMItemUncheck;

    /// <summary>
    /// Jezeli false to pojawi sie zawsze paliwo (ParamType=Fuel)
    /// </summary>
    private bool mFuel = true;

    void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.MenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
      this.PopMItemCheck = new System.Windows.Forms.ToolStripMenuItem();
      this.PopMItemUncheck = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuStrip.SuspendLayout();
      this.SuspendLayout();

      // 
      // MenuStrip
      // 
      this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.PopMItemCheck, this.PopMItemUncheck });
      this.MenuStrip.Name = "MenuStrip";
      this.MenuStrip.ShowImageMargin = false;
      this.MenuStrip.Size = new System.Drawing.Size(140, 48);
      this.MenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.MenuStrip_Opening);
      // 
      // PopMItemCheck
      // 
      this.PopMItemCheck.Name = "PopMItemCheck";
      this.PopMItemCheck.Size = new System.Drawing.Size(139, 22);
      this.PopMItemCheck.Text = "Zaznacz wszystkie";
      this.PopMItemCheck.Click += new System.EventHandler(this.PopMItemCheck_Click);
      // 
      // PopMItemUncheck
      // 
      this.PopMItemUncheck.Name = "PopMItemUncheck";
      this.PopMItemUncheck.Size = new System.Drawing.Size(139, 22);
      this.PopMItemUncheck.Text = "Odznacz wszystkie";
      this.PopMItemUncheck.Click += new System.EventHandler(this.PopMItemUncheck_Click);
      // 
      // ParametersList      
      // 
      this.CheckOnClick = true;
      this.ContextMenuStrip = this.MenuStrip;
      this.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ParametersList_ItemCheck);
      this.MenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// ItemCheck fires before the state changes, so forcing NewValue to Checked cancels the
    /// uncheck. For example, "uncheck all" after RefreshList leaves the Fuel items checked.
    /// </summary>
    private void ParametersList_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      // paliwo - nie odznacza się

      if (!mFuel)
        return;

      if (((ParameterObj)Items[e.Index]).ParamType == ParamTypes.Fuel)
        e.NewValue = CheckState.Checked;
    }

    private void MenuStrip_Opening(object sender, CancelEventArgs e)
    {
      
    }

    private void PopMItemUncheck_Click(object sender, System.EventArgs e)
    {
      for (int i = 0; i < Items.Count; i++)    
        SetItemChecked(i, false);      
    }

    private void PopMItemCheck_Click(object sender, System.EventArgs e)
    {
      for (int i = 0; i < Items.Count; i++)    
        SetItemChecked(i, true);      
    }

    #region ILocalizable Members

    /// <summary>
    /// Without a localizer, the menu items keep the texts set in InitializeComponent.
    /// </summary>
    public void Localize()
    {
      if (LC.Localizer != null)
      {
        this.PopMItemCheck.Text = LC.Localizer["Common.CheckAll"];
        this.PopMItemUncheck.Text = LC.Localizer["Common.UncheckAll"];
      }
    }

    #endregion
  }
}
