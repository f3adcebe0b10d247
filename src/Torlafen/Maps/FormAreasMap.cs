using WeifenLuo.WinFormsUI.Docking;
using Torlafen.Kernel;

namespace Torlafen.Maps
{
  /// <summary>
  /// Okno mapy z danymi obszaru.
  /// </summary>
  public partial class FormAreasMap : DockContent
  {
    public FormAreasMap()
    {
      InitializeComponent();
      // The map control gets its data source only after InitializeComponent has created it.
      MapCtrl1.SetMapSource(MInf.ModInfo.GetMapDataSource());
    }
  }
}
