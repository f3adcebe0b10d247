/*
 * Holds one voltage calibration record with an optional date, a used flag, a new-record flag and
 * an installation voltage level. The XML constructor reads the date, the flag and the level from
 * the node, turning the level text into the enum through GetInstVLevel. XMLCalibVoltage builds
 * these records from "data" elements and writes them back in the same shape.
 */
using System;
using System.Xml;

namespace Torlafen.Devices
{
    public class VoltageOneCalib
    {
        private DateTime? mCalibDate = null;
        private bool mUsed = false;
        private bool mNewCalib = false;
        private EInstallationVLevel mLevel = EInstallationVLevel.unknown;

        #region Конструкторы
        public VoltageOneCalib() { }

        /// <summary>
        /// Missing attributes fall back to a null date, used false and the unknown level, so an
        /// element with no children still yields a record.
        /// </summary>
        public VoltageOneCalib(XmlNode calib)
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

            XPath = "instalationVoltageLevel/@value";
            node = calib.SelectSingleNode(XPath);
            if (node == null)
                mLevel = EInstallationVLevel.unknown;
            else
                mLevel = GetInstVLevel(node.Value);
        }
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

        public EInstallationVLevel Level
        {
            get { return mLevel; }
            set { mLevel = value; }
        }
        #endregion

        #region Discription
        /// <summary>
        /// Matches the text exactly against the enum names V12 and V24, the same text that
        /// Level.ToString() writes back. Any other spelling or case, such as v12, gives unknown.
        /// </summary>
        private EInstallationVLevel GetInstVLevel(string xmlValue)
        {
            EInstallationVLevel instVLevel = EInstallationVLevel.unknown;
            if (xmlValue == EInstallationVLevel.V12.ToString())
                instVLevel = EInstallationVLevel.V12;
            else if (xmlValue == EInstallationVLevel.V24.ToString())
                instVLevel = EInstallationVLevel.V24;
            else
                instVLevel = EInstallationVLevel.unknown;
            return instVLevel;
        }
        #endregion Discription
    }//VoltageOneCalib
}//Devices
