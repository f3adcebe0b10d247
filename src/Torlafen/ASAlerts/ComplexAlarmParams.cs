/*
 * Combines several conditions into one alert that rises only when every configured part is in its
 * alarm state within the same message. SetParams builds the AlarmPart list from the alarm_items
 * element. Check matches each message value to at most one part, and only a message that covers
 * every part counts towards or against the run. A complete message in which all parts alarm
 * increments mCnt and, on the first such message of a run, replaces mValues with the alarming
 * readings; reaching the grace period starts the alert. AlarmPart holds one condition together
 * with the analog and binary tests that Check calls.
 */
using System;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.SrvTools;
using System.Collections.Generic;

namespace Torlafen.ASAlerts
{
	class ComplexAlarmParams : AlertParams
	{
		// Parameters:
		int mMeasCnt = 0;

		// Live:
		int mCnt = 0;
		/// <summary>
		/// Time of the first all-alarming message in the run; while it is set, mValues is not
		/// rebuilt.
		/// </summary>
		DateTime? mAlarmRiseTime = null;

		/// <summary>
		/// Filled only by SetParams, which clears it first, so each call replaces all conditions.
		/// </summary>
		List<AlarmPart> mParts = new List<AlarmPart>();
		
		public ComplexAlarmParams()
		{
		}
		
		/// <summary>
		/// Returns true while the alarm is active. An empty mParts list fails IsConfigured, so a
		/// definition without parts never matches.
		/// </summary>
		public override bool Check(AlertMessage msg)
		{
            if (!IsConfigured()) return false;
            
			if (msg.Type != AlertMessageTypes.MOParams) return false;
			MeasureParamsMessage m = (MeasureParamsMessage)msg;
			
			Location loc = null;
			
			// Only the first location value is used; the loop stops at it.
			foreach (ParamValueBase v in m.Values)
			{
				if (v.Type == ParamTypes.Location)
				{
					loc = ((LocationValue)v).Value;
					break;
				}
			}
			
			DateTime time = m.Time;
            // Outside the allowed time window the run ends and the stop time is set.
            if (!TestTime(time))
            {
            	if (mAlertStart != null && loc != null && loc.Correct)
            	{
            		mStopLoc = new Location(loc);
            	}
            	mAlertStop = m.Time;
                mCnt = 0;
                mAlarmRiseTime = null;
                return false;
            }

            int testCnt = 0;
            HashSet<AlarmPart> testedParts = new HashSet<AlarmPart>();
            HashSet<AlarmPart> alarmParts = new HashSet<AlarmPart>();
            List<ParamValueBase> ctrVals = new List<ParamValueBase>();
            foreach (ParamValueBase val in m.Values)
			{
            	// Each value is matched to the first part it is similar to. testCnt counts the
            	// distinct parts that matched a value.
            	foreach (AlarmPart ap in mParts)
            	{
            		if (ap.IsSimilar(val.IdParameter, val.Type, m.IdSubtype(val.IdParameter)))
            		{
            			if (val is BinaryValue && ap.TestAlarm((BinaryValue)val))
                            ctrVals.Add(val);
                        else if (val is LongValue && ap.TestAlarm((LongValue)val))
                            ctrVals.Add(val);
                        else if (val is DoubleValue && ap.TestAlarm((DoubleValue)val))
                            ctrVals.Add(val);
            			// A value that passes its part's test marks the part as alarming; ctrVals
            			// keeps those values for the ParamState list.
            			if (ctrVals.Contains(val)) alarmParts.Add(ap);
            			// Example: with parts A and B, a message with two values for A and none
            			// for B gives testCnt 1, so the next test returns early.
            			if (testedParts.Add(ap)) testCnt++;
                        break;
            		}
            	}	
			}
			
			// When the count of matched parts differs from the number of parts, the message is
			// incomplete and the alarm state is left unchanged.
			if (testCnt != mParts.Count) return mAlertStart != null;
			
			// Example: three parts all present but two alarming gives alarmParts 2 of 3, so the
			// run ends and the stop time is set.
			if (alarmParts.Count == mParts.Count)
			{
				mCnt++;
        		
				if (mAlarmRiseTime == null)
				{
					mAlarmRiseTime = m.Time;
					// Each ParamState takes the message time; binary readings become 1 or 0, and
					// long and double readings their value as a decimal.
					mValues.Clear();
					foreach (ParamValueBase val in ctrVals)
					{
						ParamState st = new ParamState();
                        st.IdParameter = val.IdParameter;
                        st.Time = m.Time;
			            if (val is BinaryValue)
                            st.Value = ((BinaryValue)val).Value ? new decimal(1) : new decimal(0);
                        else if (val is LongValue)
                            st.Value = ((LongValue)val).Value;
                        else if (val is DoubleValue)
                        	st.Value = Convert.ToDecimal(((DoubleValue)val).Value);
                        mValues.Add(st);
				    }
				}
        		
				// With grace_period 0 or 1 the first complete all-alarming message starts the
				// alert.
				if (mCnt >= mMeasCnt)
				{
					if (mAlertStart == null)
					{
						mAlertStart = m.Time;
					    if (loc != null && loc.Correct)
					    	mStartLoc = new Location(loc);
					}
        		
					return true;
				}
				else
				{
					return false;
				}
			}	
			else 
			{
				if (mAlertStart != null && loc != null && loc.Correct)
        		{
        			mStopLoc = new Location(loc);
        		}
				mAlertStop = m.Time;
				mCnt = 0;
				mAlarmRiseTime = null;
				return false;
			}
		}
		
