namespace Torlafen.Analisys
{
	/// <summary>
	/// Summary description for ColExpenseDef.
	/// </summary>
	public delegate void ColExpenseDefDelegate(object sender, int colNr, bool colVisible, string colName);
}
