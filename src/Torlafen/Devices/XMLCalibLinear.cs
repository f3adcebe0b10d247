/*
 * Reads and writes linear calibrations, each stored as a points element with point children under
 * the calibration element chosen by parameter and calibration type. The constructor finds or
 * creates that element and parses it into CalLinOneCalib entries, each holding CalLinOneRec
 * points. GetLocalRootNode refreshes the element from the sensor's stored configuration and can
 * append an entry a caller flagged as new. The two Convert methods turn a v3 element into a single
 * new points element built from its latest-dated entry: fixed points for fuel level, copied points
 * otherwise. Every lookup works on mCalibsList, which the class itself only appends to.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.Devices
{
    /// <summary>
    /// Класс для работы с линейной кадибровкой в формате XML
    /// </summary>
    public class XMLCalibLinear : XmlCalibration
    {
        /// <summary>
        /// Calibration element for mParamType and mCalibType inside this document; GetLocalRootNode
        /// passes it to Root.ReplaceChild, which needs it to be a direct child of Root.
        /// </summary>
        private XmlNode mLocalRoot = null;

        private ParamTypes mParamType;
        private CalibrationType mCalibType;
        private BaseSensor mSensor;

        /// <summary>
        /// Entries in document order; GetListValues and both Convert methods append without
        /// clearing, so entries from earlier calls stay in the list.
        /// </summary>
        private List<CalLinOneCalib> mCalibsList = new List<CalLinOneCalib>();

        /// <summary>
        /// Order matters: the base parses xmlText, GetLocalCalib then finds or creates the element
        /// and sets Finded, and only after that can GetListValues read mLocalRoot.
        /// </summary>
        public XMLCalibLinear(string xmlText, ParamTypes pt, CalibrationType ct, BaseSensor sensor)
            : base(xmlText)
        {
            mParamType = pt; mCalibType = ct; mSensor = sensor;
            mLocalRoot = GetLocalCalib(pt, ct);
            GetListValues();
        }

        /// <summary>
        /// Empty-document instance used by ConvertCalibsTemplate; only the Convert methods and
        /// Root.OwnerDocument are needed, and mLocalRoot stays null, so GetLocalRootNode cannot run
        /// on it.
        /// </summary>
        public XMLCalibLinear()
            : base("") { }
        #region Properties

        public List<CalLinOneCalib> CalibsList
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
            // Rereads the stored configuration for this sensor as a second instance; IdSensor must
            // hold a value or Nullable.Value throws InvalidOperationException.
            XMLCalibLinear xmlcl = new XMLCalibLinear(BaseSensor.GetSensorCfg(mSensor.IdSensor.Value), mParamType, mCalibType, mSensor);
            // The reread element belongs to another document, so it is deep-imported before
            // replacing the current one. The replacement happens before either early return, so
            // even a null result leaves Doc holding the reread copy.
            XmlNode newNode = Doc.ImportNode(xmlcl.mLocalRoot, true);

            Root.ReplaceChild(newNode, mLocalRoot);
            mLocalRoot = newNode;

            // Finded comes from the reread instance, so it tells whether the stored configuration
            // holds the calibration.
            if (!chExist && !xmlcl.Finded)
                return null;

            // mCalibsList is not reparsed here, so it still describes the element that was just
            // replaced.
            if (!chExist)
                return mLocalRoot;


            // Only the first entry flagged NewCalib is written; other flagged entries are skipped,
            // and with none the refreshed element comes back unchanged.
            CalLinOneCalib oneCalib = FindNewCalib();
            if (oneCalib != null)
            {
                XmlNode calibNode = mLocalRoot.OwnerDocument.CreateElement("points");
                XmlAttribute calibDate = mLocalRoot.OwnerDocument.CreateAttribute("date");
                // Fixed pattern, so the text does not depend on the current culture; a missing
                // date becomes an empty attribute.
                calibDate.Value = oneCalib.CalibDate.HasValue ? oneCalib.CalibDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty;
                calibNode.Attributes.Append(calibDate);

                XmlAttribute calibFileName = mLocalRoot.OwnerDocument.CreateAttribute("fileName");
                calibFileName.Value = oneCalib.FileName.ToString();
                calibNode.Attributes.Append(calibFileName);

                XmlAttribute calibUsed = mLocalRoot.OwnerDocument.CreateAttribute("used");
                // bool.ToString writes True or False with a capital letter.
                calibUsed.Value = oneCalib.Used.ToString();
                calibNode.Attributes.Append(calibUsed);

                foreach (CalLinOneRec oneRec in oneCalib.RecList)
                {
                    XmlNode pointNode = mLocalRoot.OwnerDocument.CreateElement("point");

                    XmlAttribute pointIn = mLocalRoot.OwnerDocument.CreateAttribute("in");
                    // InVal is a nullable int, so a missing value is written as an empty string.
                    pointIn.Value = oneRec.InVal.ToString();
                    pointNode.Attributes.Append(pointIn);

                    XmlAttribute pointOut = mLocalRoot.OwnerDocument.CreateAttribute("out");
                    if (oneRec.OutVal == null)
                        pointOut.Value = "";
                    else
                        pointOut.Value = oneRec.OutVal.Value.ToString(AGS.Nfi);
                    pointNode.Attributes.Append(pointOut);

                    XmlAttribute pointDate = mLocalRoot.OwnerDocument.CreateAttribute("date");
                    pointDate.Value = oneRec.PointTime.HasValue ? oneRec.PointTime.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty;
                    pointNode.Attributes.Append(pointDate);

                    calibNode.AppendChild(pointNode);
                }
                
                mLocalRoot.AppendChild(calibNode);
            }


            return mLocalRoot;
        }

        /// <summary>
        /// Последняя отмеченная "действующей" калибровка
        /// </summary>
        /// <returns></returns>
        public CalLinOneCalib FindActualCalib()
        {
            // Picks the entry with the latest CalibDate and does not look at Used; undated entries
            // are skipped. Because the comparison is strict, of two entries sharing the latest
            // date the earlier one in the list wins. An empty list or one without dates gives
            // null.
            DateTime dtb = DateTime.MinValue;

            CalLinOneCalib bcal =null;
            foreach (CalLinOneCalib cur in mCalibsList)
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
        /// Конвертация данных из xml документа, прочитанного из БД, из формата v3 в формат v4 для топлива
        /// Данные возвращаются в формате xml.
        /// При конвертации создается новая "действующая" калибровка
        /// </summary>
        /// <param name="node">Формат v4, параметр "топливо" NodeCalibrations</param>
        /// <returns></returns>
        public XmlNode ConvertCalibLinearFuel(XmlNode node)
        {
            string path = "points";

            // The v3 points children of node are parsed into mCalibsList, added to whatever it
            // already holds.
            foreach (XmlNode cnode in node.SelectNodes(path))
            {
                CalLinOneCalib oneCalib = new CalLinOneCalib(cnode);
                mCalibsList.Add(oneCalib);
            }

            CalLinOneCalib bc = FindActualCalib();

            // The latest-dated entry is stamped with this time and only its existence matters: its
            // own points are not copied.
            DateTime dtb = AGS.Servers.NowUTC;
            if (bc != null)
            {
                bc.CalibDate = dtb;
                XmlNode newpoints = Root.OwnerDocument.CreateElement("points");

                XmlAttribute calibDate = Root.OwnerDocument.CreateAttribute("date");
                // Nullable DateTime.ToString uses the current culture's format here, not the
                // yyyy-MM-dd HH:mm:ss pattern of GetLocalRootNode.
                calibDate.Value = bc.CalibDate.ToString();
                newpoints.Attributes.Append(calibDate);

                XmlAttribute calibFileName = Root.OwnerDocument.CreateAttribute("fileName");
                calibFileName.Value = "";
                newpoints.Attributes.Append(calibFileName);

                XmlAttribute calibUsed = Root.OwnerDocument.CreateAttribute("used");
                calibUsed.Value = "false";
                newpoints.Attributes.Append(calibUsed);

                // Both points carry fixed values: in 0 and out 0 stamped at dtb, then in 99999 and
                // out 99999 stamped two minutes later.
                DateTime dt = dtb;

                // first point element
                XmlNode pointNode = Root.OwnerDocument.CreateElement("point");
                XmlAttribute pointIn = Root.OwnerDocument.CreateAttribute("in");
                pointIn.Value = "0";
                pointNode.Attributes.Append(pointIn);

                XmlAttribute pointOut = Root.OwnerDocument.CreateAttribute("out");
                pointOut.Value = "0";
                pointNode.Attributes.Append(pointOut);

                XmlAttribute pointDate = Root.OwnerDocument.CreateAttribute("date");
                pointDate.Value = dt.ToString();
                pointNode.Attributes.Append(pointDate);

                newpoints.AppendChild(pointNode);


                // second point element
                pointNode = Root.OwnerDocument.CreateElement("point");

                pointIn = Root.OwnerDocument.CreateAttribute("in");
                pointIn.Value = "99999";
                pointNode.Attributes.Append(pointIn);

                pointOut = Root.OwnerDocument.CreateAttribute("out");
                pointOut.Value = "99999";
                pointNode.Attributes.Append(pointOut);

                pointDate = Root.OwnerDocument.CreateAttribute("date");
                pointDate.Value = dt.AddMinutes(2).ToString();
                pointNode.Attributes.Append(pointDate);

                newpoints.AppendChild(pointNode);
             
                return newpoints;
            }
            // No dated entry in node; ConvertCalibsTemplate then leaves this calibration out of
            // its result.
            return null; 
        }

        /// <summary>
        /// Like ConvertCalibLinearFuel, but copies the points of the latest-dated entry instead of
        /// writing fixed ones; returns null when no entry has a date.
        /// </summary>
        public XmlNode ConvertCalibLinear(XmlNode node)
        {
            string path = "points";

            foreach (XmlNode cnode in node.SelectNodes(path))
            {
                CalLinOneCalib oneCalib = new CalLinOneCalib(cnode);
                mCalibsList.Add(oneCalib);
            }

            CalLinOneCalib bc = FindActualCalib();
            if (bc != null)
            {
                // The calibration date comes from DateTime.UtcNow, while the point dates below
                // count from local DateTime.Now.
                bc.CalibDate = DateTime.UtcNow;
                XmlNode newpoints = Root.OwnerDocument.CreateElement("points");

                XmlAttribute calibDate = Root.OwnerDocument.CreateAttribute("date");
                calibDate.Value = bc.CalibDate.ToString();
                newpoints.Attributes.Append(calibDate);

                XmlAttribute calibFileName = Root.OwnerDocument.CreateAttribute("fileName");
                calibFileName.Value = "";
                newpoints.Attributes.Append(calibFileName);

                XmlAttribute calibUsed = Root.OwnerDocument.CreateAttribute("used");
                calibUsed.Value = "false";
                newpoints.Attributes.Append(calibUsed);

                DateTime dt = DateTime.Now;

                foreach (CalLinOneRec oneRec in bc.RecList)
                {
                    XmlNode pointNode = Root.OwnerDocument.CreateElement("point");
                    XmlAttribute pointIn = Root.OwnerDocument.CreateAttribute("in");
                    pointIn.Value = oneRec.InVal.ToString();
                    pointNode.Attributes.Append(pointIn);

                    XmlAttribute pointOut = Root.OwnerDocument.CreateAttribute("out");
                    if (oneRec.OutVal == null)
                        pointOut.Value = "";
                    else
                        pointOut.Value = oneRec.OutVal.Value.ToString(AGS.Nfi);
                    pointNode.Attributes.Append(pointOut);

                    XmlAttribute pointDate = Root.OwnerDocument.CreateAttribute("date");
                    // Point times are rebuilt five minutes apart, starting five minutes after dt:
                    // three points get now plus 5, 10 and 15 minutes, and their stored times are
                    // dropped.
                    dt = dt.AddMinutes(5);
                    pointDate.Value = dt.ToString();
                    pointNode.Attributes.Append(pointDate);

                    newpoints.AppendChild(pointNode);
                }
                return newpoints;
            }
            return null;
        }

        /// <summary>
        /// Linear search for the first entry with NewCalib set, or null when there is none.
        /// </summary>
        private CalLinOneCalib FindNewCalib()
        {
            foreach (CalLinOneCalib cur in mCalibsList)
            {
                if (cur.NewCalib)
                    return cur;
            }

            return null;
        }

        /// <summary>
        /// Needs mLocalRoot to be set; adds one CalLinOneCalib per direct points child in document
        /// order.
        /// </summary>
        private void GetListValues()
        {
            string calibPath = "points";

            foreach (XmlNode cnode in mLocalRoot.SelectNodes(calibPath))
            {
                CalLinOneCalib oneCalib = new CalLinOneCalib(cnode);
                mCalibsList.Add(oneCalib);
            }
        }
    }

    /// <summary>
    /// Содержит данные о записи для линейных калибровок
    /// </summary>
    public class CalLinOneRec
    {
        private int? mInVal;
        public int? InVal
        {
            get { return mInVal; }
            set { mInVal = value; }
        }

        private double? mOutVal;
        public double? OutVal
        {
            get { return mOutVal; }
            set { mOutVal = value; }
        }
        private DateTime? mPointTime;
        public DateTime? PointTime
        {
            get { return mPointTime; }
            set { mPointTime = value; }
        }

        public CalLinOneRec()
        {
        }

        /// <summary>
        /// A missing in, out or date attribute leaves the matching property null; present values go
        /// through the Xml conversion helpers.
        /// </summary>
        public CalLinOneRec(XmlNode point)
        {
            string inPath = "@in";
            XmlNode inNode = point.SelectSingleNode(inPath);

            if (inNode == null)
                mInVal = null;
            else
                mInVal = Xml.ConvertToMyInt(inNode.Value);

            string outPath = "@out";
            XmlNode outNode = point.SelectSingleNode(outPath);

            if (outNode == null)
                mOutVal = null;
            else
                mOutVal = Xml.ConvertToMyDouble(outNode.Value);

            string date = "@date";
            XmlNode pointTimeNode = point.SelectSingleNode(date);

            if (pointTimeNode == null)
                mPointTime = null;
            else
            {
                mPointTime = Xml.ConvertToMyDT(pointTimeNode.Value);
            }

        }
    }  
    /// <summary>
    /// Содержит данные о линейной калмбровке
    /// </summary>
    public class CalLinOneCalib
    {
        /// <summary>
        /// Kept in document order; GetLocalRootNode and ConvertCalibLinear write the points back in
        /// this order.
        /// </summary>
        private List<CalLinOneRec> mRecList = new List<CalLinOneRec>();
        public List<CalLinOneRec> RecList
        {
            get { return mRecList; }
            set { mRecList = value; }
        }

        private DateTime? mCalibDate;
        public DateTime? CalibDate
        {
            get { return mCalibDate; }
            set { mCalibDate = value; }
        }

        private string mFileName = "";
        public string FileName
        {
            get { return mFileName; }
            set { mFileName = value; }
        }

        private bool mUsed = false;
        public bool Used
        {
            get { return mUsed; }
            set { mUsed = value; }
        }


        private bool mNewCalib = false;
        // signifies that this item was added new. We need it for considering 
        // it when GetLocalRootNode(true) is called
        public bool NewCalib
        {
            get { return mNewCalib; }
            set { mNewCalib = value; }
        }


        public CalLinOneCalib() { }

        /// <summary>
        /// A missing fileName attribute sets FileName to null, replacing its empty-string default;
        /// a missing used attribute gives false. One CalLinOneRec is added per direct point child.
        /// </summary>
        public CalLinOneCalib(XmlNode calib)
        {
            string calibPath = "@date";

            XmlNode dateNode = calib.SelectSingleNode(calibPath);
            if (dateNode == null)
                mCalibDate = null;
            else
                mCalibDate = Xml.ConvertToMyDT(dateNode.Value);

            string attPath = "@fileName";
            XmlNode fileNameNode = calib.SelectSingleNode(attPath);
            if (fileNameNode == null)
                mFileName = null;
            else
                mFileName = fileNameNode.Value;

            string usedPath = "@used";
            XmlNode usedNode = calib.SelectSingleNode(usedPath);

            if (usedNode == null)
                mUsed = false;
            else
                mUsed = Xml.ConvertToMyBool(usedNode.Value);

            string recPath = "point";
            foreach (XmlNode cnode in calib.SelectNodes(recPath))
            {
                CalLinOneRec oneRec = new CalLinOneRec(cnode);
                RecList.Add(oneRec);
            }
        }
    }
}
