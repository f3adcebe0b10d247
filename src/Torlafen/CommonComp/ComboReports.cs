/*
 * A two-column tree combo that lists reports. The first column holds a report's UniqName as the
 * node text and is hidden, and the second column shows its menu name. RefreshCombo rebuilds the
 * list from each module's data and graph report forms, with a leading "all reports" node that has
 * no FormInfo tag. FillCombo adds every entry of the report registry without clearing what is
 * already there. Selection is looked up by symbol through Symbol and SelectItem, or by form id
 * through SelectedIdForm, and each lookup walks the visible nodes in order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CommonComp 
{
  /// <summary>
	/// Combo z wydrukami
	/// </summary>
  public class ComboReports : ComboTree, ILocalizable
  {
    #region VAR
    private System.ComponentModel.IContainer components;
		/// <summary>
		/// Header for the hidden symbol column, created in InitializeCombo rather than in
		/// InitializeComponent.
		/// </summary>
		private DevComponents.AdvTree.ColumnHeader mColumnHdr1;
    private DevComponents.AdvTree.ColumnHeader mColumnHdr2;        
    #endregion

    #region PROP
    /// <summary>
    /// The order matters: InitializeCombo must create the column headers before Localize writes
    /// their texts.
    /// </summary>
    public ComboReports()
    {
      InitializeComponent(); 
      InitializeCombo();
      Localize();
    }

    /// <summary>
    /// Registers the control in the given container, then fills it from the report registry only
    /// when fill is true and the control is not in design mode.
    /// </summary>
    public ComboReports(System.ComponentModel.IContainer container, Boolean fill)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      container.Add(this);
      InitializeComponent();
      InitializeCombo();
      Localize();

      if (!DesignMode && fill)
        FillCombo();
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

      }
      #endregion

      /// <summary>
      /// Zwraca nazwę raportu
      /// </summary>
      public String ReportName
      {
        get
        {
            // Cells[1] is the cell added by the fill methods, so this is the menu name, or the
            // "all reports" label for the leading node; it returns an empty string with no
            // selection.
            if (SelectedNode != null)
              return SelectedNode.Cells[1].Text;
            return "";
        }
      }


      /// <summary>
      /// Zwraca Symbol wybranego w combo raportu / grupy raportów
      /// </summary>
      public String SelectedSymbol
      {
        get
        {
          if (SelectedNode == null)
            return "";
          // The leading "all reports" node has no FormInfo tag, so it yields the localized
          // all-reports text instead of a symbol.
          FormInfo fi = SelectedNode.Tag as FormInfo;
          if (fi == null)
            return LC.Localizer["StdReports.AllReports"];
          return fi.UniqName;
        }
      }

      /// <summary>
      /// Zwraca lub ustawia Symbol raportu w formacie XX-NNN
      /// </summary>
      public String Symbol
      {
        get
        {
          // The node text is the UniqName, which is empty for the leading node.
          if (SelectedNode != null)
            return SelectedNode.Text;
          return "";
        }
        set
        {
          // The node returned by SelectItem is discarded, and a symbol that matches nothing leaves
          // the selection unchanged.
          SelectItem(value);
        }
      }

      /// <summary>
      /// Zwraca lub ustawia ID ActiveForm raportu
      /// </summary>
      public Int32 SelectedIdForm
      {
        get
        {
            if (SelectedNode == null)
              return -1;
            FormInfo fi = SelectedNode.Tag as FormInfo;
            if (fi == null)
              return -1;
            // -1 stands for no selection or an untagged node; otherwise IdObject is cast to Int32.
            return (Int32)fi.IdObject;
        }
        set
        {
          if (Nodes.Count > 0)
          {
            // -1 selects the first entry, which after RefreshCombo is the "all reports" node.
            if (value == -1)
            {
              SelectedIndex = 0;
              return;
            }

            // Walks only visible nodes from the first root node; an id with no match leaves the
            // selection as it was.
            Node nd = Nodes[0];
            while (nd != null)
            {
              FormInfo fi = nd.Tag as FormInfo;
              if ((fi != null) && ((int)fi.IdObject == value))
              {
                SelectedNode = nd;
                return;
              }
              nd = nd.NextVisibleNode;
            }
          }
        }
      }

      public void InitializeCombo()
      {
					mColumnHdr1 = new DevComponents.AdvTree.ColumnHeader();
					mColumnHdr2 = new DevComponents.AdvTree.ColumnHeader();

					this.Columns.Add(mColumnHdr1);
					this.Columns.Add(mColumnHdr2);

					mColumnHdr1.Name = "mColumnHdr1";
					mColumnHdr1.Text = "Symb";
					// The symbol column is fixed at width 30 and hidden, while the name column
					// starts at 100 and auto-sizes.
					mColumnHdr1.Width.Absolute = 30;
					mColumnHdr1.Width.AutoSize = false;
					mColumnHdr1.Visible = false;

					mColumnHdr2.Name = "mColumnHdr2";
					mColumnHdr2.Text = "Nazwa";
					mColumnHdr2.Width.Absolute = 100;
					mColumnHdr2.Width.AutoSize = true;

          AdvTree.ExpandWidth = 5;
      }


      /// <summary>
      /// Wybiera raport o symbolu XX-NNN
      /// </summary>
      /// <param name="symbol"></param>
		  public Node SelectItem(string symbol)
		  {
        if (Nodes.Count>0)
        {
          Node nd = Nodes[0];
          while (nd != null)
          {
            // Node text is upper-cased and trimmed but symbol is only trimmed, so callers must
            // pass upper case: "ab-001" fails against node "AB-001", while " AB-001 " matches. A
            // null symbol throws at Trim.
            if (nd.Text.ToUpper().Trim() == symbol.Trim())
            {
              SelectedNode = nd;
              return nd;
            }
            nd = nd.NextVisibleNode;
          }
        }

        return null;
		  }

      
      public void FillCombo()
      {
        Node nd;
        Cell cell;

        // Nodes filled here are tagged with their FormInfo, so SelectedIdForm and SelectedSymbol
        // report the selected form.
        foreach (FormInfo form in Torlafen.Kernel.AGS.Reports.AllReports.Values)
        {
          // No leading "all reports" node is added here, and existing nodes are kept, so each
          // registry entry is appended after them.
          nd = new Node();
          cell = new Cell();
          Nodes.Add(nd);
          nd.Cells.Add(cell);
          nd.Text = form.UniqName;
          cell.Text = form.MenuItemName;
          nd.Tag = form;
        }

        // Nodes are ordered by the name column once all of them have been added.
        Columns[1].Sort(false);
      }

      
      
      /// <summary>
      /// Wypełnia combo Raportami
      /// </summary>
      public void RefreshCombo()
      {
        // Nodes are cleared first, so calling this again rebuilds the list.
        Nodes.Clear();
        Node nd = new Node();
        Cell cell = new Cell();
        Nodes.Add(nd);
        nd.Cells.Add(cell);
        nd.Text = "";
        // The label starts with a space, which compares lower than letters and digits when the
        // name column is sorted.
        cell.Text = " Wszystkie raporty";

        foreach(IModulePlugin p in Torlafen.Kernel.AGS.Glob.ModuleList.Values)
        {
          foreach(FormInfo form in p.Forms)
          {
            // Only DataReport and GraphReport forms are listed; forms of any other type are
            // skipped.
            if ((form.FormType==EFormType.DataReport) || (form.FormType == EFormType.GraphReport))
            {
              nd = new Node();
              cell = new Cell();
              Nodes.Add(nd);
              nd.Cells.Add(cell);
              nd.Text = form.UniqName;
              cell.Text = form.MenuItemName;
              nd.Tag = form;
            }
          }
        }

        Columns[1].Sort(false);        
      }

		#region Localize
		public void Localize()
		{
			// Without a localizer, the headers keep the texts set in InitializeCombo.
			if (LC.Localizer == null)
				return;

			mColumnHdr1.Text = LC.Localizer["Common.Symbol"];
			mColumnHdr2.Text = LC.Localizer["Common.ReportName"];
		}
		#endregion
    #endregion
  }
}
