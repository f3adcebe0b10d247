/*
 * A vehicle snapshot written to JSON under short keys, covering connection, driver, location,
 * device, e-toll, SentGeo and tacho state. Name and registration number are stored raw but read
 * through Anonimizer.Convert, so JSON output, Equals and GetHashCode all see the masked values
 * while masking is on.
 */
namespace BradeZaWebApi.Application.Shared.Vehicles
{
    using System;

    using Torlafen.DataTypes;

    using BradeZaWebAPIsrv.API.BaseObjects;

    using Newtonsoft.Json;

    using global::Shared.Communication3;

    public class Vehicle
    {
        /// <summary>
        /// Raw values that only the Name and RegistrationNumber getters mask.
        /// </summary>
        private string Name_;
        private string RegistrationNumber_;

        [JsonProperty("Id")]
        public int VehicleId { get; set; }

        [JsonProperty("CS")]
        public int ConnectionStatus { get; set; }

        [JsonProperty("LD")]
        public string LastDriverElectronicId { get; set; }

        [JsonProperty("DR")]
        public int DriverID { get; set; }

        [JsonProperty("LL")]
        public VehicleLocation LastKnownLocation { get; set; }

        [JsonProperty("MS")]
        public int ModuleStatus { get; set; }

        [JsonProperty("Nm")]
        public string Name
        {
            get { return Anonimizer.Convert(Name_); }
            set { Name_ = value; }
        }

        [JsonProperty("RN")]
        public string RegistrationNumber
        {
            get { return Anonimizer.Convert(RegistrationNumber_); }
            set { RegistrationNumber_ = value; }
        }

        [JsonProperty("St")]
        public int Status { get; set; }

        [JsonProperty("MF")]
        public int? MainFuelParameterId { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Newtonsoft.Json writes it under its own property name.
        /// </summary>
        public string SentGeoId { get; set; }

        [JsonProperty("SN")]
        public string SerialNumber { get; set; }

        [JsonProperty("DV")]
        public string DeviceVersionName { get; set; }
        
        [JsonProperty("DN")]
        public string DeviceNetworkType { get; set; }

        [JsonProperty("BN")]
        public string BusinessNumber { get; set; }

        [JsonProperty("DP")]
        public string DevicePin { get; set; }

        [JsonProperty("RE")]
        public bool RegisterEToll { get; set; }

        [JsonProperty("SE")]
        public bool SendToEToll { get; set; }

        /// <summary>
        /// Held as a plain int, unlike SentGeoStatus and TachoStatus, which use enum types.
        /// </summary>
        [JsonProperty("ES")]
        public int ETollStatus { get; set; }

        [JsonProperty("SG")]
        public SentGeoStatus SentGeoStatus { get; set; }

        [JsonProperty("TS")]
        public ETachoWorkState TachoStatus { get; set; }

        [JsonProperty("TC")]
        public bool HasTacho { get; set; }

        [JsonProperty("RS")]
        public bool RegisterSentGeo { get; set; }

        /// <summary>
        /// Two vehicles are equal when masked name, masked registration number, last driver id,
        /// connection status and status all match; location, device and the e-toll, SentGeo and
        /// tacho fields are not compared. With masking on, "ABCDEF" and "ABXYEF" both read "ABxxEF"
        /// and so compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            Vehicle other = obj as Vehicle;

            if (other == null)
            {
                return false;
            }
            else if (ReferenceEquals(this, other))
            {
                return true;
            }
            else if (Name != other.Name)
                return false;
            else if (RegistrationNumber != other.RegistrationNumber)
                return false;
            else if (LastDriverElectronicId != other.LastDriverElectronicId)
                return false;
            else if (ConnectionStatus != other.ConnectionStatus)
                return false;
            else if (Status != other.Status)
                return false;

            return true;
        }

        /// <summary>
        /// Hashes only the masked name and registration number with the 17 and 23 multipliers; both
        /// also take part in Equals, so equal vehicles get equal hashes. The result depends on
        /// Anonimizer.Disabled at the time of the call.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + (Name != null ? Name.GetHashCode() : 0);
            hash = hash * 23 + (RegistrationNumber != null ? RegistrationNumber.GetHashCode() : 0);
            return hash;
        }
    }
}
