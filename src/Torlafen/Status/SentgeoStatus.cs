/*
 * Keeps the Sent-Geo state of one vehicle and builds the tooltip text shown for it. Initialize
 * fills a dictionary keyed by vehicle id with one instance per MOVehicles row, joined with that
 * vehicle's latest received status. The SetData overloads later refresh an instance from a
 * notification message, from the activation flag, or by copying another instance. State prefers
 * the last received status and otherwise derives one from the registration and enabled flags, and
 * GetHint turns a state into Polish text. Both database methods borrow AGS.SqlConn, unlock it in
 * finally, log any exception and report failure through their return value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Torlafen.Kernel;
using System.Text;

using Shared.Communication3;
using Torlafen.DataTypes;
using FentaTo.Log;

namespace Torlafen.Status
{
  public class SentgeoStatus
   {
    int mVehicleID;
    public bool SentGeoRegistered { get; set; }
    public bool SentGeoEnabled { get; set; }
    /// <summary>
    /// Null until a status has been received or loaded; while it is null, State is computed instead
    /// of read.
    /// </summary>
    public SentGeoStatus? LastKnownStatus { get; set; }

    public SentGeoStatus State
    {
      get
      {
        if (LastKnownStatus.HasValue == false)
          return CalculateInitialStatus();
        return LastKnownStatus.Value;
      }
    }

    /// <summary>
    /// Time of the last received status. The Active and Error hints append it in local time when it
    /// is present.
    /// </summary>
    DateTime? timestamp;

    internal void SetData(MSG_SentGeoStatusNotification msgSentGeo)
    {
      Logs.Log(Logs.LogLevel.Debug, "Set new SentgeoStatus VehicleId:{0}, StatusTime:{1}, Status:{2} ", msgSentGeo.S_VehicleId, msgSentGeo.S_StatusTime, msgSentGeo.S_Status);
      mVehicleID = msgSentGeo.S_VehicleId;
      timestamp = msgSentGeo.S_StatusTime;
      LastKnownStatus = msgSentGeo.Status;
    }

    /// <summary>
    /// Only the enabled flag is stored; the activation time is written to the log and not kept.
    /// </summary>
    internal void SetData(Boolean isActive, DateTime? activationTime)
    {
      Logs.Log(Logs.LogLevel.Trace, "SSS SentgeoStatus.cs  SetData()  activationTime:{0} ", activationTime );
      SentGeoEnabled = isActive;
    }


    /// <summary>
    /// Copies every field from another instance, including the private vehicle id and timestamp.
    /// </summary>
    internal void SetData(SentgeoStatus statusNew)
    {
      this.mVehicleID = statusNew.mVehicleID;
      this.SentGeoEnabled = statusNew.SentGeoEnabled;
      this.SentGeoRegistered = statusNew.SentGeoRegistered;
      this.timestamp = statusNew.timestamp;
      this.LastKnownStatus = statusNew.LastKnownStatus;
    }


    internal string GetHint(SentGeoStatus state)
    {
      switch (state)
      {
        case SentGeoStatus.Waiting:
          return HintWaiting();
        case SentGeoStatus.Active:
          return HintActive();
        case SentGeoStatus.Inactive:
          return HintInactive();
        case SentGeoStatus.Error:
          return HintError();
        // Any other value yields an empty hint.
        default:
          return "";
      }
    }

    string HintWaiting()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("Włączone.\nCzekamy na potwierdzenie danych.\nStatus zmieni się w ciągu godziny od momentu aktywacji.\n");

      return sb.ToString();
    }

    string HintActive()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("Włączone.");
      if (this.timestamp.HasValue)
      {
        sb.AppendFormat("\nOstatnie dane w PUESC: {0}", this.timestamp.Value.ToLocalTime().ToString("dd MMMM HH:mm"));
      }
      return sb.ToString();
    }

    string HintInactive()
    {
      return "Wyłączone.\nWłącz Sent-Geo w kartotece pojazdu.";
    }

    string HintError()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("Włączone.\nBrak danych z ministerstwa. Sprawdź status urządzeń\nw systemie PUESC korzystając z formularza SENT406.\n");

      if (this.timestamp.HasValue)
      {
        sb.AppendFormat("\nOstatnie dane w PUESC: {0}", this.timestamp.Value.ToLocalTime().ToString("dd MMMM HH:mm"));
      }
      return sb.ToString();
    }

    /// <summary>
    /// Reads the vehicle's SentGeoActive flag and the date of its newest audit entry whose
    /// description contains "sent geo" in any letter case. When no vehicle row matches, the outputs
    /// stay false and null and the method still returns true. It returns false only when an
    /// exception was caught.
    /// </summary>
    internal static bool GetSentgeoActivationFromDB(int idMo, out Boolean isActivated, out DateTime? activationDate)
    {
      bool ret = true;
      SqlConnection SqlConn = null;
      isActivated = false;
      activationDate = null;
      try
      {
        SqlConn = AGS.SqlConn;
        SqlCommand sqlCmd = SqlConn.CreateCommand();

        sqlCmd.CommandType = CommandType.Text;
        sqlCmd.CommandText = @"  SELECT veh.SentGeoActive, 
                          (SELECT TOP 1 Date FROM AuditTrail where idmeasureobject = @idMeasureObject and LOWER(description) like '%sent geo%' order by Date desc) as activationTime
                          FROM MOVehicles veh WHERE veh.idMeasureObject = @idMeasureObject";
        sqlCmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = idMo;

        using (SqlDataReader reader = sqlCmd.ExecuteReader())
        {
          if (reader.Read())
          {
            isActivated = !reader.IsDBNull(0) && reader.GetBoolean(0);
            activationDate = !reader.IsDBNull(1) ? (DateTime?)reader.GetDateTime(1) : null;
          }
        }
      }
      catch (Exception ex)
      {
        Logs.Log(Logs.LogLevel.Error, ex);
        ret = false;
      }
      finally
      {
        AGS.SqlConnMgr.Unlock(SqlConn);
      }

      return ret;
    }

    internal static bool Initialize(Dictionary<int, SentgeoStatus> dictionary)
    {
      bool ret = true;
      // The dictionary is cleared first, so after a failure it holds only the rows read before the
      // exception.
      dictionary.Clear();
      SqlConnection SqlConn = null;
      try
      {
        SqlConn = AGS.SqlConn;
        SqlCommand sqlCmd = SqlConn.CreateCommand();

        sqlCmd.CommandType = CommandType.Text;
        StringBuilder sb=new StringBuilder();
        sb.Append("SELECT mv.idMeasureObject, mv.RegisterSentGeo, mv.SentGeoActive, sentgeo.status, sentgeo.dateReceived ");
        sb.Append("FROM MOVehicles mv LEFT JOIN LatestSentGeoStatus sentgeo on mv.idMeasureObject = sentgeo.vehicleId");
        sqlCmd.CommandText = sb.ToString();

        using (SqlDataReader reader = sqlCmd.ExecuteReader())
        {
          while (reader.Read())
          {
            // A null id is stored under -1, and when an id occurs more than once only its first
            // row is kept.
            int idMO = reader.IsDBNull(0) ? -1 : reader.GetInt32(0);
            SentgeoStatus ss = new SentgeoStatus();
            ss.SentGeoRegistered = !reader.IsDBNull(1) && reader.GetBoolean(1);
            ss.SentGeoEnabled = !reader.IsDBNull(2) && reader.GetBoolean(2);
            ss.LastKnownStatus = !reader.IsDBNull(3) ? (SentGeoStatus?)reader.GetInt32(3) : null;
            // A missing date becomes null, so HasValue is false and the hints omit it.
            ss.timestamp = reader.IsDBNull(4) ? (DateTime?)null : reader.GetDateTime(4);
            if (!dictionary.ContainsKey(idMO))
              dictionary.Add(idMO, ss);
          }
        }
       
      }
      catch (Exception ex)
      {
        Logs.Log(Logs.LogLevel.Error, ex);
        ret = false;
      }
      finally
      {
        AGS.SqlConnMgr.Unlock(SqlConn);
      }

      return ret;
    }

    /// <summary>
    /// Without a received status, a vehicle that is not both registered and enabled is Inactive.
    /// One that is both is Error; for example, a registered and enabled vehicle with no row in
    /// LatestSentGeoStatus is Error.
    /// </summary>
    private SentGeoStatus CalculateInitialStatus()
    {
      if (false == SentGeoRegistered || false == SentGeoEnabled)
        return SentGeoStatus.Inactive;
      else
        return SentGeoStatus.Error;
    }
  }

  /// <summary>
  /// Groups the two tachograph slot readings of one unit with their receive time. IdMO stays -1
  /// until it is assigned, and both slots start as new objects.
  /// </summary>
  public class TachoDataPack
  {
    public DateTime RecTime;
    public int IdMO = -1;

    public TachoSlotData Slot1 = new TachoSlotData();
    public TachoSlotData Slot2 = new TachoSlotData();
  }

}
