/*
 * A list of alerts whose IndexOf finds an alert by its criteria flags and definition id rather
 * than by reference.
 */
using System.Collections.Generic;

namespace Torlafen.ASAlerts
{
	class AlertEventsList : List<Alert>
	{
		public AlertEventsList()
		{
		}

        /// <summary>
        /// Returns -1 when none match; this hides List.IndexOf, so calls through a
        /// List&lt;Alert&gt; reference use the base search.
        /// </summary>
        public int IndexOf(Alert aev)
        {
            for (int i = 0; i < Count; i++)
            {
                Alert a = this[i];

                if (
                    (a.TimeCriterion == aev.TimeCriterion)
                    && (a.AreaCriterion == aev.AreaCriterion)
                    && (a.AlertDefinitionId == aev.AlertDefinitionId)
                   )
                    return i;
            }

            return -1;
        }
	}

}
