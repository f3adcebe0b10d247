/*
 * Reads and edits sensor parameters kept as param elements, each with name and value attributes,
 * under a params element of a sensor XML document. Getters look up the first param of a name
 * anywhere in the document and return -1 or null when it is missing or not an integer. The
 * GetParamsXml variants build a params block from their arguments and return the whole document
 * text. The Mod methods update an existing value in place and add a param only when needed, using
 * AddAttribute and ModAttribute as shared helpers.
 */
using System;
using System.Linq;
using System.Xml;

namespace Torlafen.Devices
{
    class XmlSensorParams : Xml
    {
        public XmlSensorParams(string xmlText) : base(xmlText, "sensor") { }

        public XmlSensorParams() : base("sensor") { }

        /// <summary>
        /// Missing and unparsable values both give -1, so callers cannot tell them from a stored
        /// -1. GetParamValueNull keeps that difference by returning null instead.
        /// </summary>
        public int GetParamValue(string paramName)
        {
            string XPath = string.Format("//params/param[@name= \"{0}\"]/@value", paramName);
            XmlNode node = Doc.SelectSingleNode(XPath);
            if (node == null)
                return -1;

            int par = -1;
            try
            {
                par = Convert.ToInt32(node.Value);
            }
            catch(Exception)
            {
                return -1;
            }
            return par;
        }//GetParamValue

        public int? GetParamValueNull(string paramName)
        {
            string XPath = string.Format("//params/param[@name= \"{0}\"]/@value", paramName);
            XmlNode node = Doc.SelectSingleNode(XPath);
            if (node == null)
                return null;

            int? par = null;
            try
            {
                par = Convert.ToInt32(node.Value);
            }
            catch (Exception)
            {
                return null;
            }
            return par;
        }//GetParamValueNull

        /// <summary>
        /// Reads any other attribute of the named param, such as the noDataValue written by
        /// ModNoDataSensor, with the same null rule.
        /// </summary>
        public int? GetParamValueNull(string paramName, string attrName)
        {
            string XPath = string.Format("//params/param[@name= \"{0}\"]/@{1}", paramName, attrName);
            XmlNode node = Doc.SelectSingleNode(XPath);
            if (node == null)
                return null;
            int? par = null;
            try
            {
                par = Convert.ToInt32(node.Value);
            }
            catch (Exception)
            {
                return null;
            }
            return par;
        }

        /// <summary>
        /// These getters pass fixed names to GetParamValue, so each returns -1 when its param is
        /// absent.
        /// </summary>
        public int GetFilteringByIgnition()
        {
            return GetParamValue("filteringByIgnition");
        }//GetFilteringByIgnition

        public int GetInNegation()
        {
            return GetParamValue("inNegation");
        }//GetInNegation

        public int GetOutNegation()
        {
            return GetParamValue("outNegation");
        }//GetOutNegation

        public int GetKeepBinaryState()
        {
            return GetParamValue("keepBinaryState");
        }//GetKeepBinaryState

        /// <summary>
        /// Uses the null-returning lookup, so an absent min, max or count comes back as null rather
        /// than -1.
        /// </summary>
        public int? GetMaxSourceValue()
        {
            return GetParamValueNull("maxSourceValue");
        }

        public int? GetMinSourceValue()
        {
            return GetParamValueNull("minSourceValue");
        }

        public int? GetMeasureCntToAvgValue()
        {
            return GetParamValueNull("measureCntToAvg");
        }//GetMeasureCntToAvgValue

        public string GetParamsXmlCBS(int VirtualBinaryFN)
        {
            int countParam = 0;

            // countParam is either 0 or 1 here. A negative argument means nothing to write, so the
            // document is left untouched and an empty string is returned.
            countParam += VirtualBinaryFN < 0 ? 0 : 1;

            if (countParam == 0)
                return "";

            XmlNode node = Doc.CreateElement("params");

            if (VirtualBinaryFN >= 0)
            {
                XmlNode newNode = Doc.CreateElement("param");
                XmlAttribute attr = Doc.CreateAttribute("name");
                attr.Value = "VirtualBinaryFN";
                newNode.Attributes.Append(attr);
                attr = Doc.CreateAttribute("value");
                attr.Value = VirtualBinaryFN.ToString();
                newNode.Attributes.Append(attr);
                node.AppendChild(newNode);
            }

            // Each call appends another params element to Root. Lookups through //params and
            // //params/param find the first match in document order.
            Root.AppendChild(node);
            return Doc.OuterXml;
        }

