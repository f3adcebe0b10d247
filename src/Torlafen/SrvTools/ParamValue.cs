/*
 * Plain holders for a single timestamped parameter value. ParamValueBase carries the time,
 * parameter id and parameter type. ParamValue<TValue> adds a typed Value, and the small subclasses
 * fix that type to bool, double, long or Location. Location holds a latitude and longitude pair
 * and can report whether they fall within valid coordinate ranges. None of these types validate or
 * convert what is assigned to them.
 */
using System;
using Torlafen.DataTypes;

namespace Torlafen.SrvTools
{
	#region ParamValueBase
	///-------------------------------------------------------------------------------
	/// <summary>	A parameter value base. </summary>
	///-------------------------------------------------------------------------------
	public class ParamValueBase
	{
		#region Declarations
		private DateTime mTime;
		private Int32 mIdParameter;
		private ParamTypes mType;
		#endregion

		#region Constructor (1)
		///-------------------------------------------------------------------------------
		 /// <summary>	Initializes a new instance of the ParamValueBase class. </summary>
		///-------------------------------------------------------------------------------
		public ParamValueBase()
		{
		}
		#endregion

		#region Properties (3)
		/// <summary>
		/// The properties pass straight through to private fields with no checks. Their defaults
		/// are DateTime.MinValue, 0 and the enum's zero value.
		/// </summary>
		public DateTime Time
		{
			set { mTime = value; }
			get { return mTime; }
		}
		public Int32 IdParameter
		{
			set { mIdParameter = value; }
			get { return mIdParameter; }
		}
		public ParamTypes Type
		{
			set { mType = value; }
			get { return mType; }
		}
		#endregion
	}
	#endregion

	#region Location
	///-------------------------------------------------------------------------------
	/// <summary>	A location. </summary>
	///-------------------------------------------------------------------------------
	public class Location
	{
		public double Latitude;
		public double Longitude;

		public Location()
		{
		}

		public Location(double lat, double lon)
		{
			Latitude = lat;
			Longitude = lon;
		}

		/// <summary>
		/// Copies both coordinates, so the new object shares no state with src; src must not be
		/// null.
		/// </summary>
		public Location(Location src)
		{
			Latitude = src.Latitude;
			Longitude = src.Longitude;
		}

		/// <summary>
		/// Bounds are inclusive: latitude 90 with longitude -180 passes, while latitude 90.5 fails.
		/// Assignment does not check this, so callers must query it themselves.
		/// </summary>
		public bool Correct
		{
			get { return Math.Abs(Latitude) <= 90 && Math.Abs(Longitude) <= 180; }
		}
	}
	#endregion

	///-------------------------------------------------------------------------------
	/// <summary>	A parameter value. </summary>
	///
	/// <typeparam name="TValue">	Type of the value. </typeparam>
	///-------------------------------------------------------------------------------
	public class ParamValue<TValue> : ParamValueBase
	{
		#region Declarations
		protected TValue mValue;
		#endregion

		#region Constructor (1)
		public ParamValue() :
			base()
		{
		}
		#endregion

		#region Properties (1)
		/// <summary>
		/// For LocationValue this stores a reference, so changes to a shared Location show through
		/// every holder of it.
		/// </summary>
		public TValue Value
		{
			set { mValue = value; }
			get { return mValue; }
		}
		#endregion
	}

	#region BinaryValue
	///-------------------------------------------------------------------------------
	/// <summary>	A binary value. </summary>
	///-------------------------------------------------------------------------------
	public class BinaryValue : ParamValue<Boolean>
	{
		#region Constructor (1)
		public BinaryValue() :
			base()
		{
		}
		#endregion
	}
	#endregion

	#region DoubleValue
	///-------------------------------------------------------------------------------
	/// <summary>	A double value. </summary>
	///-------------------------------------------------------------------------------
	public class DoubleValue : ParamValue<double>
	{
		#region Constructor (1)
		public DoubleValue() :
			base()
		{
		}
		#endregion
	}
	#endregion

	#region LocationValue
	///-------------------------------------------------------------------------------
	/// <summary>	A location value. </summary>
	///-------------------------------------------------------------------------------
	public class LocationValue : ParamValue<Location>
	{
		#region Constructor (1)
		public LocationValue() :
			base()
		{
			// Starts with a Location at 0, 0 so that Value is not null on a new object; otherwise
			// a reference type would start as null.
			mValue = new Location();
		}
		#endregion
	}
	#endregion

	#region LongValue
	///-------------------------------------------------------------------------------
	/// <summary>	A long value. </summary>
	///-------------------------------------------------------------------------------
	public class LongValue : ParamValue<Int64>
	{
		#region Constructor (1)
		public LongValue() :
			base()
		{
		}
		#endregion
	}
	#endregion
}
