/*
 * Reads and writes device template files. Each file has a dct root holding a device element with
 * type attributes, configuration blocks, sensors with their parameters and compound sub-sensors,
 * plus a Sign element holding a Base64 RSA signature. GetDevice turns a loaded file into a
 * BaseDevices object, mapping each sensor's global type id to a local index and name through the
 * sensor type cache. WriteTemplToXml builds the same structure from a BaseDevices object, signs it
 * and saves it. The signature covers only the device element's OuterXml, so after that element
 * changes it has to be renewed with NewSign for VeryfiTemplate to accept it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Xml;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils;
using FentaTo.Log;

namespace Torlafen.Devices
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class XmlCfgTemplate : Xml
    {
        private const string SubtypeAttribute = "subtype";
        /// <summary>
        /// The device element. It is null when the file could not be read or has no device child
        /// directly under dct, which DeviceLoaded reports. GetDevType, GetTemplVer and GetDevice
        /// all need it to be non-null.
        /// </summary>
        private XmlNode RootDevice;

        public XmlCfgTemplate(string xmlPath) : base(xmlPath, "dct", true)
        {
            // When loading failed, the base class leaves an empty dct root, so this lookup gives
            // null instead of throwing.
            RootDevice = Root.SelectSingleNode("device");
        }

        public XmlCfgTemplate() : base("dct")
        {
            RootDevice = Doc.CreateElement("device");
            Root.AppendChild(RootDevice);
        }

        public bool DeviceLoaded
        {
            get
            {
                if (RootDevice != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public string GetDevType()
        {
            if (RootDevice.Attributes["globalTypeID"] != null)
            {
                // A missing subtype becomes 0. An unreadable subtype becomes null, which
                // GetValueOrDefault also maps to 0.
                int? t = RootDevice.Attributes[SubtypeAttribute] != null ?
                    ConvertToMyInt(RootDevice.Attributes[SubtypeAttribute].Value) : 0;
                int? typeGlobalID = ConvertToMyInt(RootDevice.Attributes["globalTypeID"].Value);
                if (typeGlobalID != null)
                {
                    return DevTypes.GetTypeName((DeviceType)typeGlobalID, t.GetValueOrDefault());
                }
            }
            // Empty when globalTypeID is missing or can't be parsed as a number.
            return "";
        }

        public int GetTemplVer()
        {
            if (RootDevice.Attributes["templateVersion"] != null)
            {
                int? templVer = ConvertToMyInt(RootDevice.Attributes["templateVersion"].Value);

                if (templVer != null)
                {
                    return templVer.Value;
                }
            }
            else
            {
                // The error message appears only when the attribute is absent; an unparsable value
                // returns -1 without any message.
                ReadErrorMsg();
            }
            return -1;
        }

        public BaseDevices GetDevice()
        {
            BaseDevices dev = new BaseDevices();

            // globalTypeID is the only device attribute that must be present. If it is missing or
            // unreadable, a message is shown and the result is null.
            dev.GlobalTypeID = GetID(RootDevice, "globalTypeID");
            if (dev.GlobalTypeID.IsNull)
            {
                ReadErrorMsg();
                return null;
            }

            dev.Subtype = GetByte(RootDevice, SubtypeAttribute);
            if (dev.Subtype.IsNull)
            {
                dev.Subtype = 0;
            }
            dev.DevParams = GetParamsXml();

            // The path is relative to the dct root, so only sensor elements inside a sensors
            // element of a device child are read.
            string sensPath = "device/sensors/sensor";
            foreach (XmlNode node in Root.SelectNodes(sensPath))
            {
                BaseSensor sensor = new BaseSensor();

                sensor.PlaceName = GetAtr(node, "placeName");
                sensor.TypeGlobalID = GetID(node, "SensorTypeGlobalID");
                // Each sensor needs a readable SensorTypeGlobalID, because reading Value from a
                // null SqlInt32 throws SqlNullValueException. FinsIdSensorType returns -1 when no
                // cached type matches.
                sensor.IdSensorType = FinsIdSensorType(sensor.TypeGlobalID.Value);

                if (!sensor.IdSensorType.IsNull)
                {
                    SensorTypeCache cache = AGS.CacheMgr.GetCache(CardFiles.SensorType) as SensorTypeCache;
                    if (cache != null)
                    {
                        SensorTypeObj t = cache.GetItem(sensor.IdSensorType.Value);
                        sensor.TypeName = t.Name;
                        sensor.IsCompoundSensor = t.IsCompoundSensor;
                    }
                }

                // IsCompoundSensor is set in this method only from the cached sensor type above.
                if (sensor.IsCompoundSensor)
                {
                    string path = "CompoundSensors/sensor";
                    foreach (XmlNode n in node.SelectNodes(path))
                    {
                        BaseSensor s = new BaseSensor();

                        s.PlaceName = GetAtr(n, "placeName");
                        s.TypeGlobalID = GetID(n, "SensorTypeGlobalID");
                        s.IdSensorType = FinsIdSensorType(s.TypeGlobalID.Value);
                        sensor.CompoundSensors.Add(s);
                    }
                    // A compound sensor with no CompoundSensors entries comes from an older
                    // template layout. The user is warned, but the sensor is still added.
                    if (sensor.CompoundSensors.Count == 0)
                    {
                        TorlafenMessageBox.Show("Ten szablon zawiera czujnik złożony w starej wersji. " +
                            "Należy stworzyć nowy szablon aby działało dodawanie czujników złożonych",
                            "Stary szablon", MessageBoxButtons.OK, MessageBoxIconA.Hand);
                    }
                }

                sensor.ConnInfo = GetconnInfo(node);
                sensor.Calibration = GetCalib(node);
                sensor.Params = GetSensorCfg(node);

                dev.SensorsList.Add(sensor);

                // The double slash matches param elements at any depth below parameters, not only
                // direct children.
                string paramPath = "parameters//param";
                foreach (XmlNode n2 in node.SelectNodes(paramPath))
                {
                    BaseParameter par = new BaseParameter();

                    par.ParamName = GetAtr(n2, "name");
                    par.IdParamType = GetID(n2, "idParamType");
                    par.IdJM = GetID(n2, "idJM");
                    par.IdParamSubtype = GetID(n2, "idParamSubtype");
                    sensor.ParamList.Add(par);
                }
            }
            return dev;
        }

        /// <summary>
        /// Scans the cached sensor types for a matching GlobalID and returns that item's Index. -1
        /// means the cache is unavailable or no type matches.
        /// </summary>
        private int FinsIdSensorType(int globalID)
        {
            if (!(AGS.CacheMgr.GetCache(CardFiles.SensorType) is SensorTypeCache cache))
            {
                return -1;
            }
            foreach (SensorTypeObj item in cache.Items)
            {
                if (item.GlobalID == globalID)
                {
                    return item.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Appends to whatever RootDevice already holds, so a fresh instance from the parameterless
        /// constructor ends up with a single sensors element. dev.GlobalTypeID and dev.Subtype must
        /// be non-null, and the sensor type cache must hold every IdSensorType used, including
        /// those of sub-sensors.
        /// </summary>
        public void WriteTemplToXml(BaseDevices dev, string path)
        {
            XmlAttribute dTypeAttribute = RootDevice.OwnerDocument.CreateAttribute("globalTypeID");
            dTypeAttribute.Value = dev.GlobalTypeID.Value.ToString();
            RootDevice.Attributes.Append(dTypeAttribute);

            XmlAttribute dSubtypeAttribute = RootDevice.OwnerDocument.CreateAttribute(SubtypeAttribute);
            dSubtypeAttribute.Value = dev.Subtype.Value.ToString();
            RootDevice.Attributes.Append(dSubtypeAttribute);

            XmlAttribute templVerAtrib = RootDevice.OwnerDocument.CreateAttribute("templateVersion");
            // This is the number GetTemplVer reads back from the file.
            templVerAtrib.Value = 3.ToString();
            RootDevice.Attributes.Append(templVerAtrib);

            XmlNode sensors = RootDevice.OwnerDocument.CreateElement("sensors");
            RootDevice.AppendChild(sensors);

            SensorTypeCache st = AGS.CacheMgr.GetCache(CardFiles.SensorType) as SensorTypeCache;

            foreach (BaseSensor s in dev.SensorsList)
            {
                XmlNode sensor = RootDevice.OwnerDocument.CreateElement("sensor");

                XmlAttribute placeName = RootDevice.OwnerDocument.CreateAttribute("placeName");
                placeName.Value = s.PlaceName;
                sensor.Attributes.Append(placeName);

                XmlAttribute sTypeGlob = RootDevice.OwnerDocument.CreateAttribute("SensorTypeGlobalID");
                // The file stores the type's global id, the reverse of the mapping GetDevice
                // performs with FinsIdSensorType.
                SensorTypeObj sType = st.GetItem(s.IdSensorType.Value);
                sTypeGlob.Value = sType.GlobalID.ToString();
                sensor.Attributes.Append(sTypeGlob);

                sensors.AppendChild(sensor);

                XmlNode connInfo = RootDevice.OwnerDocument.CreateElement("connInfoXmlCol");
                sensor.AppendChild(connInfo);
                // Setting InnerXml parses the stored string as an XML fragment, so ConnInfo,
                // Calibration and Params must be well-formed fragments. An empty string leaves the
                // element empty.
                connInfo.InnerXml = s.ConnInfo;

                XmlNode calibration = RootDevice.OwnerDocument.CreateElement("calibrationXmlCol");
                sensor.AppendChild(calibration);
                calibration.InnerXml = s.Calibration;

                XmlNode SensCfg = RootDevice.OwnerDocument.CreateElement("SensorParamsXmlCol");
                sensor.AppendChild(SensCfg);
                SensCfg.InnerXml = s.Params;

                XmlNode paramList = RootDevice.OwnerDocument.CreateElement("parameters");
                sensor.AppendChild(paramList);

                foreach (BaseParameter p in s.ParamList)
                {
                    XmlNode param = RootDevice.OwnerDocument.CreateElement("param");

                    XmlAttribute pName = RootDevice.OwnerDocument.CreateAttribute("name");
                    pName.Value = p.ParamName;
                    param.Attributes.Append(pName);

                    XmlAttribute pType = RootDevice.OwnerDocument.CreateAttribute("idParamType");
                    pType.Value = p.IdParamType.ToString();
                    param.Attributes.Append(pType);


                    XmlAttribute pJM = RootDevice.OwnerDocument.CreateAttribute("idJM");
                    pJM.Value = p.IdJM.ToString();
                    param.Attributes.Append(pJM);

                    XmlAttribute pSubtype = RootDevice.OwnerDocument.CreateAttribute("idParamSubtype");
                    pSubtype.Value = p.IdParamSubtype.ToString();
                    param.Attributes.Append(pSubtype);

                    paramList.AppendChild(param);
                }

                if (s.IsCompoundSensor)
                {
                    XmlNode compoundList = RootDevice.OwnerDocument.CreateElement("CompoundSensors");
                    sensor.AppendChild(compoundList);

                    foreach (BaseSensor sen in s.CompoundSensors)
                    {
                        XmlNode selement = RootDevice.OwnerDocument.CreateElement("sensor");

                        XmlAttribute csTypeGlob = RootDevice.OwnerDocument.CreateAttribute("SensorTypeGlobalID");
                        SensorTypeObj sT = st.GetItem(sen.IdSensorType.Value);
                        csTypeGlob.Value = sT.GlobalID.ToString();
                        selement.Attributes.Append(csTypeGlob);

                        XmlAttribute csPlaceName = RootDevice.OwnerDocument.CreateAttribute("placeName");
                        csPlaceName.Value = sen.PlaceName;
                        selement.Attributes.Append(csPlaceName);

                        compoundList.AppendChild(selement);
                    }
                }
            }

            // Signing has to come last, because the signature covers RootDevice.OuterXml. Sign
            // sits beside the device element under the root, so it is not part of the signed text.
            XmlNode sign = Root.OwnerDocument.CreateElement("Sign");
            sign.InnerXml = SignTepmlate();
            Root.AppendChild(sign);

            Doc.Save(path);
        }


        /// <summary>
        /// Recomputes the signature over the current device element, replacing an existing Sign
        /// element or adding a new one, then saves to path.
        /// </summary>
        public void NewSign(string path)
        {
            XmlNode sign = Root.SelectSingleNode("Sign");
            if (sign == null)
            {
                sign = Root.OwnerDocument.CreateElement("Sign");
                sign.InnerXml = SignTepmlate();

                Root.AppendChild(sign);
            }
            else
            {
                sign.InnerXml = SignTepmlate();
            }

            Doc.Save(path);
        }

        public bool VeryfiTemplate()
        {
            try
            {
                XmlRsaKey r = new XmlRsaKey();

                string text = RootDevice.OuterXml;

                // A missing Sign element, invalid Base64 or a null RootDevice all end in the catch
                // below, and the method returns false.
                byte[] SignB = Convert.FromBase64String(Root.SelectSingleNode("Sign").InnerXml);

                // The signature is checked against the device element's current OuterXml with the
                // public key from XmlRsaKey.
                return RSAVeryfication.Verify(r.GetPublicKey(), text, SignB);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region privates

        /// <summary>
        /// Parses through ConvertToMyInt, so "3.6" gives 4. A missing or unparsable attribute gives
        /// SqlInt32.Null.
        /// </summary>
        private SqlInt32 GetID(XmlNode n, string idName)
        {

            if (n.Attributes[idName] != null)
            {
                int? ID = ConvertToMyInt(n.Attributes[idName].Value);

                if (ID != null)
                {
                    return ID.Value;
                }
            }
            return SqlInt32.Null;
        }

        /// <summary>
        /// Works like GetID but casts the rounded value to a byte. A missing or unparsable
        /// attribute gives SqlByte.Null.
        /// </summary>
        private SqlByte GetByte(XmlNode n, string attributeName)
        {

            if (n.Attributes[attributeName] != null)
            {
                int? val = ConvertToMyInt(n.Attributes[attributeName].Value);

                if (val != null)
                {
                    return (byte)val.Value;
                }
            }
            return SqlByte.Null;
        }

        private string GetParamsXml()
        {
            string t = string.Format("devParamsXmlCol");
            // devParamsXmlCol is looked up under the device element, while the other configuration
            // blocks are looked up under each sensor.
            XmlNode node = RootDevice.SelectSingleNode(t);
            if (node == null)
            {
                return "";
            }

            return node.InnerXml;
        }

        /// <summary>
        /// Missing and empty calibration blocks both give an empty string. Any other content is
        /// converted by XmlCalibration.ConvertCalibsTemplate before it is returned.
        /// </summary>
        private string GetCalib(XmlNode n)
        {
            string cal = string.Format("calibrationXmlCol");
            XmlNode node = n.SelectSingleNode(cal);

            if (node == null)
            {
                return "";
            }
            else
            if (node.InnerXml.Length > 0)
            {
                XmlCalibration calp = new XmlCalibration(node.InnerXml);
                return calp.ConvertCalibsTemplate();
            }
            else
            {
                return node.InnerXml;
            }

        }

        private string GetconnInfo(XmlNode n)
        {
            string t = string.Format("connInfoXmlCol");
            XmlNode node = n.SelectSingleNode(t);
            if (node == null)
            {
                return "";
            }

            return node.InnerXml;
        }

        private string GetSensorCfg(XmlNode n)
        {
            string t = string.Format("SensorParamsXmlCol");
            XmlNode node = n.SelectSingleNode(t);
            if (node == null)
            {
                return "";
            }

            return node.InnerXml;
        }

        private void ReadErrorMsg()
        {
            // The log records the message key, while the user sees the localized text.
            Logs.Log(Logs.LogLevel.Information, "Messages.TemplateReadError");
            TorlafenMessageBox.Show(LC.Localizer["Messages.TemplateReadError"], LC.Localizer["Messages.Error"],
            MessageBoxButtons.OK, MessageBoxIconA.Warning);
        }

        #endregion

        /// <summary>
        /// Signs the device element's OuterXml with the active key from XmlRsaKey and returns
        /// Base64 without line breaks. On any failure it logs the exception, shows it to the user
        /// and returns null.
        /// </summary>
        private string SignTepmlate()
        {
            try
            {
                string text = RootDevice.OuterXml;

                XmlRsaKey r = new XmlRsaKey();
                var key = r.LoadActiveKey();

                var sign = RSAVeryfication.Sign(key, text);

                return Convert.ToBase64String(sign, Base64FormattingOptions.None);
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(e.ToString(), LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);

                return null;
            }            
        }
    }
}
