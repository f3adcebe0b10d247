using Torlafen.Kernel;

namespace Torlafen.RoutePlanning
{
  /// <summary>
  /// Публичное поле для работы с информацией о модуле
  /// </summary>
  public static class MInf
  {
    /// <summary>
    /// Основная информация о модуле
    /// </summary>
    public static readonly ModuleInfo ModInfo = new ModuleInfo();

    /// <summary>
    /// Each module info object is created once, when this class is first used, and is then shared
    /// by all callers. The field name differs from the type it holds.
    /// </summary>
    public static readonly SollelioInfo PetroInfo = new SollelioInfo();
    public static readonly LorranexInfo LorranexInfo = new LorranexInfo();
  }
}
