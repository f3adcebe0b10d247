namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// Which of the two examinations of a fuel change (with and without the move test) is taken as
    /// the best one when both get the same grade.
    /// </summary>
    public enum MovePriorityType
    {
        mptByAccuracy = 0,
        mptMoveEquality = mptByAccuracy,
        Equality = mptByAccuracy,
        mptByMove = 1,
        mptMovePriority = mptByMove,
        MovePrevails = mptByMove,
        mptByStable = 2,
        mptNoMovePriority = mptByStable,
        NoMovePrevails = mptByStable,
        // the examination without the move test decides, so no move parameter is needed
        Sale = mptByStable,
        // Names the presets of the parameter forms use (FEditAggreg, FWizParams): the probe with a
        // move parameter lets the move examination prevail; the float, which has none, the other.
        Solid = mptByMove,
        Standard = mptByMove,
        Liquid = mptByStable,
        Restricted = mptByStable,
    }
}
