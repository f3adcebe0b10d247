namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// Thresholds that grade one examination of a fuel change (ChangeDescription.CheckChange):
    /// the share of accepted lines, the share disturbed by speed, the value error allowed for the
    /// grades acfc4/acfc3 and acfc2/acfc1 and the time coverage that splits each pair. Rates and
    /// errors are fractions of the level difference (0.1 = 10 %).
    /// </summary>
    public class GradeParams
    {
        public float AcceptLinesRate = 0.8f;
        public float SpeedDisturbed = 0.2f;
        public float ValueError = 0.1f;
        public float MaxValueError = 0.25f;
        public float ValueErrorALR = 0.9f;
        public float TimeAccuracy = 0.5f;

        /// <summary>Accuracy preset the thresholds were made for.</summary>
        public AggAccuracy GradeAccuracy = AggAccuracy.NormalAccuracy;

        public GradeParams() { }

        /// <summary>The thresholds of an accuracy preset: the default values, marked with it.</summary>
        public GradeParams(AggAccuracy accuracy) { GradeAccuracy = accuracy; }
    }
}
