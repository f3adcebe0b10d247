/*
 * Decides, message by message, whether one analog measurement stays outside its configured limits
 * long enough to raise an alert. SetParams reads the value selector, limits, grace period and
 * control mode from an XML Params element, and it must run first, because IsConfigured rejects an
 * object with no limits or no selector. Check takes at most one value from each measurement
 * message and counts consecutive out-of-limit readings in mCnt. Once the count reaches the grace
 * period, it records the alert start, the first reading of the run and the location. Any in-limit
 * reading or rejected time ends the run, and Reset clears the run counters together with the base
 * state.
 */
using System;
using System.Xml;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
	/// <summary>
	/// Check updates the inherited alert fields (mAlertStart, mAlertStop, mStartLoc, mStopLoc,
	/// mValues) and keeps its own run state below between calls.
	/// </summary>
	class AnalogAlarmParams : AlertParams
	{
		// Parameters:
		int mMeasCnt = 0;

		// Live:
		int mCnt = 0;
		/// <summary>
		/// Time and value of the first out-of-limit reading in the current run; they become the
		/// stored ParamState, so the reported time is when the run began, not when the grace period
		/// was reached.
		/// </summary>
		DateTime? mValueStart = null;
		double mValue = 0;
		
		/// <summary>
		/// An exact parameter ID match wins; otherwise a value of type mIdParamType is used,
		/// narrowed by mIdParamSubtype when that is nonzero.
		/// </summary>
		int mIdParameter = 0;
		int mIdParamType = 0;
		int mIdParamSubtype = 0;
		/// <summary>
		/// Null means that side is not checked; SetParams sets these from min_value and max_value
		/// and then may clear one according to control_value.
		/// </summary>
		double? mMinValue = null;
		double? mMaxValue = null;
		
		public AnalogAlarmParams()
		{
		}
		
		/// <summary>
		/// Returns true when the grace period is met on this message, or when no usable value was
		/// found while an alert is already running.
		/// </summary>
		public override bool Check(AlertMessage msg)
		{
            if (!IsConfigured()) return false;
            
			if (msg.Type != AlertMessageTypes.MOParams) return false;
			MeasureParamsMessage m = (MeasureParamsMessage)msg;

            ParamValueBase val = null;
            Location loc = null;
            
            // A type match is taken only if it is the sole one; a second type match sets val to
            // null and stops the scan, and the message is then handled as one without the value.
            foreach (ParamValueBase v in m.Values)
            {
                if (v.Type == ParamTypes.Location)
                    loc = ((LocationValue)v).Value;
                else if (!(v is BinaryValue))
            	{
            		if (v.IdParameter == mIdParameter)
                        val = v;
                    else if (v.Type == (ParamTypes)mIdParamType)
            		{
                        // if the subtype of the desired parameter is known (defined in configuration)
                        // and it differs from the subtype of this value, discard it
                        if (mIdParamSubtype != 0 && m.IdSubtype(v.IdParameter) != mIdParamSubtype) continue;
                        // a value already matched by the exact parameter ID is kept
                        if (val != null && val.IdParameter == mIdParameter) continue;
                        if (val == null)
                            val = v;
            			else 
            			{
            				val = null;
            				break;
            			}
                    }
            	}
            }
            
            DateTime time = m.Time;
            // Outside the allowed time window the run ends as if the value were back in limits,
            // and a stop location is kept only for an alert that had started.
            if (!TestTime(time))
            {
            	if (mAlertStart != null && loc != null && loc.Correct)
            	{
            		mStopLoc = new Location(loc);
            	}
            	mAlertStop = m.Time;
                mCnt = 0;
                mValueStart = null;
                mValue = 0;
                return false;
            }
            
            if (val != null) 
            {
                double tstValue;
                // Any value here that is neither binary nor double is read as a LongValue.
                if (val is DoubleValue)
                	tstValue = ((DoubleValue)val).Value;
                else tstValue = Convert.ToDouble(((LongValue)val).Value);
                
            	bool valOut = false;
            	// With both limits the alarm condition is a value inside the inclusive range, e.g.
            	// min 10 and max 20 flag 10, 15 and 20; with one limit it is strictly beyond it,
            	// e.g. min 10 flags 9.9 but not 10.
            	if (mMinValue != null && mMaxValue != null)
            		valOut = (tstValue >= mMinValue.Value && tstValue <= mMaxValue.Value);
            	else if (mMinValue != null)
            		valOut = tstValue < mMinValue.Value;
            	else if (mMaxValue != null)
					valOut = tstValue > mMaxValue.Value;
				            
                if (valOut)
                {
                	// Example: grace_period 3 gives false, false, true on three out-of-limit
                	// messages in a row; grace_period 0 or 1 fires on the first.
                	mCnt++;
                	
                	if (mValueStart == null)
                	{
                		mValueStart = m.Time;
                		mValue = tstValue;
                	}
                	
                    if (mCnt >= mMeasCnt)
                    {
                        // Only the first crossing records start time, ParamState and start
                        // location; later messages in the same run just return true.
                        if (mAlertStart == null) 
                        {
                            mAlertStart = m.Time;
                            ParamState st = new ParamState();
                            st.IdParameter = val.IdParameter;
                            st.Time = mValueStart.Value;
                            st.Value = Convert.ToDecimal(mValue);
                            mValues.Add(st);
                            
                            if (loc != null && loc.Correct)
                            	mStartLoc = new Location(loc);
                        }
                        return true;
                    }
                }
                else 
                {
                	if (mAlertStart != null && loc != null && loc.Correct)
            		{
            			mStopLoc = new Location(loc);
            		}
                	// An in-limit reading ends the run and sets the stop time even when no alert
                	// had started.
                	mAlertStop = m.Time;
                    mCnt = 0;
                    mValueStart = null;
                    mValue = 0;
                    return false;
                }
            }
            else return mAlertStart != null;

            // Reached when the value is out of limit but the count is still below the grace
            // period.
            return false;
		}
		
		/// <summary>
		/// Each Param element is matched by its Key attribute and unknown keys are ignored; an
		/// empty max_value or min_value clears that limit.
		/// </summary>
		public override void SetParams(string par)
		{
			base.SetParams(par);
			XmlDocument doc = new XmlDocument();
            doc.LoadXml(par);
            XmlNode node = doc["Params"];
            
            EAnalogValueControl control = EAnalogValueControl.Both;
            foreach (XmlNode n in node.ChildNodes)
            {
            	if (n.Name == "Param" && n.Attributes["Key"] != null)
            	{
            		if (n.Attributes["Key"].Value == "id_parameter")
                    {
            			mIdParameter = Convert.ToInt32(n.Attributes["Value"].Value);
                    }
            		else if (n.Attributes["Key"].Value == "id_param_type")
                    {
            			mIdParamType = Convert.ToInt32(n.Attributes["Value"].Value);
                    }
            		else if (n.Attributes["Key"].Value == "id_sub_type")
                    {
            			mIdParamSubtype = Convert.ToInt32(n.Attributes["Value"].Value);
                    }
            		else if (n.Attributes["Key"].Value == "max_value")
                    {
            			if (n.Attributes["Value"].Value != "")
            				mMaxValue = GetDouble(n.Attributes["Value"].Value);
                		else mMaxValue = null;
                    }
            		else if (n.Attributes["Key"].Value == "min_value")
                    {
            			if (n.Attributes["Value"].Value != "")
            				mMinValue = GetDouble(n.Attributes["Value"].Value);
                		else mMinValue = null;
                    }
            		else if (n.Attributes["Key"].Value == "grace_period")
                    {
            			mMeasCnt = Convert.ToInt32(n.Attributes["Value"].Value);
                    }
            		else if (n.Attributes["Key"].Value == "control_value")
                    {
            			if (n.Attributes["Value"].Value == EAnalogValueControl.Max.ToString())
            				control = EAnalogValueControl.Max;
            			else if (n.Attributes["Value"].Value == EAnalogValueControl.Min.ToString())
            				control = EAnalogValueControl.Min;
            			else control = EAnalogValueControl.Both;
                    }
            	}
            }
            // control_value is applied after all keys are read, so its position in the XML does
            // not matter; Min drops the upper limit, Max drops the lower one, and any other text
            // keeps both.
            if (control == EAnalogValueControl.Min) 
    		{
    			mMaxValue = null;
    		}
    		else if (control == EAnalogValueControl.Max)
    		{
    			mMinValue = null;
    		}
		}
		
		/// <summary>
		/// Clears only the run state; configured limits and selectors stay as they are.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			
			mCnt = 0;
            mValueStart = null;
            mValue = 0;
		}
		
		/// <summary>
		/// Example: min 20 with max 10 fails the second test, so Check returns false for every
		/// message.
		/// </summary>
		bool IsConfigured()
        {
            if (mMinValue == null && mMaxValue == null) return false;
            if (mMinValue != null && mMaxValue != null && mMinValue.Value >= mMaxValue.Value) return false;
            if (mIdParameter == 0 && mIdParamType == 0) return false;
            return true;
        }
		
	}
}