        /// <summary>
        /// A negative argument omits its param, while zero is written. (1, -1) yields one
        /// inNegation param with value 1, and (-1, -1) returns an empty string.
        /// </summary>
        public string GetParamsXml(int NegIn, int NegOut)
        {
            int countParam = 0;

            countParam += NegIn < 0 ? 0 : 1;
            countParam += NegOut < 0 ? 0 : 1;

            if (countParam == 0)
                return "";

            XmlNode node = Doc.CreateElement("params");
          
            if (NegIn >= 0)
            {
                XmlNode newNode = Doc.CreateElement("param");
                XmlAttribute attr = Doc.CreateAttribute("name");
                attr.Value = "inNegation";
                newNode.Attributes.Append(attr);
                attr = Doc.CreateAttribute("value");
                attr.Value = NegIn.ToString();
                newNode.Attributes.Append(attr);
                node.AppendChild(newNode);
            }

            if (NegOut >= 0)
            {
                XmlNode newNode = Doc.CreateElement("param");
                XmlAttribute attr = Doc.CreateAttribute("name");
                attr.Value = "outNegation";
                newNode.Attributes.Append(attr);
                attr = Doc.CreateAttribute("value");
                attr.Value = NegOut.ToString();
                newNode.Attributes.Append(attr);
                node.AppendChild(newNode);
            }

            Root.AppendChild(node);
            return Doc.OuterXml;
        }//GetParamsXml

        public string FilteringByIgnitionToXml(bool filteringByIgnition)
        {
            int filtByIgnInt = filteringByIgnition == true ? 1 : 0;
            ModFilteringByIgnition(filtByIgnInt);
            return Doc.OuterXml;
        }      

        /// <summary>
        /// An existing value is updated, including to 0. A missing param is added only for a
        /// positive value, so with value 0 and no param the document stays without one and
        /// GetFilteringByIgnition then returns -1.
        /// </summary>
        public void ModFilteringByIgnition(int value)
        {
            bool res = ModAttribute("filteringByIgnition", value);
            if (!res && value > 0)
                AddAttribute("filteringByIgnition", value);
        }//ModFilteringByIgnition

        public string GetParamsXml(int NegIn, int NegOut, int KeepBinaryStateTime)
        {
            int countParam = 0;

            countParam += NegIn < 0 ? 0 : 1;
            countParam += NegOut < 0 ? 0 : 1;
            // KeepBinaryStateTime counts only from 1 upward, matching the > 0 test below, so (-1,
            // -1, 0) returns an empty string.
            countParam += KeepBinaryStateTime < 1 ? 0 : 1;

            if (countParam == 0)
                return "";

            XmlNode node = Doc.CreateElement("params");

            if (NegIn >= 0)
            {
                XmlNode newNode = Doc.CreateElement("param");
                XmlAttribute attr = Doc.CreateAttribute("name");
                attr.Value = "inNegation";
                newNode.Attributes.Append(attr);
                attr = Doc.CreateAttribute("value");
                attr.Value = NegIn.ToString();
                newNode.Attributes.Append(attr);
                node.AppendChild(newNode);
            }

            if (NegOut >= 0)
            {
                XmlNode newNode = Doc.CreateElement("param");
                XmlAttribute attr = Doc.CreateAttribute("name");
                attr.Value = "outNegation";
                newNode.Attributes.Append(attr);
                attr = Doc.CreateAttribute("value");
                attr.Value = NegOut.ToString();
                newNode.Attributes.Append(attr);
                node.AppendChild(newNode);
            }

            if (KeepBinaryStateTime > 0)
            {
                XmlNode newNode = Doc.CreateElement("param");
                XmlAttribute attr = Doc.CreateAttribute("name");
                attr.Value = "keepBinaryState";
                newNode.Attributes.Append(attr);
                attr = Doc.CreateAttribute("value");
                attr.Value = KeepBinaryStateTime.ToString();
                newNode.Attributes.Append(attr);
                node.AppendChild(newNode);
            }

            Root.AppendChild(node);
            return Doc.OuterXml;
        }//GetParamsXml

        public string GetParamsXml(int? minSourceValue, int? maxSourceValue,int measureCntToAvg)
        {
            // Removes the first existing param of each of the three names before adding fresh
            // ones. Min and max are added only when non-null, while measureCntToAvg is always
            // written, so (null, 10, 4) leaves maxSourceValue 10 and measureCntToAvg 4.
            string XPath = string.Format("//params/param[@name= \"{0}\"]", "minSourceValue");
            XmlNode node = Doc.SelectSingleNode(XPath);
            if (node != null)
                node.ParentNode.RemoveChild(node);
            XPath = string.Format("//params/param[@name= \"{0}\"]", "maxSourceValue");
            node = Doc.SelectSingleNode(XPath);
            if (node != null)
                node.ParentNode.RemoveChild(node);
            XPath = string.Format("//params/param[@name= \"{0}\"]", "measureCntToAvg");
            node = Doc.SelectSingleNode(XPath);
            if (node != null)
                node.ParentNode.RemoveChild(node);

            if (minSourceValue != null)
                AddAttribute("minSourceValue", (int)minSourceValue);
            if(maxSourceValue!= null)
                AddAttribute("maxSourceValue", (int)maxSourceValue);
            AddAttribute("measureCntToAvg",measureCntToAvg);
            return Doc.OuterXml;
        }

