/*
 * Tracks a vehicle route in progress as a vehicle event. Position points are appended in time
 * order, and each one moves the stop time forward, adds its segment length to the running distance
 * and takes any speed that was buffered for its timestamp. Speeds may come before or after their
 * point: UpdateSpeed either holds one pending speed for a future time or sets it on an existing
 * point and raises the maximum. NewBegin restarts the route at a given time, drops earlier points
 * and recomputes distance and maximum speed from the points that remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torlafen.MapControl;
using Torlafen.MapInterface;

using BradeZa.Vehicle;
using BradeZa.VehicleEvent;

namespace Torlafen.Status
{
	class CurrentRoute : IVehicleEvent
	{
		public int IdVehicle
		{
			get;
			set;
		}

		public int IdEvent
		{
			get;
			set;
		}

		public DateTime StartTime
		{
			get;
			set;
		}

		public DateTime StopTime
		{
			get;
			set;
		}

		public TimeSpan EventTime
		{
			get { return StopTime - StartTime; }
		}

		public double? Distance
		{
			get;
			private set;
		}

		public double? MaxSpeed
		{
			get;
			private set;
		}

		/// <summary>
		/// Divides distance by elapsed hours and caps the result at MaxSpeed, e.g. 30 over 0.5 h
		/// gives 60, but with MaxSpeed 50 it returns 50; it is null when StopTime is not after
		/// StartTime.
		/// </summary>
		public double? AvgSpeed
		{
			get
			{
				if( Distance.HasValue && MaxSpeed.HasValue &&
					EventTime.TotalHours > 0 )
				{
					var speed = Distance.Value / EventTime.TotalHours;
					return (speed > MaxSpeed ? MaxSpeed : speed);
				}

				return null;
			}
		}

		#region Not supported

		public PositionPoint StartLocation
		{
			get { throw new NotImplementedException(); }
		}

		public PositionPoint StopLocation
		{
			get { throw new NotImplementedException(); }
		}

		public DateTime? StartLocationTime
		{
			get { throw new NotImplementedException(); }
		}

		public DateTime? StopLocationTime
		{
			get { throw new NotImplementedException(); }
		}

		public TimeSpan StartLocationDiffTime
		{
			get { throw new NotImplementedException(); }
		}

		public TimeSpan StopLocationDiffTime
		{
			get { throw new NotImplementedException(); }
		}

		public string Note
		{
			get { throw new NotImplementedException(); }
		}

		public double? EndEventOdometer
		{
			get { throw new NotImplementedException(); }
		}

		public double? FuelUsageLitres
		{
			get { throw new NotImplementedException(); }
		}

		public double? FuelUsageAverage
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		public double? EstimatedDistance( DateTime fromTime, DateTime toTime )
		{
			throw new NotImplementedException();
		}

		public TimeSpan CommonTime( DateTime fromTime, DateTime toTime )
		{
			throw new NotImplementedException();
		}

		public BradeZa.Vehicle.IVehicleDriver Driver
		{
			get { throw new NotImplementedException(); }
		}

		public BradeZa.VehicleEvent.IDynamicStatistic DynamicStatistic
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerable<VehiclePositionPoint> PositionPoints
		{
			get { return PositionPointsValue; }
		}

		/// <summary>
		/// Stays in ascending time order because AddPositionPoint drops any point whose time is not
		/// later than StopTime.
		/// </summary>
		private readonly List<VehiclePositionPoint> PositionPointsValue =
													new List<VehiclePositionPoint>();

		/// <summary>
		/// Only one pending speed is held; a later UpdateSpeed for a future time overwrites it, and
		/// it is applied only to a point with exactly this time.
		/// </summary>
		private DateTime NewSpeedTime = DateTime.MinValue;

		float NewSpeedValue = 0;

		public CurrentRoute()
		{
			Distance = 0d;
			MaxSpeed = 0d;
		}

		internal void AddPositionPoint( PositionPoint position, DateTime time )
		{
			AddPositionPoint( new VehiclePositionPoint(){
													Latitude = position.Latitude,
													Longitude = position.Longitude,
													Time = time } );
		}

		internal void AddPositionPoint( VehiclePositionPoint point )
		{
			// StopTime is the last accepted point's time, so duplicate or older timestamps are
			// ignored; NewBegin leaves StopTime unchanged, so this still holds after a restart.
			if( point.Time <= StopTime )
				return;

			// Read before Add so it is the prior last point; it is null for the first point, which
			// therefore adds no distance.
			var previous = PositionPointsValue.LastOrDefault();

			PositionPointsValue.Add( point );

			if( point.Time == NewSpeedTime )
			{
				point.Speed = NewSpeedValue;
				UpdateMaxSpeed( NewSpeedValue );
			}

			if( previous != null )
				UpdateDistance( previous, point );

			// w CurrentRoute czas zakończenia znajduje się na ostatnim punkcie
			StopTime = point.Time;
		}

		private void UpdateDistance( VehiclePositionPoint previous,
									 VehiclePositionPoint next )
		{
			var len = LonLat.GetLen( new LonLat( previous.Longitude, previous.Latitude ),
								 new LonLat( next.Longitude, next.Latitude ) );

			// Segments whose length is 0.005 or less in magnitude never accumulate into Distance.
			if( Math.Abs( len ) > 0.005 ) 
				Distance = Distance + len;
		}

		internal void UpdateSpeed( double speed,
								   DateTime pointTime )
		{
			// Speeds for a time after the newest point, or before any point exists, are buffered
			// until that point arrives; otherwise the speed goes to the point with the same time
			// and is dropped if there is none.
			if( PositionPointsValue.Count == 0 ||
				pointTime > PositionPointsValue.Last().Time )
			{
				NewSpeedTime = pointTime;
				NewSpeedValue = (float) speed;

				return;
			}

			var point = PositionPointsValue.LastOrDefault(
					x => x.Time == pointTime );

			if( point != null )
			{
				point.Speed = (float) speed;
				UpdateMaxSpeed( point.Speed.Value );
			}
		}

		private void UpdateMaxSpeed( float speed )
		{
			if( MaxSpeed < speed )
				MaxSpeed = speed;
		}

		/// <summary>
		/// Clears the totals and then rebuilds them from the kept points; the first point is paired
		/// with itself, which gives zero length and adds nothing.
		/// </summary>
		internal void NewBegin( DateTime time )
		{
			StartTime = time;
			MaxSpeed = 0;
			Distance = 0;

			// Usunięcie artefaktu
			PositionPointsValue.RemoveAll( x => x.Time < time );

			if( PositionPointsValue.Count == 0 )
				return;

			// Ponowne obliczenie
			VehiclePositionPoint previous = PositionPointsValue.First();

			foreach( var point in PositionPointsValue )
			{
				if( point.Speed != null )
					UpdateMaxSpeed( (float) point.Speed.Value );

				UpdateDistance( previous, point );

				previous = point;
			}
		}

		public IVehicle Vehicle
		{
			get;
			set;
		}
	}
}
