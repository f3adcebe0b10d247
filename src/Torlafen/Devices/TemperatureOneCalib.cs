/*
 * Holds one temperature calibration record: an optional date, a used flag, a new-record flag and
 * two optional numbers, B and R. The XML constructor fills the fields from attributes of the
 * passed node, and the properties expose them for reading and editing.
 */
using System;
using System.Xml;

namespace Torlafen.Devices
{
    public class TemperatureOneCalib
    {
        private DateTime? mCalibDate = null;
        private bool mUsed = false;
        /// <summary>
        /// Never read from XML and only set through NewCalib, so a record built from a node starts
        /// with false.
        /// </summary>
        private bool mNewCalib = false;
        private double? mB = null;
        private double? mR = null;

        #region Конструкторы

        public TemperatureOneCalib() { }

        public TemperatureOneCalib(XmlNode calib)
        {
            string XPath = "@date";
            XmlNode node = calib.SelectSingleNode(XPath);
            if (node == null)
                mCalibDate = null;
            else
                mCalibDate = Xml.ConvertToMyDT(node.Value);

            XPath = "@used";
            node = calib.SelectSingleNode(XPath);
            if (node == null)
                mUsed = false;
            else
                mUsed = Xml.ConvertToMyBool(node.Value);

            XPath = "b/@value";
            node = calib.SelectSingleNode(XPath);
            if (node == null)
                mB = null;
            else
                mB = Xml.ConvertToMyDouble(node.Value);

            XPath = "r0/@value";
            node = calib.SelectSingleNode(XPath);
            if (node == null)
                mR = null;
            else
                mR = Xml.ConvertToMyDouble(node.Value);
        }//TemperatureOneCalib
        #endregion

        #region Свойства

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

        public double? B
        {
            get { return mB; }
            set { mB = value; }
        }

        public double? R
        {
            get { return mR; }
            set { mR = value; }
        }
        #endregion 
    }//TemperatureOneCalib
}//Devices
