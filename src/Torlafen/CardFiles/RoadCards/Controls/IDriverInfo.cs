/*
 * Read-only contract that exposes a road card driver DTO together with an OrgUnitObj and a
 * WorkerCacheObj.
 */
using Torlafen.Kernel;
using BradeZaWebApi.Application.Shared.RoadCards;

namespace Torlafen.CardFiles.RoadCards.Controls
{
    public interface IDriverInfo
    {
        RoadCardDriverDto Driver { get; }
        OrgUnitObj OrganizationUnit { get; }
        WorkerCacheObj Worker { get; }
    }
}
