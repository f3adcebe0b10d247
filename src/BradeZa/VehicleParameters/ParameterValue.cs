using System;
using Torlafen.DataTypes;

namespace BradeZa.VehicleParameters
{
  /// <summary>
  /// Значение параметра
  /// </summary>
  public class ParameterValue<T>
  {
    /// <summary>
    /// Параметр
    /// </summary>
    public IVehicleParameter Parameter { get; set; }

    /// <summary>
    /// Время получения значения
    /// </summary>
    public DateTime Time { get; set; }

    /// <summary>
    /// Значение
    /// </summary>
    public T Value { get; set; }
  }
}
