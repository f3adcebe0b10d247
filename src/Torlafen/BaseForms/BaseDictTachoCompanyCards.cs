using System;
using System.Data.SqlTypes;

namespace Torlafen.BaseForms
{
	/// <summary>
	/// Summary description for BaseDictTachoCompanyCards.
	/// </summary>
	public class BaseDictTachoCompanyCards
	{
		public SqlInt32 Id;
		/// <summary>
		/// Sent as NVarChar, whereas Name is sent as NChar.
		/// </summary>
		public String SerialNumber;
		public String Name;

		public BaseDictTachoCompanyCards()
		{

		}
	}
}
