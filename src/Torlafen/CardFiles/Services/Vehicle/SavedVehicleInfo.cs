/*
 * The result of a successful vehicle save: the new measure-object id and the owner id, set only by
 * the constructor.
 */
namespace Torlafen.CardFiles.Services.Vehicle
{
    class SavedVehicleInfo
    {
        internal int MeasureObjectId { get; private set; }
        internal int OrgUnitId { get; private set; }

        public SavedVehicleInfo(int measureObjectId, int orgUnitId)
        {
            MeasureObjectId = measureObjectId;
            OrgUnitId = orgUnitId;
        }
    }
}
