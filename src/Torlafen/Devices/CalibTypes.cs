/*
 * Maps each combination of tracker model, sensor type and kind to a list of measured values, each
 * with its own ordered list of calibration types. The first read of MainDict calls CreateMainDict,
 * which makes one empty map and passes it in turn to nine builder methods, one per model. Each
 * builder fills a fresh list per key and a fresh CalibTypeVal per value, then adds the key, so the
 * stored lists share nothing. The finished map is cached in a static field and handed out
 * unchanged on every later read. Because keys carry the kind, a lookup has to use the same kind
 * the builder used for that model and sensor.
 */
namespace Torlafen.Devices
{
    using System.Collections.Generic;
    using Torlafen.DataTypes;

    /// <summary>
    /// Static table of the calibration methods allowed for each tracker model, sensor and kind. It
    /// is built on first use and then kept for the life of the process.
    /// </summary>
    public static class CalibTypes
    {
        // ================================================================================
        #region Calibration Types

        private static Dictionary<CalibKey,List<CalibTypeVal>> mMainDict;
        /// <summary>
        /// Every read returns the same dictionary and the same lists. A change a caller makes to
        /// them is seen by every later caller.
        /// </summary>
        public static Dictionary<CalibKey,List<CalibTypeVal>> MainDict
        {
            // Reading the property is all that is needed: there is no separate init call. The
            // first reader pays for running all nine builders, and every reader after it gets the
            // cached map at the cost of one null test.
            get
            {
                // Once built, the table is never rebuilt. Later reads skip the builders entirely.
                if(mMainDict != null)
                    return mMainDict;

                // The field is assigned only after the whole table is built. A builder that throws
                // leaves it null, so the next read tries again from the start.
                mMainDict  = CreateMainDict();
                // After a build that succeeds, this returns the map with all the keys the nine
                // builders add, and the field keeps that same reference for the rest of the
                // process.
                return mMainDict;
            }
        }

        /// <summary>
        /// Each builder adds its own keys to one shared map. Dictionary.Add throws on a key equal
        /// to one already present, so no two builders may add the same model, sensor and kind. The
        /// call order changes only the order in which entries are enumerated.
        /// </summary>
        private static Dictionary<CalibKey,List<CalibTypeVal>> CreateMainDict()
        {
            // No comparer is passed, so Dictionary uses the default equality comparer for
            // CalibKey. CalibKey's own equality therefore decides both which Add calls below count
            // as duplicates and which later lookups match a stored key.
            var map = new Dictionary<CalibKey,List<CalibTypeVal>>();

            // Each key maps to a list of measured values. Each value carries the calibration
            // methods it allows, in the order they are added.
            AddOfflineSettings(map);

            // RPK adds the same sensor set as Offline, plus ViDataCfg and minus FuelLevelLls, but
            // under its own model value. Its keys therefore do not equal Offline's, and both
            // builders can add RS232, RS485 and the rest side by side.
            AddRPKSettings(map);

            // Every key from the online builder uses DeviceType.Gps. It is the only builder that
            // adds the two Glonass sensors, and with Offline and RPK it is one of three that add
            // the plain Accelerometer sensor.
            AddOnlineSettings(map);

            // GoSafe and GoSafeTk add the same eight sensor and kind pairs, each under its own
            // model. They are two of the three models that have a FuelLevelPackets key, and both
            // put it on Kinds.Internal.
            AddGosafeSettings(map);
            AddGosafeTKSettings(map);

            // Itek adds thirteen keys, more than any other builder. It is the only one with keys
            // for DSensorSwitch, Jammers, Can1CellAccel and Can2VisioTrax.
            AddiTEKSettings(map);

            AddVT3XXSettings(map);
                     
            // All seven SatDog keys use Kinds.Internal, including sensors that every other model
            // registers on Kinds.Extension.
            AddSatDogSettings(map);
            
            // Teltonika is the only builder that adds the same model and sensor twice, once as
            // Extension and once as Internal. Those two keys differ only by kind.
            AddTeltonikaSettings(map);

            // If every Add succeeds, the map holds 79 keys: 8 each from Offline, RPK, GoSafe and
            // GoSafeTk, 10 each from the online builder and Teltonika, 13 from Itek, and 7 each
            // from VT3XX and SatDog. If any Add meets an equal key, it throws out of this method,
            // and it throws again on every later read, because each retry repeats the same Adds in
            // the same order.
            return map;
        }

