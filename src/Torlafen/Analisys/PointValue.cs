using System;
using System.Collections.Generic;
using System.Linq;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Utils;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Klasa reprezentuje pojedynczy punkt zestawienia tabelarycznego,
    /// przechowuje informacje o czasie punktu pomiarowego, wartości wszystkich
    /// parametrów dla wybranego pojazdu oraz poziom paliwa.
    /// </summary>
    class PointValue
    {
        /// <summary>
        /// Start time of the merged run of similar points; LastPointTime is the time of its latest
        /// point.
        /// </summary>
        public DateTime Time;
        public float Fuel;
        public List<Object> Values;

        public DateTime LastPointTime;
        /// <summary>
        /// Number of points merged into this one; it starts at 1 because the point counts itself.
        /// </summary>
        public int LookLikePointsCnt;


        // Public members
        /// <summary>
        /// Lista zawierająca parametry raportu w określonej kolejności.
        /// </summary>
        public static List<ParamTypes> ValuesTypes = new List<ParamTypes>();
        /// <summary>
        /// Dokładność 
        /// </summary>
        public static int Accuracy = 1;


        public PointValue(DateTime ptTime, float fuel)
        {
            Values = new List<Object>();
            Time = ptTime;
            LastPointTime = ptTime;
            Fuel = fuel;
            LookLikePointsCnt = 1; //od razu o jeden punkt w górę ... ten co dodajemy
        }

        /// <summary>
        /// Metoda sprawdzająca czy obiekt punktu pomiarowego jest podobny do obiektu punktu
        /// przekazanego jako argument funkcji z uwzględnieniem pola dokładności.
        /// </summary>
        /// <param name="last"> Punkt pomiarowy do porównania</param>
        /// <returns> prawda gdy punkty są podobne, fałsz w przeciwnym razie</returns>
        internal bool IsLookLike(PointValue last)
        {
            // Fuel is checked first. With Accuracy = 1, 10.0 vs 11.5 differ by 1.5 > 1.0, so the
            // points are not similar.
            if (Math.Abs(last.Fuel - Fuel) > 1.0 * PointValue.Accuracy)
                return false;

            bool retVal = false;

            // Values must line up one to one with ValuesTypes. last.Values is indexed with the
            // same i, so it must be at least as long.
            if (Values.Count != ValuesTypes.Count)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, "Exception: Niezgodność parametrów!");              
                throw new Exception("Niezgodność parametrów!");
            }

            for (int i = 0; i < Values.Count; i++)
            {
                //gdy kazda z tych wartości jest nullem to w zasadzie one sa sobie równe
                if (!DBNull.Value.Equals(Values[i]) && (!DBNull.Value.Equals(last.Values[i])))
                {
                    // Each unboxing cast must match the boxed type exactly: bool, float or Int32.
                    // A boxed double or long throws InvalidCastException.
                    ParamTypes paramType = ValuesTypes[i];
                    switch (paramType)
                    {

                        // Time and counter types are never compared, so they never stop two points
                        // from merging.
                        case ParamTypes.EngHours:
                        case ParamTypes.EngTime:
                        case ParamTypes.TransTime:
                        case ParamTypes.PWUStart:
                        case ParamTypes.PWUStop:
                        case ParamTypes.BlockingHours:
                        case ParamTypes.BlockingTime:
                        case ParamTypes.PWBlockingStart:
                            break;

                        case ParamTypes.Status:
                        case ParamTypes.RouteBlockingStatus:
                        case ParamTypes.IdleExcess:
                            bool val1b = (bool)Values[i];
                            bool val2b = (bool)last.Values[i];
                            retVal = val1b != val2b;
                            break;

                        case ParamTypes.EngTemp:
                            float val1 = (float)Values[i];
                            float val2 = (float)last.Values[i];
                            // With Accuracy = 1, 20.0 vs 20.05 stays similar, while 20.0 vs 20.2
                            // differs.
                            retVal = (Math.Abs(val1 - val2) > 0.1 * PointValue.Accuracy) ? true : false;
                            break;


                        case ParamTypes.HDOP:
                            float hdop1 = (float)Values[i];
                            float hdop2 = (float)last.Values[i];
                            bool delta = (Math.Abs(hdop1 - hdop2) > 100.0f) ? true : false;
                            // A zero product with unequal values means exactly one HDOP is zero.
                            // That counts as a change even when the gap is under 100.
                            bool firstEmpty = ((hdop1 * hdop2) == 0) && (hdop1 != hdop2);
                            retVal = delta || firstEmpty;
                            break;

                        case ParamTypes.FuelAvg:
                            {
                                Int32 val1i = (Int32)Values[i];
                                Int32 val2i = (Int32)last.Values[i];
                                retVal = (val1i != val2i) ? true : false;                                
                            }
                            break;
                    }
                }
                else //zapewen gdy jeden jest nullem a drugi wartoscia to nie sa sobie rowne
                {
                    // One value DBNull and the other set means they differ. Both DBNull counts as
                    // equal.
                    if (DBNull.Value.Equals(Values[i]) != DBNull.Value.Equals(last.Values[i]))
                        retVal = true;
                }

                
                // Stop at the first differing parameter. The method returns true only when every
                // column matches.
                if (retVal) //gdy juz sam tylko jeden parametr nie zgadza sie to nie ma co sprawdzac dalej
                {
                    return !retVal;
                }
            }

            return !retVal;
        }        
    }//class
}
