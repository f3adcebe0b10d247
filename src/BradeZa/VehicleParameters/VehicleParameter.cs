using System;
using Torlafen.DataTypes;

namespace BradeZa.VehicleParameters
{
  /// <summary>
  /// Параметр транспортного средства
  /// </summary>
  internal class VehicleParameter : IVehicleParameter
  {
    /// <summary>
    /// Properties are filled only by the readers in this assembly through their internal setters.
    /// </summary>
    public VehicleParameter()
    {
    }

    /// <summary>
    /// Идентификатор параметра
    /// </summary>
    public int Id { get; internal set; }

    /// <summary>
    /// Название параметра
    /// </summary>
    public string Name { get; internal set; }    

    /// <summary>
    /// Тип параметра
    /// </summary>
    public ParamTypes Type { get; internal set; }

    /// <summary>
    /// Тип датчика
    /// </summary>
    public SensorTypes SensorType { get; internal set; }

    /// <summary>
    /// Идентификатор события/агрегации топлива
    /// </summary>
    public int? AggregationId { get; internal set; }
  }
}
