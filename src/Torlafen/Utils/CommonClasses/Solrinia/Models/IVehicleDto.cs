namespace Torlafen.Utils.CommonClasses.Solrinia.Models
{
    /// <summary>
    /// What the Solrinia fuel-card import needs of a vehicle to match a transaction to it.
    /// </summary>
    public interface IVehicleDto
    {
        int IdMo { get; }
        string GlobalId { get; }
        string FuelCardNr { get; }
        string RegistrationNr { get; }
    }
}
