/*
 * Analyses one fuel level change between two stable levels. Measures are collected, and those
 * lying between the end of the start level and the start of the end level are fed to two FuelLine
 * splitters: one with the move test and one without. Each splitter produces its own list of line
 * segments. Analize runs both lists through the same chain of speed, border, border-value and line
 * filters, and each filter marks the lines it rejects so that later filters skip them.
 * AcceptChange then grades both descriptions and picks the better one. The calls must come in this
 * order: SetLevels, SetParameters, AddMeasure calls, then Analize.
 */
using System;
using System.Collections.Generic;
using Torlafen.FuelAgregationDefs;

namespace Torlafen.ASAgregation
{
  class FuelChange
  {
    private List<FuelLineInfo> mLines;
    private List<FuelLineInfo> mLinesNoMove;
    private List<FuelMeasure> mMeasures;
    private FuelLevelInfo mLevelStart;
    private FuelLevelInfo mLevelEnd;
    /// <summary>
    /// Splitter with the move test left at its default. Its lines feed mLines and the DescWidthMove
    /// grading.
    /// </summary>
    private FuelLine mLineFilter;
    /// <summary>
    /// Splitter with MoveTest turned off. Its lines feed mLinesNoMove and the DescNoMove grading.
    /// </summary>
    private FuelLine mLineFilterNoMove;
    private ChangeDescription mChangeDesc;
    private ChangeDescription mChangeDescNoMove;
    /// <summary>
    /// Held only for callers. Nothing in this class computes it.
    /// </summary>
    private int mChangeID = 0;
    private AcceptFuelChange mAccepted;
    private FuelAlgXMLConfig mConfig = null;
    private double? mLatitude;
    private double? mLongitude;
    /// <summary>
    /// Count of all added measures flagged Work. ChangeAtWork uses it.
    /// </summary>
    private int mPointsAtWork = 0;

