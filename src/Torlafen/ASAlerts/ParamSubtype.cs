namespace Torlafen.ASAlerts
{
    /// <summary>The subtype a vehicle's parameter is configured with (0: none).</summary>
    class ParamSubtype
    {
        public int IdParameter = 0;
        public int IdSubtype = 0;
    }
}
