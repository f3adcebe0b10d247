/*
 * Saves a counter synchronization for a vehicle by calling the stored procedure addFMSyncCounter
 * on the connection passed to the constructor, then copies the procedure's return value into the
 * record's Id. The writer never opens or closes that connection, so it must already be open when
 * Add runs.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;

namespace BradeZa.CountersSynchronizations
{
  /// <summary>
  /// Запись синхронизации показаний счетчика в БД
  /// </summary>
  internal class CounterSynchronizationWriter
  {
    private readonly SqlConnection Connection;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="connection">Соединение с SQL-сервером</param>
    public CounterSynchronizationWriter(SqlConnection connection)
    {
      if (connection == null)
        throw new ArgumentNullException("connection");

      Connection = connection;
    }

    /// <summary>
    /// Запись синхронизации счетчика в БД
    /// </summary>
    /// <param name="veh">Транспортное средство</param>
    /// <param name="synch">Запись синхронизации</param>
    public void Add(global::BradeZa.Vehicle.IVehicle veh, CounterSynchronization synch)
    {
      if (synch == null)
        throw new ArgumentNullException("synch");

      using (var command = Connection.CreateCommand())
      {
        command.CommandText = "addFMSyncCounter";
        command.CommandType = System.Data.CommandType.StoredProcedure;
        // The return-value parameter is added first because the new id is read back by index 0
        // after execution; adding any parameter before it would make that read pick up the wrong
        // value.
        command.Parameters.Add("@idSyncCounter", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
        command.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = veh.VehicleId;
        command.Parameters.Add("@readTime", SqlDbType.DateTime).Value = synch.SynchronizationTime;
        command.Parameters.Add("@counter", SqlDbType.Float).Value = synch.Value;
        // A missing worker is sent as SQL NULL; a WorkerId of 7 is sent as 7.
        command.Parameters.Add("@idUser", SqlDbType.Int).Value
            = ( synch.WorkerId == null ? SqlInt32.Null : (SqlInt32)synch.WorkerId );
        command.Parameters.Add("@idSyncType", SqlDbType.Int).Value = synch.SynchronizationType;
        command.Parameters.Add("@idCounterType", SqlDbType.Int).Value = synch.Type;

        command.ExecuteNonQuery();

        // Filled in only after ExecuteNonQuery has run the procedure.
        synch.Id = (int)command.Parameters[0].Value;

      }
    }
  }
}
