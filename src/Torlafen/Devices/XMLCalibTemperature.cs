/*
 * Reads and writes temperature calibrations, stored as data elements with b and r0 children under
 * the calibration element chosen by parameter and calibration type. The constructor finds or
 * creates that element and parses each data child into a TemperatureOneCalib. GetLocalRootNode
 * replaces the element with a copy reread from the sensor's stored configuration and can append
 * the first entry a caller flagged as new. ConvertCalibTemperature turns a v3 element into one
 * data element built from its latest-dated entry. Both lookups search mCalibsList.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.Devices
{
    class XMLCalibTemperature : XmlCalibration
    {
        /// <summary>
        /// Must stay a direct child of Root, because GetLocalRootNode passes it to
        /// Root.ReplaceChild.
        /// </summary>
        private XmlNode mLocalRoot = null;

        private ParamTypes mParamType;
        private CalibrationType mCalibType;
        private BaseSensor mSensor;

        public List<TemperatureOneCalib> CalibsList
        {
            get { return mCalibsList; }
            set { mCalibsList = value; }
        }

        /// <summary>
        /// Filled by GetListValues or ConvertCalibTemperature, both of which only append.
        /// </summary>
        private List<TemperatureOneCalib> mCalibsList = new List<TemperatureOneCalib>();

        /// <summary>
        /// GetLocalCalib must run before GetListValues, which reads the data children of
        /// mLocalRoot.
        /// </summary>
        public XMLCalibTemperature(string xmlText, ParamTypes pt, CalibrationType ct, BaseSensor sensor)
            : base(xmlText)
        {
            mParamType = pt; mCalibType = ct; mSensor = sensor;
            mLocalRoot = GetLocalCalib(pt, ct);
            GetListValues();
        }

        /// <summary>
        /// Empty-document instance for ConvertCalibsTemplate; mLocalRoot stays null here.
        /// </summary>
        public XMLCalibTemperature() : base("")
        {}


        /// <summary>
        /// Метод возвращает начальное значение калибровочных данных датчика
        /// При этом, если в калибровочных данных в sensorcfg данные по данному параметру были добавлены - можно их дополнительно добавить
        /// в существующие калибровочные данные
        /// </summary>
        /// <param name="chExist"></param>
        /// <returns></returns>
        public XmlNode GetLocalRootNode(bool chExist)
        {
            // Rereads the sensor's stored configuration; IdSensor must hold a value or
            // Nullable.Value throws.
            XMLCalibTemperature xmlcl = new XMLCalibTemperature(BaseSensor.GetSensorCfg(mSensor.IdSensor.Value), mParamType, mCalibType, mSensor);
            XmlNode newNode = Doc.ImportNode(xmlcl.mLocalRoot, true);

            // The copy is imported into Doc and swapped in before any return, so a null result
            // still leaves the reread element in place.
            Root.ReplaceChild(newNode, mLocalRoot);
            mLocalRoot = newNode;

            // Finded of the reread instance tells whether the stored configuration holds the node.
            if (!chExist && !xmlcl.Finded)
                return null;

            if (!chExist)
                return mLocalRoot;


            // Only the first flagged entry is appended, as a data element with date and used
            // attributes and b and r0 children.
            TemperatureOneCalib oneCalib = FindNewCalib();
            if (oneCalib != null)
            {
                XmlNode calibNode = mLocalRoot.OwnerDocument.CreateElement("data");
                XmlAttribute calibDate = mLocalRoot.OwnerDocument.CreateAttribute("date");
                calibDate.Value = oneCalib.CalibDate.HasValue ? oneCalib.CalibDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty;
                calibNode.Attributes.Append(calibDate);

                XmlAttribute calibUsed = mLocalRoot.OwnerDocument.CreateAttribute("used");
                // bool.ToString writes True or False with a capital letter.
                calibUsed.Value = oneCalib.Used.ToString();
                calibNode.Attributes.Append(calibUsed);

                XmlNode volateNode = mLocalRoot.OwnerDocument.CreateElement("b");

                XmlAttribute value = mLocalRoot.OwnerDocument.CreateAttribute("value");
                // B and R are both written with the fixed number format.
                value.Value = oneCalib.B.HasValue ? oneCalib.B.Value.ToString(AGS.Nfi) : "";
                volateNode.Attributes.Append(value);
                calibNode.AppendChild(volateNode);

                XmlNode resNode = mLocalRoot.OwnerDocument.CreateElement("r0");

                XmlAttribute res = mLocalRoot.OwnerDocument.CreateAttribute("value");
                res.Value = Convert.ToString(oneCalib.R, AGS.Nfi);
                resNode.Attributes.Append(res);
                calibNode.AppendChild(resNode);

                mLocalRoot.AppendChild(calibNode);
            }
           
           
            return mLocalRoot;
        }

        /// <summary>
        /// Последняя отмеченная "действующей" калибровка
        /// </summary>
        /// <returns></returns>
        public TemperatureOneCalib FindActualCalib()
        {
            // Entries dated on or before twenty years ago are skipped; among the rest the latest
            // date wins, with the earlier list entry kept on ties.
            DateTime dtb = DateTime.Now.AddYears(-20);

            TemperatureOneCalib bcal = null;
            foreach (TemperatureOneCalib cur in mCalibsList)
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
        public XmlNode ConvertCalibTemperature(XmlNode node)
        {
            string path = "data";

            // v3 data children are parsed into mCalibsList, after any entries loaded earlier.
            foreach (XmlNode cnode in node.SelectNodes(path))
            {
                TemperatureOneCalib oneCalib = new TemperatureOneCalib(cnode);
                mCalibsList.Add(oneCalib);
            }

            TemperatureOneCalib bc = FindActualCalib();
            if (bc != null) // actual Calibration found
            {
                // The chosen entry gets the current UTC time, so the new element carries the
                // conversion time rather than the stored date.
                bc.CalibDate = AGS.Servers.NowUTC;
                XmlNode newpoints = Root.OwnerDocument.CreateElement("data");

                XmlAttribute calibDate = Root.OwnerDocument.CreateAttribute("date");
                calibDate.Value = bc.CalibDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                newpoints.Attributes.Append(calibDate);

                XmlAttribute calibUsed = Root.OwnerDocument.CreateAttribute("used");
                calibUsed.Value = "false";
                newpoints.Attributes.Append(calibUsed);


                XmlNode newVoltage = Root.OwnerDocument.CreateElement("b");
                XmlAttribute value = Root.OwnerDocument.CreateAttribute("value");
                // B is written with AGS.Nfi here, as in GetLocalRootNode.
                value.Value = bc.B.HasValue ? bc.B.Value.ToString(AGS.Nfi) : "";
                newVoltage.Attributes.Append(value);
                newpoints.AppendChild(newVoltage);


                XmlNode newWH = Root.OwnerDocument.CreateElement("r0");
                XmlAttribute wh = Root.OwnerDocument.CreateAttribute("value");
                wh.Value = Convert.ToString(bc.R, AGS.Nfi);
                newWH.Attributes.Append(wh);
                newpoints.AppendChild(newWH);

                return newpoints;
            }
            return null;
        }

        /// <summary>
        /// First entry with NewCalib set, or null.
        /// </summary>
        private TemperatureOneCalib FindNewCalib()
        {
            foreach (TemperatureOneCalib cur in mCalibsList)
            {
                if (cur.NewCalib)
                    return cur;
            }

            return null;
        }
        /// <summary>
        /// One TemperatureOneCalib per direct data child of mLocalRoot, in document order.
        /// </summary>
        private void GetListValues()
        {
            string calibPath = "data";

            foreach (XmlNode cnode in mLocalRoot.SelectNodes(calibPath))
            {
                TemperatureOneCalib oneCalib = new TemperatureOneCalib(cnode);
                mCalibsList.Add(oneCalib);
            }
        }
    }
}
