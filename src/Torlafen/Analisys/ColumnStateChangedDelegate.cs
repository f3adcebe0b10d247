namespace Torlafen.Analisys
{
	/// <summary>
	/// Summary description for ColumnStateChangedDelegate.
	/// </summary>
	public delegate void ColumnStateChangedDelegate(int nr, bool visible);
}
