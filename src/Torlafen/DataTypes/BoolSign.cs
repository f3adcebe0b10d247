/*
 * Numbers the comparison signs of conditions from 0 to 11. Most signs have several alias names
 * with the same value, so a switch can carry only one case label per value.
 */
namespace Torlafen.DataTypes
{
    /// <summary>
    /// Comparison signs of conditions.
    /// </summary>
    public enum BoolSign
    {
        /// <summary>
        /// Changed is 0, so it is also the default value of the enum.
        /// </summary>
        Changed = 0,
        EQ = 1,
        Equal = EQ,
        isEqual = EQ,
        Eq = EQ,
        EQEq = 2,
        GE = 3,
        GEQ = GE,
        isGreaterAndEqual = GE,
        GreaterOrEqual = GE,
        GrEq = GE,
        GT = 4,
        GREATER = GT,
        isGreater = GT,
        Greater = GT,
        Gr = GT,
        In = 5,
        InArea = In,
        isIn = In,
        IsTrue = 6,
        LE = 7,
        LEQ = LE,
        isLessAndEqual = LE,
        LessOrEqual = LE,
        LeEq = LE,
        LT = 8,
        LESS = LT,
        isLess = LT,
        Less = LT,
        Le = LT,
        NE = 9,
        NEQ = NE,
        isNotEqual = NE,
        NotEqual = NE,
        NEEq = 10,
        /// <summary>
        /// NotInArea (11) is the negation of In (5), and the names NotIn, Nin, isNotIn and Out are
        /// aliases of it.
        /// </summary>
        NotInArea = 11,
        NotIn = NotInArea,
        Nin = NotInArea,
        isNotIn = NotInArea,
        Out = NotInArea,
    }
}