		/// <summary>
		/// Parts come from the children of the Param whose Key is alarm_items. Each child needs
		/// type and id_parameter, plus control_value and the bounds it names for Analog, or
		/// alarm_value for Binary. A missing required attribute makes the indexer return null, so
		/// reading its Value throws. Children of any other type are skipped.
		/// </summary>
		public override void SetParams(string par)
		{
			base.SetParams(par);
            
            mParts.Clear();
			
			XmlDocument doc = new XmlDocument();
            doc.LoadXml(par);
            XmlNode node = doc["Params"];
			
            foreach (XmlNode n in node.ChildNodes)
            {
            	if (n.Name == "Param" && n.Attributes["Key"] != null)
            	{
            		if (n.Attributes["Key"].Value == "grace_period")
                    {
            			mMeasCnt = Convert.ToInt32(n.Attributes["Value"].Value);
                    }
            		if (n.Attributes["Key"].Value == "alarm_items")
                    {
            			foreach (XmlNode cn in n.ChildNodes)
            			{
            				if (cn.Attributes["type"].Value == "Analog")
            				{
            					AlarmPart param = new AlarmPart();
                    			param.IsBinary = false;
								param.IdParameter = Convert.ToInt32(cn.Attributes["id_parameter"].Value);
                    			if (cn.Attributes["id_param_type"] != null)
									param.IdParamType = Convert.ToInt32(cn.Attributes["id_param_type"].Value);
                            	if (cn.Attributes["id_sub_type"] != null)
									param.IdParamSubtype = Convert.ToInt32(cn.Attributes["id_sub_type"].Value);
								string cont = cn.Attributes["control_value"].Value;
								// An analog part whose control_value is not Max, Min or Both gets
								// no bounds and fails IsConfigured, which disables the whole
								// alert.
								if (cont == "Max" || cont == "Both")
                            	{
                                    param.MaxValue = GetDouble(cn.Attributes["max_value"].Value);
                            	}
								if (cont == "Min" || cont == "Both")
                            	{
                                    param.MinValue = GetDouble(cn.Attributes["min_value"].Value);
                            	}
                            	mParts.Add(param);
            				}
            				else if (cn.Attributes["type"].Value == "Binary")
            				{
            					AlarmPart param = new AlarmPart();
                    			param.IsBinary = true;
								param.IdParameter = Convert.ToInt32(cn.Attributes["id_parameter"].Value);
                    			if (cn.Attributes["id_param_type"] != null)
									param.IdParamType = Convert.ToInt32(cn.Attributes["id_param_type"].Value);
                            	if (cn.Attributes["id_sub_type"] != null)
									param.IdParamSubtype = Convert.ToInt32(cn.Attributes["id_sub_type"].Value);
                            	param.BinValue = Convert.ToBoolean(cn.Attributes["alarm_value"].Value);
                            	mParts.Add(param);
            				}
			           	}
                    }
            	}			
	        }
        }
        
