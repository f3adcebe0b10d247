namespace Torlafen.Service
{
    using Torlafen.DataTypes;
    using Torlafen.Kernel;

    /// <summary>
    /// Filling the dialog from the vehicle and the aggregation, and comparing what the user set
    /// with the vehicle's own data (StoreChanges).
    /// </summary>
    internal partial class FAddToFKB
    {
        /// <summary>
        /// Shows the vehicle, its trade mark, model, production year and types, the device and
        /// sensor of the fuel parameter and the tank settings of the aggregation.
        /// </summary>
        private void SetupContent()
        {
            this.TBoxMOName.Text = this.mMO.Name;
            this.SetupTradeMarks();
            if (this.mMOData.IdMark.IsNull == false)
            {
                this.SelectTradeMark(this.mMOData.IdMark.Value);
            }

            if (this.mMOData.IdModel.IsNull == false)
            {
                this.SelectModel(this.mMOData.IdModel.Value);
            }

            this.TBoxProdYear.Text = this.mMOData.ProdYear.IsNull ? "" : this.mMOData.ProdYear.Value.ToString();
            this.SetupVehicleTypes();
            this.SelectVehicleTypes();
            this.SetupSensorTypes();
            this.SelectSensorType(GetFuelSensorType(this.mSensorType));

            this.LValueDevType.Text = this.GetDeviceType();
            var cfg = this.mAggParams.Configuration.MainParameters;
            this.LValueInterval.Text = cfg.MeasureInterval.ToString();
            this.LValueCapacity.Text = cfg.Capacity.ToString();
        }

        /// <summary>
        /// CAN fuel sensors are CAN, fuel level sensors are probes; any other gives Unknown and
        /// leaves the choice to the user.
        /// </summary>
        internal static FuelSensorType GetFuelSensorType(SensorTypes type)
        {
            switch (type)
            {
                case SensorTypes.FuelCAN:
                case SensorTypes.FuelSingleCan:
                case SensorTypes.FuelAdvCan:
                    return FuelSensorType.CAN;
                case SensorTypes.FuelLevel:
                case SensorTypes.FuelLevel1:
                case SensorTypes.FuelLevelLls:
                case SensorTypes.FuelLevelRS232:
                case SensorTypes.FuelLevelRS485:
                    return FuelSensorType.Probe;
                default:
                    return FuelSensorType.Unknown;
            }
        }

        private bool ProdYearDiff()
        {
            int? prodYear = this.GetProdYear();
            int? moYear = this.mMOData.ProdYear.IsNull ? (int?)null : this.mMOData.ProdYear.Value;
            return prodYear != moYear;
        }

        private bool TradeMarkDiff()
        {
            TradeMarkObj mark = this.GetSelectedTradeMark();
            int? moMark = this.mMOData.IdMark.IsNull ? (int?)null : this.mMOData.IdMark.Value;
            return (mark == null ? (int?)null : mark.Index) != moMark;
        }

        private bool ModelDiff()
        {
            VehicleModelObj model = this.GetSelectedModel();
            int? moModel = this.mMOData.IdModel.IsNull ? (int?)null : this.mMOData.IdModel.Value;
            return (model == null ? (int?)null : model.Index) != moModel;
        }
    }
}
