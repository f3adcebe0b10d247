/*
 * Holds one multiplier-and-offset calibration entry: a nullable date, a used flag, a new-entry
 * flag and nullable multiplier and offset values. The XML constructor fills the entry from one
 * calibration element. It reads the element's date and used attributes and the value attributes of
 * its offset and multipler children. A missing attribute leaves its field null, or false for the
 * used flag. XMLCalibMultiplerOffset builds one instance per data element and writes entries back
 * in the same shape.
 */
using System;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.Devices
{
    /// <summary>
    /// Класс для работы с одной калибровкой типа множитель-смещение
    /// </summary>
    public class MultiplerOffsetOneCalib
    {
        private DateTime? mCalibDate;
        public DateTime? CalibDate
        {
            get { return mCalibDate; }
            set { mCalibDate = value; }

        }

        private bool mUsed = false;
        public bool Used
        {
            get { return mUsed; }
            set { mUsed = value; }
        }


        /// <summary>
        /// Neither constructor sets this, so only a caller can mark an entry as new; FindNewCalib
        /// in XMLCalibMultiplerOffset then picks the first marked entry.
        /// </summary>
        private bool mNewCalib = false;
        // signifies that this item was added new. We need it for considering it when GetLocalRootNode(true) is called
        public bool NewCalib
        {
            get { return mNewCalib; }
            set { mNewCalib = value; }
        }

        private double? mMultipler;
        public double? Multipler
        {
            get { return mMultipler; }
            set { mMultipler = value; }
        }
        
        private double? mOffset;
        public double? Offset
        {
            get { return mOffset; }
            set { mOffset = value; }
        }
        public MultiplerOffsetOneCalib() { }

        /// <summary>
        /// Each lookup is a relative XPath from calib, so only attributes of this element and of
        /// its direct offset and multipler children count; with two offset children the first in
        /// document order is read.
        /// </summary>
        public MultiplerOffsetOneCalib(XmlNode calib)
        {
            string calibPath = "@date";

            XmlNode tmp = calib.SelectSingleNode(calibPath);
            if(tmp == null)
                mCalibDate = null;
            else
                mCalibDate = Xml.ConvertToMyDT(tmp.Value);

            string usedPath = "@used";
            XmlNode usedNode = calib.SelectSingleNode(usedPath);
            if (usedNode == null)
                mUsed = false;
            else
                mUsed = Xml.ConvertToMyBool(usedNode.Value);


            string offsetPath = "offset/@value";
            XmlNode offsetNode = calib.SelectSingleNode(offsetPath);
            if (offsetNode == null)
                mOffset = null;
            else
                 mOffset = Xml.ConvertToMyDouble(offsetNode.Value);



            string multiplerPath = "multipler/@value";
            XmlNode multiplerNode = calib.SelectSingleNode(multiplerPath);
            if (multiplerNode == null)
                mMultipler = null;
            else
                mMultipler = Xml.ConvertToMyDouble(multiplerNode.Value);

                      
    

        }
    }    
}
