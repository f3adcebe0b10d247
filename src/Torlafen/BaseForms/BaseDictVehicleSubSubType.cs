/*
 * Holds one dictionary row: a nullable Id, a nullable parent IdVehicleSubType, and Name.
 */
using System;
using System.Data.SqlTypes;

namespace Torlafen.BaseForms
{
	/// <summary>
	/// Summary description for BaseDictVehicleSubSubType.
	/// </summary>
	public class BaseDictVehicleSubSubType
	{
		public SqlInt32 Id;
		public SqlInt32 IdVehicleSubType;
		public String Name;

		public BaseDictVehicleSubSubType()
		{
		}
	}
}
