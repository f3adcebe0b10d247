/*
 * Maps each order document type to the localized label that opens a route point's description,
 * building the map on first access and caching it in a static field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.RoutePlanning
{
	public static class OrderDocTypesDict
	{
		private static Dictionary<OrderDocTypes, string> mDict;

		public static Dictionary<OrderDocTypes, string> Dict
		{
			get
			{
				// The cached map is returned, so the database-dependent choice below is made only
				// once, on first access.
				if (mDict!=null)
					return mDict;

				mDict = new Dictionary<OrderDocTypes, string>();

				// Database names containing "diagnosis" (checked lowercased and trimmed) get a
				// four-entry map that includes NoPlanOrder; any other name gets three entries and
				// no NoPlanOrder key.
				if (!AGS.CurrentDBName.ToLower().Trim().Contains("diagnosis")) 
				{
					mDict.Add(OrderDocTypes.EMailOrder, "");
					mDict.Add(OrderDocTypes.TelephoneOrder, LC.Localizer["RoutePlan.Telephone"]);
					mDict.Add(OrderDocTypes.ServiceOrder, LC.Localizer["RoutePlan.Email"]);
					return mDict;
				}
				
				mDict.Add(OrderDocTypes.EMailOrder, "");
				mDict.Add(OrderDocTypes.TelephoneOrder, LC.Localizer["RoutePlan.TelephoneNoPlan"]);
				mDict.Add(OrderDocTypes.ServiceOrder, LC.Localizer["RoutePlan.TelephonePlan"]);
				mDict.Add(OrderDocTypes.NoPlanOrder, LC.Localizer["RoutePlan.OutPlan"]);
				return mDict;
			}
		}
	}
}
