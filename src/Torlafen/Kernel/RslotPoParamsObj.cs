/*
 * Holds the parameters of one RSLOT_PO run, whose subject is either a vehicle or a worker, and
 * writes them to or reads them from a "Params" XML document. Enum fields are stored as their
 * integer values and cast back when read. GetMainParameter chooses the worker as the main
 * parameter only when no vehicle is set and a worker is.
 */
using System;
using System.Collections.Generic;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Parameters of the RSLOT_PO trips-and-stops report: a vehicle (or a worker's trips), a period,
    /// the shortest trip shown (Len, in metres), stop and area filters, a text filter and the
    /// extra columns.
    /// </summary>
    public class RslotPoParamsObj : IReportParameters
    {
        /// <summary>
        /// Stored by its integer value, so reordering the members changes what saved parameters
        /// mean.
        /// </summary>
        public enum StandFilter
        {
            None,
            Greater,
            Less
        }

        /// <summary>
        /// Stored as an integer just like StandFilter, so member order matters here too.
        /// </summary>
        public enum AreasFilter
        {
            None,
            Inside,
            Outside
        }

        public RslotPoParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            MOID = -1;
            // -1 in both ids means that neither a vehicle nor a worker is chosen yet.
            WorkerID = -1;
            VehicleName = "";
            WorkerName = "";
            TextFilter = "";
        }

        /// <summary>
        /// All fields are values, strings or enums, so the copy is fully independent.
        /// </summary>
        public RslotPoParamsObj(RslotPoParamsObj obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            RapName = obj.RapName;
            MOID = obj.MOID;
            VehicleName = obj.VehicleName;
            WorkerID = obj.WorkerID;
            WorkerName = obj.WorkerName;
            Len = obj.Len;
            ShowAreas = obj.ShowAreas;
            ShowAreasDesc = obj.ShowAreasDesc;
            ShowDriverSourceType = obj.ShowDriverSourceType;
            OtherParamType = obj.OtherParamType;
            TextFilter = obj.TextFilter;
            Filter = obj.Filter;
            FilterTime = obj.FilterTime;
            AreaFilter = obj.AreaFilter;
            ShiftNr = obj.ShiftNr;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public string RapName { get; set; }
        public int MOID { get; set; }
        public string VehicleName { get; set; }
        public int WorkerID { get; set; }
        public string WorkerName { get; set; }
        /// <summary>
        /// Len keeps the default 0 unless it is set.
        /// </summary>
        public int Len { get; set; }
        public bool ShowAreas { get; set; }
        public bool ShowAreasDesc { get; set; }
        public bool ShowDriverSourceType { get; set; }
        public RslotPoOtherParamType OtherParamType { get; set; }
        public string TextFilter { get; set; }
        public StandFilter Filter { get; set; }
        /// <summary>Stop time limit of the stop filter, in minutes.</summary>
        public int FilterTime { get; set; }
        public AreasFilter AreaFilter { get; set; }
        /// <summary>Work shift whose hours are reported; 0 = the whole day.</summary>
        public int ShiftNr { get; set; }

        public string Serialize()
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.InitDocument();
            doc.PutValuePL("/DateStart", DateStart);
            doc.PutValuePL("/DateStop", DateStop);
            doc.PutValue("/MOID", MOID);
            doc.PutValue("/VehicleName", VehicleName);
            doc.PutValue("/WorkerID", WorkerID);
            doc.PutValue("/WorkerName", WorkerName);
            doc.PutValue("/Len", Len);
            doc.PutValue("/ShowAreas", ShowAreas);
            doc.PutValue("/ShowAreasDesc", ShowAreasDesc);
            // Enums are written as ints. For example, AreaFilter Outside is written as 2 and
            // Filter Less as 2.
            doc.PutValue("/OtherParamType", (int)OtherParamType);
            doc.PutValue("/TextFilter", TextFilter);
            doc.PutValue("/Filter", (int)Filter);
            doc.PutValue("/FilterTime", FilterTime);
            doc.PutValue("/AreaFilter", (int)AreaFilter);
            doc.PutValue("/ShiftNr", ShiftNr);
            return doc.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.LoadXML(xml);
            DateStart = doc.GetDateTime("/DateStart");
            DateStop = doc.GetDateTime("/DateStop");
            MOID = doc.GetInt("/MOID");
            VehicleName = doc.GetString("/VehicleName");
            WorkerID = doc.GetInt("/WorkerID");
            WorkerName = doc.GetString("/WorkerName");
            Len = doc.GetInt("/Len");
            ShowAreas = doc.GetBool("/ShowAreas");
            ShowAreasDesc = doc.GetBool("/ShowAreasDesc");
            // These casts do not check the range, so an unknown number read from the document
            // becomes an unnamed enum value instead of failing.
            OtherParamType = (RslotPoOtherParamType)doc.GetInt("/OtherParamType");
            TextFilter = doc.GetString("/TextFilter");
            Filter = (StandFilter)doc.GetInt("/Filter");
            FilterTime = doc.GetInt("/FilterTime");
            AreaFilter = (AreasFilter)doc.GetInt("/AreaFilter");
            // A missing or 0 ShiftNr reads back as the whole day.
            ShiftNr = doc.GetInt("/ShiftNr");
        }

        public ReportMainParameter GetMainParameter()
        {
            // The worker wins only when the vehicle is unset. For example, MOID -1 and WorkerID 5
            // give Worker [5]. MOID 3 and WorkerID 5 give Car [3]. Both at -1 give Car [-1].
            if (MOID < 0 && WorkerID >= 0)
                return new ReportMainParameter() { Type = ERepMainParamType.Worker, ParamsList = new List<int>() { WorkerID } };
            return new ReportMainParameter() { Type = ERepMainParamType.Car, ParamsList = new List<int>() { MOID } };
        }
    }
}
