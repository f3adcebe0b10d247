/*
 * Fetches the newest stored value of a vehicle parameter. A static map ties each supported
 * parameter type to the table holding its values and the .NET type those values come back as.
 * GetLastValue looks up the parameter's type, checks the requested T against it, builds a query
 * returning the latest row for the parameter id, and wraps that row in a ParameterValue. The
 * connection given to the constructor is used as is and must be open before reading.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using FentaTo.SqlRelatedExtension;

namespace BradeZa.VehicleParameters
{
  /// <summary>
  /// Считыватель значений параметров
  /// </summary>
  public class ParameterValuesReader
  {
    #region Структура описания таблицы параметра

    /// <summary>
    /// Where one parameter type's values are stored: the table, the id, time and value columns, and
    /// the .NET type of a value. No entry below overrides the column defaults, so every mapped
    /// table is queried through idParameter, time and value.
    /// </summary>
    private class ParamTableDesc
    {
      public string TableName;
      public string IdColumn = "idParameter";
      public string TimeColumn = "time";
      public string ValueColumn = "value";
      public Type ValueType;
    }

    #endregion

    #region Описание таблиц и типов параметров

    /// <summary>
    /// Parameter types missing from this map cause NotSupportedException. Some types share a table:
    /// DInputDigital and State both read ValuesDigital as long, and FuelLiters and FuelPercent both
    /// read ValuesFuel as float, so their rows are told apart only by parameter id.
    /// </summary>
    private static readonly Dictionary<ParamTypes, ParamTableDesc>
      ParamsValueStoreInfo = new Dictionary<ParamTypes, ParamTableDesc>
        {
          { ParamTypes.Distance, new ParamTableDesc { TableName = "ValuesDistance", ValueType = typeof(float) } },
          { ParamTypes.DInputAnalog, new ParamTableDesc { TableName = "ValuesAnalog", ValueType = typeof(float) } },
          { ParamTypes.DInputDigital, new ParamTableDesc { TableName = "ValuesDigital", ValueType = typeof(long) } },
          { ParamTypes.FuelLiters, new ParamTableDesc { TableName = "ValuesFuel", ValueType = typeof(float) } },
          { ParamTypes.Humidity, new ParamTableDesc { TableName = "ValuesHumidity", ValueType = typeof(float) } },
          { ParamTypes.Movement, new ParamTableDesc { TableName = "ValuesMove", ValueType = typeof(float) } },
          { ParamTypes.Pressure, new ParamTableDesc { TableName = "ValuesPressure", ValueType = typeof(float) } },
          { ParamTypes.State, new ParamTableDesc { TableName = "ValuesDigital", ValueType = typeof(long) } },
          { ParamTypes.Temperature, new ParamTableDesc { TableName = "ValuesTemperature", ValueType = typeof(float) } },
          { ParamTypes.Voltage, new ParamTableDesc { TableName = "ValuesVoltage", ValueType = typeof(float) } },
          { ParamTypes.ElectricCurrent, new ParamTableDesc { TableName = "ValuesElectricCurrent", ValueType = typeof(float) } },          
          { ParamTypes.Rotation, new ParamTableDesc { TableName = "ValuesRotation", ValueType = typeof(float) } },          
          { ParamTypes.FuelPercent, new ParamTableDesc { TableName = "ValuesFuel", ValueType = typeof(float) } },
        };

    #endregion

    private readonly SqlConnection Connection;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="connection">Соединение с SQL-сервером</param>
    public ParameterValuesReader(SqlConnection connection)
    {
      if (connection == null)
        throw new ArgumentNullException("connection");

      Connection = connection;
    }

    /// <summary>
    /// Прочитать последнее значение параметра
    /// </summary>
    /// <typeparam name="T">Тип значения параметра</typeparam>
    /// <param name="parameter">Параметр</param>
    /// <returns>Информация о последнем значении параметра или null, если
    /// значений не получено</returns>
    /// <exception cref="NotSupportedException">Чтение значений данного типа
    /// параметров не поддерживается</exception>
    /// <exception cref="Exception">Значения данного параметра имеют другой тип,
    /// чем T</exception>
    public ParameterValue<T> GetLastValue<T>(IVehicleParameter parameter)
    {
      if (!ParamsValueStoreInfo.ContainsKey(parameter.Type))
        throw new NotSupportedException(
          string.Format("Reading values for {0} is not supported", parameter.Type));

      var desc = ParamsValueStoreInfo[parameter.Type];
      // The match must be exact because the value is later unboxed straight to T: a Temperature
      // parameter needs GetLastValue<float>, and GetLastValue<double> throws here.
      if (desc.ValueType != typeof(T))
        throw new Exception(
          string.Format("Type value of parameter {0} must be {1}", parameter.Type, desc.ValueType));

      using (var command = Connection.CreateCommand())
      {
        // Only the parameter id is bound; table and column names are spliced in from the
        // descriptor. For Temperature the text becomes SELECT TOP 1 time, value FROM
        // ValuesTemperature WHERE idParameter = @idParameter ORDER BY time DESC.
        command.CommandText =
          "SELECT TOP 1 " + desc.TimeColumn
            + ", " + desc.ValueColumn
            + " FROM " + desc.TableName + "  WHERE " + desc.IdColumn + " = @idParameter "
            + " ORDER BY " + desc.TimeColumn + " DESC ";
        command.Parameters.Add("@idParameter", System.Data.SqlDbType.Int).Value = parameter.Id;

        using (var reader = command.ExecuteReader())
        {
          if (reader.Read())
            return new ParameterValue<T>()
            { 
              Parameter = parameter,
              Time = reader.GetDateTimeUtc(0),
              Value = (T) reader.GetValue(1)
            };

          // A parameter with no stored values yields null rather than an exception.
          return null;
        }
      }
    }
  }
}
