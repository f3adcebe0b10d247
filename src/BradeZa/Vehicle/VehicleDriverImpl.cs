using System;
using BradeZa.Worker;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace BradeZa.Vehicle
{
    /// <summary>
    /// A driver of a vehicle over a time span, as GetVehicleDrivers reads it.
    /// </summary>
    internal class VehicleDriverImpl : IVehicleDriver
    {
        public int? IdWorker { get { return Worker == null ? (int?)null : Worker.IdWorker; } }
        public IWorker Worker { get; internal set; }
        public string FirstName { get; internal set; }
        public string LastName { get; internal set; }
        public long? Rfid { get; internal set; }
        public EDriverSourceType AssignMethod { get; internal set; }
        public DateTime Start { get; internal set; }
        public DateTime Stop { get; internal set; }

        /// <summary>
        /// The worker's name; for a driver with no worker record the name read with the trip, or else the RFID tag.
        /// </summary>
        public string GetDescription()
        {
            if (Worker != null) return Worker.GetName(EWorkerNameFormat.FirstNameLastName);
            string name = string.Format("{0} {1}", FirstName, LastName).Trim();
            return name.Length > 0 || Rfid == null ? name : Rfid.Value.ToString();
        }
    }
}
