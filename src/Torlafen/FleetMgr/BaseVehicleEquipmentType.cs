namespace Torlafen.FleetMgr
{
    /// <summary>
    /// Базовый класс для записи типа характеристики вахикла в БД
    /// </summary>
    public class BaseVehicleEquipmentType
    {
        /// <summary>
        /// Holds the key returned by the add procedure; it stays unset until AddRecord succeeds.
        /// </summary>
        public System.Data.SqlTypes.SqlInt32 IdEquipment;
        public string Name;
    }
}
