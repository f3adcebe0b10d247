/*
 * Base for the calibration classes: wraps a calibrations document passed as text to the Xml base
 * and offers lookups by parameter and calibration type. GetLocalCalib finds or creates the
 * calibration element for a pair of types and records in Finded whether it existed; the derived
 * GetLocalRootNode methods read that flag. ConvertCalibsTemplate hands each calibration element to
 * the converter for its type and gathers the results into new text without changing Doc.
 * AddCalibNode imports nodes into the document, and GetCalibOutText returns the document root as
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
    public class XmlCalibration : Xml
    {
        /// <summary>
        /// True if we have found calib
        /// </summary>
        protected bool Finded;

        public XmlCalibration(string xmlText)
            : base(xmlText, "calibrations")
        {
        }

        /// <summary>
        /// A null node is ignored; otherwise a deep copy is imported into Doc and appended under
        /// Root.
        /// </summary>
        public void AddCalibNode(XmlNode calib)
        {
            if (calib == null)
                return;

            XmlNode newItem = Doc.ImportNode(calib, true);
            Root.AppendChild(newItem);
        }

        public string GetCalibOutText()
        {
            return Root.OuterXml;
        }

        /// <summary>
        /// Get calibration type
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public CalibrationType GetCalibType(ParamTypes pt)
        {
            // The XPath starts with //, so it searches the whole document, and SelectSingleNode
            // returns the first match when several elements share the parameter type.
            string ctypeStr = String.Format("//calibration[@paramType=\"{0}\"]/@type", pt.ToString());

            XmlNode cn = Doc.SelectSingleNode(ctypeStr);
            if (cn == null)
                return CalibrationType.TypeNone;

            // The stored type text is lowercased before it is converted.
            return CalibTypesNames.CalibTypeFromString(cn.Value.ToLower());
        }
        public string GetAllCalibsNames()
        {
            StringBuilder sb = new StringBuilder("");

            string path = "//calibration[@paramType][@type]";
            foreach (XmlNode cn in Doc.SelectNodes(path))
            {
                ParamTypes pt = MOParamTypes.ParamTypeFromString(cn.Attributes["paramType"].Value);
                CalibrationType ct = CalibTypesNames.CalibTypeFromString(cn.Attributes["type"].Value);
                // One line per calibration element that has both attributes, each ending in a
                // comma and newline, including the last.
                sb.AppendFormat("{0} - {1},\n", MOParamTypes.Dict[pt], CalibTypesNames.Dict[ct]);
            }

            return sb.ToString();
        }

        public List<ParamTypes> GetCalibsParTypes()
        {
            StringBuilder sb = new StringBuilder("");

            string path = "//calibration[@paramType][@type]";
            XmlNodeList ns = Doc.SelectNodes(path);
            List<ParamTypes> ptypes = new List<ParamTypes>();
            foreach (XmlNode cn in ns)
            {
                // Duplicates are kept: two calibration elements with the same paramType add it
                // twice.
                ParamTypes pt = MOParamTypes.ParamTypeFromString(cn.Attributes["paramType"].Value);
                ptypes.Add(pt);
            }

            return ptypes;
        }

        public XmlNode GetLocalCalib(ParamTypes pt, CalibrationType ct)
        {
             string xpathString = string.Format("//calibration[@type=\"{0}\"][@paramType=\"{1}\"]", ct.ToString(), pt.ToString());
            // Searches the whole document from Root; without a match a new empty element is
            // created below.
            XmlNode localRoot = Root.SelectSingleNode(xpathString);
            Finded = true;
            if (localRoot == null)
            {
                Finded = false;
                // Creating the element changes Doc, so GetCalibOutText afterwards includes it.
                localRoot = Doc.CreateNode(XmlNodeType.Element, "calibration", "");
                Root.AppendChild(localRoot);
                XmlAttribute myattr = Doc.CreateAttribute("type");
                myattr.Value = ct.ToString();
                localRoot.Attributes.Append(myattr);
                myattr = Doc.CreateAttribute("paramType");
                myattr.Value = pt.ToString();
                localRoot.Attributes.Append(myattr);
            }
            return localRoot;
        }

        public string ConvertCalibsTemplate()
        {
            string path = "//calibration[@paramType][@type]";
            XmlNodeList ns = Doc.SelectNodes(path);
            // Shallow clone of Root: its attributes but no children, and not attached to Doc, so
            // Doc stays unchanged.
            XmlNode newNode = Root.CloneNode(false);
            foreach (XmlNode cn in ns)
            {
                ParamTypes pt = MOParamTypes.ParamTypeFromString(cn.Attributes["paramType"].Value);
                CalibrationType ct = CalibTypesNames.CalibTypeFromString(cn.Attributes["type"].Value);
                XmlNode convValue = null;
                // Each converter is a fresh empty-document instance, so the node it returns
                // belongs to another document and must be imported. Fuel level goes to the fixed
                // two-point linear conversion. Types without a case leave convValue null.
                switch (ct)
                {
                    case CalibrationType.TypeLinear:
                        // linear calibrations
                        XMLCalibLinear xmlcl = new XMLCalibLinear();
                        if (pt == ParamTypes.fuelLevel)
                        {
                            convValue = xmlcl.ConvertCalibLinearFuel(cn);
                        }
                        else
                        {
                            convValue = xmlcl.ConvertCalibLinear(cn);
                        }
                        break;

                    case CalibrationType.TypeMultiplerOffset:
                        // multipler offset
                        XMLCalibMultiplerOffset xmlm = new XMLCalibMultiplerOffset();
                        convValue = xmlm.ConvertCalibMultiplerOffset(cn);
                        break;

                    case CalibrationType.TypeVoltage:
                        // voltage - temperature
                        XMLCalibVoltage xmlv = new XMLCalibVoltage();
                        convValue = xmlv.ConvertCalibVoltage(cn);
                        break;
                    case CalibrationType.TypeTemperature:
                        XMLCalibTemperature xmlt = new XMLCalibTemperature();
                        convValue = xmlt.ConvertCalibTemperature(cn);
                        break;
                    case CalibrationType.TypeBinary:
                        XMLCalibBinary xmlb = new XMLCalibBinary();
                        convValue = xmlb.ConvertCalibBinary(cn);
                        break;
                }

                if (convValue != null)
                {
                    // A shallow clone keeps the element's type and paramType attributes but drops
                    // its v3 children, which the imported result replaces; elements that convert
                    // to null are left out of the output.
                    XmlNode calibNode = newNode.AppendChild(cn.CloneNode(false)); 
                    calibNode.AppendChild(Doc.ImportNode(convValue, true));
                }
            }
            return newNode.OuterXml;
        }
    }
}
