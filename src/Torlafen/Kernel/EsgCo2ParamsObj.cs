/*
 * Holds the parameters for an EsgCo2 report: a date range, a report name and a list of car IDs.
 * Serialize writes the dates and name as XML paths and each car as a CarId element under
 * SelectedCars, then lets the base class add its own fields. Deserialize reads the same structure
 * back. GetMainParameter and the tag-filter methods pass the car list to report code as a car-type
 * parameter.
 */
using System;
using System.Collections.Generic;
using FentaTo.Log;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using FentaTo;
using System.Security.Cryptography;
using System.Xml.Xsl;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Utils;
using FentaTo.Log;
using System.Collections.Concurrent;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Параметры отчета EsgCo2
    /// </summary>
    public class EsgCo2ParamsObj : TTParamsObj, IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private String mRapName;

        private List<int> mMOList;
        public EsgCo2ParamsObj()
        {
            // Both dates default to the current time, and the car list starts null.
            mDateStart = System.DateTime.Now;
            mDateStop = System.DateTime.Now;
            mMOList = null;
        }

        /// <summary>
        /// The car list is copied, so edits to the copy's list do not reach the source. A null
        /// source list stays null.
        /// </summary>
        public EsgCo2ParamsObj(EsgCo2ParamsObj obj) : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mMOList = obj.mMOList == null ? null : new List<int>(obj.mMOList);
        }

        public DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }

        public DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        public String RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }

        public string Serialize()
        {
            XMLDocSupport loader = new XMLDocSupport("Params");
            loader.InitDocument();
            loader.PutValuePL("/DateStart", mDateStart);
            loader.PutValuePL("/DateStop", mDateStop);
            loader.PutValue("/RapName", mRapName);
            // Each car becomes one CarId child in list order, so [4, 9] becomes two CarId nodes
            // with the texts 4 and 9.
            System.Xml.XmlNode nCars = loader.CreateNode("/SelectedCars");
            foreach (int t in mMOList)
            {
                loader.CreateNode(nCars, XmlNodeType.Element, "CarId", t.ToString());
            }
            SerializeTTParamsObj(loader);

            return loader.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport loader = new XMLDocSupport();
            loader.LoadXML(xml);
            mDateStart = loader.GetDateTime("/DateStart");
            mDateStop = loader.GetDateTime("/DateStop");
            mRapName = loader.GetString("/RapName");

            List<int> lstMO = new List<int>();
            foreach (XmlNode node in loader.SelectNodes("/SelectedCars/CarId"))
            {
                // Entries that ConvertToMyInt cannot turn into a number come back null and are
                // skipped, so a bad CarId drops only that car.
                int? id = ConvertToMyInt(node.InnerText);
                if (id != null)
                {
                    lstMO.Add((int)id);
                }
            }
            // The list is replaced rather than merged, so any cars set before Deserialize are
            // discarded.
            mMOList = lstMO;
            DeserializeTTParamsObj(loader);
        }

        public ReportMainParameter GetMainParameter()
        {
            ReportMainParameter retValue = new ReportMainParameter();
            retValue.Type = ERepMainParamType.Car;
            // With no car list, ParamsList is not assigned.
            if (MOList != null)
            {
                retValue.ParamsList = new List<int>(MOList);
            }

            return retValue;
        }

        public List<int> GetMOListFiltrByTags()
        {
            // The tag lookup gets the selected cars both as a list and as a string from
            // AGS.IntListToStr.
            List<int> allMoList = GetLstMOsFromCarTags(MOList, AGS.IntListToStr(MOList));
            return allMoList;
        }

        public string GetMOListFiltrByTagsStr()
        {
            // Runs the same tag lookup and joins the result back into a string with
            // AGS.IntListToStr.
            return AGS.IntListToStr(GetMOListFiltrByTags());
        }

        public List<int> MOList
        {
            get { return mMOList; }
            set { mMOList = value; }
        }
    }
}
