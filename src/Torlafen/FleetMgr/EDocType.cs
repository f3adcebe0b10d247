namespace Torlafen.FleetMgr
{
    /// <summary>
    /// Kind of a hand-over protocol (FMPropertyDoc.docType): 1 hands the vehicle out, 2 takes it back.
    /// </summary>
    public enum EDocType : short
    {
        PD_Wydanie = 1,
        EDocOut = PD_Wydanie,
        PD_Zdanie = 2,
        EDocIn = PD_Zdanie,
    }
}
