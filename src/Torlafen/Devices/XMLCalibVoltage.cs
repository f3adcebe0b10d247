/*
 * Manages the list of voltage calibration records for one sensor inside a calibration XML
 * document. The constructor finds the local calibration node for the parameter and calibration
 * type through GetLocalCalib and loads every "data" child into mCalibsList. GetLocalRootNode swaps
 * that node for a freshly loaded copy from the sensor's stored configuration and may append the
 * record flagged NewCalib. ConvertCalibVoltage rebuilds the list from another node and produces a
 * new "data" element from the latest-dated record, which FindActualCalib picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
    class XMLCalibVoltage:XmlCalibration
    {
        XmlNode mLocalRoot;
        ParamTypes mParamType;
        CalibrationType mCalibType;
        BaseSensor mSensor;
        List<VoltageOneCalib> mCalibsList = new List<VoltageOneCalib>();

        #region Конструкторы
        public XMLCalibVoltage(string xmlText, ParamTypes pt, CalibrationType ct, BaseSensor sensor) : base(xmlText)
        {
            mParamType = pt;
            mCalibType = ct;
            mSensor = sensor;
            mLocalRoot = GetLocalCalib(pt, ct);
            GetListValues();
        }//XMLCalibVoltage

        /// <summary>
        /// Leaves mLocalRoot, mSensor and both types unset and the list empty, so GetLocalRootNode
        /// needs an instance made by the other constructor.
        /// </summary>
        public XMLCalibVoltage() : base("") {}
        #endregion

        #region Свойства
        public List<VoltageOneCalib> CalibsList
        {
            get{return mCalibsList;}
            set{mCalibsList=value;}
        }
        #endregion

        public XmlNode GetLocalRootNode(bool chExist)
        {
            // Reloads the sensor's stored configuration and imports its local node into this
            // document, because ReplaceChild needs a node owned by Doc. mLocalRoot must be a
            // direct child of Root. The old node is dropped, while mCalibsList still holds the
            // records read from it.
            XMLCalibVoltage XMLCalib = new XMLCalibVoltage(BaseSensor.GetSensorCfg((int)mSensor.IdSensor), mParamType, mCalibType, mSensor);
            XmlNode impNode = Doc.ImportNode(XMLCalib.mLocalRoot, true);
            Root.ReplaceChild(impNode, mLocalRoot);
            mLocalRoot = impNode;
            // Without chExist the node is returned only when the stored configuration holds it;
            // with chExist it is always returned, with any new record appended.
            if (chExist == false && XMLCalib.Finded == false)
                return null;
            else
            {
                if (chExist == false)
                    return mLocalRoot;
                else
                {
                    // Only the first record with NewCalib set is written. The date uses the
                    // yyyy-MM-dd HH:mm:ss pattern, or an empty string when there is no date; used
                    // is bool text such as True; and the level is the enum name that
                    // VoltageOneCalib reads back.
                    VoltageOneCalib newCalib = FindNewCalib();
                    if (newCalib != null)
                    {
                        XmlNode node = mLocalRoot.OwnerDocument.CreateElement("data");
                        XmlAttribute Att = mLocalRoot.OwnerDocument.CreateAttribute("date");
                        Att.Value = newCalib.CalibDate.HasValue ? ((DateTime)newCalib.CalibDate).ToString("yyyy-MM-dd HH:mm:ss") : string.Empty;
                        node.Attributes.Append(Att);
                        Att = mLocalRoot.OwnerDocument.CreateAttribute("used");
                        Att.Value = newCalib.Used.ToString();
                        node.Attributes.Append(Att);
                        XmlNode node1 = mLocalRoot.OwnerDocument.CreateElement("instalationVoltageLevel");
                        Att = mLocalRoot.OwnerDocument.CreateAttribute("value");
                        Att.Value = newCalib.Level.ToString();
                        node1.Attributes.Append(Att);
                        node.AppendChild(node1);
                        mLocalRoot.AppendChild(node);
                    }
                    return mLocalRoot;
                }
            }
        }

        #region Public Methods
        public VoltageOneCalib FindActualCalib()
        {
            // Records dated 20 years back or earlier, and undated ones, are never chosen, and the
            // strict comparison keeps the first of equal dates. Of records one and three years
            // old, the one-year-old is returned; an empty list returns null.
            DateTime maxDate = DateTime.Now.AddYears(-20);
            VoltageOneCalib maxCalib = null;
            foreach (VoltageOneCalib calib in mCalibsList)
            {
                if (calib.CalibDate != null)
                {
                    if ((DateTime)calib.CalibDate > maxDate)
                    {
                        maxDate = (DateTime)calib.CalibDate;
                        maxCalib = calib;
                    }
                }
            }
            return maxCalib;
        }

        /// <summary>
        /// Reads the "data" children of the passed node, and the list is refilled from them
        /// alone.
        /// </summary>
        public XmlNode ConvertCalibVoltage(XmlNode node)
        {
            string childXPath = "data";
            mCalibsList = new List<VoltageOneCalib>();
            foreach (XmlNode nlCalibChild in node.SelectNodes(childXPath))
            {
                VoltageOneCalib child = new VoltageOneCalib(nlCalibChild);
                mCalibsList.Add(child);
            }
            // The chosen record's date is overwritten with the current UTC time, which changes
            // that list entry, and a copy marked used=false is built. The element is created in
            // Root's document but not inserted, so the caller decides where it goes.
            VoltageOneCalib actualCalib = FindActualCalib();
            if (actualCalib != null)
            {
                actualCalib.CalibDate = Kernel.AGS.Servers.NowUTC;
                XmlElement newChild = Root.OwnerDocument.CreateElement("data");
                XmlAttribute Att = Root.OwnerDocument.CreateAttribute("date");
                Att.Value = ((DateTime)actualCalib.CalibDate).ToString("yyyy-MM-dd HH:mm:ss");
                newChild.Attributes.Append(Att);
                Att = Root.OwnerDocument.CreateAttribute("used");
                Att.Value = "false";
                newChild.Attributes.Append(Att);
                XmlNode node1 = Root.OwnerDocument.CreateElement("instalationVoltageLevel");
                Att = Root.OwnerDocument.CreateAttribute("value");
                Att.Value = actualCalib.Level.ToString();
                node1.Attributes.Append(Att);
                newChild.AppendChild(node1);
                return newChild;
            }
            else return null;
        }
        #endregion

        #region Discription

        private VoltageOneCalib FindNewCalib()
        {
            foreach (VoltageOneCalib el in mCalibsList)
            {
                if (el.NewCalib)
                    return el;
            }
            return null;
        }

        private void GetListValues()
        {
            string childXPath = "data";
            foreach (XmlNode nlCalibChild in mLocalRoot.SelectNodes(childXPath))
            {
                VoltageOneCalib child = new VoltageOneCalib(nlCalibChild);
                mCalibsList.Add(child);
            }

        }

        #endregion
    }//XMLCalibVoltage
}//namespace Devices
