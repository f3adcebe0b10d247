using System;
using System.Data.SqlClient;

using XPTable.Models;
using FentaTo.Log;


using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.Maps;
using Torlafen.MapInterface;

namespace Torlafen.GpsReports.RASL_PO_JO
{
    /// <summary>
    /// klasa opisująca rekord w raporcie
    /// </summary>
    class ReportRecord
    {
        /// <summary>
        /// id owner id
        /// </summary>
        public int OwnerId { get; set; }

        /// <summary>
        /// id vehicle
        /// </summary>
        public int VehicleId { get; set; }

        /// <summary>
        /// nazwa vehicle
        /// </summary>
        public string VehicleName { get; set; }

        /// <summary>
        /// nazwa  ownera
        /// </summary>
        public string OwnerName { get; set; }

        /// <summary>
        /// wartość synch countera
        /// </summary>
        public double? SynchCounterValue { get; set; }

        /// <summary>
        /// czas synch countera
        /// </summary>
        public DateTime? SynchCounterTime { get; set; }

        /// <summary>
        /// czy dane z CANa
        /// </summary>
        public bool IsFromCAN { get; set; }

        /// <summary>
        /// wartość countera
        /// </summary>
        public double? CounterValue { get; set; }

        /// <summary>
        /// wartość fueli
        /// </summary>
        public float? FuelValue { get; set; }

        /// <summary>
        /// napiecie
        /// </summary>
        public float? Voltage { get; set; }

        /// <summary>
        /// wspolrzedne pozycji obiektu
        /// </summary>
        public PositionPoint Location { get; set; }

        /// <summary>
        /// czas pozycji obiektu
        /// </summary>
        public DateTime? LocationTime { get; set; }

        /// <summary>
        /// opis obszarow
        /// </summary>
        public string AreasText { get; set; }
    }
}
