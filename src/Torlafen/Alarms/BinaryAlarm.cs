using System;
using System.Linq;
using System.Xml;

using Torlafen.DataTypes;
using Torlafen.Kernel;

using Torlafen.LangTools;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Alarm on an on/off value that fires when the watched value equals AlarmValue, with a grace
    /// period.
    /// </summary>
    public class BinaryAlarm : Alarms
    {


        /// <summary>
        /// ID of the sensor or parameter
        /// </summary>
        int mIdParameter;

        /// <summary>
        /// Type of the parameter (Cards: Save, Unit, Parameter, Sensor)
        /// </summary>
        int mIdParamType;

        /// <summary>
        /// ID of the parameter subtype
        /// </summary>
        int mIdParamSubtype;

        /// <summary>
        /// Alarm value - true/false
        /// </summary>
        bool mAlarmValue = true;

        /// <summary>
        /// Grace period
        /// </summary>
        int mGracePeriod = 2;

        public BinaryAlarm(int alarmType)
            : base(alarmType)
        {
            TypeGroup = ETypeGroup.BinaryAlarm;
        }


        /// <summary>
        /// ID of the sensor or parameter
        /// </summary>
        public int IdParameter
        {
            get { return mIdParameter; }
            set { mIdParameter = value; }
        }

        /// <summary>
        /// Type of the parameter (Cards: Save, Unit, Parameter, Sensor)
        /// </summary>
        public int IdParamType
        {
            get { return mIdParamType; }
            set { mIdParamType = value; }
        }

        /// <summary>
        /// ID of the parameter subtype
        /// </summary>
        public int IdParamSubtype
        {
            get { return mIdParamSubtype; }
            set { mIdParamSubtype = value; }
        }

        /// <summary>
        /// Alarm value - true/false
        /// </summary>
        public bool AlarmValue
        {
            get { return mAlarmValue; }
            set { mAlarmValue = value; }
        }

        /// <summary>
        /// Grace period
        /// </summary>
        public int GracePeriod
        {
            get { return mGracePeriod; }
            set { mGracePeriod = value; }
        }



        /// <summary>
        /// Gets the string of alarm parameters
        /// </summary>
        /// <returns>Parameters as string</returns>
        public override string ParamsToString()
        {
            // The alarm value is shown as localized true/false text, not the raw bool.
            return String.Format(LC.Localizer["AlarmMod.FormatBinaryAlarm"],
                GetParameterName(mIdParameter, mIdParamType),
                mAlarmValue ? LC.Localizer["AlarmMod.Text_True"] : LC.Localizer["AlarmMod.Text_False"], mGracePeriod);
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);

            StoreBaseOptions(root);

            CreateNode(root, "id_parameter", IdParameter.ToString(), EAlarmParamType.Int);
            CreateNode(root, "id_param_type", IdParamType.ToString(), EAlarmParamType.Int);
            CreateNode(root, "id_sub_type", IdParamSubtype.ToString(), EAlarmParamType.Int);
            // bool.ToString writes "True" or "False", which Convert.ToBoolean parses back in any
            // case.
            CreateNode(root, "alarm_value", AlarmValue.ToString(), EAlarmParamType.Bit);
            CreateNode(root, "grace_period", GracePeriod.ToString(), EAlarmParamType.Int);

            doc.AppendChild(root);

            return doc.OuterXml;
        }

        /// <summary>
        /// Load the params into the XML string
        /// </summary>
        /// <param name="xml">String xml to load</param>
        /// <returns>True, if succes</returns>
        public override bool ParamsFromXml(string xml)
        {
            if (xml == "")
                return false;

            XmlNode root = GetDataRoot(xml);
            if (root == null)
                return false;

            LoadBaseOptions(root);

            // Only the binary keys are handled here. Base keys are skipped because LoadBaseOptions
            // already read them.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "Param" && node.Attributes["Key"] != null)
                {
                    switch (node.Attributes["Key"].Value)
                    {
                        case "id_parameter":
                            IdParameter = Convert.ToInt32(node.Attributes["Value"].Value);
                            break;
                        case "id_param_type":
                            IdParamType = Convert.ToInt32(node.Attributes["Value"].Value);
                            break;
                        case "id_sub_type":
                            IdParamSubtype = Convert.ToInt32(node.Attributes["Value"].Value);
                            break;
                        case "alarm_value":
                            AlarmValue = Convert.ToBoolean(node.Attributes["Value"].Value);
                            break;
                        case "grace_period":
                            GracePeriod = Convert.ToInt32(node.Attributes["Value"].Value);
                            break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Copy params from other alarm
        /// </summary>
        /// <param name="src">Source alarm</param>
        public override void Copy(Alarms src)
        {
            base.Copy(src);

            // Assumes src is a BinaryAlarm. Any other type makes ba null, which throws
            // NullReferenceException after the base fields are already copied.
            BinaryAlarm ba = src as BinaryAlarm;


            mIdParamType = ba.IdParamType;
            mGracePeriod = ba.GracePeriod;
            mIdParameter = ba.IdParameter;
            mIdParamSubtype = ba.IdParamSubtype;
            mAlarmValue = ba.AlarmValue;
        }
    }
}
