/*
 * Defines route data per vehicle and per trailer, each holding OneRouteParams lists; the vehicle
 * form also satisfies IReportParameters and gets a named list type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.MapControl;

namespace Torlafen.Maps
{
    public class RslotPoMapData : IReportParameters
    {
        public int MOID;
        public List<OneRouteParams> RouteData;
        public string VehicleName;
        public string VehicleRefNr;
        public Image FrameImage;

        #region Члены IReportParameters

        /// <summary>
        /// Keeps no state: the value set is dropped, and each read returns the current local time.
        /// </summary>
        public DateTime DateStart
        {
            get { return DateTime.Now; }
            set { }
        }

        public DateTime DateStop
        {
            get { return DateTime.Now; }
            set { }
        }

        /// <summary>
        /// Carries no serialized state: this returns an empty string, and Deserialize ignores its
        /// input.
        /// </summary>
        public string Serialize()
        {
            return "";
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
        }

        #endregion
    }

    public class RslotPoMapDataList : List<RslotPoMapData>
    {
    }

    public class RslotNMapData
    {
        public int TrailerID;
        public List<OneRouteParams> RouteData;
        public string TrailerName;
        public string TrailerRFID;
    }
}
