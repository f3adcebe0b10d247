using System;
using Torlafen.Kernel;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Parameters of the AP_PO report: one vehicle, a period, the shortest route length (m) listed
    /// and which kinds of events are read besides the routes.
    /// </summary>
    public class ApPoParamsObj : IReportParameters
    {
        /// <summary>
        /// Both dates start as the current moment and no vehicle is chosen (MOID -1).
        /// </summary>
        public ApPoParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            MOID = -1;
            VehicleName = "";
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public ApPoParamsObj(ApPoParamsObj obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            RapName = obj.RapName;
            MOID = obj.MOID;
            VehicleName = obj.VehicleName;
            Len = obj.Len;
            WithAlarms = obj.WithAlarms;
            WithAreas = obj.WithAreas;
            WithFuel = obj.WithFuel;
            VisitedAreas = obj.VisitedAreas;
            OtherEvents = obj.OtherEvents;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public string RapName { get; set; }
        public int MOID { get; set; }
        public string VehicleName { get; set; }
        /// <summary>Routes shorter than this (metres) are left out; 0 lists all.</summary>
        public int Len { get; set; }
        public bool WithAlarms { get; set; }
        public bool WithAreas { get; set; }
        public bool WithFuel { get; set; }
        /// <summary>Only areas where the vehicle stopped are listed.</summary>
        public bool VisitedAreas { get; set; }
        public bool OtherEvents { get; set; }

        public string Serialize()
        {
            return "";
        }

        public void Deserialize(string xml)
        {
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }
    }
}
