using System.Collections.Generic;

using Torlafen.Kernel;
using Torlafen.MapInterface;

namespace Torlafen.Reports
{
  //
  // class RepsMapDS
  //
  /// <summary>
  /// Opakowanie klasy odpowiedzialnej za dostęp do mapy
  /// </summary>
  public class RepsMapDS
  {
    
    //
    // Private members
    //
    private IMapDataService mDataSource;
    
    //
    // Constructors
    //
    
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="ds">Opakowanie klasy danych dostarczającej mapy</param>
    public RepsMapDS(IMapDataService ds)
    {
      // The service is stored without a check; both methods below call straight into it, so it has
      // to be set before either is used.
      mDataSource = ds;
    }
    
    //
    // Public members
    //
    
    /// <summary>
    /// Uzyskanie obiektu informacji geograficznej dla podanych punktów i ustawień.
    /// </summary>
    /// <param name="points"></param>
    /// <returns></returns>
    public List<PointDescription> DegeocodeKmPol(List<PositionPoint> points)
    {
      // Degeocoding always asks for these two map sets, in this order; callers cannot pick other
      // sets.
      List<string> map_sets = new List<string>();
      
      map_sets.Add("Area3");
      map_sets.Add("Cities");
      
      return mDataSource.Degeocode(points,map_sets);
    }    
    
    /// <summary>
    /// Tworzy mapę
    /// </summary>
    /// <param name="param">Parametry tworzenia mapy (rozmiar, skala itd.)</param>
    /// <returns>Utworzona mapa jako obiekt bitmapy</returns>
    public MapImage GetMapImage(MapImageParams param)
    {
      // The parameters are passed through unchanged.
      return mDataSource.GetMapImage(param);
    }
    
  } // class RepsMapDS

} // namespace Torlafen.Reports
