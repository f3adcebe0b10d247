/*
 * Builds, on first use, a lookup from device kind to the list of sensors a newly set up device of
 * that kind starts with. The dictionary is created once by the MainDict getter, and every later
 * call returns that same instance. Each private builder returns a fresh list of BaseSensor
 * objects. Most builders fill fields one by one and encode connection data through XmlConnInfo.
 * The two newest builders go through CreateSensor, which takes SensorConnectionInfo objects,
 * mostly from each driver's PredefinedSensors table, and serializes them to XML.
 */
using Torlafen.CommonComp;
using Torlafen.Devices.DevicesForms;
using Torlafen.DataTypes;
using System.Collections.Generic;
using System.Data.SqlTypes;
using FentaTo;

namespace Torlafen.Devices
{
    /// <summary>
    /// Holds no instance state: the only field is the cached dictionary, and every builder is
    /// private and reached only through the MainDict getter.
    /// </summary>
    public static class DefaultDevices
    {
        /// <summary>
        /// Null until MainDict is first read, then keeps the filled dictionary for the rest of the
        /// process, so the builders run at most once on that path.
        /// </summary>
        private static Dictionary<DevKind, List<BaseSensor>> mMainDict;

        /// <summary>
        /// Sixteen entries, one per DevKind key. The lists are shared: a caller that adds, removes
        /// or edits a sensor in a returned list changes what every later reader of MainDict sees.
        /// </summary>
        public static Dictionary<DevKind, List<BaseSensor>> MainDict
        {
            get
            {
                // Returns the cached instance on every read after the first, so the builder
                // methods do not run again.
                if (mMainDict != null) return mMainDict;
                // The field is assigned before the entries are added, so the cache holds this
                // object from this point on.
                mMainDict = new Dictionary<DevKind, List<BaseSensor>>();
                // The Offline device type is the only one keyed with a version value as well,
                // giving two separate entries for the RFID and no-RFID variants. All other keys
                // use the DevKind constructor that takes just the device type.
                mMainDict.Add(new DevKind(DeviceType.Offline, VerList.OflineRFID), DefaultOfflineRFID());
                mMainDict.Add(new DevKind(DeviceType.Offline, VerList.OflineNoRFID), DefaultOfflineNoRFID());
                // Dictionary.Add throws if an equal key is already present, so each DevKind built
                // here must differ from the others under DevKind's own equality.
                mMainDict.Add(new DevKind(DeviceType.RPK), DefaultRPK());
                mMainDict.Add(new DevKind(DeviceType.Online), DefaultOnline());
                mMainDict.Add(new DevKind(DeviceType.Inventia), DefaultInventia());
                mMainDict.Add(new DevKind(DeviceType.Gosafe), DefaultGosafe());
                mMainDict.Add(new DevKind(DeviceType.GosafeTK), DefaultGosafeTK());
                mMainDict.Add(new DevKind(DeviceType.GosafePersonal), DefaultGosafePersonal());
                mMainDict.Add(new DevKind(DeviceType.VT3XX), DefaultVT3XX());
                mMainDict.Add(new DevKind(DeviceType.Stepp), DefaultStepp());
                mMainDict.Add(new DevKind(DeviceType.SatDog), DefaultSatDog());
                mMainDict.Add(new DevKind(DeviceType.Teltonika), DefaultTeltonika());
                mMainDict.Add(new DevKind(DeviceType.GoSafe626), DefaultGosafe626());
                mMainDict.Add(new DevKind(DeviceType.iTEK), DefaultiTEK());
                mMainDict.Add(new DevKind(DeviceType.Teltonika2021), DefaultTeltonika2021());
                mMainDict.Add(new DevKind(DeviceType.iTEKv2), DefaultITekV2());
                return mMainDict;
            }
        }
        /// <summary>
        /// Builds six sensors. Position, speed, satellites and GSM signal take their connection
        /// data from the ITekV20 driver's PredefinedSensors table. Ignition and voltage get
        /// connection objects written out here.
        /// </summary>
        private static List<BaseSensor> DefaultITekV2()
        {
            return new List<BaseSensor>
            {
                CreateSensor(SensorTypes.Position, "Pozycja", ITekV20.PredefinedSensors[SensorTypes.Position]),
                CreateSensor(SensorTypes.Speed, "Prędkość", ITekV20.PredefinedSensors[SensorTypes.Speed]),
                CreateSensor(SensorTypes.Ignition, "Zapłon", new SensorConnectionInfo { DeviceInIndex = 64, StartPos = 0, Length = 1 }),
                CreateSensor(SensorTypes.SatellitesVisb, "Ilość widocznych satelitów", ITekV20.PredefinedSensors[SensorTypes.SatellitesVisb]),
                CreateSensor(SensorTypes.GsmSignalStr, "Poziom sygnału GSM", ITekV20.PredefinedSensors[SensorTypes.GsmSignalStr]),
                CreateSensor(SensorTypes.Voltage, "Napięcie", new SensorConnectionInfo { DeviceInIndex = 71, StartPos = 0, Length = 16 })
            };
        }
        /// <summary>
        /// Builds the same six sensor types in the same order as DefaultITekV2, but takes the
        /// predefined entries from Teltonika2021 and uses different input indices for ignition and
        /// voltage.
        /// </summary>
        private static List<BaseSensor> DefaultTeltonika2021()
        {
            var ret = new List<BaseSensor> { 
                CreateSensor(SensorTypes.Position, "Pozycja", Teltonika2021.PredefinedSensors[SensorTypes.Position]),
                 CreateSensor(SensorTypes.Speed, "Prędkość", Teltonika2021.PredefinedSensors[SensorTypes.Speed]),
            };
            // Only DeviceInIndex is set here, so StartPos and Length keep whatever defaults
            // SensorConnectionInfo gives them.
            ret.Add(CreateSensor(SensorTypes.Ignition, "Zapłon", new SensorConnectionInfo { DeviceInIndex = 239 }));
            ret.Add(CreateSensor(SensorTypes.SatellitesVisb, "Ilość widocznych satelitów", Teltonika2021.PredefinedSensors[SensorTypes.SatellitesVisb]));
            ret.Add(CreateSensor(SensorTypes.GsmSignalStr, "Poziom sygnału GSM", Teltonika2021.PredefinedSensors[SensorTypes.GsmSignalStr]));
            // The sensor is kept in a variable instead of being added inline, because CreateSensor
            // does not set Calibration and it has to be attached afterwards.
            BaseSensor batterySensor = CreateSensor(SensorTypes.Voltage, "Napięcie", new SensorConnectionInfo { DeviceInIndex = 66 });
            // The calibration is stored as a literal XML string of type MultiplerOffset with a
            // multiplier of 0,001 and an offset of 0. The decimal separator is a comma, so
            // anything that parses this value must read it that way. Its used attribute is False.
            batterySensor.Calibration = "<calibrations><calibration type=\"MultiplerOffset\" paramType=\"Voltage\" omitParameterType=\"1\"><data date=\"2021-06-09 10:49:30\" used=\"False\"><multipler value=\"0,001\" /><offset value=\"0\" /></data></calibration></calibrations>";
            ret.Add(batterySensor);
            return ret;
        }
        /// <summary>
        /// Builds a sensor from a connection object. The type id comes from the enum's integer
        /// value, Kind is copied from connInfo, and ConnInfo holds the serialized XML of connInfo.
        /// Archived, DevInIndex, Calibration and Params are not set, so they keep BaseSensor's
        /// defaults.
        /// </summary>
        private static BaseSensor CreateSensor(SensorTypes type, string name, SensorConnectionInfo connInfo)
        {
            return new BaseSensor
            {
                TypeGlobalID = (int)type,
                PlaceName = name,
                Kind = connInfo.Kind,
                ConnInfo = XmlSerializationSupport.Instance.SerializeToXml(connInfo, true, true)
            };
        }
        /// <summary>
        /// Builds eight sensors. Five are internal sensors with no input index. The last three are
        /// extension sensors on device inputs 6, 7 and 8, two of them voltage readings.
        /// </summary>
        private static List<BaseSensor> DefaultOfflineRFID()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            // GetConnInfoXml takes the kind, an input index, a telemetry start, a telemetry length
            // and a last argument that is 0 in every call in this class. This file passes -1 for
            // any slot that does not apply, here all three.
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            // This entry is the only one that differs from DefaultOfflineNoRFID, which puts a
            // direction sensor of type 20 in this slot. The other seven entries match in type,
            // kind and input index.
            sensor2.TypeGlobalID = 23;//rfid
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "RFID";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 2;//prędkość
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Prędkość chwilowa";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            sensor4.TypeGlobalID = 21;//widzialność satelitów
            sensor4.Kind = Kinds.Internal;
            sensor4.PlaceName = "Widzialność satelitów";
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, -1, -1, -1, 0);
            ret.Add(sensor4);
            BaseSensor sensor5 = new BaseSensor();
            sensor5.Archived = 0;
            sensor5.TypeGlobalID = 16;//zapłon
            sensor5.Kind = Kinds.Internal;
            sensor5.PlaceName = "Zapłon";
            sensor5.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor5.Kind, -1, -1, -1, 0);
            ret.Add(sensor5);
            BaseSensor sensor6 = new BaseSensor();
            sensor6.Archived = 0;
            sensor6.TypeGlobalID = 7;//napięcie
            // The two voltage sensors share type id 7 and are told apart only by input index (6
            // and 7) and by their labels.
            sensor6.Kind = Kinds.Extension;
            sensor6.DevInIndex = 6;
            sensor6.PlaceName = "Napiecie zasilania";
            // For extension sensors the input index is written both to the DevInIndex property and
            // into the connection XML, so the two must be kept in step if one is changed.
            sensor6.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor6.Kind, sensor6.DevInIndex, -1, -1, 0);
            ret.Add(sensor6);
            BaseSensor sensor7 = new BaseSensor();
            sensor7.Archived = 0;
            sensor7.TypeGlobalID = 7;//napięcie
            sensor7.Kind = Kinds.Extension;
            sensor7.DevInIndex = 7;
            sensor7.PlaceName = "Napiecie baterii podtrzymującej";
            sensor7.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor7.Kind, sensor7.DevInIndex, -1, -1, 0);
            ret.Add(sensor7);
            BaseSensor sensor8 = new BaseSensor();
            sensor8.Archived = 0;
            sensor8.TypeGlobalID = 6;//temp
            sensor8.Kind = Kinds.Extension;
            sensor8.DevInIndex = 8;
            sensor8.PlaceName = "Temperatura urządzenia";
            sensor8.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor8.Kind, sensor8.DevInIndex, -1, -1, 0);
            ret.Add(sensor8);
            return ret;
        }
        /// <summary>
        /// Matches DefaultOfflineRFID except that the second sensor is a direction reading instead
        /// of RFID.
        /// </summary>
        private static List<BaseSensor> DefaultOfflineNoRFID()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            // Type 20 occurs only in this builder among the lists in this class.
            sensor2.TypeGlobalID = 20;//kierunek
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Kierunek";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 2;//prędkość
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Prędkość chwilowa";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            sensor4.TypeGlobalID = 21;//widzialność satelitów
            sensor4.Kind = Kinds.Internal;
            sensor4.PlaceName = "Widzialność satelitów";
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, -1, -1, -1, 0);
            ret.Add(sensor4);
            BaseSensor sensor5 = new BaseSensor();
            sensor5.Archived = 0;
            sensor5.TypeGlobalID = 16;//zapłon
            sensor5.Kind = Kinds.Internal;
            sensor5.PlaceName = "Zapłon";
            sensor5.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor5.Kind, -1, -1, -1, 0);
            ret.Add(sensor5);
            BaseSensor sensor6 = new BaseSensor();
            sensor6.Archived = 0;
            sensor6.TypeGlobalID = 7;//napięcie
            sensor6.Kind = Kinds.Extension;
            sensor6.DevInIndex = 6;
            sensor6.PlaceName = "Napiecie zasilania";
            sensor6.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor6.Kind, sensor6.DevInIndex, -1, -1, 0);
            ret.Add(sensor6);
            BaseSensor sensor7 = new BaseSensor();
            sensor7.Archived = 0;
            sensor7.TypeGlobalID = 7;//napięcie
            sensor7.Kind = Kinds.Extension;
            sensor7.DevInIndex = 7;
            sensor7.PlaceName = "Napiecie baterii podtrzumującej";
            sensor7.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor7.Kind, sensor7.DevInIndex, -1, -1, 0);
            ret.Add(sensor7);
            BaseSensor sensor8 = new BaseSensor();
            sensor8.Archived = 0;
            sensor8.TypeGlobalID = 6;//temp
            sensor8.Kind = Kinds.Extension;
            sensor8.DevInIndex = 8;
            sensor8.PlaceName = "Temperatura urządzenia";
            sensor8.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor8.Kind, sensor8.DevInIndex, -1, -1, 0);
            ret.Add(sensor8);
            return ret;
        }
        /// <summary>
        /// Builds only extension sensors, on inputs 1, 2, 4 and 6, and has no internal position
        /// sensor, unlike every other builder here.
        /// </summary>
        private static List<BaseSensor> DefaultRPK()
        {
            // The list order follows the Add calls, so ignition (sensor0) comes first, ahead of
            // fuel, motion and voltage.
            var ret = new List<BaseSensor>();
            BaseSensor sensor0 = new BaseSensor();
            sensor0.Archived = 0;
            sensor0.TypeGlobalID = 16;//zapłon
            sensor0.Kind = Kinds.Extension;
            sensor0.DevInIndex = 1;
            sensor0.PlaceName = "Zapłon";
            sensor0.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor0.Kind, sensor0.DevInIndex, -1, -1, 0);
            ret.Add(sensor0);
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 1;//paliwo
            sensor1.Kind = Kinds.Extension;
            sensor1.DevInIndex = 2;
            sensor1.PlaceName = "Paliwo";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, sensor1.DevInIndex, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 18;//ruch
            sensor2.Kind = Kinds.Extension;
            sensor2.DevInIndex = 4;
            sensor2.PlaceName = "Ruch";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, sensor2.DevInIndex, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 7;//napięcie
            sensor3.Kind = Kinds.Extension;
            sensor3.DevInIndex = 6;
            sensor3.PlaceName = "Napięcie";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, sensor3.DevInIndex, -1, -1, 0);
            ret.Add(sensor3);
            return ret;
        }
        /// <summary>
        /// Builds six sensors: three internal ones with no connection data, an ignition on input 1,
        /// and two extension sensors located by telemetry offsets instead of an input index.
        /// </summary>
        private static List<BaseSensor> DefaultOnline()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 3;//prędkość maksymalna
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Prędkość maksymalna";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 17;//odległość
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Odległość";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            sensor4.TypeGlobalID = 16;//zapłon
            sensor4.Kind = Kinds.Extension;
            sensor4.DevInIndex = 1;
            sensor4.PlaceName = "Zapłon";
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, sensor4.DevInIndex, -1, -1, 0);
            ret.Add(sensor4);
            BaseSensor sensor5 = new BaseSensor();
            sensor5.Archived = 0;
            sensor5.TypeGlobalID = 21;//Widzialność satelitów
            // This extension sensor has no DevInIndex. Its connection XML gets -1 for the input
            // index and the telemetry start and length instead.
            sensor5.Kind = Kinds.Extension;
            sensor5.PlaceName = "Widzialność satelitów";
            // This sensor takes telemetry position 0 with length 1 and the signal sensor below
            // takes position 1 with length 1, so the two ranges sit side by side without
            // overlapping. Moving one means checking it against the other.
            sensor5.TlmStartPos = 0;
            sensor5.TlmLength = 1;
            sensor5.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor5.Kind, -1, sensor5.TlmStartPos, sensor5.TlmLength, 0);
            ret.Add(sensor5);
            BaseSensor sensor8 = new BaseSensor();
            sensor8.Archived = 0;
            sensor8.TypeGlobalID = 22;//Moc sygnału
            sensor8.Kind = Kinds.Extension;
            sensor8.PlaceName = "Moc sygnału";
            // The variable is named sensor8, but it is the sixth and last item added to this list.
            sensor8.TlmStartPos = 1;
            sensor8.TlmLength = 1;
            sensor8.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor8.Kind, -1, sensor8.TlmStartPos, sensor8.TlmLength, 0);
            ret.Add(sensor8);
            return ret;
        }
        /// <summary>
        /// Builds six internal sensors with no connection data, including voltage and GSM signal,
        /// and then one ignition sensor on input 1.
        /// </summary>
        private static List<BaseSensor> DefaultInventia()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 3;//prędkość maksymalna
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Prędkość maksymalna";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 17;//odległość
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Odległość";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            sensor4.TypeGlobalID = 21;//Widoczność satelitów
            sensor4.Kind = Kinds.Internal;
            sensor4.PlaceName = "Widoczność satelitów";
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, -1, -1, -1, 0);
            ret.Add(sensor4);
            BaseSensor sensor5 = new BaseSensor();
            sensor5.Archived = 0;
            sensor5.TypeGlobalID = 7;//Napięcie
            // Voltage here is internal with every slot at -1, while the offline and RPK builders
            // read voltage from numbered extension inputs.
            sensor5.Kind = Kinds.Internal;
            sensor5.PlaceName = "Napięcie";
            sensor5.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor5.Kind, -1, -1, -1, 0);
            ret.Add(sensor5);
            BaseSensor sensor6 = new BaseSensor();
            sensor6.Archived = 0;
            sensor6.TypeGlobalID = 22;//Moc sygnału
            sensor6.Kind = Kinds.Internal;
            sensor6.PlaceName = "Moc sygnału GSM";
            sensor6.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor6.Kind, -1, -1, -1, 0);
            ret.Add(sensor6);
            // sensor0 is created after sensor6 and added last, so ignition ends the list instead
            // of starting it as in DefaultRPK.
            BaseSensor sensor0 = new BaseSensor();
            sensor0.Archived = 0;
            sensor0.TypeGlobalID = 16;//zapłon
            sensor0.Kind = Kinds.Extension;
            sensor0.DevInIndex = 1;
            sensor0.PlaceName = "Zapłon";
            sensor0.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor0.Kind, sensor0.DevInIndex, -1, -1, 0);
            ret.Add(sensor0);
            return ret;
        }
        /// <summary>
        /// Builds five sensors: position, distance and speed as internal sensors, plus two
        /// extension inputs, ignition on input 1 and type 9 on input 8.
        /// </summary>
        private static List<BaseSensor> DefaultGosafe()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 17;//odległość
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Odległość";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 2;//prędkość
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Prędkość";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            sensor4.TypeGlobalID = 16;//zapłon
            sensor4.Kind = Kinds.Extension;
            sensor4.PlaceName = "Zapłon";
            sensor4.DevInIndex = 1;
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, sensor4.DevInIndex, -1, -1, 0);
            ret.Add(sensor4);
            BaseSensor sensor5 = new BaseSensor();
            sensor5.Archived = 0;
            // Type 9 carries the power-loss label here, in DefaultSatDog and in DefaultTeltonika,
            // but DefaultGosafe626 uses the same type id for its SOS button. The type id alone
            // does not tell these uses apart.
            sensor5.TypeGlobalID = 9;//BZ - brak zasilania
            sensor5.Kind = Kinds.Extension;
            sensor5.PlaceName = "BZ - brak zasilania";
            sensor5.DevInIndex = 8;
            sensor5.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor5.Kind, sensor5.DevInIndex, -1, -1, 0);
            ret.Add(sensor5);
            return ret;
        }
        /// <summary>
        /// Produces the same four sensors as DefaultiTEK, with the same types, labels, kinds and
        /// ignition on input 1. The two are built separately, so each list holds its own objects.
        /// </summary>
        private static List<BaseSensor> DefaultGosafeTK()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 17;//odległość
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Odległość";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 3;//prędkość maksymalna
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Prędkość maksymalna";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            sensor4.TypeGlobalID = 16;//zapłon
            sensor4.Kind = Kinds.Extension;
            sensor4.PlaceName = "Zapłon";
            sensor4.DevInIndex = 1;
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, sensor4.DevInIndex, -1, -1, 0);
            ret.Add(sensor4);
            return ret;
        }
        /// <summary>
        /// Its content is identical to DefaultGosafeTK: position, distance, maximum speed, and
        /// ignition on extension input 1.
        /// </summary>
        private static List<BaseSensor> DefaultiTEK()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 17;//odległość
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Odległość";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 3;//prędkość maksymalna
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Prędkość maksymalna";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            sensor4.TypeGlobalID = 16;//zapłon
            sensor4.Kind = Kinds.Extension;
            sensor4.PlaceName = "Zapłon";
            sensor4.DevInIndex = 1;
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, sensor4.DevInIndex, -1, -1, 0);
            ret.Add(sensor4);
            return ret;
        }
        /// <summary>
        /// Builds only position and speed as internal sensors, the same content that DefaultVT3XX
        /// builds.
        /// </summary>
        private static List<BaseSensor> DefaultGosafePersonal()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 2;//prędkość
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Prędkość";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            return ret;
        }
        /// <summary>
        /// Builds four sensors. Position, speed and distance are internal. The fourth is an
        /// extension sensor on input 1 that uses type id 9 with an SOS-button label.
        /// </summary>
        private static List<BaseSensor> DefaultGosafe626()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            // Variables are declared in the order sensor1, sensor3, sensor2, so the list order is
            // position, speed, distance and does not follow the numbers in the names.
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 2;//prędkość
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Prędkość";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 17;//odległość
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Odległość";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            // Input 1 is used for ignition in most other builders, but here it holds the SOS
            // sensor, and this device has no ignition sensor.
            sensor4.TypeGlobalID = 9;//SOS
            sensor4.Kind = Kinds.Extension;
            sensor4.PlaceName = "Przycisk SOS";
            sensor4.DevInIndex = 1;
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, sensor4.DevInIndex, -1, -1, 0);
            ret.Add(sensor4);
            return ret;
        }
        /// <summary>
        /// Builds two internal sensors, position and speed, with every connection slot at -1.
        /// </summary>
        private static List<BaseSensor> DefaultVT3XX()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 2;//prędkość
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Prędkość";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            return ret;
        }
        /// <summary>
        /// Builds three sensors, all internal. Only the ignition sensor passes an input index to
        /// the connection XML.
        /// </summary>
        private static List<BaseSensor> DefaultStepp()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 2;//prędkość
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Prędkość";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 16;//zapłon
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Zapłon";
            // The index 8 is passed straight into the connection XML while DevInIndex on the
            // object is not assigned. For this sensor the property and the serialized index
            // therefore do not come from the same value.
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, 8, -1, -1, 0);
            ret.Add(sensor3);
            return ret;
        }
        /// <summary>
        /// Builds seven sensors. Position, distance, speed, satellites and voltage are internal.
        /// Ignition is on extension input 5 and type 9 on extension input 7.
        /// </summary>
        private static List<BaseSensor> DefaultSatDog()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 17;//odległość
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Odległość";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 2;//prędkość
            sensor3.Kind = Kinds.Internal;
            sensor3.PlaceName = "Prędkość";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, -1, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            sensor4.TypeGlobalID = 16;//zapłon
            sensor4.Kind = Kinds.Extension;
            sensor4.PlaceName = "Zapłon";
            // Ignition sits on input 5 here, where most other builders use input 1, so inputs are
            // not shared across device kinds.
            sensor4.DevInIndex = 5;
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, sensor4.DevInIndex, -1, -1, 0);
            ret.Add(sensor4);
            BaseSensor sensor5 = new BaseSensor();
            sensor5.Archived = 0;
            sensor5.TypeGlobalID = 21;//widzialnosc satelitów
            sensor5.Kind = Kinds.Internal;
            sensor5.PlaceName = "Widoczność satelitów";
            sensor5.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor5.Kind, -1, -1, -1, 0);
            ret.Add(sensor5);
            BaseSensor sensor6 = new BaseSensor();
            sensor6.Archived = 0;
            sensor6.TypeGlobalID = 7;//napięcie
            sensor6.Kind = Kinds.Internal;
            sensor6.PlaceName = "Napięcie";
            sensor6.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor6.Kind, -1, -1, -1, 0);
            ret.Add(sensor6);
            BaseSensor sensor7 = new BaseSensor();
            sensor7.Archived = 0;
            // Type 9 with the power-loss label, read from extension input 7. DefaultGosafe puts
            // the same sensor on input 8.
            sensor7.TypeGlobalID = 9;//BZ - brak zasilania
            sensor7.Kind = Kinds.Extension;
            sensor7.PlaceName = "BZ - brak zasilania";
            sensor7.DevInIndex = 7;
            sensor7.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor7.Kind, sensor7.DevInIndex, -1, -1, 0);
            ret.Add(sensor7);
            return ret;
        }
        /// <summary>
        /// Builds seven sensors: position and speed internal, ignition on input 1, type 9 on input
        /// 2 with a Params block, and three more internal sensors for satellites, GSM signal and
        /// voltage.
        /// </summary>
        private static List<BaseSensor> DefaultTeltonika()
        {
            var ret = new List<BaseSensor>();
            BaseSensor sensor1 = new BaseSensor();
            sensor1.Archived = 0;
            sensor1.TypeGlobalID = 8;//pozycja
            sensor1.Kind = Kinds.Internal;
            sensor1.PlaceName = "Pozycja";
            sensor1.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor1.Kind, -1, -1, -1, 0);
            ret.Add(sensor1);
            BaseSensor sensor2 = new BaseSensor();
            sensor2.Archived = 0;
            sensor2.TypeGlobalID = 2;//prędkość
            sensor2.Kind = Kinds.Internal;
            sensor2.PlaceName = "Prędkość";
            sensor2.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor2.Kind, -1, -1, -1, 0);
            ret.Add(sensor2);
            BaseSensor sensor3 = new BaseSensor();
            sensor3.Archived = 0;
            sensor3.TypeGlobalID = 16;//zapłon
            sensor3.Kind = Kinds.Extension;
            sensor3.DevInIndex = 1;
            sensor3.PlaceName = "Zapłon";
            sensor3.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor3.Kind, sensor3.DevInIndex, -1, -1, 0);
            ret.Add(sensor3);
            BaseSensor sensor4 = new BaseSensor();
            sensor4.Archived = 0;
            sensor4.TypeGlobalID = 9;//brak zasilania
            sensor4.Kind = Kinds.Extension;
            sensor4.DevInIndex = 2;
            sensor4.PlaceName = "BZ - brak zasilania";
            // This is the only sensor in the class that gets a Params value, built by
            // XmlSensorParams from the arguments 1 and -1. CreateSensor never sets Params, so the
            // newer builders do not produce one.
            sensor4.Params = new XmlSensorParams().GetParamsXml(1, -1);
            sensor4.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor4.Kind, sensor4.DevInIndex, -1, -1, 0);
            ret.Add(sensor4);
            BaseSensor sensor5 = new BaseSensor();
            sensor5.Archived = 0;
            sensor5.TypeGlobalID = 21;//widzialność satelitów
            sensor5.Kind = Kinds.Internal;
            sensor5.PlaceName = "Ilość widocznych satelitów";
            // Although this sensor is internal, its DevInIndex is passed to the connection XML.
            // Since the property was never assigned, the XML gets BaseSensor's default for it, not
            // -1 as in the other internal sensors.
            sensor5.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor5.Kind, sensor5.DevInIndex, -1, -1, 0);
            ret.Add(sensor5);
            BaseSensor sensor6 = new BaseSensor();
            sensor6.Archived = 0;
            sensor6.TypeGlobalID = 22;//moc sygnału
            sensor6.Kind = Kinds.Internal;
            sensor6.PlaceName = "Poziom sygnału GSM";
            // Same pattern as the satellite sensor above: the unassigned DevInIndex default goes
            // into the connection XML.
            sensor6.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor6.Kind, sensor6.DevInIndex, -1, -1, 0);
            ret.Add(sensor6);
            BaseSensor sensor7 = new BaseSensor();
            sensor7.Archived = 0;
            sensor7.TypeGlobalID = 7;//napięcie
            sensor7.Kind = Kinds.Internal;
            sensor7.PlaceName = "Napięcie";
            // The voltage sensor follows the same pattern, passing its unassigned DevInIndex, and
            // it has no calibration, unlike the voltage sensor in DefaultTeltonika2021.
            sensor7.ConnInfo = new XmlConnInfo().GetConnInfoXml(sensor7.Kind, sensor7.DevInIndex, -1, -1, 0);
            ret.Add(sensor7);
            return ret;
        }
    }
}
