using Torlafen.Kernel;

namespace Torlafen.Utils.CommonClasses.Fleet
{
    /// <summary>A vehicle with the number of fuel-card transactions matched to it.</summary>
    public class VehicleTransationsInfo
    {
        public MeasureObjectObj Vehicle { get; set; }
        public int SavedTransactions { get; set; }

        /// <summary>The text (lower-case) is found in the vehicle's name or registration number.</summary>
        public bool Match(string text)
        {
            return (Vehicle.Name ?? "").ToLower().Contains(text) || (Vehicle.RegistrationNumber ?? "").ToLower().Contains(text);
        }
    }
}