		public override void Reset()
		{
			base.Reset();
			
			mCnt = 0;
			mAlarmRiseTime = null;
		}
		
		/// <summary>
		/// One unconfigured part is enough to disable the whole alert.
		/// </summary>
		bool IsConfigured()
        {
			if (mParts.Count == 0) return false;
			foreach (AlarmPart part in mParts)
            {
				if (!part.IsConfigured()) return false;
			}
            return true;
        }
	}
	
	// Internal defs
	class AlarmPart
	{
		/// <summary>
		/// Overwritten by each TestAlarm call with the analog reading or, for binary parts, the
		/// configured alarm value.
		/// </summary>
		public decimal Value = 0;
		
		public int IdParameter = 0;
		public int IdParamType = 0;
        public int IdParamSubtype = 0;
        public bool IsBinary = false;
        public double? MinValue = null;
        public double? MaxValue = null;
        public bool? BinValue = null;
		
		public AlarmPart()
		{
		}
		
		public bool IsSimilar(int idParam, ParamTypes type, int idSubtype)
		{
			// A nonzero IdParameter matches only by ID and never falls back to type matching.
			if (IdParameter != 0 && IdParameter == idParam)	return true;
			if (IdParameter == 0 && IdParamType == (int)type)
			{
                // if the subtype of the desired parameter is known (defined in configuration)
                // and it differs from the subtype of this value, discard it
                if (IdParamSubtype != 0 && IdParamSubtype != idSubtype) return false;
				return true;
			}
			return false;
		}
		
		public bool TestAlarm(BinaryValue bin)
		{
			// A test of the wrong kind returns false, so a binary reading on an analog part counts
			// as tested but not alarming.
			if (!IsBinary) return false;
			Value = BinValue.Value ? new decimal(1) : new decimal(0);
			return bin.Value == BinValue.Value;
		}
		
		public bool TestAlarm(DoubleValue val)
		{
			if (IsBinary) return false;
			Value = Convert.ToDecimal(val.Value);
			// Same bound rule as the single analog alert: inside the inclusive range when both
			// bounds are set, strictly beyond a single bound otherwise.
			if (MinValue != null && MaxValue != null)
				return val.Value >= MinValue.Value && val.Value <= MaxValue.Value;
			else if (MinValue != null)
				return val.Value < MinValue.Value;
			else if (MaxValue != null)
				return val.Value > MaxValue.Value;
			return false;
		}
		
		public bool TestAlarm(LongValue val)
		{
			if (IsBinary) return false;
			Value = Convert.ToDecimal((val.Value));
			// The long reading is compared directly against the double bounds, e.g. 5 alarms with
			// MaxValue 4.5.
			if (MinValue != null && MaxValue != null)
				return val.Value >= MinValue.Value && val.Value <= MaxValue.Value;
			else if (MinValue != null)
				return val.Value < MinValue.Value;
			else if (MaxValue != null)
				return val.Value > MaxValue.Value;
			return false;
		}
		
		public bool IsConfigured()
		{
			// A binary part needs BinValue, which TestAlarm reads through .Value; an analog part
			// needs at least one bound, and a lower bound below the upper one.
			if (IdParameter == 0 && IdParamType == 0) return false;
			if (!IsBinary)
			{
				if (MinValue == null && MaxValue == null) return false;
            	if (MinValue != null && MaxValue != null && MinValue.Value >= MaxValue.Value) return false;
			}
			else 
			{
				if (BinValue == null)
				{
					return false;
				}
			}
            return true;
		}
		
	}
	
}
