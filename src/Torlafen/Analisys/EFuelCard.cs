namespace Torlafen.Analisys
{
    /// <summary>
    /// Fuel-card issuers whose transaction files AV_FUEL imports: each value is the id of the
    /// issuer's import definition (ImportFilter.idFilter) that FWizImport opens with. User-defined
    /// filters are numbered from 1000 on, so these stay apart from them and from the -1 of the
    /// user-file import.
    /// </summary>
    public enum EFuelCard
    {
        Solrinia = 1,
        Lotos = 2,
        BP = 3,
        Shell = 4,
    }
}
