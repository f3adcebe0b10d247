/*
 * Reads binary-sensor calibration records from the data children of a calibration node into
 * BinaryOneCalib objects, and writes records back as data elements. The parsing constructor finds
 * the node through the inherited GetLocalCalib and fills CalibsList from it. GetLocalRootNode
 * reloads that node from the sensor's stored configuration and may append the first record flagged
 * NewCalib. ConvertCalibBinary copies the newest dated record into a new element stamped with the
 * server time. BinaryOneCalib converts the date, used and threshold values with the Xml helpers,
 * so a bad value becomes null or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.Devices
{
    internal class XMLCalibBinary : XmlCalibration
    {
        /// <summary>
        /// The calibration node for one parameter type and calibration type. GetListValues reads
        /// from it, and GetLocalRootNode replaces it with a reloaded copy.
        /// </summary>
        private XmlNode mLocalRoot;
        private List<BinaryOneCalib> mCalibsList = new List<BinaryOneCalib>();
        private ParamTypes mParamType;
        private CalibrationType mCalibType;
        private BaseSensor mSensor;

        public XMLCalibBinary(string xmlText, ParamTypes pt, CalibrationType ct, BaseSensor sensor)
            : base(xmlText)
        {
            mParamType = pt;
            mCalibType = ct;
            mSensor = sensor;
            // mLocalRoot has to be set before GetListValues runs, because the list is read from
            // this node's data children.
            mLocalRoot = GetLocalCalib(pt, ct);
            GetListValues();
        }

        /// <summary>
        /// Leaves mLocalRoot and mSensor unset and the list empty. GetLocalRootNode reads both of
        /// those fields, so it works only after the parsing constructor.
        /// </summary>
        public XMLCalibBinary()
            : base("")
        {

        }

        public List<BinaryOneCalib> CalibsList
        {
            get { return mCalibsList; }
            set { mCalibsList = value; }
        }

        public XmlNode GetLocalRootNode(bool chExist)
        {
            XMLCalibBinary cb = new XMLCalibBinary(BaseSensor.GetSensorCfg(mSensor.IdSensor.Value), mParamType, mCalibType, mSensor);
            // ImportNode copies the node into this document, because ReplaceChild accepts only
            // nodes owned by the same document. mLocalRoot must be a direct child of Root for the
            // replacement to succeed.
            XmlNode newN = Doc.ImportNode(cb.mLocalRoot, true);
            Root.ReplaceChild(newN, mLocalRoot);
            mLocalRoot = newN;

            // The refreshed node has already been put in place at this point, even when null is
            // returned. Without chExist, null means the reloaded copy reported Finded as false.
            if (!chExist && !cb.Finded)
            {
                return null;
            }
            if (!chExist)
            {
                return mLocalRoot;
            }

            // The pending record comes from this instance's list, which was parsed before the
            // refresh, so it survives the reload. Only the first entry with NewCalib set is
            // appended.
            BinaryOneCalib bin = FindNewCalib();
            if (bin != null)
            {
                XmlNode data = mLocalRoot.OwnerDocument.CreateElement("data");

                XmlAttribute atrDate = mLocalRoot.OwnerDocument.CreateAttribute("date");
                // A record without a date gets an empty date attribute, which ConvertToMyDT reads
                // back as null.
                atrDate.Value = bin.CalibDate.HasValue ? bin.CalibDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty;
                data.Attributes.Append(atrDate);

                XmlAttribute atrUsed = mLocalRoot.OwnerDocument.CreateAttribute("used");
                atrUsed.Value = bin.Used.ToString();
                data.Attributes.Append(atrUsed);

                XmlNode thres = mLocalRoot.OwnerDocument.CreateElement("threshold");
                XmlAttribute atrValue = mLocalRoot.OwnerDocument.CreateAttribute("value");
                // A null threshold is written as an empty string, which ConvertToMyDouble turns
                // back into null.
                atrValue.Value = bin.Threshold.ToString();
                thres.Attributes.Append(atrValue);
                data.AppendChild(thres);

                mLocalRoot.AppendChild(data);
            }

            return mLocalRoot;
        }

        public BinaryOneCalib FindActualCalib()
        {
            // A date counts only if it is later than twenty years before now, so undated or older
            // records are never chosen. The comparison is strict, so among records with equal
            // dates the first one wins. For records dated one and two years ago, the floor moves
            // up to each in turn and the one-year-old record is returned. An empty list gives
            // null.
            DateTime actual = DateTime.Now.AddYears(-20);
            BinaryOneCalib bin = null;

            foreach (BinaryOneCalib b in mCalibsList)
            {
                if (b.CalibDate != null)
                {
                    if (b.CalibDate.Value > actual)
                    {
                        actual = b.CalibDate.Value;
                        bin = b;
                    }
                }
            }
            return bin;
        }

        public XmlNode ConvertCalibBinary(XmlNode node)
        {
            string calibPath = "data";

            // Records are added to mCalibsList without clearing it first, so entries parsed
            // earlier also compete in FindActualCalib.
            foreach (XmlNode cNode in node.SelectNodes(calibPath))
            {
                BinaryOneCalib bin = new BinaryOneCalib(cNode);
                mCalibsList.Add(bin);

            }
            BinaryOneCalib s = FindActualCalib();
            if (s != null)
            {
                // The chosen record is re-dated to the current server time, and the list keeps
                // this change after the call.
                s.CalibDate = AGS.Servers.NowUTC;
                XmlElement data = Root.OwnerDocument.CreateElement("data");
                XmlAttribute atrDate = Root.OwnerDocument.CreateAttribute("date");
                atrDate.Value = s.CalibDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                data.Attributes.Append(atrDate);

                XmlAttribute atrUsed = Root.OwnerDocument.CreateAttribute("used");
                atrUsed.Value = "false";
                data.Attributes.Append(atrUsed);

                XmlNode thres = Root.OwnerDocument.CreateElement("threshold");
                XmlAttribute atrValue = Root.OwnerDocument.CreateAttribute("value");
                atrValue.Value = s.Threshold.ToString();
                thres.Attributes.Append(atrValue);
                data.AppendChild(thres);

                // The element belongs to Root's document but is not attached anywhere. used is
                // always written as false, whatever the source record held.
                return data;
            }
            return null;
        }

        private BinaryOneCalib FindNewCalib()
        {
            foreach (BinaryOneCalib bin in mCalibsList)
            {
                // NewCalib is set only through its property; records parsed from XML start with it
                // false.
                if (bin.NewCalib)
                {
                    return bin;
                }
            }
            return null;
        }

        private void GetListValues()
        {
            string nodePath = "data";

            foreach (XmlNode node in mLocalRoot.SelectNodes(nodePath))
            {
                BinaryOneCalib bin = new BinaryOneCalib(node);
                mCalibsList.Add(bin);
            }
        }
    }

    public class BinaryOneCalib
    {
        private DateTime? mCalibDate;
        private bool mUsed;
        private bool mNewCalib;
        private double? mThreshold;

        public BinaryOneCalib()
        {

        }

        public BinaryOneCalib(XmlNode calib)
        {
            // Each value is optional. A missing or unconvertible date or threshold becomes null,
            // and a missing or unreadable used attribute becomes false.
            string dateAtrPath = "@date";
            XmlNode atrNode = calib.SelectSingleNode(dateAtrPath);

            if (atrNode == null)
            {
                mCalibDate = null;
            }
            else
            {
                mCalibDate = Xml.ConvertToMyDT(atrNode.Value); 
            }

            string usedAtrPath = "@used";
            atrNode = calib.SelectSingleNode(usedAtrPath);
            if (atrNode == null)
            {
                mUsed = false;
            }
            else
            {
                mUsed = Xml.ConvertToMyBool(atrNode.Value);
            }

            string thresholdValPath = "threshold/@value";
            atrNode = calib.SelectSingleNode(thresholdValPath);
            if (atrNode == null)
            {
                mThreshold = null;
            }
            else
            {
                mThreshold = Xml.ConvertToMyDouble(atrNode.Value);
            }
        }

        public DateTime? CalibDate
        {
            get { return mCalibDate; }
            set { mCalibDate = value; }
        }

        public bool Used
        {
            get { return mUsed; }
            set { mUsed = value; }
        }

        public bool NewCalib
        {
            get { return mNewCalib; }
            set { mNewCalib = value; }
        }

        public double? Threshold
        {
            get { return mThreshold; }
            set { mThreshold = value; }
        }
    }
}
