using Torlafen.LangTools;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Adds a new route plan: the plan editor FEditRoutePlan with no plan id, so OK saves a new
    /// plan and schedule (BasePlanRoute.Save). PlanRoute holds the new plan after OK.
    /// </summary>
    public class FWizRoutePlan : FEditRoutePlan
    {
        protected override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
                Text = LC.Localizer["RoutePlan.AddRPTitle"];
        }
    }
}
