/*
 * Lazily builds and caches a map from each of the four period types, Day, Week, Month and Year, to
 * its localized label. The labels are read from the localizer once, on first access, and the same
 * dictionary is returned afterward.
 */
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.Kernel
{
	/// <summary>
	/// PeriodTypeDict - slovnik Typov casovych period
	/// </summary>
	public static class PeriodTypeDict
	{
		private static Dictionary<EPeriodType, string> mParamTypeDict;
		public static Dictionary<EPeriodType, string> Dict
		{
			get
			{
				if (mParamTypeDict != null)
				{
					return mParamTypeDict;
				}

				mParamTypeDict = new Dictionary<EPeriodType, string>();

				mParamTypeDict.Add(EPeriodType.Day, LC.Localizer["Common.Day"]);
				mParamTypeDict.Add(EPeriodType.Week, LC.Localizer["Common.Week"]);
				mParamTypeDict.Add(EPeriodType.Month, LC.Localizer["Common.Month"]);
				mParamTypeDict.Add(EPeriodType.Year, LC.Localizer["Common.Year"]);

				return mParamTypeDict;
			}
		}
	}
}
