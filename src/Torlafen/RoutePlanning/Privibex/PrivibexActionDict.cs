/*
 * Supplies localized display text for each EPrivibexAction value listed here. The table is built
 * lazily through Dict and read through TryGet.
 */
namespace Torlafen.RoutePlanning.Privibex
{
    using System.Collections.Generic;
    using Torlafen.LangTools;

    public static class PrivibexActionDict
    {
        private static Dictionary<EPrivibexAction, string> mDict;
        public static Dictionary<EPrivibexAction, string> Dict
        {
            get {
                // The dictionary is built on the first read and reused afterwards, so the
                // localized texts are fetched only once. Later reads return those same strings.
                if (mDict != null)
                    return mDict;
                mDict = new Dictionary<EPrivibexAction, string>();
                mDict.Add( EPrivibexAction.Empty, LC.Localizer["RoutePlan.TAEmpty"]);
                mDict.Add( EPrivibexAction.Received, LC.Localizer["RoutePlan.TAReceived"]);
                mDict.Add( EPrivibexAction.Absence, LC.Localizer["RoutePlan.TAAbsence"]);
                mDict.Add( EPrivibexAction.OtherTerm, LC.Localizer["RoutePlan.TAOtherTerm"]);
                mDict.Add( EPrivibexAction.NoStuff, LC.Localizer["RoutePlan.TANoStuff"]);
                mDict.Add( EPrivibexAction.Omitted, LC.Localizer["RoutePlan.TAOmitted"]);
                mDict.Add( EPrivibexAction.ByList, LC.Localizer["RoutePlan.TAByList"]);
                return mDict;
            }
        }

        /// <summary>
        /// Returns an empty string, instead of throwing, for an action that has no entry.
        /// </summary>
        public static string TryGet( EPrivibexAction type )
        {
            string result; 
            return Dict.TryGetValue( type, out result ) ? result : "";
        }    
    }
}
