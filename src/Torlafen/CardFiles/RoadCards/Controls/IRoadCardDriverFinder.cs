using BradeZaWebApi.Application.Shared.RoadCards;
using System.Collections.Generic;

namespace Torlafen.CardFiles.RoadCards.Controls
{
    // "External state" (i.e. not in ctrlSelectDriver) Road Card Driver Finder
    public interface IRoadCardDriverFinder
    {
        /// <summary>
        /// The finder keeps this filter state itself, outside the driver selection control.
        /// </summary>
        RoadCardDetailsDto RoadCardDetails { get; set; }
        string FilterText { get; set; }

        IEnumerable<IDriverInfo> GetDrivers(RoadCardDriverDto selectedDrivers = null);
    }
}
