using System;

namespace BradeZa.CountersSynchronizations
{
  using global::BradeZa.VehicleParameters;
  using Torlafen.DataTypes;

  /// <summary>
  /// Синхронизация показаний счетчика
  /// </summary>
  internal class CounterSynchronization : ICounterSynchronization
  {
    /// <summary>
    /// Идентификатор (идентификатор добавленной записи в БД)
    /// </summary>
    public int Id { get; internal set; }

    /// <summary>
    /// Идентификатор оператора
    /// </summary>
    public int? WorkerId { get; internal set; }

    /// <summary>
    /// Время, к которому относятся данные
    /// </summary>
    public DateTime SynchronizationTime { get; internal set; }

    /// <summary>
    /// Время передачи данных от сервера
    /// </summary>
    public DateTime AddTime { get; internal set; }

    /// <summary>
    /// Значение показаний счетчика
    /// </summary>
    public double Value { get; internal set; }

    /// <summary>
    /// Тип синхронизации
    /// </summary>
    public SyncCounterTypes SynchronizationType { get; internal set; }

    /// <summary>
    /// Тип счетчика
    /// </summary>
    public CounterTypes Type { get; internal set; }
  }
}
