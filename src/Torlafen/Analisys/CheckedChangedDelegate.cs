namespace Torlafen.Analisys
{
	/// <summary>
	/// Summary description for CheckedChangedDelegate.
	/// </summary>
	public delegate void CheckedChangedDelegate(object sender);
}
