/*
 * Holds one record's owner, id, name, reference name, driver and type fields, and sorts records by
 * MOName.
 */
using System;

namespace Torlafen.CommonComp
{
	public class MOData : IComparable
	{
		public int IdOwner;
		public int IdMO;
		public string MOName;
		public string RefName;
		public string Driver;
        public int IdMOType;

        public MOData() { }

		public int CompareTo(object obj)
		{
			MOData c = (MOData)obj;
			return this.MOName.CompareTo(c.MOName);
		}
	}
}
