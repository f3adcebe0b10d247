namespace Torlafen.Analisys
{
	/// <summary>
	/// Summary description for KmHChangedDelegate.
	/// </summary>
	public delegate void KmHChangedDelegate(object sender, bool km);
}
