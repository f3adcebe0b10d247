namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// Visit condition of a planned stop (RoutePlannerPoints.idVisitCondition); new stops get 1.
	/// </summary>
	public enum ERoutePlannInOut
	{
		InAndOut = 1,
	}
}
