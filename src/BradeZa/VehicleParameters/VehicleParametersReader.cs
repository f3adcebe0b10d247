/*
 * Loads vehicle parameter descriptions from the database, either for one vehicle or for all
 * vehicles grouped by measure object id. Both paths run nearly the same query, which skips
 * archived parameters and left-joins sensor type, open event condition and open fuel aggregation,
 * and both map each row to a VehicleParameter the same way. GetParametersByMOID first seeds one
 * empty list per measure object, so vehicles without parameters still get an entry.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using FentaTo.SqlRelatedExtension;

namespace BradeZa.VehicleParameters
{
  internal class VehicleParametersReader : IVehicleParametersReader
  {
    private SqlConnection Connection;
    
    /// <summary>
    /// The left joins keep parameters that have no sensor, condition or aggregation; only rows with
    /// stop IS NULL are joined. AggregationId takes the event condition id when present, else the
    /// fuel aggregation id: condition 5 with aggregation 12 gives 5, and no condition with
    /// aggregation 12 gives 12. A parameter matching more than one open row yields one result row
    /// per match.
    /// </summary>
    const string Query = @"
      SELECT Id = p.idParameter, Name = RTRIM(p.Name), Type = p.idParamType, SensorType = st.globalID,
             AggregationId = (CASE WHEN ec.idEventCondition IS NOT NULL THEN ec.idEventCondition ELSE fa.idFuelAgregation END)
        FROM Parameters p
        LEFT JOIN Sensors s ON (s.idSensor = p.idSensor)
        LEFT JOIN SensorTypes st ON (st.idSensorType = s.idSensorType)
        LEFT JOIN EventConditions ec ON (ec.idParameter = p.idParameter AND ec.stop IS NULL)
        LEFT JOIN FuelAgregation fa ON (fa.idParameter = p.idParameter AND fa.stop IS NULL)
       WHERE (p.archived = 0 OR p.archived IS NULL)      
         AND p.idMeasureObject = @idMo";

    /// <summary>
    /// Every measure object id, used only to pre-create the dictionary keys.
    /// </summary>
    const string QueryAllVehiclesId = @"
      SELECT [idMeasureObject]
        FROM [MeasureObjects]";

    const string QueryAllParams = @"
      SELECT Id = p.idParameter, Name = RTRIM(p.Name), Type = p.idParamType, SensorType = st.globalID,
             AggregationId = (CASE WHEN ec.idEventCondition IS NOT NULL THEN ec.idEventCondition ELSE fa.idFuelAgregation END),
             IdMO = p.idMeasureObject
        FROM Parameters p
        LEFT JOIN Sensors s ON (s.idSensor = p.idSensor)
        LEFT JOIN SensorTypes st ON (st.idSensorType = s.idSensorType)
        LEFT JOIN EventConditions ec ON (ec.idParameter = p.idParameter AND ec.stop IS NULL)
        LEFT JOIN FuelAgregation fa ON (fa.idParameter = p.idParameter AND fa.stop IS NULL)
       WHERE (p.archived = 0 OR p.archived IS NULL)";

    public VehicleParametersReader(SqlConnection connection)
    {
      Connection = connection;
    }

    public IEnumerable<IVehicleParameter> GetParameters(global::BradeZa.Vehicle.IVehicle forVehicle)
    {
      var command = Connection.CreateCommand();
      command.CommandText = Query;
      command.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = forVehicle.VehicleId;

      using (var reader = command.ExecuteReader())
      {
        // Columns are read by the aliases in the query text, so renaming an alias there requires
        // the same change here.
        var fieldOrder = reader.GetColumnsOrder();
        IList<IVehicleParameter> result = new List<IVehicleParameter>();
        while (reader.Read())
        {
          var param = new VehicleParameter();
          param.Id = reader.GetInt32(fieldOrder["Id"]);
          param.Name = reader.GetString(fieldOrder["Name"]);
          param.Type = (ParamTypes)reader.GetInt32(fieldOrder["Type"]);

          // SensorType is NULL when the parameter has no sensor or the sensor has no type; such
          // parameters are reported as Analogic.
          if (!reader.IsDBNull(fieldOrder["SensorType"]))
            param.SensorType = (SensorTypes)reader.GetInt32(fieldOrder["SensorType"]);
          else param.SensorType = SensorTypes.Analogic;

          param.AggregationId = reader.GetNullableInt32(fieldOrder["AggregationId"]);
          result.Add(param);
        }

        return result;
      }
    }

    public IDictionary<int, IList<IVehicleParameter>> GetParametersByMOID()
    {
      var result = new Dictionary<int, IList<IVehicleParameter>>();
      
      var commandMO = Connection.CreateCommand();
      commandMO.CommandText = QueryAllVehiclesId;

      // The ContainsKey check keeps a repeated id from making Dictionary.Add throw. This reader is
      // disposed before the next command runs, since a connection without MARS allows only one
      // open reader at a time.
      using (var reader = commandMO.ExecuteReader())
      {
         while (reader.Read())
         {
           var MoId = reader.GetInt32(0);
           if (!result.ContainsKey(MoId))
             result.Add(MoId, new List<IVehicleParameter>());
         }
      }

      var commandParams = Connection.CreateCommand();
      commandParams.CommandText = QueryAllParams;

      using (var reader = commandParams.ExecuteReader())
      {              
        var fieldOrder = reader.GetColumnsOrder();
        while (reader.Read())
        {
          var MoId = reader.GetInt32(fieldOrder["IdMO"]);

          var param = new VehicleParameter();
          param.Id = reader.GetInt32(fieldOrder["Id"]);
          param.Name = reader.GetString(fieldOrder["Name"]);
          param.Type = (ParamTypes)reader.GetInt32(fieldOrder["Type"]);

          if (!reader.IsDBNull(fieldOrder["SensorType"]))
            param.SensorType = (SensorTypes)reader.GetInt32(fieldOrder["SensorType"]);
          else param.SensorType = SensorTypes.Analogic;

          param.AggregationId = reader.GetNullableInt32(fieldOrder["AggregationId"]);

          IList<IVehicleParameter> prms;
          // A parameter whose measure object was absent from the first result still gets a list
          // here.
          if (!result.TryGetValue(MoId, out prms))
          {
            prms = new List<IVehicleParameter>();
            result.Add(MoId, prms);
          }
          prms.Add(param);
        }
      }
      return result;
    }
  }
}
