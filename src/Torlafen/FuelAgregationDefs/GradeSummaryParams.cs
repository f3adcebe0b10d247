using System.Xml.Serialization;

namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// How the grades of the two examinations of a fuel change (with the move test, without it)
    /// give the change's grade: AcceptMatrix[move, noMove]. By default the better of the two
    /// grades counts, since the better examination is the one marked Best.
    /// </summary>
    public class GradeSummaryParams
    {
        public MovePriorityType MovePriority = MovePriorityType.mptByAccuracy;

        [XmlIgnore]
        public AcceptFuelChange[,] AcceptMatrix = new AcceptFuelChange[5, 5];

        public GradeSummaryParams()
        {
            for (int m = 0; m < 5; m++)
                for (int n = 0; n < 5; n++)
                    AcceptMatrix[m, n] = (AcceptFuelChange)System.Math.Max(m, n);
        }

        private MatrixType mType = MatrixType.mttSymetric;

        /// <summary>A matrix filled as type says, with the given move priority.</summary>
        public GradeSummaryParams(MatrixType type, MovePriorityType movePriority) : this()
        {
            MovePriority = movePriority;
            SetMatrixType(type);
        }

        /// <summary>How AcceptMatrix was filled; setting it fills the matrix (see MatrixType).</summary>
        public MatrixType Type
        {
            get { return mType; }
            set { SetMatrixType(value); }
        }

        public void SetMatrixType(MatrixType type)
        {
            mType = type;
            if (type == MatrixType.mttUserDefined)
                return;
            for (int m = 0; m < 5; m++)
                for (int n = 0; n < 5; n++)
                {
                    bool precise = type == MatrixType.mttSymetricPrecise || type == MatrixType.mttMoveDiscardPriorPrecise;
                    bool moveDiscards = (type == MatrixType.mttMoveDiscardPrior || type == MatrixType.mttMoveDiscardPriorPrecise) && m == 0;
                    AcceptMatrix[m, n] = moveDiscards ? AcceptFuelChange.acfc0
                        : (AcceptFuelChange)(precise ? System.Math.Min(m, n) : System.Math.Max(m, n));
                }
        }
    }
}
