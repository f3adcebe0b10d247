/*
 * Holds one fuel sample and its parameter values, and decides whether a later sample is close
 * enough to be merged into the same run when a long report is thinned for charting. The static
 * ValuesTypes list gives the parameter type of each slot in Values, and Accuracy widens the fuel
 * and voltage tolerances. Both statics are shared by every instance and must be set before
 * IsLookLike is called. LastPointTime and LookLikePointsCnt grow as matching samples are folded
 * into this one.
 */
using System;
using System.Collections.Generic;

using Torlafen.DataTypes;
using FentaTo.Log;

namespace Torlafen.Reports
{
    class PointValue
    {
        public DateTime Time;
        public float Fuel;
        public List<Object> Values;

        public DateTime LastPointTime;
        public int LookLikePointsCnt;

        public static List<ParamTypes> ValuesTypes = new List<ParamTypes>();
        public static int Accuracy = 1;

        public PointValue(DateTime ptTime, float fuel)
        {
            Values = new List<object>();
            Time = ptTime;
            LastPointTime = ptTime;
            Fuel = fuel;
            LookLikePointsCnt = 1;
        }
        
        /// <summary>
        /// Returns true when fuel is within Accuracy of last and every slot holding a value on both
        /// sides passes its type's test. A slot that is null on only one side counts as a
        /// difference. Types in the first case group, or with no case at all, are never compared.
        /// Example with Accuracy 2: fuel 10.0 against 11.5 passes.
        /// </summary>
        internal bool IsLookLike(PointValue last)
        {
            if (Math.Abs(last.Fuel - Fuel) > 1.0 * Accuracy)
                return false;

            bool bIsDiff = false;

            // Only this point's slot count is checked against ValuesTypes; last is read at the
            // same positions.
            if (Values.Count != ValuesTypes.Count)
            {
                Logs.Log(Logs.LogLevel.FatalError, "Exception: Niezgodność parametrów!");
                throw new Exception("Niezgodność parametrów!");
            }

            for (int i=0; i<Values.Count; i++)
            {
                if ((!System.DBNull.Value.Equals(Values[i])) && (!System.DBNull.Value.Equals(last.Values[i])))
                {
                    ParamTypes pt = ValuesTypes[i];
                    switch (pt)
                    {
                        case ParamTypes.Rpm:
                        case ParamTypes.Pressure:
                        case ParamTypes.Humidity:
                        case ParamTypes.OnBoardVoltage:
                        case ParamTypes.BatteryLevel:
                        case ParamTypes.Fuel:
                        case ParamTypes.FuelLiters:
                            break;
                        case ParamTypes.Ignition:
                        case ParamTypes.Digital:
                        case ParamTypes.SourceState:
                            {
                                bool b1 = (bool)Values[i];
                                bool b2 = (bool)last.Values[i];
                                bIsDiff = (b1 != b2);
                                break;
                            }
                        case ParamTypes.Voltage:
                            {
                                float v1 = (float)Values[i];
                                float v2 = (float)last.Values[i];
                                // The voltage tolerance scales too: with Accuracy 3 the limit is
                                // 0.3.
                                bIsDiff = Math.Abs(v1 - v2) > .1 * Accuracy;
                                break;
                            }
                        
                        case ParamTypes.EngineSpeed:
                            {
                                float v1 = (float)Values[i];
                                float v2 = (float)last.Values[i];
                                bool d1 = Math.Abs(v1 - v2) > 100;
                                // A move between zero and non-zero counts as a difference even
                                // below 100, so engine start and stop stay visible.
                                bool d2 = (v1 * v2 == 0) && (v1 != v2);
                                bIsDiff = d1 || d2;
                                break;
                            }
                        
                        case ParamTypes.IdUser:
                            {
                                int v1 = (int)Values[i];
                                int v2 = (int)last.Values[i];
                                bIsDiff = (v1 != v2);
                                break;
                            }
                    }
                }
                else
                    if ((System.DBNull.Value.Equals(Values[i])) != (System.DBNull.Value.Equals(last.Values[i])))
                        bIsDiff = true;

                // Returns at the first differing slot, so bIsDiff is still false when a later
                // slot's case leaves it untouched.
                if (bIsDiff)
                    return false;
            }

            return !bIsDiff;
        }

    }
}
