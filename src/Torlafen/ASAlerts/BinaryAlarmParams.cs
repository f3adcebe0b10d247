/*
 * Raises an alert when one binary measurement holds the configured alarm value for a grace period
 * of consecutive messages. SetParams reads the selector, alarm value and grace period from an XML
 * Params element. Check then picks a single BinaryValue per message by exact ID or by a unique
 * type match and counts matching messages in mCnt. No alert can fire until the measurement has
 * been seen at least once with the opposite value, so a signal already in the alarm state when
 * monitoring begins stays silent. Reset clears the run counters but not that waiting flag.
 */
using System;
using System.Xml;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
	class BinaryAlarmParams : AlertParams
	{
		// Parameters:
		int mMeasCnt = 0;

		// Live:
		int mCnt = 0;
		DateTime? mValueStart = null;
		
		int mIdParameter = 0;
		int mIdParamType = 0;
        int mIdParamSubtype = 0;
        /// <summary>
        /// The configured alarm_value, not a live reading.
        /// </summary>
        bool mValue = false;
        /// <summary>
        /// Starts true and becomes false once a reading differs from mValue; nothing in this class
        /// sets it back to true.
        /// </summary>
        bool mWaitForFalse = true;
        /// <summary>
        /// Set in SetParams only for subtype 1 with grace period 1; it turns on the information log
        /// lines.
        /// </summary>
        bool mLogActive = false;
		
		public BinaryAlarmParams()
		{
		}
		
		public override bool Check(AlertMessage msg)
		{
            // Only the selector is required here; without an alarm_value key the alarm value stays
            // false.
            if (mIdParameter == 0 && mIdParamType == 0) return false;

			if (msg.Type != AlertMessageTypes.MOParams) return false;
			MeasureParamsMessage m = (MeasureParamsMessage)msg;

            BinaryValue val = null;
            Location loc = null;
            
            foreach (ParamValueBase v in m.Values)
            {
                if (v.Type == ParamTypes.Location)
                    loc = ((LocationValue)v).Value;
                else if (v is BinaryValue)
            	{
            		if (v.IdParameter == mIdParameter)
                        val = (BinaryValue)v;
                    else if (v.Type == (ParamTypes)mIdParamType)
            		{
                        // if the subtype of the desired parameter is known (defined in configuration)
                        // and it differs from the subtype of this value, discard it
                        if (mIdParamSubtype != 0 && m.IdSubtype(v.IdParameter) != mIdParamSubtype) continue;
                        // a value already matched by the exact parameter ID is kept
                        if (val != null && val.IdParameter == mIdParameter) continue;
            			if (val == null)
                            val = (BinaryValue)v;
            			else 
            			{
            				val = null;
            				break;
            			}
                    }
            	}
            }
            
            DateTime time = m.Time;
            // Outside the allowed time window the run ends and the stop time is set, as for a
            // non-alarm reading.
            if (!TestTime(time))
            {
            	if (mAlertStart != null && loc != null && loc.Correct)
            	{
            		mStopLoc = new Location(loc);
            	}
            	mAlertStop = m.Time;
                mCnt = 0;
                mValueStart = null;
                return false;
            }

            // Example with alarm value true: readings true, false, true return false, false, then
            // true with grace 0 or 1, because the first true arrives while still waiting.
            if (val != null && val.Value != mValue)
                mWaitForFalse = false;

            if (val != null)
            {
                if (val.Value == mValue && !mWaitForFalse)
                {
                    mCnt++;
                    
                    if (mValueStart == null)
                    {
                    	mValueStart = m.Time;
                    }
                    
                    if (mCnt >= mMeasCnt)
                    {
                        if (mAlertStart == null) 
                        {
                            mAlertStart = m.Time;
                            ParamState st = new ParamState();
                            st.IdParameter = val.IdParameter;
                            st.Time = mValueStart.Value;
                            // Stores 1 or 0 for the alarm value, timed at the start of the run.
                            st.Value = (mValue ? new decimal(1) : new decimal(0));
                            mValues.Add(st);
                            
                            if (loc != null && loc.Correct)
                            	mStartLoc = new Location(loc);
                        }
                        if (mLogActive) LogMgr.Log(LogMgr.LogLevel.Information, "Alarm for parameter ID:{0} activated", val.IdParameter);
                        return true;
                    }
                    
                }
                else
                {
                	// This branch also takes alarm-value readings that arrive while waiting; they
                	// reset the run like an ordinary non-alarm reading.
                	if (val.Value == mValue && mLogActive)
                	{
                		LogMgr.Log(LogMgr.LogLevel.Information, "Alarm for parameter ID:{0} waiting for false", val.IdParameter);
                    }
                	
                	if (mAlertStart != null && loc != null && loc.Correct)
            		{
            			mStopLoc = new Location(loc);
            		}
                	mAlertStop = m.Time;
                    mCnt = 0;
                    mValueStart = null;
                    return false;
                }
            }
            else
            {
            	// No matching value, or an ambiguous type match, leaves the state unchanged and
            	// only reports whether an alert is running.
            	if (mLogActive && mAlertStart != null)
                	LogMgr.Log(LogMgr.LogLevel.Information, "Alarm for parameter ID:{0} still active", mIdParameter);
                return mAlertStart != null;
            }
			// Reached when the alarm value holds but the count is still below the grace period.
			return false;
		}
		
		public override void SetParams(string par)
		{
			base.SetParams(par);
			XmlDocument doc = new XmlDocument();
            doc.LoadXml(par);
            XmlNode node = doc["Params"];
            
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
            		else if (n.Attributes["Key"].Value == "alarm_value")
                    {
            			// Convert.ToBoolean accepts true or false text in any letter case and
            			// throws on other text.
            			mValue = Convert.ToBoolean(n.Attributes["Value"].Value);
                    }
            		else if (n.Attributes["Key"].Value == "grace_period")
                    {
            			mMeasCnt = Convert.ToInt32(n.Attributes["Value"].Value);
                    }
            	}
            }
            mLogActive = (mIdParamSubtype == 1 && mMeasCnt == 1);
            if (mLogActive) LogMgr.Log(LogMgr.LogLevel.Information, "Loading alarm params");
		}
		
		public override void Reset()
		{
			base.Reset();
			
			mCnt = 0;
            mValueStart = null;
		}
		
	}
}
