using System.Globalization;

namespace Torlafen.Status
{
    /// <summary>
    /// Filters of the status table: what is shown on it and the text filter.
    /// </summary>
    internal static class StatusExtensions
    {
        /// <summary>True when the text holds the part, case ignored.</summary>
        public static bool ContainsText(this string text, string part)
        {
            return text != null && part != null && CultureInfo.CurrentCulture.CompareInfo.IndexOf(text, part, CompareOptions.IgnoreCase) >= 0;
        }

        public static bool ShowOnTableStatusForm(this StGroup group)
        {
            return group.IsChecked(EStatusForms.TableStatus);
        }

        public static bool ShowOnTableStatusForm(this MOInfo moi)
        {
            return SGP.MOChecked(moi.ID, EStatusForms.TableStatus);
        }
    }
}