    public FuelChange(int lineLen)
    {
      mAccepted = AcceptFuelChange.acfc0;
      mLevelStart = null;
      mLevelEnd = null;
      mConfig = null;
      mChangeID = 0;
      mLatitude = null;
      mLongitude = null;
      mMeasures = new List<FuelMeasure>();
      mLines = new List<FuelLineInfo>();
      mLinesNoMove = new List<FuelLineInfo>();
      mLineFilter = new FuelLine(lineLen);
      mLineFilterNoMove = new FuelLine(lineLen);
      mLineFilterNoMove.MoveTest = false;
      mChangeDesc = new ChangeDescription();
      mChangeDescNoMove = new ChangeDescription();
      mPointsAtWork = 0;
    }
    public void SetLevels(FuelLevelInfo levStart, FuelLevelInfo levEnd)
    {
      mLevelStart = levStart;
      mLevelEnd = levEnd;
      // ChangeVal is derived from the two levels just assigned, so the direction can only be set
      // after they are stored.
      mLineFilter.SetDirection(ChangeVal);
      mLineFilterNoMove.SetDirection(ChangeVal);
    }
    public void SetParameters(FuelAlgXMLConfig config)
    {
      mLineFilter.SetMaxSpeed(config.MainParameters.MaxChangeSpeed);
      mLineFilterNoMove.SetMaxSpeed(config.MainParameters.MaxChangeSpeed);
      mConfig = config;
    }
    /// <summary>
    /// Requires SetLevels first, because the time window comes from the two levels.
    /// </summary>
    public void AddMeasure(FuelMeasure m)
    {
      // Every measure is kept, even outside the window. AvgPeripheralLevels later averages
      // measures on both sides of the kept lines.
      mMeasures.Add(m);
      // The window is inclusive at both ends. A splitter may return a finished line after a
      // measure, and that line is appended in arrival order.
      if (m.Stamp >= mLevelStart.Stop && m.Stamp <= mLevelEnd.Start)
      {
        FuelLineInfo l = mLineFilter.AddMeasure(m);
        if (l != null) mLines.Add(l);
        l = mLineFilterNoMove.AddMeasure(m);
        if (l != null) mLinesNoMove.Add(l);
      }
      if (m.Work) mPointsAtWork++;
    }
    /// <summary>
    /// Returns false when neither splitter produced any line; the descriptions are then left unset.
    /// The filter order matters. The speed filter marks rejects flFilter2. The border pass marks
    /// flFilter3, so the border-value pass only sees lines that survived it, and those it rejects
    /// get flFilter3v. CalcLineFilter then works only on lines still at flFilter1.
    /// </summary>
    public bool Analize()
    {
      //Добавляем последний интервал
      FuelLineInfo l = mLineFilter.GetLast();
      if (l != null) mLines.Add(l);
      l = mLineFilterNoMove.GetLast();
      if (l != null) mLinesNoMove.Add(l);
      if (mLines.Count == 0 && mLinesNoMove.Count==0) return false;
      else
      {
        mAccepted = AcceptFuelChange.acfc0;
        mChangeDesc.AllLines = CalcAllLines(mLines);
        mChangeDescNoMove.AllLines = CalcAllLines(mLinesNoMove);
        mChangeDesc.SpeedFilter = CalcSpeedFilter(mLines);
        mChangeDescNoMove.SpeedFilter = CalcSpeedFilter(mLinesNoMove);
        mChangeDesc.BorderFilter = CalcBorderFilter(mLines, false);
        mChangeDescNoMove.BorderFilter = CalcBorderFilter(mLinesNoMove, false);
        mChangeDesc.BorderValFilter = CalcBorderFilter(mLines, true);
        mChangeDescNoMove.BorderValFilter = CalcBorderFilter(mLinesNoMove, true);
        mChangeDesc.LinesFilter = CalcLineFilter(mLines, true);
        // The move list averages peripheral levels over moving measures too, while the no-move
        // list stops at the first moving measure.
        mChangeDescNoMove.LinesFilter = CalcLineFilter(mLinesNoMove, false);
        mAccepted = AcceptChange(mChangeDesc, mChangeDescNoMove);
        return true;
      }
    }
    /// <summary>
    /// When the grades are equal, the configured MovePriority decides which description is Best.
    /// Otherwise the description with the higher grade becomes Best. Either way, the result is
    /// looked up in AcceptMatrix, indexed by the move grade and then the no-move grade.
    /// </summary>
    private AcceptFuelChange AcceptChange(ChangeDescription changeDesc, ChangeDescription changeNoMove)
    {
      AcceptFuelChange acfcMove = changeDesc.CheckChange(ChangeVal, mConfig.GreadeParameters);
      AcceptFuelChange acfcNoMove = changeNoMove.CheckChange(ChangeVal, mConfig.GreadeParameters);
      AcceptFuelChange res;
      if (acfcNoMove == acfcMove)
      {
        switch (mConfig.GradeSummary.MovePriority)
        {
          case MovePriorityType.mptByAccuracy:
            // Only the no-move description wins, and only when it alone used the peripheral
            // average.
            if (!changeDesc.AvgValue && changeNoMove.AvgValue) changeNoMove.Best = true;
            else
              changeDesc.Best = true;
            break;
          case MovePriorityType.mptByMove:
            // Ties go to the move description.
            if (changeDesc.ValAccuracy <= changeNoMove.ValAccuracy) changeDesc.Best = true;
            else changeNoMove.Best = true;
            break;
          case MovePriorityType.mptByStable:
            // The move description wins only when it alone used the peripheral average.
            if (changeDesc.AvgValue && !changeNoMove.AvgValue) changeDesc.Best = true;
            else changeNoMove.Best = true;
            break;
        } //switch mConfig.GradeSummary.MovePriority
        res = mConfig.GradeSummary.AcceptMatrix[(int)acfcMove, (int)acfcNoMove];
      }
      else //acfcNoMove != acfcMove
      {
        switch (acfcMove)
        {
          case AcceptFuelChange.acfc0:
            changeNoMove.Best = true;
            res = mConfig.GradeSummary.AcceptMatrix[(int)acfcMove, (int)acfcNoMove];
            break;
          case AcceptFuelChange.acfc1:
            if (acfcNoMove != AcceptFuelChange.acfc0) changeNoMove.Best = true;
            else changeDesc.Best = true;
            res = mConfig.GradeSummary.AcceptMatrix[(int)acfcMove, (int)acfcNoMove];
            break;
          case AcceptFuelChange.acfc2:
            if (acfcNoMove == AcceptFuelChange.acfc4 || acfcNoMove == AcceptFuelChange.acfc3) changeNoMove.Best = true;
            else
              changeDesc.Best = true;
            res = mConfig.GradeSummary.AcceptMatrix[(int)acfcMove, (int)acfcNoMove];
            break;
          case AcceptFuelChange.acfc3:
            if (acfcNoMove == AcceptFuelChange.acfc4) changeNoMove.Best = true;
            else changeDesc.Best = true;
            res = mConfig.GradeSummary.AcceptMatrix[(int)acfcMove, (int)acfcNoMove];
            break;
          case AcceptFuelChange.acfc4:
            changeDesc.Best = true;
            res = mConfig.GradeSummary.AcceptMatrix[(int)acfcMove, (int)acfcNoMove];
            break;
          // Any grade value outside acfc0..acfc4 ends the analysis with an exception.
          default:
            {
              throw new Exception("FuelAgregation: Not all paths was implemented");
            }
        }//switch(acfcMove)
      }//else!=
      return res;
    }
    /// <summary>
    /// Sums every line, with no filtering. This is the baseline that the filtered totals are
    /// compared against.
    /// </summary>
    private ChangeLinesVal CalcAllLines(List<FuelLineInfo> lines)
    {
      ChangeLinesVal allLinesVal = new ChangeLinesVal();
      foreach (FuelLineInfo l in lines)
      {
        if (allLinesVal.Start == null) allLinesVal.Start = l.Start;
        allLinesVal.ChangeTime += l.Stop - l.Start;
        allLinesVal.ChangeVal += l.ChangeVal;
        allLinesVal.Stop = l.Stop;
        allLinesVal.LinesCnt++;
      }
      // Example: the lines sum to 36 against a level change of 40, so ValueAcc is 0.9. Lines that
      // cover 300 s of a 600 s gap give a TimeAcc of 0.5.
      allLinesVal.ValueAcc = allLinesVal.ChangeVal / ChangeVal;
      allLinesVal.TimeAcc = (float)(allLinesVal.ChangeTime.TotalSeconds / (Stop - Start).TotalSeconds);
      return allLinesVal;
    }
    /// <summary>
    /// Keeps lines whose absolute speed lies within [minSpeed, MaxChangeSpeed]. Rejected lines add
    /// to DiscardValue. MaxDiscardValue keeps the signed value of the largest rejected line by
    /// magnitude.
    /// </summary>
    private ChangeLinesVal CalcSpeedFilter(List<FuelLineInfo> lines)
    {
      ChangeLinesVal speedFilterVal = new ChangeLinesVal();
      for (int i = 0; i < lines.Count; i++)
      {
        FuelLineInfo l = lines[i];
        // The cavity threshold replaces MinChangeSpeed only for a falling line, when a work
        // parameter is configured and the whole change did not happen mostly at work.
        int minSpeed = mConfig.MainParameters.MinChangeSpeed;
        if (mConfig.MainParameters.WorkFilter.WorkParamId != 0
          && ChangeAtWork == false && l.ChangeVal < 0)
        {
          //Убавление топлива при простое (кавитация)
          minSpeed = mConfig.MainParameters.CavityMinSpeed;
        }
        if (Math.Abs(l.Speed) >= minSpeed &&
          Math.Abs(l.Speed) <= mConfig.MainParameters.MaxChangeSpeed)
        {
          if (speedFilterVal.Start == null) speedFilterVal.Start = l.Start;
          speedFilterVal.ChangeTime += l.Stop - l.Start;
          speedFilterVal.ChangeVal += l.ChangeVal;
          speedFilterVal.Stop = l.Stop;
          speedFilterVal.LinesCnt++;
        }
        else
        {
          if (Math.Abs(l.ChangeVal) > Math.Abs(speedFilterVal.MaxDiscardValue)) speedFilterVal.MaxDiscardValue = l.ChangeVal;
          speedFilterVal.DiscardValue += l.ChangeVal;
          l.Filters = FuelLineFilter.flFilter2;
        }
      } //for (int i = 0; i < lines.Count; i++)
      speedFilterVal.ValueAcc = speedFilterVal.ChangeVal / ChangeVal;
      speedFilterVal.TimeAcc = (float)(speedFilterVal.ChangeTime.TotalSeconds / (Stop - Start).TotalSeconds);
      return speedFilterVal;
    }
    /// <summary>
    /// With checkBorderVal false this is the first border pass. With true it runs again over the
    /// survivors of the first pass, so the two passes nest.
    /// </summary>
    private ChangeLinesVal CalcBorderFilter(List<FuelLineInfo> lines, bool checkBorderVal)
    {
      ChangeLinesVal borderFilterVal = new ChangeLinesVal();
      for (int i = 0; i < lines.Count; i++)
      {
        FuelLineInfo l = lines[i];
        if (l.Filters == FuelLineFilter.flFilter1)
        {
          if (l.InRange(StartLevel, StopLevel, checkBorderVal, 
            mConfig.AdvancedParameters.BorderTestRange))
          {
            if (borderFilterVal.Start == null) borderFilterVal.Start = l.Start;
            borderFilterVal.ChangeTime += l.Stop - l.Start;
            borderFilterVal.ChangeVal += l.ChangeVal;
            borderFilterVal.Stop = l.Stop;
            borderFilterVal.LinesCnt++;
          }
          else
          {
            if (Math.Abs(l.ChangeVal) > Math.Abs(borderFilterVal.MaxDiscardValue)) borderFilterVal.MaxDiscardValue = l.ChangeVal;
            borderFilterVal.DiscardValue += l.ChangeVal;
            if (!checkBorderVal) l.Filters = FuelLineFilter.flFilter3;
            else
              l.Filters = FuelLineFilter.flFilter3v;
          }
        }
      }
      borderFilterVal.ValueAcc = borderFilterVal.ChangeVal / ChangeVal;
      borderFilterVal.TimeAcc = (float)(borderFilterVal.ChangeTime.TotalSeconds / (Stop - Start).TotalSeconds);
      return borderFilterVal;
    }
    /// <summary>
    /// Keeps lines whose MovePercent is at most 1 and marks the others flFilter5, by the same
    /// accumulation pattern as the other filters.
    /// </summary>
    private ChangeLinesVal CalcMoveFilter(List<FuelLineInfo> lines)
    {
      ChangeLinesVal moveFilterVal = new ChangeLinesVal();
      for (int i = 0; i < lines.Count; i++)
      {
        FuelLineInfo l = lines[i];
        if (l.Filters == FuelLineFilter.flFilter1)
        {
          if (l.MovePercent <= 1)
          {
            if (moveFilterVal.Start == null) moveFilterVal.Start = l.Start;
            moveFilterVal.ChangeTime += l.Stop - l.Start;
            moveFilterVal.ChangeVal += l.ChangeVal;
            moveFilterVal.Stop = l.Stop;
            moveFilterVal.LinesCnt++;
          }
          else
          {
            if (Math.Abs(l.ChangeVal) > Math.Abs(moveFilterVal.MaxDiscardValue)) moveFilterVal.MaxDiscardValue = l.ChangeVal;
            moveFilterVal.DiscardValue += l.ChangeVal;
            l.Filters = FuelLineFilter.flFilter5;
          }
        }
      }
      moveFilterVal.ValueAcc = moveFilterVal.ChangeVal / ChangeVal;
      moveFilterVal.TimeAcc = (float)(moveFilterVal.ChangeTime.TotalSeconds / (Stop - Start).TotalSeconds);
      return moveFilterVal;
    }
    /// <summary>
    /// Unlike the other filters, the value is summed from each line's level difference rather than
    /// its ChangeVal. When AvgPeripheral is on, a positive peripheral average replaces that sum and
    /// sets AvgValue, which AcceptChange compares.
    /// </summary>
    private ChangeLinesVal CalcLineFilter(List<FuelLineInfo> lines, bool withMove)
    {
      List<FuelLineInfo> l4Filter = new List<FuelLineInfo>();
      foreach (FuelLineInfo l in lines)
        if (l.Filters == FuelLineFilter.flFilter1) l4Filter.Add(l);
      // Marks lines in place. The loop below reads those marks to sort kept and discarded lines.
      FilterLines(l4Filter);
      ChangeLinesVal lineFilterVal = new ChangeLinesVal();
      foreach (FuelLineInfo lf in l4Filter)
      {
        FuelLineInfo l = lf;
        if (l.Filters == FuelLineFilter.flFilter1)
        {
          if (lineFilterVal.Start == null) lineFilterVal.Start = l.Start;
          lineFilterVal.ChangeTime += l.Stop - l.Start;
          lineFilterVal.ChangeVal += l.StopLevel - l.StartLevel;
          lineFilterVal.Stop = l.Stop;
          lineFilterVal.LinesCnt++;
        }
        else if (l.Filters == FuelLineFilter.flFilter4)
        {
          if (Math.Abs(l.ChangeVal) > Math.Abs(lineFilterVal.MaxDiscardValue)) lineFilterVal.MaxDiscardValue = l.ChangeVal;
          lineFilterVal.DiscardValue += l.ChangeVal;
        }
      } //foreach (FuelLineInfo l in lines)
      if (mConfig.MainParameters.AvgPeripheral && lineFilterVal.Start != null)
      {
        float avgPeriph = AvgPeripheralLevels(lineFilterVal.Start.Value,
          lineFilterVal.Stop.Value, withMove);
        // Only a positive average replaces the sum. A zero result, which also signals failure,
        // leaves the summed value.
        if (avgPeriph > 0)
        {
          lineFilterVal.ChangeVal = avgPeriph;
          lineFilterVal.AvgValue = true;
        }
      }
      lineFilterVal.ValueAcc = lineFilterVal.ChangeVal / ChangeVal;
      lineFilterVal.TimeAcc = (float)(lineFilterVal.ChangeTime.TotalSeconds / (Stop - Start).TotalSeconds);
      return lineFilterVal;
    }
    /// <summary>
    /// Starts from the line with the largest level span and grows a level range outward from it,
    /// first forward and then backward. A line is marked flFilter4 when its overlap with the
    /// current range, taken as a fraction of its own span, exceeds CommonValue. It is also marked
    /// when it lies more than BreakCount positions from the last kept line. A kept line widens the
    /// range. Example: the largest line runs 10→30 and the next runs 28→35. The overlap is 2 of 7,
    /// or 0.29, so with CommonValue 0.5 the next line is kept and the range becomes [10,35].
    /// </summary>
    private void FilterLines(List<FuelLineInfo> lines)
    {
      if (lines.Count < 2) return;
      float maxVal = 0;
      // If every line has a zero level change, maxPos stays -1 and the lines are left untouched.
      int maxPos = -1;
      for (int i = 0; i < lines.Count; i++)
      {
        FuelLineInfo l = lines[i];
        if (Math.Abs(l.StopLevel - l.StartLevel) > maxVal)
        {
          maxVal = Math.Abs(l.StopLevel - l.StartLevel);
          maxPos = i;
        }
      }
      if (maxPos < 0) return;
      FuelLineInfo max = lines[maxPos];
      float min_R, max_R;
      if (max.StopLevel > max.StartLevel)
      {
        min_R = max.StartLevel;
        max_R = max.StopLevel;
      }
      else
      {
        min_R = max.StopLevel;
        max_R = max.StartLevel;
      }
      float min_N, max_N;
      int pos = maxPos;
      for (int i = maxPos + 1; i < lines.Count; i++)
      {
        FuelLineInfo l = lines[i];
        if (l.StopLevel > l.StartLevel)
        {
          min_N = l.StartLevel;
          max_N = l.StopLevel;
        }
        else
        {
          min_N = l.StopLevel;
          max_N = l.StartLevel;
        }
        float resLen = Part.SharedPart(min_R, max_R, min_N, max_N);
        if (resLen / (max_N - min_N) > mConfig.AdvancedParameters.CommonValue
          || Math.Abs(pos - i) > mConfig.AdvancedParameters.BreakCount)
        {
          l.Filters = FuelLineFilter.flFilter4;
        }
        else
        {
          if (max_N > max_R) max_R = max_N;
          if (min_N < min_R) min_R = min_N;
          pos = i;
        }
      }
      // Only the position is reset here. The backward pass starts from the range already widened
      // by the forward pass.
      pos = maxPos;
      for (int i = maxPos - 1; i >= 0; i--)
      {
        FuelLineInfo l = lines[i];
        if (l.StopLevel > l.StartLevel)
        {
          min_N = l.StartLevel;
          max_N = l.StopLevel;
        }
        else
        {
          min_N = l.StopLevel;
          max_N = l.StartLevel;
        }
        float resLen = Part.SharedPart(min_R, max_R, min_N, max_N);
        if (resLen / (max_N - min_N) > mConfig.AdvancedParameters.CommonValue
          || Math.Abs(pos - i) > mConfig.AdvancedParameters.BreakCount)
        {
          l.Filters = FuelLineFilter.flFilter4;
        }
        else
        {
          if (max_N > max_R) max_R = max_N;
          if (min_N < min_R) min_R = min_N;
          pos = i;
        }
      }
    }
    /// <summary>
    /// Averages up to LevelSize measures going back from the first kept line's start, and up to
    /// LevelSize going forward from its stop, then returns their difference. Both sides need at
    /// least LevelSize/2 measures, with integer division, so a LevelSize of 5 needs 2. Both spreads
    /// must also be within twice LevelAccuracy. Otherwise the result is 0.
    /// </summary>
    private float AvgPeripheralLevels(DateTime start, DateTime stop, bool withMove)
    {
      int pos = -1;
      for (int i = 0; i < mMeasures.Count; i++)
      {
        if (mMeasures[i].Stamp == start)
        {
          pos = i;
          break;
        }
      }
      // If no measure has exactly the start stamp, pos stays -1 and the result is 0.
      if (pos < 0) return 0;
      ShortAverage avgStart = new ShortAverage(mConfig.MainParameters.LevelSize);
      for (int i = pos; i >= 0; i--)
      {
        // Unless withMove is set, the backward walk ends at the first moving measure.
        if (!mMeasures[i].Move || withMove)
        {
          avgStart.Add(mMeasures[i]);
          if (avgStart.Count == mConfig.MainParameters.LevelSize)
          {
            break;
          }
        }
        else break;
      }
      ShortAverage avgStop = new ShortAverage(mConfig.MainParameters.LevelSize);
      for (int i = pos; i < mMeasures.Count; i++)
      {
        // The forward walk starts at the start measure and skips everything before the stop stamp.
        if (mMeasures[i].Stamp < stop) continue;
        if (!mMeasures[i].Move || withMove)
        {
          avgStop.Add(mMeasures[i]);
          if (avgStop.Count == mConfig.MainParameters.LevelSize)
          {
            break;
          }
        }
        else break;
      }
      float levSigma = mConfig.MainParameters.LevelAccuracy * 2;
      if (avgStart.Count >= (int)(mConfig.MainParameters.LevelSize / 2)
        && avgStop.Count >= (int)(mConfig.MainParameters.LevelSize / 2))
      {
        if (avgStart.Delta <= levSigma && avgStop.Delta <= levSigma)
          return avgStop.Average - avgStart.Average;
        return 0;
      }
      else return 0;
    }
    public DateTime Start { get { return mLevelStart.Stop; } }
    public DateTime Stop { get { return mLevelEnd.Start; } }
    public float ChangeVal { get { return mLevelEnd.Average - mLevelStart.Average; } }
    public int PointsCnt { get { return mMeasures.Count; } }
    public float StartLevel { get { return mLevelStart.Average; } }
    public float StopLevel { get { return mLevelEnd.Average; } }
    public AcceptFuelChange Accepted { get { return mAccepted; } }
    public FuelLevelInfo LevelStart { get { return mLevelStart; } }
    public FuelLevelInfo LevelEnd { get { return mLevelEnd; } }
    public int ChangeID { get { return mChangeID; } set { mChangeID = value; } }
    public double? Latitude { get { return mLatitude; } set { mLatitude = value; } }
    public double? Longitude { get { return mLongitude; } set { mLongitude = value; } }
    public List<FuelLineInfo> Lines { get { return mLines; } }
    public List<FuelLineInfo> LinesNoMove { get { return mLinesNoMove; } }
    public ChangeDescription DescWidthMove { get { return mChangeDesc; } }
    public ChangeDescription DescNoMove { get { return mChangeDescNoMove; } }
    /// <summary>
    /// True when more than WorkTime of all collected measures were flagged Work. Example: 30 of 100
    /// gives 0.3. Without configuration the result is false.
    /// </summary>
    public bool ChangeAtWork
    {
      get
      {
        if (mConfig != null)
        {
          return (float)mPointsAtWork / (float)mMeasures.Count > mConfig.MainParameters.WorkFilter.WorkTime;
        }
        else return false;
      }
    }
  }
}
