namespace Torlafen.Service
{
    /// <summary>
    /// Filling the search filter from the vehicle: its types, device, sensor, trade mark and
    /// model are preselected, so a first search looks for vehicles like it.
    /// </summary>
    internal partial class FGetFromFKB
    {
        private void SetupContent()
        {
            SetupCapacities();
            SetupVehicleTypes();
            SelectVehicleTypes();
            SetupDeviceTypes();
            SelectDeviceType();
            SetupSensorTypes();
            SelectSensorType(FAddToFKB.GetFuelSensorType(mSensorType));
            SetupTradeMarks();
            if (mMOData.IdMark.IsNull == false)
                SelectTradeMark(mMOData.IdMark.Value);
            if (mMOData.IdModel.IsNull == false)
                SelectModel(mMOData.IdModel.Value);
        }
    }
}
