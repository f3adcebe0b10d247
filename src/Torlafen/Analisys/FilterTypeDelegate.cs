namespace Torlafen.Analisys
{
	/// <summary>
	/// Summary description for FilterTypeDelegate.
	/// </summary>
	public delegate void FilterChangedDelegate(object sender, string txt);
}
