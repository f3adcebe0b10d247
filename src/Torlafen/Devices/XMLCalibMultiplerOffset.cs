/*
 * Reads and writes multiplier-and-offset calibrations, stored as data elements under the
 * calibration element chosen by parameter and calibration type. The constructor finds or creates
 * that element and parses each data child into a MultiplerOffsetOneCalib. GetLocalRootNode
 * replaces the element with a copy reread from the sensor's stored configuration and can append
 * the first entry a caller flagged as new. ConvertCalibMultiplerOffset turns a v3 element into one
 * new data element built from its latest-dated entry. FindActualCalib and FindNewCalib search
 * mCalibsList, so they see only what the constructor or a conversion has loaded.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.Devices
{
    /// <summary>
    /// Класс для работы с калибровкой множитель-смещение
    /// </summary>
    class XMLCalibMultiplerOffset : XmlCalibration
    {
        /// <summary>
        /// Must stay a direct child of Root, since GetLocalRootNode hands it to Root.ReplaceChild.
        /// </summary>
        private XmlNode mLocalRoot = null;

        private ParamTypes mParamType;
        private CalibrationType mCalibType;
        private BaseSensor mSensor;

        /// <summary>
        /// Only appended to by this class, so repeated conversions add to earlier entries.
        /// </summary>
        private List<MultiplerOffsetOneCalib> mCalibsList = new List<MultiplerOffsetOneCalib>();

        /// <summary>
        /// GetLocalCalib sets Finded and mLocalRoot before GetListValues reads the data children.
        /// </summary>
        public XMLCalibMultiplerOffset(string xmlText, ParamTypes pt, CalibrationType ct, BaseSensor sensor)
            : base(xmlText)
        {
            mParamType = pt; mCalibType = ct; mSensor = sensor;
            mLocalRoot = GetLocalCalib(pt, ct);
            GetListValues();
        }

        /// <summary>
        /// Empty-document instance for ConvertCalibsTemplate; mLocalRoot stays null, so only the
        /// conversion path works on it.
        /// </summary>
        public XMLCalibMultiplerOffset()
            : base("") { }

        #region Properties

        public List<MultiplerOffsetOneCalib> CalibsList
        {
            get { return mCalibsList; }
            set { mCalibsList = value; }
        }


        #endregion

       
        /// <summary>
        /// Метод возвращает начальное значение калибровочных данных датчика
        /// При этом, если в калибровочных данных в sensorcfg данные по данному параметру были добавлены - можно их дополнительно добавить
        /// в существующие калибровочные данные
        /// </summary>
        /// <param name="chExist"></param>
        /// <returns></returns>
        public XmlNode GetLocalRootNode(bool chExist)
        {
            // The second instance parses the stored configuration; IdSensor must have a value or
            // Nullable.Value throws.
            XMLCalibMultiplerOffset xmlcl = new XMLCalibMultiplerOffset(BaseSensor.GetSensorCfg(mSensor.IdSensor.Value), mParamType, mCalibType, mSensor);
            XmlNode newNode = Doc.ImportNode(xmlcl.mLocalRoot, true);

            // The imported copy replaces the current element before any return, so even when null
            // is returned Doc already holds the reread element.
            Root.ReplaceChild(newNode, mLocalRoot);
            mLocalRoot = newNode;

            // Finded of the reread instance tells whether the stored configuration holds the node.
            if (!chExist && !xmlcl.Finded)
                return null;

            if (!chExist)
                return mLocalRoot;


            // The first flagged entry becomes a data element with date and used attributes and
            // multipler and offset children, each holding a value attribute; a null number is
            // written as an empty string.
            MultiplerOffsetOneCalib oneCalib = FindNewCalib();
            if (oneCalib != null)
            {
                XmlNode calibNode = mLocalRoot.OwnerDocument.CreateElement("data");
                XmlAttribute calibDate = mLocalRoot.OwnerDocument.CreateAttribute("date");
                calibDate.Value = oneCalib.CalibDate.HasValue ? oneCalib.CalibDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty;
                calibNode.Attributes.Append(calibDate);

                XmlAttribute calibUsed = mLocalRoot.OwnerDocument.CreateAttribute("used");
                // bool.ToString gives True or False, unlike the lowercase false written by the
                // conversion.
                calibUsed.Value = oneCalib.Used.ToString();
                calibNode.Attributes.Append(calibUsed);

                XmlNode multiplerNode = mLocalRoot.OwnerDocument.CreateElement("multipler");

                XmlAttribute value = mLocalRoot.OwnerDocument.CreateAttribute("value");
                if (oneCalib.Multipler == null)
                    value.Value = "";
                else
                    value.Value = oneCalib.Multipler.Value.ToString(AGS.Nfi);
                multiplerNode.Attributes.Append(value);
                calibNode.AppendChild(multiplerNode);

                XmlNode offsetNode = mLocalRoot.OwnerDocument.CreateElement("offset");

                XmlAttribute offset = mLocalRoot.OwnerDocument.CreateAttribute("value");
                if (oneCalib.Offset == null)
                    offset.Value = "";
                else
                    offset.Value = oneCalib.Offset.Value.ToString(AGS.Nfi);
               
                offsetNode.Attributes.Append(offset);
                calibNode.AppendChild(offsetNode);

                mLocalRoot.AppendChild(calibNode);

            }


            return mLocalRoot;
        }

        /// <summary>
        /// Последняя отмеченная "действующей" калибровка
        /// </summary>
        /// <returns></returns>
        public MultiplerOffsetOneCalib FindActualCalib()
        {
            // Entries dated on or before twenty years ago are never chosen; otherwise the latest
            // date wins, the earlier entry on ties.
            DateTime dtb = DateTime.Now.AddYears(-20);

            MultiplerOffsetOneCalib bcal = null;
            foreach (MultiplerOffsetOneCalib cur in mCalibsList)
            {
                if (cur.CalibDate != null)
                {
                    if (cur.CalibDate.Value > dtb)
                    {
                        dtb = cur.CalibDate.Value;
                        bcal = cur;
                    }
                }
            }

            return bcal;
        }

        /// <summary>
        /// Конвертация данных из xml документа, прочитанного из БД, из формата v3 в формат v4
        /// Данные возвращаются в формате xml.
        /// При конвертации создается новая "действующая" калибровка
        /// </summary>
        /// <param name="node">Формат v4, NodeCalibrations</param>
        /// <returns></returns>
        public XmlNode ConvertCalibMultiplerOffset(XmlNode node)
        {
            string path = "data";

            // v3 data children are parsed and added to mCalibsList.
            foreach (XmlNode cnode in node.SelectNodes(path))
            {
                MultiplerOffsetOneCalib oneCalib = new MultiplerOffsetOneCalib(cnode);
                mCalibsList.Add(oneCalib);
            }

            MultiplerOffsetOneCalib bc = FindActualCalib();
            if (bc != null) // actual Calibration found
            {
                // The chosen entry is restamped with the current UTC time, so the new element
                // carries the conversion time rather than the stored date.
                bc.CalibDate = AGS.Servers.NowUTC;
                XmlNode newpoints = Root.OwnerDocument.CreateElement("data");

                XmlAttribute calibDate = Root.OwnerDocument.CreateAttribute("date");
                // CalibDate was just assigned, so Value cannot throw here.
                calibDate.Value = bc.CalibDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                newpoints.Attributes.Append(calibDate);

                XmlAttribute calibUsed = Root.OwnerDocument.CreateAttribute("used");
                calibUsed.Value = "false";
                newpoints.Attributes.Append(calibUsed);


                XmlNode SensorTypeNode = Root.OwnerDocument.CreateElement("multipler");
                XmlAttribute value = Root.OwnerDocument.CreateAttribute("value");

                if (bc.Multipler == null)
                    value.Value = "";
                else
                    value.Value = bc.Multipler.Value.ToString(AGS.Nfi);

                SensorTypeNode.Attributes.Append(value);
                newpoints.AppendChild(SensorTypeNode);


                XmlNode OutputValCoeff = Root.OwnerDocument.CreateElement("offset");
                XmlAttribute offset = Root.OwnerDocument.CreateAttribute("value");
                offset.Value = bc.Offset.HasValue ? bc.Offset.Value.ToString(AGS.Nfi) : "";
                OutputValCoeff.Attributes.Append(offset);
                newpoints.AppendChild(OutputValCoeff);

                return newpoints;
            }
            return null;
        }

       
        /// <summary>
        /// Returns the first entry with NewCalib set, or null.
        /// </summary>
        private MultiplerOffsetOneCalib FindNewCalib()
        {
            foreach (MultiplerOffsetOneCalib cur in mCalibsList)
            {
                if (cur.NewCalib)
                    return cur;
            }

            return null;
        }

        /// <summary>
        /// Needs mLocalRoot; one entry per direct data child in document order.
        /// </summary>
        private void GetListValues()
        {
            string calibPath = "data";

            foreach (XmlNode cnode in mLocalRoot.SelectNodes(calibPath))
            {
                MultiplerOffsetOneCalib oneCalib = new MultiplerOffsetOneCalib(cnode);
                mCalibsList.Add(oneCalib);
            }
        }
    }
}
