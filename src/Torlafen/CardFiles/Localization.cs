/*
 * Holds the localizer key strings of the vehicle card file as constants, nested by the key's
 * prefix, so each constant's value repeats its own class and field path.
 */
namespace Torlafen.CardFiles
{
    /// <summary>
    /// Localizer keys used by the vehicle card file (LC.Localizer[Localization.X.Y]).
    /// </summary>
    internal static class Localization
    {
        public static class Messages
        {
            public const string Warning = "Messages.Warning";
            public const string DbReadError = "Messages.DbReadError";
        }

        public static class CardFiles
        {
            public const string LoadVehicleError = "CardFiles.LoadVehicleError";
            public const string ConfirmVehDelete = "CardFiles.ConfirmVehDelete";
        }
    }
}