        /// <summary>
        /// Despite its name, it appends a param element with name and value to the first params
        /// element, creating params under Root when none exists. It does not check for an existing
        /// param of the same name, which is why the Mod methods call ModAttribute first.
        /// </summary>
        protected void AddAttribute(string name, int value)
        {
            XmlNode el = Doc.SelectSingleNode(@"//params");
            if (el == null)
            {
                el = Doc.CreateElement("params");
                Root.AppendChild(el);
            }
            XmlNode node = Doc.CreateElement("param");
            XmlAttribute attr = Doc.CreateAttribute("name");
            attr.Value = name;
            node.Attributes.Append(attr);
            attr = Doc.CreateAttribute("value");
            attr.Value = value.ToString();
            node.Attributes.Append(attr);
            el.AppendChild(node);
        }//AddAttribute

        /// <summary>
        /// Returns false and leaves the document unchanged when the param or its value attribute is
        /// absent. Otherwise it rewrites the value and returns true.
        /// </summary>
        protected bool  ModAttribute(string name, int value)
        {
            string XPath = string.Format("//params/param[@name= \"{0}\"]/@value", name);
            XmlNode node = Doc.SelectSingleNode(XPath);
            if(node == null)
                return false;
            node.Value = value.ToString();
            return true;
        }//ModAttribute

        protected void DelAttribute(string name)
        {
            // Removes only the first param with that name.
            string XPath = string.Format("//params/param[@name= \"{0}\"]", name);
            XmlNode node = Doc.SelectSingleNode(XPath);
            if (node != null)
                node.ParentNode.RemoveChild(node);
        }//DelAttribute

        /// <summary>
        /// True is stored as 1 and false as 0. False updates an existing param to 0 but never adds
        /// one, so an absent param reads back as -1 from GetInNegation and a stored false reads
        /// back as 0.
        /// </summary>
        public void ModInNegation(bool value)
        {
            int inNegInt = value == true ? 1 : 0;
            bool res = ModAttribute("inNegation", inNegInt);
            if (res == false && inNegInt == 1)
                AddAttribute("inNegation", inNegInt);
        }//ModInNegation

        public void ModOutNegation(bool value)
        {
            int outNegInt = value == true ? 1 : 0;
            bool res = ModAttribute("outNegation", outNegInt);
            if (res == false && outNegInt == 1)
                AddAttribute("outNegation", outNegInt);
        }//ModOutNegation

        /// <summary>
        /// A missing param is added only for a positive value. Zero or negative values only
        /// overwrite an existing one.
        /// </summary>
        public void ModKeepBinaryState(int value)
        {
            bool res = ModAttribute("keepBinaryState", value);
            if (res == false && value > 0)
                AddAttribute("keepBinaryState", value);
        }//ModKeepBinaryState

        /// <summary>
        /// Either adds a new param with value and noDataValue, or overwrites both attributes in
        /// place on the first existing param of that name. GetParamValueNull(name, "noDataValue")
        /// reads the second one back.
        /// </summary>
        public void ModNoDataSensor(string name, int value, int? defaultValue)
        {
            string XPath = string.Format("//params/param[@name= \"{0}\"]", name);
            XmlNode node = Doc.SelectSingleNode(XPath);
            if (node == null)
            {
                XmlNode el = Doc.SelectSingleNode(@"//params");
                if (el == null)
                {
                    el = Doc.CreateElement("params");
                    Root.AppendChild(el);
                }
                XmlNode newNode = Doc.CreateElement("param");
                XmlAttribute attr = Doc.CreateAttribute("name");
                attr.Value = name;
                newNode.Attributes.Append(attr);
                attr = Doc.CreateAttribute("value");
                attr.Value = value.ToString();
                newNode.Attributes.Append(attr);
                attr = Doc.CreateAttribute("noDataValue");
                attr.Value = (defaultValue == null) ? null : defaultValue.ToString(); ;
                newNode.Attributes.Append(attr);
                el.AppendChild(newNode);
            }
            else
            {
                // An existing param without a value or noDataValue attribute gets the missing
                // attribute created here.
                XmlElement element = (XmlElement)node;
                element.SetAttribute("value", value.ToString());
                element.SetAttribute("noDataValue", defaultValue == null ? null : defaultValue.Value.ToString());
            }
        }//ModNoDataSensor
    }//XmlSensorParams
}//namespace Devices
