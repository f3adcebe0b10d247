/*
 * Records one road-card check error as an error type and an index, both fixed once constructed.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using Torlafen.DataTypes;

    public class RoadCardCheckErrorDto
    {
        public RoadCardErrorType Type { get; private set; }
        public int Index { get; private set; }

        public RoadCardCheckErrorDto(RoadCardErrorType type, int index)
        {
            this.Type = type;
            this.Index = index;
        }

        /// <summary>
        /// Formats as the enum name, a space and the index; a type named Gap at index 3 gives "Gap
        /// 3".
        /// </summary>
        public override string ToString()
        {
            return this.Type.ToString() + " " + this.Index.ToString();
        }
    }
}
