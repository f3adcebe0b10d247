/*
 * Defines plain organizer records: an entity identified by its id and type, a shift with public
 * fields, and a key pairing an id with a shift number for hash-based lookups. Entity packs its
 * type and id into one 64-bit value.
 */
using System;

using Torlafen.DBTools;
using Torlafen.DataTypes;

namespace Torlafen.Organizer
{
	public class Entity
	{
		#region Variables
			/// <summary>
			/// mIdOwner starts as SqlStmt.NullInt until the full constructor sets it.
			/// </summary>
			int mIdEntity, mIdOwner = SqlStmt.NullInt;
			EntityTypes mEntityType;
			string mName;
			bool mIsArchived = false;
		#endregion

			public Entity(int id, short type)
			{
				mIdEntity = id;
				mEntityType = (EntityTypes) type;
			}

			public Entity(int id, EntityTypes type)
			{
				mIdEntity = id;
				mEntityType = type;
			}

			public Entity(int id, EntityTypes type, int owner, string name, byte archived)
			{
				mIdEntity = id;
				mEntityType = type;
				mIdOwner = owner;
				mName = name;
				// Only a byte of 1 marks the entity archived; any other value leaves it false.
				mIsArchived = (archived == 1);
			}

		#region Properties

			public long LongId
			{ 
				// The type fills the upper 32 bits and the id the lower. The uint cast stops a
				// negative id from sign-extending over the type bits. For example, type 2 with id
				// 5 gives 0x0000000200000005.
				get { return ( ((long)mEntityType) << 32 | (uint)mIdEntity ); }
				private set 
				{
				  // Reverses the getter: the low 32 bits become the id and the high bits the type.
				  mIdEntity = (int)(value & 0xFFFFFFFFL);
				  mEntityType = (EntityTypes)(value >> 32); 
        }
			}
			public int IdEntity
			{
				get { return mIdEntity; }
				set { mIdEntity = value; }
			}

			public EntityTypes EntityType
			{
				get { return mEntityType; }
				set { mEntityType = value; }
			}

			public int IdOwner
			{
				get { return mIdOwner; }
				set { mIdOwner = value; }
			}

			public bool IsArchived
			{
				get { return mIsArchived; }
				set { mIsArchived = value; }
			}

			public string Name
			{
				get { return mName; }
				set { mName = value; }
			}
			#endregion

			public override string ToString()
			{
				// Returns null when no name was set.
				return mName;
			}
	}

	public class Shift
	{
		public short ShiftNo;
		public DateTime StartHour, StopHour;
		public DateTime StartDate, StopDate;

		public int Breaks;
		public int Recurrenc;
		public int IdOwner;
		public string OwnerName;
		public string Name;
		public int OrderNumber;
		public int IdScheduleTask;

		public Shift()
		{
		}
	}

	public class MOShiftKey
	{
		public int Shift = 1;
		public int IdMO = 1;

		public MOShiftKey()
		{
		}

		public MOShiftKey(int idMO, int shift)
		{
			IdMO = idMO;
			Shift = shift;
		}

		public override bool Equals(object obj)
		{
			MOShiftKey cmp = obj as MOShiftKey;
			if (cmp == null)
				return false;
			if (IdMO != cmp.IdMO)
				return false;
			if (Shift != cmp.Shift)
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Keys (1,2) and (2,1) get the same hash, but Equals still tells them apart.
			return IdMO.GetHashCode() ^ Shift.GetHashCode();
		}
	}
}
