namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// Algorithm of a fuel aggregation (FuelAgregation.idAgregationType, TINYINT). The aggregation
    /// server runs Algoritm1, the fuel tank algorithm the reports ask for as FuelTank.
    /// </summary>
    public enum FuelAgregationType : byte
    {
        FuelTank = 1,
        Algoritm1 = FuelTank,
    }

    /// <summary>
    /// Which fuel changes an analysis lists by direction. Fcht* are the names the parameters form
    /// shows; Both, Minus are the names the analysis tests (anything but Both and Minus keeps the
    /// rises, the tankings).
    /// </summary>
    public enum FuelChangeType
    {
        FchtAll = 0,
        AllChanges = FchtAll,
        Both = FchtAll,
        FchtTank = 1,
        FchtCavity = 2,
        Minus = FchtCavity,
    }

    /// <summary>
    /// Which fuel changes an analysis lists by grade. Fchg* are the names the parameters form
    /// shows; NewOnly (changes already graded) and Old (changes not graded yet) are the names the
    /// analysis tests, taken here as the form's second and third choices.
    /// </summary>
    public enum FuelChangeGrade
    {
        FchgAll = 0,
        AllChanges = FchgAll,
        FchgAccepted = 1,
        NewOnly = FchgAccepted,
        FchgDiscard = 2,
        Old = FchgDiscard,
    }
}
