namespace Torlafen.Analisys
{
	/// <summary>
	/// Summary description for ClickYear.
	/// </summary>
	public delegate void ClickYear(int year);
}
