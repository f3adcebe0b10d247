/*
 * Extends the base alarm with a monitored sensor or parameter, a minimum/maximum threshold window
 * and a grace period. ParamsToXml first writes the shared time options through StoreBaseOptions
 * and then its own Param nodes under a single Params root. ParamsFromXml reverses this:
 * GetDataRoot parses the text, LoadBaseOptions reads the shared keys, and a second pass over the
 * same child nodes reads the analog keys. Thresholds are written and parsed with the invariant
 * culture so the stored text does not depend on the machine locale. Copy runs the base copy first
 * and then takes the analog fields from the source.
 */
using System;
using System.Linq;
using System.Xml;
using System.Globalization;


using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Alarms
{
    public class AnalogAlarm : Alarms
    {
        /// <summary>
        /// Maximum value for the analog alarm
        /// </summary>
        double mMaxValue = 100;

        /// <summary>
        /// Minimum value for the analog alarm
        /// </summary>
        double mMinValue;

        /// <summary>
        /// Control max and/or min value? (EnAnalogValueControl)
        /// </summary>
        EAnalogValueControl mControlValue;

        /// <summary>
        /// Grace period
        /// </summary>
        int mGracePeriod = 2;

        /// <summary>
        /// Id sensor or parameter
        /// </summary>
        int mIdParameter;

        /// <summary>
        /// Id parameter type
        /// </summary>
        int mIdParamType;

        /// <summary>
        /// Id parameter subtype
        /// </summary>
        int mIdParamSubtype;

        public AnalogAlarm(int alarmType)
            : base(alarmType)
        {
            // The TypeGroup setter is protected, so the group can only be set from a derived class
            // like this one; base.Copy does not overwrite it, so the instance stays in the analog
            // group after a Copy.
            TypeGroup = ETypeGroup.AnalogAlarm;
        }

        /// <summary>
        /// Maximum value for the analog alarm
        /// </summary>
        public double MaxValue
        {
            get { return mMaxValue; }
            set { mMaxValue = value; }
        }

        /// <summary>
        /// Minimum value for the analog alarm
        /// </summary>
        public double MinValue
        {
            get { return mMinValue; }
            set { mMinValue = value; }
        }


        /// <summary>
        /// Control max and/or min value? (EnAnalogValueControl)
        /// </summary>
        public EAnalogValueControl ControlValue
        {
            get { return mControlValue; }
            set { mControlValue = value; }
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
        /// Id sensor or parameter
        /// </summary>
        public int IdParameter
        {
            get { return mIdParameter; }
            set { mIdParameter = value; }
        }

        /// <summary>
        /// Id parameter subtype
        /// </summary>
        public int IdParamSubtype
        {
            get { return mIdParamSubtype; }
            set { mIdParamSubtype = value; }
        }

        /// <summary>
        /// Id parameter type
        /// </summary>
        public int IdParamType
        {
            get { return mIdParamType; }
            set { mIdParamType = value; }
        }

        /// <summary>
        /// Gets the string of alarm parameters
        /// </summary>
        /// <returns>Parameters as string</returns>
        public override string ParamsToString()
        {
            // If mControlValue matches none of the three cases, vStr stays empty and the formatted
            // text has a blank threshold part.
            string vStr = "";
            switch (mControlValue)
            {
                case EAnalogValueControl.Max:
                    // "F2" uses the current culture with two decimals, so 100 becomes "100.00", or
                    // "100,00" under a comma culture; this display text is never parsed back.
                    vStr = String.Format(LC.Localizer["AlarmMod.FormatMax"], mMaxValue.ToString("F2"));
                    break;
                case EAnalogValueControl.Min:
                    vStr = String.Format(LC.Localizer["AlarmMod.FormatMin"], mMinValue.ToString("F2"));
                    break;
                case EAnalogValueControl.Both:
                    vStr = String.Format(LC.Localizer["AlarmMod.FormatBoth"], mMinValue.ToString("F2"), mMaxValue.ToString("F2"));
                    break;
            }

            // GetParameterName reads the name from the parameters cache when mIdParameter > 0;
            // otherwise it maps mIdParamType through MOParamTypes.Dict.
            return String.Format(LC.Localizer["AlarmMod.FormatAnalogAlarm"], GetParameterName(mIdParameter, mIdParamType),
                vStr, mGracePeriod);
        }

        /// <summary>
        /// Make string from params
        /// </summary>
        /// <returns>Analog alarm params</returns>
        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            // The root is created by doc but attached only at the end. CreateNode builds children
            // through elem.OwnerDocument, which is already doc, so the children can be added
            // before the root is attached.
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);

            StoreBaseOptions(root);

            CreateNode(root, "id_parameter", IdParameter.ToString(), EAlarmParamType.Int);
            CreateNode(root, "id_param_type", IdParamType.ToString(), EAlarmParamType.Int);
            CreateNode(root, "id_sub_type", IdParamSubtype.ToString(), EAlarmParamType.Int);

            // CultureInfo("") is the invariant culture, so 12.5 is always written as "12.5".
            // ParamsFromXml parses with the same provider, so values round-trip between machines
            // with different locales.
            CultureInfo provider = new CultureInfo("");

            // Only the bound being checked gets a value; the other is stored as an empty string.
            // On load an empty string turns back into the default, 100 for max or 0 for min.
            if (ControlValue == EAnalogValueControl.Max)
            {
                CreateNode(root, "max_value", MaxValue.ToString(provider.NumberFormat), EAlarmParamType.Real);
                CreateNode(root, "min_value", "", EAlarmParamType.Real);
            }
            else if (ControlValue == EAnalogValueControl.Min)
            {
                CreateNode(root, "max_value", "", EAlarmParamType.Real);
                CreateNode(root, "min_value", MinValue.ToString(provider.NumberFormat), EAlarmParamType.Real);
            }
            else
            {
                // This branch handles Both and any other enum value, so both bounds are written.
                CreateNode(root, "max_value", MaxValue.ToString(provider.NumberFormat), EAlarmParamType.Real);
                CreateNode(root, "min_value", MinValue.ToString(provider.NumberFormat), EAlarmParamType.Real);
            }

            CreateNode(root, "grace_period", GracePeriod.ToString(), EAlarmParamType.Int);
            // The enum name is stored as text. On load it is compared against the Max and Min
            // names, and any other text becomes Both.
            CreateNode(root, "control_value", ControlValue.ToString(), EAlarmParamType.Text);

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
            // GetDataRoot also returns null for text that does not parse (after logging the error)
            // or whose root element is not Params, and both cases give false here.
            if (xml == "")
                return false;

            XmlNode root = GetDataRoot(xml);
            if (root == null)
                return false;

            // Keys that are missing from the XML leave the current property values unchanged. Keys
            // that neither pass recognises are ignored.
            LoadBaseOptions(root);

            CultureInfo provider = new CultureInfo("");

            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "Param" && node.Attributes["Key"] != null)
                {
                    if (node.Attributes["Key"].Value == "id_parameter")
                        IdParameter = Convert.ToInt32(node.Attributes["Value"].Value);
                    else if (node.Attributes["Key"].Value == "id_param_type")
                        IdParamType = Convert.ToInt32(node.Attributes["Value"].Value);
                    else if (node.Attributes["Key"].Value == "id_sub_type")
                        IdParamSubtype = Convert.ToInt32(node.Attributes["Value"].Value);
                    else if (node.Attributes["Key"].Value == "max_value")
                    {
                        // An empty value means this bound was not controlled when saved, so it is
                        // reset to the same default as the field initialiser.
                        if (node.Attributes["Value"].Value != "")
                            MaxValue = Convert.ToDouble(node.Attributes["Value"].Value, provider.NumberFormat);
                        else
                            MaxValue = 100;
                    }
                    else if (node.Attributes["Key"].Value == "min_value")
                    {
                        if (node.Attributes["Value"].Value != "")
                            MinValue = Convert.ToDouble(node.Attributes["Value"].Value, provider.NumberFormat);
                        else
                            MinValue = 0;
                    }
                    else if (node.Attributes["Key"].Value == "grace_period")
                        GracePeriod = Convert.ToInt32(node.Attributes["Value"].Value);
                    else if (node.Attributes["Key"].Value == "control_value")
                    {
                        // The text is matched against the enum names exactly, so "max" in lower
                        // case falls through to Both.
                        if (node.Attributes["Value"].Value == EAnalogValueControl.Max.ToString())
                            ControlValue = EAnalogValueControl.Max;
                        else if (node.Attributes["Value"].Value == EAnalogValueControl.Min.ToString())
                            ControlValue = EAnalogValueControl.Min;
                        else
                            ControlValue = EAnalogValueControl.Both;
                    }
                }
            }
            // The method returns true once the root is found, even if no analog keys were present.
            return true;
        }

        /// <summary>
        /// Copy params from other alarm
        /// </summary>
        /// <param name="src">Source alarm</param>
        public override void Copy(Alarms src)
        {
            // Shared options and the object and receiver lists are copied first. src must be an
            // AnalogAlarm: as gives null for any other type, and the reads below would then throw.
            base.Copy(src);

            AnalogAlarm aa = src as AnalogAlarm;


            mIdParamType = aa.IdParamType;
            mIdParamSubtype = aa.IdParamSubtype;
            mGracePeriod = aa.GracePeriod;
            mIdParameter = aa.IdParameter;
            mControlValue = aa.ControlValue;
            mMinValue = aa.MinValue;
            mMaxValue = aa.MaxValue;
        }
    }
}
