namespace Torlafen.CommonComp
{
    /// <summary>Category of a customer notification (ComboCliNotifiType); its number is sent with the report.</summary>
    public enum CliNotifiType
    {
        Application,
        Device,
        Fuel,
        Ideas,
        Payment,
    }
}
