namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// How GradeSummaryParams fills its decision matrix AcceptMatrix[move, noMove] from the grades
    /// of the two examinations of a fuel change. Symetric takes the better grade, its Precise form
    /// the worse one; MoveDiscardPrior discards every change the examination with the move test
    /// failed and otherwise takes the better (Precise: the worse) grade. UserDefined keeps the
    /// matrix as it is.
    /// </summary>
    public enum MatrixType
    {
        mttUserDefined = 0,
        mttSymetric = 1,
        mttSymetricPrecise = 2,
        mttMoveDiscardPrior = 3,
        mttMoveDiscardPriorPrecise = 4,
        // Names the presets of the parameter forms use (FEditAggreg, FWizParams): 0 marks a matrix
        // the user set; the float preset (no move parameter) takes the symmetric matrix, the probe
        // preset (with a move parameter) the precise one.
        DecisionMatrix0 = mttUserDefined,
        DecisionMatrix1 = mttSymetric,
        MatrixNoStops = mttSymetric,
        DecisionMatrix2 = mttSymetricPrecise,
        MatrixStandard = mttSymetricPrecise,
    }
}
