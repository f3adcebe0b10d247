using System;
using Torlafen.Kernel;

namespace BradeZa.Vehicle
{
    /// <summary>
    /// Methods return null, if has no sense, or if we lost info about that
    /// </summary> 
    public interface ITaxInformations
    {
        /// <summary>
        /// Each nullable member is null when it does not apply or the information has been lost.
        /// </summary>
        EVATType VatType { get; }
        DateTime? SettlementStart { get; }
        /// <summary>
        /// The odometer readings at the start and stop of the settlement period are whole numbers.
        /// </summary>
        int? OdometerOnStart { get; }
        DateTime? SettlementStop { get; }
        int? OdometerOnStop { get; }

        string AccountFK { get; }
        bool PrivateUse { get; }
    }
}
