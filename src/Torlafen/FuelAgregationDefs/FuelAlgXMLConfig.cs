using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Torlafen.DataTypes;

namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// Settings of the fuel algorithm, kept as an XML document (FuelAgregation parameters) under a
    /// root element named by the caller ("FuelTorlafen"). Each section is one child element written
    /// by XmlSerializer from the member names; a section missing from the document keeps its
    /// defaults.
    /// </summary>
    public class FuelAlgXMLConfig
    {
        private readonly string mRootName;
        private XmlDocument mDoc;

        public MainParams MainParameters = new MainParams();
        public GradeParams GreadeParameters = new GradeParams();
        public AdvancedParams AdvancedParameters = new AdvancedParams();
        public GradeSummaryParams GradeSummary = new GradeSummaryParams();

        public FuelAlgXMLConfig(string rootName)
        {
            mRootName = rootName;
        }

        /// <summary>Starts an empty document.</summary>
        public void InitDocument()
        {
            mDoc = new XmlDocument();
            mDoc.AppendChild(mDoc.CreateElement(mRootName));
        }

        /// <summary>Takes the document text and reads the sections from it.</summary>
        public void LoadXML(string xml)
        {
            mDoc = new XmlDocument();
            mDoc.LoadXml(xml);
            Load();
        }

        /// <summary>Reads the sections from the document.</summary>
        public void Load()
        {
            if (mDoc == null) InitDocument();
            MainParameters = ReadSection<MainParams>() ?? new MainParams();
            GreadeParameters = ReadSection<GradeParams>() ?? new GradeParams();
            AdvancedParameters = ReadSection<AdvancedParams>() ?? new AdvancedParams();
            GradeSummary = ReadSection<GradeSummaryParams>() ?? new GradeSummaryParams();
        }

        /// <summary>Writes the sections back into the document.</summary>
        public void Update()
        {
            if (mDoc == null) InitDocument();
            WriteSection(MainParameters);
            WriteSection(GreadeParameters);
            WriteSection(AdvancedParameters);
            WriteSection(GradeSummary);
        }

        public void PutMainParams(MainParams main)
        {
            MainParameters = main;
            Update();
        }

        public void PutAdvacedParams(AdvancedParams advanced)
        {
            AdvancedParameters = advanced;
            Update();
        }

        public void PutGradeParams(GradeParams grade)
        {
            GreadeParameters = grade;
            Update();
        }

        public void PutGradeSummary(GradeSummaryParams summary)
        {
            GradeSummary = summary;
            Update();
        }

        /// <summary>The document text, as it was last loaded or updated.</summary>
        public string XmlConfguration
        {
            get
            {
                if (mDoc == null) InitDocument();
                return mDoc.OuterXml;
            }
        }

        private T ReadSection<T>() where T : class
        {
            XmlNode node = mDoc.DocumentElement == null ? null : mDoc.DocumentElement[typeof(T).Name];
            if (node == null) return null;
            using (XmlNodeReader reader = new XmlNodeReader(node))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        private void WriteSection<T>(T section) where T : class
        {
            XmlElement root = mDoc.DocumentElement;
            XmlNode old = root[typeof(T).Name];
            if (old != null) root.RemoveChild(old);
            if (section == null) return;

            XmlDocument part = new XmlDocument();
            using (StringWriter sw = new StringWriter())
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                new XmlSerializer(typeof(T)).Serialize(sw, section, ns);
                part.LoadXml(sw.ToString());
            }
            root.AppendChild(mDoc.ImportNode(part.DocumentElement, true));
        }
    }

    /// <summary>
    /// Main settings: change detection, level averaging and the move, work and power filters.
    /// </summary>
    public class MainParams
    {
        /// <summary>The settings were picked by the program, not entered by hand.</summary>
        public bool AutoParams;
        public float Capacity;
        public int MeasureInterval;
        public float ChangeThreshold;
        public int ChangePoints;
        public int LevelSize;
        public float LevelAccuracy;
        public int MinChangeSpeed;
        public int MaxChangeSpeed;
        public int CavityMinSpeed;
        public bool AvgPeripheral;
        public int AvgPerSeconds;
        public bool AveragingData;
        public int AvgDataPoints;
        public MoveFilter MoveFilter = new MoveFilter();
        public WorkFilter WorkFilter = new WorkFilter();
        public PowerFilter PowerFilter = new PowerFilter();

        public MainParams() { }

        /// <summary>Settings for a tank of the given capacity measured every measureInterval.</summary>
        public MainParams(float capacity, int measureInterval, bool autoParams)
        {
            Capacity = capacity;
            MeasureInterval = measureInterval;
            AutoParams = autoParams;
        }
    }

    /// <summary>
    /// Movement taken from a parameter: above MoveValue, or set for a binary parameter.
    /// </summary>
    public class MoveFilter
    {
        public int MoveParamId;
        [XmlIgnore]
        public ParamTypes ParamType;

        /// <summary>ParamType as its number in the XML.</summary>
        [XmlElement("ParamType")]
        public int ParamTypeId { get { return (int)ParamType; } set { ParamType = (ParamTypes)value; } }
        public float MoveValue;

        public MoveFilter() { }

        public MoveFilter(int moveParamId, ParamTypes paramType, float moveValue)
        {
            MoveParamId = moveParamId;
            ParamType = paramType;
            MoveValue = moveValue;
        }

        /// <summary>The parameter's values are in ValuesBinary (see FuelAgregObj.GetTable).</summary>
        [XmlIgnore]
        public bool MoveBinary { get { return FilterParam.IsBinary(ParamType); } }
    }

    /// <summary>
    /// Engine work taken from a parameter: above WorkValue, or set for a binary parameter; a change
    /// counts as at work when more than WorkTime (a fraction) of its points are.
    /// </summary>
    public class WorkFilter
    {
        public int WorkParamId;
        [XmlIgnore]
        public ParamTypes ParamType;

        /// <summary>ParamType as its number in the XML.</summary>
        [XmlElement("ParamType")]
        public int ParamTypeId { get { return (int)ParamType; } set { ParamType = (ParamTypes)value; } }
        public float WorkValue;
        public float WorkTime;

        [XmlIgnore]
        public bool WorkBinary { get { return FilterParam.IsBinary(ParamType); } }
    }

    /// <summary>
    /// Measures taken only while the voltage parameter is at VoltageLevel or above (none when
    /// VoltageId is 0).
    /// </summary>
    public class PowerFilter
    {
        public int VoltageId;
        public float VoltageLevel;

        public PowerFilter() { }

        public PowerFilter(int voltageId, float voltageLevel)
        {
            VoltageId = voltageId;
            VoltageLevel = voltageLevel;
        }
    }

    internal static class FilterParam
    {
        /// <summary>The parameter types whose values FuelAgregObj.GetTable reads from ValuesBinary.</summary>
        internal static bool IsBinary(ParamTypes type)
        {
            return type == ParamTypes.Binary || type == ParamTypes.Ignition
                || type == ParamTypes.EngineWork || type == ParamTypes.BinaryInput;
        }
    }
}
