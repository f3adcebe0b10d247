using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData;

namespace Torlafen.Reports
{
  /// <summary>
  /// Komponent zestawienia wybranego obiektu mobilnego
  /// </summary>
  public partial class MObjectSelector : UserControl, IMObjectSelector, ILocalizable, IFormInitialize
  {
    public MObjectSelector()
    {
      InitializeComponent();

      // Localize runs after InitializeComponent because it writes to controls that the designer
      // code creates.
      Localize();
    }

    /// <summary>
    /// Double click na liście pojazdów wywoła to zdarzenie
    /// </summary>
    public event EventHandler VehiclesListDoubleClick;

    /// <summary>
    /// Zmiana zaznaczenia pojazdu wywoła to zdarzenie
    /// </summary>
    public event XPTable.Events.SelectionEventHandler VehicleChanged;

    /// <summary>
    /// Id wybranej jednostki organizacyjnej
    /// </summary>
    [Browsable(false)]
      [Description("")]
      public int SelectedUnitId
    {
      get { return CBTreeUnits.SelectedUnitId; }
      set { CBTreeUnits.SelectedUnitId = value; }
    }

    /// <summary>
    /// Jednostka organizacyjna
    /// </summary>
    [Browsable(false)]
    public OrgUnitObj SelectedUnit
    {
      get { return CBTreeUnits.SelectedUnit; }
    }

    /// <summary>
    /// Id zaznaczonego pojazdu
    /// </summary>
    [Browsable(false)]
      [Description("")]
      public int SelectedVehicle
    {
      get { return ObjectList.SelectedVehicle; }
      set { ObjectList.SelectedVehicle = value; }
    }

    /// <summary>
    /// Nazwa zaznaczonego pojazdu
    /// </summary>
    [Browsable(false)]
    [Description("")]
    public string SelectedMOName
    {
      get { return ObjectList.SelectedMOName; }
    }

    public void Localize()
    {
      // Without a localizer the designer texts stay as they are.
      if (LC.Localizer != null)
      {
        BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];

        BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
      }
    }

    public bool InitContent()
    {
      // The vehicle cache is refreshed before the unit tree is rebuilt. This method always returns
      // true.
      Torlafen.Kernel.AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.MObjects);

      CBTreeUnits.RefreshTree();

      BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;

      return true;
    }

    /// <summary>
    /// Odświeża drzewo z jednostkami
    /// </summary>
    public void RefreshUnitsTree()
    {
      CBTreeUnits.RefreshTree();
    }

    /// <summary>
    /// Czyszczenie listy pojazdów
    /// </summary>
    public void ClearVehiclesList()
    {
      ObjectList.ClearList();
    }

    /// <summary>
    /// Odświeżenie listy pojazdów
    /// </summary>
    /// <param name="unit">Id jednostki org.</param>
    /// <param name="type">Typ obiektu</param>    
    public void FillVehiclesList(int unit, MOTypes type = MOTypes.None, ParamTypes ptype = ParamTypes.None)
    {
      ObjectList.RefreshList(unit, type, ptype);
    }

    /// <summary>
    /// Podwójne kliknięcie w liście pojazdów
    /// </summary>
    private void OnObjectListDblClick(object sender, EventArgs e)
    {
      // Raised only when someone has subscribed.
      if (VehiclesListDoubleClick != null)
        VehiclesListDoubleClick(sender, e);
    }

    /// <summary>
    /// Zmiana zanaczonego obiektu
    /// </summary>
    private void OnVehicleChanged(object sender, XPTable.Events.SelectionEventArgs e)
    {
      if (VehicleChanged != null)
        VehicleChanged(sender, e);
    }

    /// <summary>
    /// Zmiana zaznaczonej jednostki na drzewie
    /// </summary>
    private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
    {
      int unit = CBTreeUnits.SelectedUnitId;
      // Only the unit is passed, so the type and parameter type filters stay at None.
      FillVehiclesList(unit);
    }

    /// <summary>
    /// Szukaj
    /// </summary>
    private void BFind_Click(object sender, System.EventArgs e)
    {
      ButtonX button = sender as ButtonX;
      if (button == null)
        return;

      // BFind has AutoCheckOnClick set, so Checked already holds the state after this click.
      // Checked means search mode; unchecked means unit tree mode.
      if ( button.Checked )
      {
          // szukaj
          TBFind.Text = "";
          // The tree and the search box sit in the same place, so exactly one of them is shown.
          CBTreeUnits.Visible = false;
          TBFind.Visible = true;
          TBFind.Focus();          

          // wyczyść alist'e    
          FillVehiclesList(-1);
      }
      else
      {
          // pokaż tree
        CBTreeUnits.Focus();          
        TBFind.Visible = false;
        CBTreeUnits.Visible = true;

        // The selection is read before the list is refilled, because the refill replaces the rows
        // it came from.
        int selectedcar = -1;
        if (ObjectList.SelectedMOData != null)
        {
          selectedcar = ObjectList.SelectedVehicle;
          // The tree moves to the owner unit of the vehicle found by search, so that vehicle
          // appears in the refilled list.
          CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
        }

        int unit = CBTreeUnits.SelectedUnitId;
        FillVehiclesList(unit);

        // -1 means no vehicle was selected before switching back.
        if (selectedcar > -1)
          ObjectList.SelectedVehicle = selectedcar;
      }
    }


    private void TBFind_TextChanged(object sender, EventArgs e)
    {
      // The filter is applied on every keystroke and gets the text in lower case.
      ObjectList.Filter(TBFind.Text.ToLower());
    }



  }
}
