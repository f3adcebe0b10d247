namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// Kind of a contractor's area (RelContractors.idContrAreaType): 1 is the contractor's own
	/// delivery area that the planner and its reports read.
	/// </summary>
	public enum ContractorAreaTypes
	{
		Retail = 1,
	}
}
