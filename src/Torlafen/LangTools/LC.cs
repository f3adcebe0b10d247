/*
 * Holds a single public static localizer field that any code can read or replace.
 */
namespace Torlafen.LangTools
{
    public static class LC
    {
        public static TorlafenLocalizer Localizer;
    }
}
