/*
 * Holds the in-memory records of a fuel analysis: changes between level plateaus, the plateaus
 * themselves, lines, change descriptions and the progress object. FuelChange can also load the raw
 * fuel samples around itself. The first GetPoints call loads a window around the change, and later
 * calls only widen it, with mBoundStart and mBoundStop marking the span held in FuelData.
 * GetDataRange queries ValuesFuel joined to optional move, voltage and work tables, then
 * GetBinaryData overlays binary move and work intervals. The derived values read LevelStart and
 * LevelStop, so those must be attached before use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Torlafen.Kernel;
using System.Data.SqlClient;
using FentaTo.Log;
using Torlafen.LangTools;
using Torlafen.DBTools;
using Torlafen.FuelAgregationDefs;
using Torlafen.DataTypes;

namespace Torlafen.Service
{
  #region Structures

  /// <summary>
  /// Ordered by Start through CompareTo. An ID of 0 marks a change that has no database row.
  /// </summary>
  internal class FuelChange : IComparable
  {
    public int ID;
    public int AggregationID;
    public int MeasureObjID;
    public int FuelID;
    public int LevelStartID;
    public int LevelStopID;
    public List<FuelLine> Lines;
    /// <summary>
    /// Null only for changes that Join creates without a stored row.
    /// </summary>
    public AcceptFuelChange? Grade;
    public FuelChangeDesc DescWidthMove;
    public FuelChangeDesc DescNoMove;
    public FuelLevel LevelStart;
    public FuelLevel LevelStop;
    /// <summary>
    /// ChangeVal per minute across the gap between the two plateaus. For example, a change of 30
    /// over 600 seconds gives 30 / 600 * 60 = 3. The result is negative for a drop.
    /// </summary>
    public float Speed
    {
      get
      {
        TimeSpan span = LevelStop.Start - LevelStart.Stop;
        return (ChangeVal / (float)span.TotalSeconds * 60f);// l/minute
      }
    }
    public DateTime Start
    {
      get { return LevelStart.Stop; }
    }
    public DateTime Stop
    {
      get { return LevelStop.Start; }
    }
    public TimeSpan TimeElapsed
    {
      get { return Stop - Start; }
    }
    /// <summary>
    /// Positive when the later plateau is higher and negative when it is lower.
    /// </summary>
    public float ChangeVal
    {
      get { return LevelStop.Average - LevelStart.Average; }
    }
    /// <summary>
    /// Returns 0 unless both descriptions are loaded. Only DescWidthMove.Best decides the choice:
    /// when it is set, the width-move value is used, otherwise the no-move value.
    /// </summary>
    public float AlgConfirmVal
    {
      get { return (DescNoMove != null && DescWidthMove != null) ? (DescWidthMove.Best ? DescWidthMove.ChangeVal : DescNoMove.ChangeVal) : 0; }
    }
    public byte AlgVer;
    public List<FuelPoint> FuelData;
    DateTime mBoundStart;
    DateTime mBoundStop;

    public FuelChange()
    {
    }

    /// <summary>
    /// Uses the same choice as AlgConfirmVal, so the value written here is the one that property
    /// then returns. Does nothing if either description is missing.
    /// </summary>
    public void SetNewValue(float newValue)
    {
      if (DescNoMove != null && DescWidthMove != null)
      {
        if (DescWidthMove.Best)
        {
          DescWidthMove.ChangeVal = newValue;
        }
        else
        {
          DescNoMove.ChangeVal = newValue;
        }
      }
    }

    /// <summary>
    /// bounds is in hours. An empty FuelData triggers a full load, and an existing one is only
    /// extended. Returns false when a database read fails.
    /// </summary>
    public bool GetPoints(int bounds, FuelAlgXMLConfig algParams)
    {
      if (FuelData == null)
      {
        FuelData = new List<FuelPoint>();
      }
      return (FuelData == null || FuelData.Count == 0) ? GetAllData(bounds, algParams) : GetBoundsData(bounds, algParams);
    }

    private bool GetAllData(int bounds, FuelAlgXMLConfig algParams)
    {
      // The window starts bounds+1 hours before the change and ends bounds hours after it. For
      // example, with bounds 2 and a change from 10:00 to 10:30, it runs from 07:00 to 12:30.
      DateTime start = LevelStart.Stop - TimeSpan.FromHours(bounds + 1);
      DateTime stop = LevelStop.Start + TimeSpan.FromHours(bounds);
      FuelData = GetDataRange(start, stop, algParams);
      if (FuelData == null)
      {
        return false;
      }
      mBoundStart = start;
      mBoundStop = stop;
      return true;
    }

    /// <summary>
    /// Fetches only the part of the new window outside the held span. It prepends the earlier part
    /// and appends the later part so the points stay in time order. The held span only grows, never
    /// shrinks.
    /// </summary>
    private bool GetBoundsData(int bounds, FuelAlgXMLConfig algParams)
    {
      DateTime start = LevelStart.Stop - TimeSpan.FromHours(bounds + 1);
      DateTime stop = LevelStop.Start + TimeSpan.FromHours(bounds);

      if (start < mBoundStart)
      {
        List<FuelPoint> pStart = GetDataRange(start, mBoundStart, algParams);
        if (pStart == null)
        {
          return false;
        }
        pStart.AddRange(FuelData);
        FuelData = pStart;
        mBoundStart = start;
      }
      if (stop > mBoundStop)
      {
        List<FuelPoint> pStop = GetDataRange(mBoundStop, stop, algParams);
        if (pStop == null)
        {
          return false;
        }
        FuelData.AddRange(pStop);
        mBoundStop = stop;
      }
      return true;
    }
    /// <summary>
    /// The SELECT lists time and value, then optional move, voltage and work columns in that order.
    /// The read loop walks them with a running index under the same three conditions, so both
    /// places must change together. GPS sources join on measure object and take speed, and other
    /// sources join on parameter id and take value. Binary move and work sources stay out of the
    /// SQL. Returns null on SqlException.
    /// </summary>
    private List<FuelPoint> GetDataRange(DateTime start, DateTime stop, FuelAlgXMLConfig algParams)
    {
      MoveFilter moveFilter = algParams.MainParameters.MoveFilter;
      PowerFilter powerFilter = algParams.MainParameters.PowerFilter;
      WorkFilter workFilter = algParams.MainParameters.WorkFilter;

      List<FuelPoint> points = new List<FuelPoint>();
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append("SELECT f.time, f.value");
        //Запрос Движения
        if (moveFilter.MoveParamId != 0 && (!moveFilter.MoveBinary))
        {
          if (moveFilter.ParamType == ParamTypes.GPS)
          {
            stmt.Append(", m.speed");
          }
          else
          {
            stmt.Append(", m.value");
          }
        }
        if (powerFilter.VoltageId != 0)
        {
          stmt.Append(", p.value");
        }
        //Запрос Работа
        if (workFilter.WorkParamId != 0 && !workFilter.WorkBinary)
        {
          if (workFilter.ParamType == ParamTypes.GPS)
          {
            stmt.Append(", w.speed");
          }
          else
          {
            stmt.Append(", w.value");
          }
        }
        stmt.Append(" FROM ValuesFuel f");
        //Присоединение таблицы Движения
        if (moveFilter.MoveParamId != 0 && !moveFilter.MoveBinary)
        {
          if (moveFilter.ParamType == ParamTypes.GPS)
          {
            stmt.AppendFormat(" LEFT JOIN {0} m ON (m.time = f.time AND m.idMeasureObject = {1})", GetTable(moveFilter.ParamType), MeasureObjID);
          }
          else
          {
            stmt.AppendFormat(" LEFT JOIN {0} m ON (m.time = f.time AND m.IdParameter = {1})", GetTable(moveFilter.ParamType), moveFilter.MoveParamId);
          }
        }
        //Присоединение таблицы Напряжения
        if (powerFilter.VoltageId != 0)
        {
          stmt.AppendFormat(" LEFT JOIN ValuesVoltage p ON (p.time = f.time AND p.IdParameter = {0})", powerFilter.VoltageId);
        }
        //Присоединение таблицы Работа
        if (workFilter.WorkParamId != 0 && !workFilter.WorkBinary)
        {
          if (workFilter.ParamType == ParamTypes.GPS)
          {
            stmt.AppendFormat(" LEFT JOIN {0} w ON (w.time = f.time AND w.idMeasureObject = {1})", GetTable(workFilter.ParamType), MeasureObjID);
          }
          else
          {
            stmt.AppendFormat(" LEFT JOIN {0} w ON (w.time = f.time AND w.IdParameter = {1})", GetTable(workFilter.ParamType), workFilter.WorkParamId);
          }
        }
        //Ограничения
        stmt.Append(" WHERE f.idParameter = @idFuel ");
        stmt.Append("   AND f.time >= @start ");
        stmt.Append("   AND f.time <= @stop ");
        stmt.Append(" ORDER BY f.time ");

        stmt.AddParameter("@idFuel", SqlDbType.Int, FuelID);
        stmt.AddParameter("@start", SqlDbType.DateTime, start);
        stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
        stmt.PrepareQuery();
        stmt.Execute();
        while (stmt.Read())
        {
          FuelPoint p = new FuelPoint();
          p.Time = stmt.GetDateTime(0);
          p.Fuel = stmt.GetFloat(1);
          // Index of the next optional column. It advances only for columns the SELECT actually
          // added.
          int i = 2;
          if (moveFilter.MoveParamId != 0 && !moveFilter.MoveBinary)
          {
            // A missing joined row leaves the field at its default.
            if (!stmt.IsNull(i))
            {
              p.Move = stmt.GetFloat(i);
            }
            i++;
          }
          if (powerFilter.VoltageId != 0)
          {
            if (!stmt.IsNull(i))
            {
              p.Power = stmt.GetFloat(i);
            }
            i++;
          }
          if (workFilter.WorkParamId != 0 && !workFilter.WorkBinary)
          {
            if (!stmt.IsNull(i))
            {
              p.Work = stmt.GetFloat(i);
            }
          }
          points.Add(p);
        }
        stmt.Close();
      }
      catch (SqlException e)
      {
        if (stmt != null)
        {
          if (stmt != null)
              stmt.Close();
        }
        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return null;
      }
      finally
      {
        if (stmt != null)
        {
          stmt.Close();
        }
      }
      // Binary overlays run after the fuel rows are read. A failure there also makes the whole
      // range null.
      if (!GetBinaryData(points, start, stop, algParams))
      {
        return null;
      }
      return points;
    }
    /// <summary>
    /// Both the points and the intervals are in time order. idx keeps the position where the scan
    /// passed the previous interval's end, so each interval resumes from there instead of from the
    /// start. Points inside an interval get its value, and points between intervals are left
    /// unchanged.
    /// </summary>
    private bool GetBinaryData(List<FuelPoint> points, DateTime start, DateTime stop, FuelAlgXMLConfig algParams)
    {
      MoveFilter moveFilter = algParams.MainParameters.MoveFilter;
      WorkFilter workFilter = algParams.MainParameters.WorkFilter;
      if (moveFilter.MoveParamId != 0 && moveFilter.MoveBinary)
      {
        List<ValuesBinary> binary = GetBinary(start, stop, moveFilter.MoveParamId);
        if (binary == null)
        {
          return false;
        }
        int idx = 0;
        foreach (ValuesBinary bv in binary)
        {
          for (int i = idx; i < points.Count; i++)
          {
            FuelPoint p = points[i];
            if (p.Time >= bv.Start && p.Time <= bv.Stop)
            {
              p.Move = bv.Value ? 18 : 0;
            }
            else
            {
              // The first point past this interval's end stops the scan for it and becomes the
              // resume point for the next interval.
              if (p.Time > bv.Stop)
              {
                idx = i;
                break;
              }
            }
          }
        }
      }
      if (workFilter.WorkParamId != 0 && (workFilter.WorkBinary))
      {
        List<ValuesBinary> binary = GetBinary(start, stop, workFilter.WorkParamId);
        if (binary == null)
        {
          return false;
        }
        int idx = 0;
        foreach (ValuesBinary bv in binary)
        {
          for (int i = idx; i < points.Count; i++)
          {
            FuelPoint p = points[i];
            if (p.Time >= bv.Start && p.Time <= bv.Stop)
            {
              p.Work = bv.Value ? 12 : 0;
            }
            else
            {
              if (p.Time > bv.Stop)
              {
                idx = i;
                break;
              }
            }
          }
        }
      }
      return true;
    }
    /// <summary>
    /// Selects intervals that overlap the window, inclusive at both ends. For example, an interval
    /// from 06:00 to 07:30 overlaps a window starting at 07:00 because its stopTime is at or after
    /// the window start.
    /// </summary>
    private List<ValuesBinary> GetBinary(DateTime start, DateTime stop, int idParam)
    {
      List<ValuesBinary> values = new List<ValuesBinary>();
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append("SELECT startTime, stopTime, value ");
        stmt.Append("  FROM ValuesBinary ");
        stmt.Append(" WHERE idParameter = @idParam ");
        stmt.Append("   AND stopTime >= @start ");
        stmt.Append("   AND startTime <= @stop ");
        stmt.Append(" ORDER BY startTime ");

        stmt.AddParameter("@idParam", SqlDbType.Int, idParam);
        stmt.AddParameter("@start", SqlDbType.DateTime, start);
        stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
        stmt.PrepareQuery();
        stmt.Execute();
        while (stmt.Read())
        {
          ValuesBinary bv = new ValuesBinary();
          bv.Start = stmt.GetDateTime(0);
          bv.Stop = stmt.GetDateTime(1);
          bv.Value = stmt.GetBoolean(2);
          values.Add(bv);
        }
        stmt.Close();
      }
      catch (SqlException e)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return null;
      }
      finally
      {
        if (stmt != null)
        {
          stmt.Close();
        }
      }
      return values;
    }
    /// <summary>
    /// Maps a parameter type to the table holding its values. Types not listed give an empty
    /// string.
    /// </summary>
    string GetTable(ParamTypes type)
    {
      switch (type)
      {
        case ParamTypes.Analog:
        case ParamTypes.Angle:
          return "ValuesAnalog";
        case ParamTypes.AmbientTemperature:
          return "ValuesElectricCurrent";
        case ParamTypes.Frequency:
          return "ValuesRotation";
        case ParamTypes.Humidity:
          return "ValuesHumidity";
        case ParamTypes.Input:
        case ParamTypes.Relay:
        case ParamTypes.ModuleBinary:
          return "ValuesBinary";
        case ParamTypes.Move:
          return "ValuesMove";
        case ParamTypes.Pressure:
          return "ValuesPressure";
        case ParamTypes.GPS:
          return "ValuesGPS";
        case ParamTypes.Temperature:
          return "ValuesTemperature";
        case ParamTypes.Voltage:
          return "ValuesVoltage";
      };
      return "";
    }
    #region Comparer

    /// <summary>
    /// The cast throws InvalidCastException for anything that is not a FuelChange.
    /// </summary>
    public int CompareTo(object obj)
    {
      FuelChange ch = (FuelChange)obj;
      return this.Start.CompareTo(ch.Start);
    }
    #endregion
  }

  /// <summary>
  /// One plateau row of FuelLevels. Average is the level that FuelChange compares.
  /// </summary>
  internal class FuelLevel
  {
    public int IdLevel;
    public DateTime Start;
    public DateTime Stop;
    public float Average;
    public double Delta;
    public int PointCnt;
    public bool Analized;
    public FuelLevel() { }
  }

  internal class FuelLine
  {
    public int IdFuelLine;
    public DateTime Start;
    public DateTime Stop;
    public float StartVal;
    public float StopVal;
    public FuelLineFilter Filter;
    /// <summary>
    /// Value change per minute over the line's duration. For example, going from 100 to 94 over 3
    /// minutes gives -2.
    /// </summary>
    public float Speed
    {
      get
      {
        TimeSpan duration = Stop - Start;
        return (float)((StopVal - StartVal) / duration.TotalSeconds * 60);  // л/минуту
      }
    }
    public float Value
    {
      get { return StopVal - StartVal; }
    }
    public int PointCnt;
    public bool Move;
    public TimeSpan TimeElapsed
    {
      get { return Stop - Start; }
    }
  }
  internal class FuelChangeDesc
  {
    public int IdFuelChangeDesc;
    public float ChangeVal;
    public float ALR;
    public float SD;
    public bool Best;
    public bool Move;
    public DateTime? Start;
    public DateTime? Stop;
    public AcceptFuelChange Grade;
    /// <summary>
    /// Zero unless both ends are known.
    /// </summary>
    public TimeSpan ChangeTime
    {
      get
      {
        return (Start.HasValue && Stop.HasValue) ? (Stop.Value - Start.Value) : TimeSpan.Zero;
      }
    }
  }

  /// <summary>
  /// Progress payload passed to ReportProgress. Error is set when a load step fails.
  /// </summary>
  internal class FuelAnalizeResult
  {
    public bool Error;
    public int Count;
    public string Format = "";
    public bool ShowProgress = true;
    public FuelAnalizeResult() { }
    public override string ToString()
    {
      // Count is substituted into Format's {0} placeholder. When ShowProgress is off, Format is
      // returned unchanged.
      if (ShowProgress)
      {
        return string.Format(Format, Count);
      }
      return Format;
    }
  }
  #endregion
}
