/*
 * Serializable link between an alarm definition and a measured object or its owner, with value
 * equality over all three fields.
 */
using System;
using Torlafen.DataTypes;

namespace Torlafen.Alarms 
{
	[Serializable]
	public class AlarmObject
	{
		public EAlarmRelation Relation = EAlarmRelation.All; // relacja obiektów do definicji alarmu
		public int IdOwner = -1;		// wlasciciel obietu, jesli relacja grupa klient/osobno
		public int IdMeasureObject = -1;

		public AlarmObject() { }

		public AlarmObject(int idOwner, int idMO, EAlarmRelation allow) {
			IdOwner = idOwner;
			IdMeasureObject = idMO;
			Relation = allow;
		}

		/// <summary>
		/// The direct cast throws InvalidCastException for other types, and a null argument throws
		/// at the first comparison.
		/// </summary>
		public override bool Equals(object obj) {
			AlarmObject ao = (AlarmObject)obj;

			if(IdOwner != ao.IdOwner)
				return false;
			if(IdMeasureObject != ao.IdMeasureObject)
				return false;
			if(Relation != ao.Relation)
				return false;
			return true;
		}
		
		public override int GetHashCode()
		{
			// Hashes the three fields that Equals compares, so equal objects share a hash;
			// unchecked lets overflow wrap.
			return unchecked((IdOwner * 397 ^ IdMeasureObject) * 397 ^ Relation.GetHashCode());
		}
	}
}