        /// <summary>
        /// Entries for the Offline model. All keys here use Kinds.Extension.
        /// </summary>
        private static void AddOfflineSettings(Dictionary<CalibKey,List<CalibTypeVal>> dict)
        {
            // A new list is made for every key and a new CalibTypeVal for every value. This keeps
            // keys and values from sharing a list, even though the local variables are reused.
            List<CalibTypeVal> typeVals;
            CalibTypeVal typeVal;
            
            //=============================================================================
            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // RS232 fuel level: FuelEu allows Binary or Linear, Fuel allows only Linear, and
                // temperature allows only Temperature.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);  
                typeVal.Lst.Add(CalibrationType.Linear);               
            // Adding typeVal stores a reference to the object. The next block assigns a new
            // CalibTypeVal before touching the variable again, so the entry stored here is not
            // changed by the lines that follow.
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                // Fuel allows only Linear under this RS232 key, but under UniversalFuel and
                // FuelLevelRS485 below, the same ParamType also allows MultiplerOffset. The
                // allowed methods depend on the key as well as the ParamType.
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            // The map stores the list reference itself, not a copy. typeVals is pointed at a new
            // list at the start of the next block, so later Adds go to that new list and leave
            // this stored one as it is.
            dict.Add(new CalibKey(DeviceType.Offline, SensorTypes.FuelLevelRS232, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // UniversalFuel and FuelLevelRS485 have identical entries, but each gets its own
                // list instance.
                typeVal = new CalibTypeVal();
                // The order in Lst differs between entries. Here MultiplerOffset comes before
                // Linear, while AccelerometerDinamic below has Linear before MultiplerOffset.
                // Anything that reads Lst by position sees those different orders.
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);   
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            // ParamTypes.Fuel is stored under three keys of this builder with two different method
            // lists. Finding the methods for a value always needs the key first, not the ParamType
            // alone.
            dict.Add(new CalibKey(DeviceType.Offline, SensorTypes.UniversalFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);   
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Offline, SensorTypes.FuelLevelRS485, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // The accelerometer has two values: the dynamic one allows three methods, and the
                // static one allows only Temperature.
                typeVal = new CalibTypeVal();
                // AccelerometerDinamic allows three methods. Only FuelEu under AccelerometerR
                // matches that count in this builder; every other value here allows one or two.
                typeVal.ParamType = ParamTypes.AccelerometerDinamic;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.AccelerometerStatic;
                typeVal.Lst.Add(CalibrationType.Temperature);             
            typeVals.Add(typeVal);

            // The list for this key holds two CalibTypeVal objects, AccelerometerDinamic first and
            // AccelerometerStatic second. Each value of the one sensor carries its own separate
            // list of methods.
            dict.Add(new CalibKey(DeviceType.Offline, SensorTypes.Accelerometer, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // Under the AccelerometerR key the listed value is FuelEu, not an accelerometer
                // value.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

            // Under AccelerometerR, every builder lists FuelEu first with Binary, Linear and
            // MultiplerOffset in that order. Only Teltonika's second AccelerometerR key, on
            // Kinds.Internal, gives FuelEu a different list: MultiplerOffset alone.
            dict.Add(new CalibKey(DeviceType.Offline, SensorTypes.AccelerometerR, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // Frequency fuel allows only Linear here, as it does for RPK, Gps, GoSafe, VT3XX
                // and SatDog. GoSafeTk, Itek and Teltonika also allow MultiplerOffset for it.
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.Linear);             
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Offline, SensorTypes.FrequencyFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // For Offline, LLS fuel allows only Voltage.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelLls;
                // GoSafe and VT3XX also give the LLS value Voltage alone. Gps, GoSafeTk and Itek
                // add MultiplerOffset, and SatDog adds Linear. Teltonika's LLS key is the only one
                // that offers no Voltage, giving MultiplerOffset and Linear instead.
                typeVal.Lst.Add(CalibrationType.Voltage);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Offline, SensorTypes.FuelLevelLls, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // This key carries two values, so a lookup yields both.
                typeVal = new CalibTypeVal();
                // VipcfgExtIp2EcmGosT with MultiplerOffset and Linear, followed by FuelTemperature
                // with Temperature, is the pair every builder puts first under
                // FuelCangooTBMaxSoleoidTemp. GoSafeTk, Itek and Teltonika append further values
                // after these two.
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            // Each key is added only after its list is fully built. No key ever enters the map
            // with a partly filled list; the map still holds no key at all until this builder
            // runs.
            dict.Add(new CalibKey(DeviceType.Offline, SensorTypes.FuelCangooTBMaxSoleoidTemp, Kinds.Extension), typeVals);
        }

        /// <summary>
        /// Entries for the RPK model. These mirror Offline, plus a ViDataCfg key and minus the LLS
        /// key.
        /// </summary>
        private static void AddRPKSettings(Dictionary<CalibKey,List<CalibTypeVal>> dict)
        {
            List<CalibTypeVal> typeVals;
            CalibTypeVal typeVal;

            //=============================================================================
            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // This ViDataCfg key exists only for RPK.
                typeVal = new CalibTypeVal();
                // Here VicsCfg allows Binary and Temperature. In every Itek and Teltonika key
                // where VicsCfg appears, it allows Temperature only.
                typeVal.ParamType = ParamTypes.VicsCfg;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Temperature);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.RPK, SensorTypes.ViDataCfg, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // The three RS232 values and their method lists match Offline's entry for entry.
                // They are built again here rather than shared, so changing one model's lists
                // leaves the other model's as they were.
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.Linear);             
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);   

            dict.Add(new CalibKey(DeviceType.RPK, SensorTypes.FuelLevelRS232, Kinds.Extension), typeVals);  

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.RPK, SensorTypes.UniversalFuel, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.RPK, SensorTypes.FuelLevelRS485, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // For RPK, the plain Accelerometer key is present. The Gosafe, Itek, Teltonika,
                // VT3XX and SatDog builders do not add it.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.AccelerometerDinamic;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.AccelerometerStatic;
                typeVal.Lst.Add(CalibrationType.Temperature);             
            typeVals.Add(typeVal);
            dict.Add(new CalibKey(DeviceType.RPK, SensorTypes.Accelerometer, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.RPK, SensorTypes.AccelerometerR, Kinds.Extension), typeVals);  

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.Linear);             
            typeVals.Add(typeVal);
            // RPK adds no FuelLevelLls key, so the builder goes straight from frequency fuel to
            // the FuelCangooTBMaxSoleoidTemp key. A lookup of RPK with FuelLevelLls and Extension
            // finds no entry.
            dict.Add(new CalibKey(DeviceType.RPK, SensorTypes.FrequencyFuel, Kinds.Extension), typeVals);   

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            // RPK's list for this key holds the same two values as Offline's, VipcfgExtIp2EcmGosT
            // and FuelTemperature, in a list of its own.
            dict.Add(new CalibKey(DeviceType.RPK, SensorTypes.FuelCangooTBMaxSoleoidTemp, Kinds.Extension), typeVals);
        }

        /// <summary>
        /// Entries for online trackers, keyed by DeviceType.Gps.
        /// </summary>
        private static void AddOnlineSettings(Dictionary<CalibKey, List<CalibTypeVal>> dict)
        {
            List<CalibTypeVal> typeVals;
            CalibTypeVal typeVal;

            //=============================================================================
            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                // For this model's RS232 sensor, Fuel allows three methods, more than Offline or
                // RPK allow for the same sensor.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.Linear);               
                // Temperature is placed between Linear and MultiplerOffset, so this Lst holds
                // three entries in the order Linear, Temperature, MultiplerOffset. A reader that
                // goes by position finds Temperature at index 1.
                typeVal.Lst.Add(CalibrationType.Temperature);             
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);               
            typeVals.Add(typeVal);

            // Worked lookup: Gps with FuelLevelRS232 and Extension returns three values in order.
            // They are FuelEu with Binary and Linear, Fuel with Linear, Temperature and
            // MultiplerOffset, and FuelTemperature with Temperature.
            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.FuelLevelRS232, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.UniversalFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.FuelLevelRS485, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // The two accelerometer values and their lists match the Offline and RPK entries
                // for this sensor, value for value.
                typeVal.ParamType = ParamTypes.AccelerometerDinamic;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.AccelerometerStatic;
                typeVal.Lst.Add(CalibrationType.Temperature);             
            typeVals.Add(typeVal);
            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.Accelerometer, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.AccelerometerR, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                // Frequency fuel allows only Linear here, the same as in Offline and RPK.
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);  

            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.FrequencyFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // For this model, LLS fuel allows MultiplerOffset as well as Voltage.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelLls;
                typeVal.Lst.Add(CalibrationType.Voltage);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);  

            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.FuelLevelLls, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // GlonassFuelFreq is listed with the FuelLls value, not a frequency value.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelLls;
                // FuelLls appears twice in this builder with different lists. Under FuelLevelLls
                // it has Voltage and MultiplerOffset; under GlonassFuelFreq it has MultiplerOffset
                // and Linear. Which methods are offered depends on the sensor key that is looked
                // up.
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.GlonassFuelFreq, Kinds.Extension), typeVals);                    

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // The Glonass RS232 key appears only in this builder.
                typeVal = new CalibTypeVal();
                // Unlike most keys, whose values use the general fuel ParamTypes, this value's
                // ParamType has the same name as its sensor.
                typeVal.ParamType = ParamTypes.GlonassFuelRs232;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.GlonassFuelRs232, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            // With this key, the online builder has added ten keys, all on Kinds.Extension.
            dict.Add(new CalibKey(DeviceType.Gps, SensorTypes.FuelCangooTBMaxSoleoidTemp, Kinds.Extension), typeVals);
        }

        /// <summary>
        /// Entries for GoSafe. The FuelLevelPackets key here uses Kinds.Internal, while the rest
        /// use Kinds.Extension.
        /// </summary>
        private static void AddGosafeSettings(Dictionary<CalibKey,List<CalibTypeVal>> dict)
        {
            List<CalibTypeVal> typeVals;
            CalibTypeVal typeVal;

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // The three RS232 values and their method lists are the same as Offline's and
                // VT3XX's.
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);  
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.Linear);           
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafe, SensorTypes.FuelLevelRS232, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                 
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafe, SensorTypes.UniversalFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafe, SensorTypes.FuelLevelRS485, Kinds.Extension), typeVals);   

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafe, SensorTypes.AccelerometerR, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // FuelLevelPackets gets the same single value as the FrequencyFuel key below:
                // FuelFrequencyLiters with Linear. Each key holds its own list.
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

            // For GoSafe, this key uses Kinds.Internal, so a lookup with Extension for this sensor
            // will not find it.
            dict.Add(new CalibKey(DeviceType.GoSafe, SensorTypes.FuelLevelPackets, Kinds.Internal), typeVals);  

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.Linear); 
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafe, SensorTypes.FrequencyFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // GoSafe's LLS value allows Voltage alone. GoSafeTk's LLS key allows
                // MultiplerOffset as well.
                typeVal.ParamType = ParamTypes.FuelLls;
                typeVal.Lst.Add(CalibrationType.Voltage);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafe, SensorTypes.FuelLevelLls, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            // GoSafe ends with eight keys. FuelLevelPackets is the only one on Kinds.Internal.
            dict.Add(new CalibKey(DeviceType.GoSafe, SensorTypes.FuelCangooTBMaxSoleoidTemp, Kinds.Extension), typeVals);
        }

        /// <summary>
        /// Entries for GoSafeTk. These match GoSafe except for extra MultiplerOffset options and an extra
        /// min/max temperature value.
        /// </summary>
        private static void AddGosafeTKSettings(Dictionary<CalibKey, List<CalibTypeVal>> dict)
        {
            List<CalibTypeVal> typeVals;
            CalibTypeVal typeVal;

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();
                
                typeVal = new CalibTypeVal();
                // The first five GoSafeTk keys, from RS232 through FuelLevelPackets, carry the
                // same values and lists as GoSafe's. The differences start at the FrequencyFuel
                // key.
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);  
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.Linear);           
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafeTk, SensorTypes.FuelLevelRS232, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                 
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafeTk, SensorTypes.UniversalFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafeTk, SensorTypes.FuelLevelRS485, Kinds.Extension), typeVals);   

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafeTk, SensorTypes.AccelerometerR, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

            // As in GoSafe, this key uses Kinds.Internal, so the two models differ here only by
            // model value.
            dict.Add(new CalibKey(DeviceType.GoSafeTk, SensorTypes.FuelLevelPackets, Kinds.Internal), typeVals);  

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // For GoSafeTk, frequency fuel also allows MultiplerOffset, unlike GoSafe.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear); 
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafeTk, SensorTypes.FrequencyFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // MultiplerOffset is added before Voltage here, the reverse of the GoSafeTk order
                // elsewhere. The list keeps this order.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelLls;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Voltage);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.GoSafeTk, SensorTypes.FuelLevelLls, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

                // A third value for this key that the GoSafe builder does not add.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2MinMaxTemp;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

            // Worked lookup: GoSafeTk with FuelCangooTBMaxSoleoidTemp and Extension returns three
            // values in order. They are VipcfgExtIp2EcmGosT with MultiplerOffset and Linear,
            // FuelTemperature with Temperature, and VipcfgExtIp2MinMaxTemp with MultiplerOffset
            // and Linear.
            dict.Add(new CalibKey(DeviceType.GoSafeTk, SensorTypes.FuelCangooTBMaxSoleoidTemp, Kinds.Extension), typeVals);
        }

        /// <summary>
        /// Entries for Itek. These mix Internal keys for D-sensors and CAN with Extension keys for
        /// the other sensors.
        /// </summary>
        private static void AddiTEKSettings(Dictionary<CalibKey, List<CalibTypeVal>> dict)
        {
            List<CalibTypeVal> typeVals;
            CalibTypeVal typeVal;

            //=============================================================================
            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();
               
                typeVal = new CalibTypeVal();
                // The RS232, UniversalFuel and RS485 keys that open this builder match Offline's,
                // value for value.
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.FuelLevelRS232, Kinds.Extension), typeVals);   

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                 
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.UniversalFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.FuelLevelRS485, Kinds.Extension), typeVals);  

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // DSensorData and DSensorSwitch carry the same two values, each allowing only
                // MultiplerOffset.
                typeVal = new CalibTypeVal();
                // Here VipcfgExtIp2EcmGosT allows only MultiplerOffset, while under this builder's
                // FuelCangooTBMaxSoleoidTemp key the same ParamType also allows Linear.
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);               
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.DSensors;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);               
            typeVals.Add(typeVal);

            // Teltonika also adds DSensorData on Kinds.Internal under its own model, with the same
            // two values and methods.
            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.DSensorData, Kinds.Internal), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.DSensors;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

            // No other builder adds a DSensorSwitch key, so this sensor has an entry for Itek
            // only.
            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.DSensorSwitch, Kinds.Internal), typeVals);   

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

                // For Itek, AccelerometerR adds VicsCfg and temperature values beside FuelEu.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VicsCfg;
                typeVal.Lst.Add(CalibrationType.Temperature); 
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature); 
            typeVals.Add(typeVal);

            // This key's list holds three values: FuelEu with Binary, Linear and MultiplerOffset,
            // then VicsCfg with Temperature, then FuelTemperature with Temperature.
            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.AccelerometerR, Kinds.Extension), typeVals);   

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // Both values under this FuelLevelPackets key allow only Temperature. The
                // FuelFrequencyLiters value that GoSafe and GoSafeTk list for this sensor does not
                // appear here.
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VicsCfg;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            // For Itek, FuelLevelPackets uses Kinds.Extension, while GoSafe and GoSafeTk use
            // Kinds.Internal.
            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.FuelLevelPackets, Kinds.Extension), typeVals);             

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // Itek's frequency fuel key holds two values, a FuelFrequencyLiters value and a
                // VicsCfg value. Every other builder's FrequencyFuel key holds only the frequency
                // value.
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VicsCfg;
                typeVal.Lst.Add(CalibrationType.Temperature);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.FrequencyFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // MultiplerOffset comes before Voltage, the same order as GoSafeTk's LLS key and
                // the reverse of the online builder's.
                typeVal.ParamType = ParamTypes.FuelLls;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Voltage);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.FuelLevelLls, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VicsCfg;
                typeVal.Lst.Add(CalibrationType.Temperature);               
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);               
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                // Under this CAN key, FuelFrequencyLiters allows only Linear. That is narrower
                // than under Itek's FrequencyFuel key, which also allows MultiplerOffset.
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            // A CAN key on Kinds.Internal that reuses the temperature, VicsCfg and frequency
            // values.
            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.Can1CellAccel, Kinds.Internal), typeVals);  

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VicsCfg;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

                // This key carries five values, the most of any Itek key.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2MinMaxTemp;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                // Can_2_033_HsatA also appears under Can2VisioTrax below, with MultiplerOffset
                // alone each time. Teltonika lists it last under its own
                // FuelCangooTBMaxSoleoidTemp key.
                typeVal.ParamType = ParamTypes.Can_2_033_HsatA;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.FuelCangooTBMaxSoleoidTemp, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // The jammer key appears only for Itek.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.JammerVoltageExt;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.Jammers, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // Each of the three values under Can2VisioTrax allows MultiplerOffset only, so
                // this key offers a single method for every value it carries.
                typeVal.ParamType = ParamTypes.Can_2_087_Pn;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Can_2_033_HsatA;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

            // Itek ends with thirteen keys. DSensorData, DSensorSwitch and Can1CellAccel are on
            // Kinds.Internal, and the other ten are on Extension.
            dict.Add(new CalibKey(DeviceType.Itek, SensorTypes.Can2VisioTrax, Kinds.Extension), typeVals); 
        }

        /// <summary>
        /// Entries for Teltonika. This builder is the only one that adds the TempRfid key.
        /// </summary>
        private static void AddTeltonikaSettings(Dictionary<CalibKey,List<CalibTypeVal>> dict)
        {
            List<CalibTypeVal> typeVals;
            CalibTypeVal typeVal;

            //=============================================================================
            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // The TempRfid key is listed with the TapCoords value.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.TapCoords;
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.TempRfid, Kinds.Internal), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // For Teltonika, FuelEu also allows MultiplerOffset here, and Fuel allows MultiplerOffset and Linear.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                // FuelEu's list here runs Binary, MultiplerOffset, Linear, unlike the Binary,
                // Linear, MultiplerOffset order it has under AccelerometerR in every builder.
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                 
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            // Worked lookup: Teltonika with FuelLevelRS232 and Extension returns three values in
            // order. They are FuelEu with Binary, MultiplerOffset and Linear, Fuel with
            // MultiplerOffset and Linear, and FuelTemperature with Temperature.
            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.FuelLevelRS232, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.UniversalFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.FuelLevelRS485, Kinds.Extension), typeVals);  

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // This DSensorData list matches Itek's: VipcfgExtIp2EcmGosT and DSensors, each
                // with MultiplerOffset only.
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.DSensors;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.DSensorData, Kinds.Internal), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.AccelerometerR, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // Same model and sensor as the previous key, but on Kinds.Internal, with different
                // values.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VicsCfg;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.AccelerometerR, Kinds.Internal), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // Linear comes before MultiplerOffset here, the reverse of the order GoSafeTk and
                // Itek use for frequency fuel.
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.FrequencyFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // Teltonika's LLS value offers MultiplerOffset and Linear, with no Voltage option,
                // which no other builder's LLS key lacks.
                typeVal.ParamType = ParamTypes.FuelLls;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.FuelLevelLls, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VicsCfg;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2MinMaxTemp;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

                // This key carries six values, including LLS fuel.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelLls;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Can_2_033_HsatA;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
            typeVals.Add(typeVal);

            // The six values for this key, in order, are VipcfgExtIp2EcmGosT, FuelTemperature,
            // VicsCfg, VipcfgExtIp2MinMaxTemp, FuelLls and Can_2_033_HsatA. Teltonika is called
            // last, so this is the final Add of the whole build.
            dict.Add(new CalibKey(DeviceType.Teltonika, SensorTypes.FuelCangooTBMaxSoleoidTemp, Kinds.Extension), typeVals);
        }

        /// <summary>
        /// Entries for VT3XX. These match the Offline set without the plain Accelerometer key.
        /// </summary>
        private static void AddVT3XXSettings(Dictionary<CalibKey,List<CalibTypeVal>> dict)
        {
            List<CalibTypeVal> typeVals;
            CalibTypeVal typeVal;

            //=============================================================================
            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();
                
                typeVal = new CalibTypeVal();
                // The VT3XX RS232 values and method lists are the same as Offline's.
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.Linear);     
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.VT3XX, SensorTypes.FuelLevelRS232, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);             
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.VT3XX, SensorTypes.UniversalFuel, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                 
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.VT3XX, SensorTypes.FuelLevelRS485, Kinds.Extension), typeVals);   

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);                
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.VT3XX, SensorTypes.AccelerometerR, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.VT3XX, SensorTypes.FrequencyFuel, Kinds.Extension), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                // As for Offline and GoSafe, VT3XX's LLS value allows Voltage alone.
                typeVal.ParamType = ParamTypes.FuelLls;
                typeVal.Lst.Add(CalibrationType.Voltage);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.VT3XX, SensorTypes.FuelLevelLls, Kinds.Extension), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            // VT3XX ends with seven keys, all on Kinds.Extension.
            dict.Add(new CalibKey(DeviceType.VT3XX, SensorTypes.FuelCangooTBMaxSoleoidTemp, Kinds.Extension), typeVals);
        }

        /// <summary>
        /// Entries for SatDog. Every key here uses Kinds.Internal, so Extension lookups for SatDog
        /// find nothing.
        /// </summary>
        private static void AddSatDogSettings(Dictionary<CalibKey,List<CalibTypeVal>> dict)
        {
            List<CalibTypeVal> typeVals;
            CalibTypeVal typeVal;

            //=============================================================================
            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                // For SatDog, RS232 fuel has a single Fuel value allowing MultiplerOffset or Linear, with no
                // FuelEu or temperature value.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.SatDog, SensorTypes.FuelLevelRS232, Kinds.Internal), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();
                
                typeVal = new CalibTypeVal();
                // UniversalFuel and RS485 carry the same single Fuel value as SatDog's RS232 key.
                // Three SatDog keys therefore hold identical contents, each in its own list.
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.SatDog, SensorTypes.UniversalFuel, Kinds.Internal), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();
                
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.Fuel;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.SatDog, SensorTypes.FuelLevelRS485, Kinds.Internal), typeVals);

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();
                
                typeVal = new CalibTypeVal();
                // FuelEu here has the same three methods, in the same order, as under the
                // Extension AccelerometerR keys of the other builders. Only the kind differs.
                typeVal.ParamType = ParamTypes.FuelEu;
                typeVal.Lst.Add(CalibrationType.Binary);
                typeVal.Lst.Add(CalibrationType.Linear);
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);                         
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.SatDog, SensorTypes.AccelerometerR, Kinds.Internal), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();
                
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelFrequencyLiters;
                typeVal.Lst.Add(CalibrationType.Linear);
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.SatDog, SensorTypes.FrequencyFuel, Kinds.Internal), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();
                
                // For SatDog, LLS fuel allows Linear as well as Voltage.
                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelLls;
                typeVal.Lst.Add(CalibrationType.Voltage);
                typeVal.Lst.Add(CalibrationType.Linear);               
            typeVals.Add(typeVal);

            dict.Add(new CalibKey(DeviceType.SatDog, SensorTypes.FuelLevelLls, Kinds.Internal), typeVals); 

            //-----------------------------------------------------------------------------

            typeVals = new List<CalibTypeVal>();

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.VipcfgExtIp2EcmGosT;
                typeVal.Lst.Add(CalibrationType.MultiplerOffset);
                typeVal.Lst.Add(CalibrationType.Linear);                
            typeVals.Add(typeVal);

                typeVal = new CalibTypeVal();
                typeVal.ParamType = ParamTypes.FuelTemperature;
                typeVal.Lst.Add(CalibrationType.Temperature);
            typeVals.Add(typeVal);

            // This final SatDog key holds the same two values every builder lists first for this
            // sensor. SatDog is the only model whose FuelCangooTBMaxSoleoidTemp key is on
            // Kinds.Internal.
            dict.Add(new CalibKey(DeviceType.SatDog, SensorTypes.FuelCangooTBMaxSoleoidTemp, Kinds.Internal), typeVals);
        }

        #endregion
    }
}
