/*
 * Keeps the live status of one monitored object: its parameters, derived display strings,
 * tachograph and other status blocks, and today's routes. AddParameter registers each Parameter by
 * ID, stores some types in typed fields or lookup tables, and hooks the parameter's time callback
 * so that every Time update can raise MaxParamTime through OnParamMsg. Location and speed change
 * events feed the work timer, route plan and current route. Routes stay empty until LoadRoutes
 * succeeds. After that, RefreshRoutes extends them at most once per five-minute interval.
 * Parameter.Create builds the right Parameter subclass for a type, and Initialize loads its first
 * value through the overridable Translate.
 */
using System;
namespace Torlafen.Status
{
	/// <summary>
	/// Summary description for MOInfo.
	/// </summary>
	using System;
	using System.Data;
	using System.Data.SqlClient ;
	using System.Collections ;
	using System.Collections.Generic;
	using System.Linq;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms ;
	using System.Text ;


	using Torlafen.Kernel;
	using Torlafen.DataTypes;
	using FentaTo.Log;
	#region MO Info
	/// <summary>
	/// Collects the current parameter values and route state for the object identified by ID. The
	/// typed getters below return sentinels instead of throwing when a parameter is missing.
	/// </summary>
	public class MOInfo
	{
		/// <summary>
		/// TimeChanged is the only message. The Parameter.Time setter raises it.
		/// </summary>
		public enum ParamMsg
		{
			TimeChanged
		}
		/// <summary>
		/// For TimeChanged, data is the new time as a boxed DateTime, and sender is the Parameter
		/// whose time changed.
		/// </summary>
		public delegate void DOnParamMsg( ParamMsg msg, object data,object sender);
		public		 int				ID ;
		public		 string				Name ;
		public		 string				RefName ;
		public		 int				IDDriver ;
		public		 string				Driver ;
		public		 int				IDOwner ;
		public		 string				OwnerName ;
		public		 int				IDDevice ;
		public		 string				DeviceSN;
		// Most recent Parameter time
		public		DateTime			MaxParamTime ;
		// Parameter list
		public	readonly Dictionary<int,Parameter> ParamList;
		/// <summary>
		/// Holds Binary, RfidDriver and Crash parameters keyed by parameter ID. Each entry also
		/// stays in ParamList.
		/// </summary>
		public  readonly Dictionary<int,ParameterBinary> BinaryParamList;
        /// <summary>
        /// Keyed by parameter ID. Dictionary order is not relied on, because TempetatureString
        /// sorts by ID itself.
        /// </summary>
        public readonly Dictionary<int, ParameterTemperature> TemperatureList;
		// MO Special parameters
		private ParameterIgnition		PIgnition ;
		private ParameterLocation		PLocation ;
		private	ParameterSpeed			PSpeed ;
		private	ParameterRotation		PRotation ;
		/// <summary>
		/// Set only by SetMainFuel, never by AddParameter, even though Create can build a
		/// ParameterFuel.
		/// </summary>
		private ParameterFuel			PFuel ;
        private ParameterRFID           PRFID;
		private ParameterCrash			PCrash ;
        private ParameterVoltage        PVoltage;
        private ParameterVisibleSatelites PSatelites;
        private ParameterGSMLevel       PGSMLevel;
		// MO Route
		private	SimpleRoutePlan			mRoute ;
		/// <summary>
		/// Null until SetTachoData receives a packet that reports a tachograph. It is set back to
		/// null when a packet reports none.
		/// </summary>
		private TachoDataPack mTachoPack;
		/// <summary>
		/// These status objects are created with the instance, so Odometer, WorkTimer,
		/// SentgeoStatus and ETollState never return null.
		/// </summary>
		private VehicleOdometer mOdometer = new VehicleOdometer();
		private VehicleWorkTimer mWorkTimer = new VehicleWorkTimer();
		private SentgeoStatus mSentgeoStatus = new SentgeoStatus();
        private ETollState etollState = new ETollState();

		/// <summary>
		/// Sets MaxParamTime to DateTime.MinValue to mean no parameter time has arrived yet, which
		/// GetMSValue reports as state 3.
		/// </summary>
		public MOInfo(int id,string name,string refName,int idOwner)
			{
			ID=id;
			Name=name ;
			RefName=refName ;
			IDOwner=idOwner ;
			MaxParamTime = DateTime.MinValue ;
			ParamList=new Dictionary<int,Parameter>() ;
            BinaryParamList = new Dictionary<int, ParameterBinary>();
            TemperatureList = new Dictionary<int, ParameterTemperature>();
			}
		// Properties
		public	bool? IgnitionOn
		{
			// Returns null rather than false when no ignition parameter is registered, so callers
			// can tell "off" from "unknown".
			get
			{
				if(PIgnition!=null)
					return PIgnition.Value ;
				return null;
			}
		}
		public	string			LocationHtml
		{
			get
			{
				if(PLocation!=null)
					return PLocation.ToString() ;
				return "";
			}
		}
        public string           SelectedLocationHtml
        {
            get
            {
                // Same null handling as LocationHtml, but it calls the two-flag ToString overload
                // of ParameterLocation.
                if(PLocation!=null)
                    return PLocation.ToString(true, true);
                return "";
            }
        }
		/// <summary>
		/// Get Location object
		/// </summary>
		public	ParameterLocation Location
			{
			get
				{
				return PLocation ;
				}
			}
		/// <summary>
		/// Get the Crash object
		/// </summary>
		public ParameterCrash Crash
			{
			get
				{
				return PCrash;
				}
			}
		public	string			SpeedString
		{
			get
			{
				if(PSpeed!=null)
					return PSpeed.ToString() ;
				return "";
			}
		}
		/// <summary>
		/// Returns double.MinValue as a sentinel when no speed parameter exists, so callers must
		/// compare against it rather than test for null. The other numeric getters follow the same
		/// pattern.
		/// </summary>
		public  double SpeedValue
		{
			get
			{
				if (PSpeed == null)
				{
					return double.MinValue;
				}
				return PSpeed.Value;
			}
		}
		public	string			RotationString
		{
			get
			{
				if(PRotation==null)
					return "";
				return PRotation.ToString() ;
			}
		}
		public	double			RotationValue
		{
			get
			{
				if(PRotation==null)
					return  double.MinValue;
				return PRotation.Value ;
			}
		}
		public	string			FuelString
		{
			get
			{
				if(PFuel==null)
					return "";
				return PFuel.ToString() ;
			}
		}
		public	double			FuelValue
		{
			get
			{
				if(PFuel==null)
					return  double.MinValue;
				return PFuel.Value ;
			}
		}
		public	string			VoltageString
		{
			get
			{
				if(PVoltage==null)
					return "";
				return PVoltage.ToString() ;
			}
		}
		public	double			VoltageValue
		{
			get
			{
				if(PVoltage==null)
					return  double.MinValue;
				return PVoltage.Value ;
			}
		}
		public	string			SatelitesString
		{
			get
			{
				if(PSatelites==null)
					return "";
				return PSatelites.ToString() ;
			}
		}
		/// <summary>
		/// The property type is long, but the missing-value sentinel is int.MinValue (-2147483648)
		/// widened to long, not long.MinValue.
		/// </summary>
		public	long			SatelitesValue
		{
			get
			{
				if(PSatelites==null)
					return int.MinValue;
				return PSatelites.Value ;
			}
		}
		public	string			GSMLevelString
		{
			get
			{
				if(PGSMLevel==null)
					return "";
				return PGSMLevel.ToString() ;
			}
		}
		public	long			GSMLevelValue
		{
			get
			{
				if(PGSMLevel==null)
					return int.MinValue;
				return PGSMLevel.Value ;
			}
		}
        public string RFIDHtml
        {
            get
            {
                if (PRFID == null)
                    return "";
                return PRFID.ToHtml();
            }
        }
        /// <summary>
        /// Returns 0 when no RFID parameter is registered, so 0 cannot be told apart from a real
        /// identifier of 0.
        /// </summary>
        public long RFIDValue
        {
            get
            {
                if (PRFID == null)
                    return 0;
                return PRFID.Value;
            }
        }
        public ParameterRFID.IdTypeE RFIDType
        {
            get
            {
                if (PRFID == null)
                    return ParameterRFID.IdTypeE.Unknown;
                return PRFID.IdType;
            }
        }
        public string RFIDDesc
        {
            get
            {
                if (PRFID == null)
                    return "";
                return PRFID.Description;
            }
        }
		public SimpleRoutePlan RoutePlan
			{
			get
				{
				return mRoute;
				}
			set
				{
				mRoute=value;
				}
			}

		public VehicleOdometer Odometer
			{
			get
				{
				return mOdometer;
				}
			}

		public VehicleWorkTimer WorkTimer
			{
			get
				{
				return mWorkTimer;
				}
			}

		/// <summary>
		/// The odometer takes priority over the work timer. For example, an odometer at 12345.67
		/// with IdParameter 0 gives "12345.7 km". If only the work timer is ready at 812.6, the
		/// result is "813 mth". The unit comes from the linked parameter only when IdParameter is
		/// positive. string.Format uses the current culture, so the decimal separator varies.
		/// </summary>
		public	string CounterStateString
			{
			get
				{
				if (Odometer.IsReadyToUse)
					{
					return string.Format("{0:F1} {1}", Odometer.Odometer, Odometer.IdParameter > 0 ? Odometer.Parameter.Unit : "km");
					}
				else if (WorkTimer.IsReadyToUse)
					{
					return string.Format("{0:F0} {1}", WorkTimer.WorkTime, WorkTimer.IdParameter > 0 ? WorkTimer.Parameter.Unit : "mth");
					}
				else
					{
					return string.Empty;
					}
				}
			}

        /// <summary>
        /// Lists temperatures in ascending ID order, separated by "; ". NaN, double.MaxValue and
        /// double.MinValue are treated as no reading and shown as "--". For example, ID 7 at 21.46
        /// and ID 3 at NaN give "--; 21.5".
        /// </summary>
        public string TempetatureString
            {
            get
                {
                if(TemperatureList.Count>0)
                {
                    List<ParameterTemperature> pt=new List<ParameterTemperature>(TemperatureList.Count);
                    foreach(ParameterTemperature p in TemperatureList.Values)
                    {
                        pt.Add(p);
                    }
                    pt.Sort(delegate(ParameterTemperature x, ParameterTemperature y)
                        {
                            return x.ID.CompareTo(y.ID);
                        }
                        );
                    StringBuilder o=new StringBuilder();
                    foreach(ParameterTemperature p in pt)
                    {
                        if(double.IsNaN(p.Value) || double.MaxValue==p.Value || double.MinValue==p.Value)
                        {
                         o.Append("--");
                         o.Append("; ");
                        }
                        else
                        {
                            // Math.Round to one decimal, then StringBuilder.Append of the double,
                            // which formats with the current culture.
                            o.Append(Math.Round(p.Value, 1));
                            o.Append("; ");
                        }
                    } 
                    // Strips the trailing "; ". This is safe because Count > 0 guarantees at least
                    // one separator was appended.
                    o.Remove(o.Length-2,2);
                    return o.ToString();
                }
                return "";
                }
            }

		public TachoDataPack TachoData => mTachoPack;

		public SentgeoStatus SentgeoStatus => mSentgeoStatus;

		public string NetworkType { get; set; }

        public ETollState ETollState => etollState;

		#region Update Position
		/// <summary>
		/// Returns the location parameter's NewLocation, or null when no location parameter exists.
		/// The counterpart SetPositionDegeo passes a point description back to the same parameter.
		/// </summary>
		public Torlafen.MapInterface.PositionPoint GetPositionToDegeo()
			{
			if(PLocation==null)
				return null ;
			return PLocation.NewLocation ;
			}
		public void SetPositionDegeo(Torlafen.MapInterface.PointDescription pdesc)
			{
			if(PLocation==null)
				return ;
			PLocation.AcceptNewValue(pdesc,true) ;
			}
		#endregion
		#region Parameters Dynamic loading
		/// <summary>
		/// A parameter whose ID is already registered is ignored entirely: no callback is hooked
		/// and no slot changes. Otherwise ParmMsg is pointed at OnParamMsg so that every later Time
		/// assignment can advance MaxParamTime.
		/// </summary>
		public void AddParameter(Parameter param)
			{
			if(ParamList.ContainsKey(param.ID))
				return ;
			ParamList.Add(param.ID,param) ;
			param.ParmMsg=new DOnParamMsg(OnParamMsg) ;
			// Check for special parameters
			switch(param.ParamType)
				{
				case ParamTypes.Ignition :
					PIgnition=(ParameterIgnition)param ;
					break ;
				case ParamTypes.Location :
					PLocation=(ParameterLocation)param ;
					// RemoveParameter detaches this handler. Without that, a dropped location
					// parameter would keep driving routes.
					PLocation.LocationChange += NewLocation ;
					break ;
				case ParamTypes.Speed :
					PSpeed=(ParameterSpeed)param ;
					PSpeed.SpeedChange += new EventHandler<SpeedChangeEventArgs>(SpeedChanged);
					break ;
				case ParamTypes.Rotation :
					PRotation=(ParameterRotation)param ;
					break ;
				case ParamTypes.Crash :
                    // Crash parameters sit both in PCrash and in the binary table, so binary
                    // listings include them.
                    if (!this.BinaryParamList.ContainsKey(param.ID))
                        this.BinaryParamList.Add(param.ID, param as ParameterBinary);
					PCrash=(ParameterCrash)param ;
					break ;
				case ParamTypes.RfidInfo :
					PRFID=(ParameterRFID)param ;
					break ;
				case ParamTypes.Binary :
                case ParamTypes.RfidDriver:
					if(this.BinaryParamList.ContainsKey(param.ID))
						break ;
					this.BinaryParamList.Add(param.ID,(ParameterBinary)param) ;
                    break;
                case ParamTypes.Voltage :
                    PVoltage = (ParameterVoltage)param;
                    break;
                case ParamTypes.VisibleSatelites :
                    PSatelites = (ParameterVisibleSatelites)param;
                    break;
                case ParamTypes.GsmLevel :
                    PGSMLevel = (ParameterGSMLevel)param;
                    break;
				case ParamTypes.Temperature :
					if(!TemperatureList.ContainsKey(param.ID))
						{
						TemperatureList.Add(param.ID, param as ParameterTemperature);
						}
					break ;
				}
			}
		/// <summary>
		/// Acts only when the ID is registered. Most slots are cleared by type alone, without
		/// checking that the slot holds this ID. Fuel is the exception. The parameter's ParmMsg
		/// callback is left in place.
		/// </summary>
		public void RemoveParameter(Parameter param)
			{
			if(ParamList.ContainsKey(param.ID))
				{
				ParamList.Remove(param.ID) ;
					
				switch(param.ParamType)
					{
					case ParamTypes.Ignition :
						PIgnition=null ;
						break ;
					case ParamTypes.Location :
						// A new delegate with the same target and method compares equal to the one
						// added in AddParameter, so this removes that subscription.
						PLocation.LocationChange -= new System.EventHandler<LocationChangeEventArgs>(this.NewLocation);
						PLocation=null ;
						break ;
					case ParamTypes.Speed :
						PSpeed.SpeedChange -= new EventHandler<SpeedChangeEventArgs>(SpeedChanged);
						PSpeed=null ;
						break ;
					case ParamTypes.Rotation :
						PRotation=null ;
						break ;
					case ParamTypes.Fuel :
						// PFuel is assigned only through SetMainFuel, so it is cleared only when
						// the removed parameter is that same one.
						if(PFuel==null || PFuel.ID!=param.ID)
							break ;
						PFuel=null;
						break;
					case ParamTypes.Crash :
						if(this.BinaryParamList.ContainsKey(param.ID))
							this.BinaryParamList.Remove(param.ID) ;
						PCrash=null ;
						break ;
					case ParamTypes.RfidInfo :
						PRFID=null ;
						break ;
				    case ParamTypes.Binary :
                    case ParamTypes.RfidDriver:
						if(!this.BinaryParamList.ContainsKey(param.ID))
							break ;
						this.BinaryParamList.Remove(param.ID) ;
                        break;
                    case ParamTypes.Voltage:
                        PVoltage=null;
                        break;
                    case ParamTypes.VisibleSatelites :
                        PSatelites = null;
                        break;
                    case ParamTypes.GsmLevel :
                        PGSMLevel = null;
                        break;
					case ParamTypes.Temperature :
						if(TemperatureList.ContainsKey(param.ID))
						{
							TemperatureList.Remove(param.ID);
						}
						break ;
					}
				}
			}
		#endregion

		#region Events
		/// <summary>
		/// Runs on every location change. It refreshes the work timer if it is initialized, then
		/// updates the route plan, then appends the point to the current route. Each step is
		/// skipped when its target is missing.
		/// </summary>
		private void NewLocation(object sender,LocationChangeEventArgs e)
			{
			if(WorkTimer.Initialized)
				WorkTimer.Refresh();

			//check the places in route ==freedom planning
			if(RoutePlan!=null)
				{
				RoutePlan.RefreshRoute(e.NewLocation, e.Time) ;
				}

			if (CurrentRoute != null)
				{
				CurrentRoute.AddPositionPoint(e.NewLocation, e.Time);
				}
			}

		private void SpeedChanged(object sender, SpeedChangeEventArgs e)
			{
			if (CurrentRoute != null)
				{
				CurrentRoute.UpdateSpeed(e.Speed, e.Time);
				}
			}

		/// <summary>
		/// Keeps MaxParamTime monotonic. If it is 10:05 and a parameter reports 10:03, nothing
		/// changes. A report of 10:07 raises it.
		/// </summary>
		private void OnParamMsg(ParamMsg msg, object data, object sender)
			{
			if(msg==ParamMsg.TimeChanged && MaxParamTime<(DateTime)data)
				MaxParamTime=(DateTime)data ;
			}

		/// <summary>
		/// The cast throws InvalidCastException for a non-fuel parameter. Passing null clears the
		/// main fuel slot.
		/// </summary>
		public void SetMainFuel(Parameter param)
			{
			PFuel=(ParameterFuel)param ;
			}

		/// <summary>
		/// Get states of MO positioning unit
		/// </summary>
		public int GetMSValue()
			{
			// The age is computed against local time. The MinValue check below then returns 3
			// before that age is used. Otherwise: 0 below SGP.ValidTime seconds, 1 below
			// SGP.NotValidTime, else 2. With limits of 60 and 300, an age of 90 s gives 1.
			TimeSpan t=DateTime.Now-this.MaxParamTime.ToLocalTime();
			if(MaxParamTime==DateTime.MinValue)
				{
				return 3 ;
				}
			if(t.TotalSeconds<SGP.ValidTime)
				return 0 ;
			if(t.TotalSeconds<SGP.NotValidTime)
				return 1 ;
			return 2 ;
			}
		#endregion

		/// <summary>
		/// A packet without a tachograph drops the pack. Otherwise the existing pack is reused and
		/// its ID, time and both slots are overwritten.
		/// </summary>
		public void SetTachoData(Shared.Communication3.MSG_TachoDataMsgPacket msgTachoPack)
			{
			if (!msgTachoPack.S_HaveTacho)
				{
				mTachoPack = null;
				return;
				}

			if (mTachoPack == null)
				{
				mTachoPack = new TachoDataPack();
				}

			mTachoPack.IdMO = msgTachoPack.S_IdMO;
			mTachoPack.RecTime = msgTachoPack.S_RecTime;
			mTachoPack.Slot1.SetData(msgTachoPack.S_Slot1);
			mTachoPack.Slot2.SetData(msgTachoPack.S_Slot2);
			}

		public void SetSentgeo(Shared.Communication3.MSG_SentGeoStatusNotification msgSentGeo)
			{
			mSentgeoStatus.SetData(msgSentGeo);
			}

		/// <summary>
		/// Both overloads delegate to the same SentgeoStatus instance.
		/// </summary>
		public void SetSentgeo(bool isActive, DateTime? activationTime)
			{
			mSentgeoStatus.SetData(isActive, activationTime);
			}



		#region Routes

		/// <summary>
		/// Queries from one day before local midnight (in UTC) up to now. It keeps, sorted by start
		/// time, only routes that stop after today's start. It builds the open current route from
		/// the points after the last returned route. Only on success does it clear LoadRoutesNeeded
		/// and schedule the first refresh five minutes out. An exception is logged and leaves the
		/// state untouched, so RefreshRoutes keeps returning early. The connection is always handed
		/// back through Unlock.
		/// </summary>
		public void LoadRoutes()
			{
			SqlConnection conn = null;
			try
				{
				conn = AGS.SqlConn;
				var vehicle = BradeZa.BradeZa.CreateInstance(conn).GetVehicle(ID);
				DateTime fromTime = RoutesFromDate.AddDays(-1);
				DateTime toTime = DateTime.UtcNow;
				var events = vehicle.GetRoutes(fromTime, toTime, BradeZa.VehicleEvent.EventLoadDetails.WithPositionPoints | BradeZa.VehicleEvent.EventLoadDetails.NoFetchTestDrivePeriods);

				RoutesValue = new List<BradeZa.VehicleEvent.IVehicleEvent>(
									from rt in events
									where rt.StopTime > RoutesFromDate
									orderby rt.StartTime
									select rt);

				CurrentRoute = CreateCurrentRoute(vehicle, events, fromTime);

				LoadRoutesNeeded = false;
				NextRoutesRefreshTime = toTime.AddMinutes(RoutesRefreshIntervalInMinutes);
				}
			catch (Exception x)
				{
				Logs.Log(Logs.LogLevel.Error, x);
				}
			finally
				{
				if (conn != null)
					{
					AGS.SqlConnMgr.Unlock(conn);
					}
				}
			}

		/// <summary>
		/// Starts at the StopTime of the last element of routes, or at fromTime when there is none.
		/// Start and stop begin equal, then every position point from there up to now is added.
		/// </summary>
		CurrentRoute CreateCurrentRoute(BradeZa.Vehicle.IVehicle vehicle, IEnumerable<BradeZa.VehicleEvent.IVehicleEvent> routes, DateTime fromTime)
			{
			var fetchPointsFrom = fromTime;
			var last = routes.LastOrDefault();
			if (last != null)
				{
				fetchPointsFrom = last.StopTime;
				}
			var routeToAdd = new CurrentRoute
				{
				IdVehicle = vehicle.VehicleId,
				StartTime = fetchPointsFrom,
				StopTime = fetchPointsFrom,
				Vehicle = vehicle
				};
			foreach (var pt in vehicle.GetPositionPoints(fetchPointsFrom, DateTime.UtcNow))
				{
				routeToAdd.AddPositionPoint(pt);
				}
			return routeToAdd;
			}

		/// <summary>
		/// Does nothing before LoadRoutes or before the scheduled time. The next time is advanced
		/// before reading, so a failed read waits a full interval.
		/// </summary>
		public void RefreshRoutes()
			{
			if (RoutesValue == null)
				return;

			if (DateTime.UtcNow < NextRoutesRefreshTime)
				return;
			NextRoutesRefreshTime = DateTime.UtcNow.AddMinutes(RoutesRefreshIntervalInMinutes);

			var last = RoutesValue.LastOrDefault();
			// Captured before pruning, so dropping yesterday's routes does not move the fetch
			// start back.
			var fromTime = (last != null) ? last.StopTime : CurrentRoute.StartTime; 
			var toTime = DateTime.UtcNow;

			RoutesValue.RemoveAll(x => x.StopTime < RoutesFromDate);
			// With no routes left for today and a current route that began before today, the
			// current route is re-based at today's start.
			if (RoutesValue.Count == 0 && CurrentRoute.StartTime < RoutesFromDate)
				{
				CurrentRoute.NewBegin(RoutesFromDate);
				}

			var routes = ReadRoutes(fromTime, toTime);
			if (routes == null || !routes.Any())
				return;

			RoutesValue.AddRange(routes);
			// New routes are appended, and the current route restarts where the newest fetched
			// route stopped.
			CurrentRoute.NewBegin(routes.Last().StopTime);
			}

		/// <summary>
		/// Returns routes ordered by start time, or null after a logged exception. GetRoutes runs
		/// inside the try, but the orderby query is returned unevaluated and is enumerated by the
		/// caller after finally has unlocked the connection.
		/// </summary>
		public IEnumerable<BradeZa.VehicleEvent.IVehicleEvent> ReadRoutes(DateTime fromTime, DateTime toTime)
			{
			SqlConnection conn = null;
			try
				{
				conn = AGS.SqlConn;
				return (from rt in BradeZa.BradeZa.CreateInstance(conn).GetVehicle(ID).GetRoutes(fromTime, toTime, BradeZa.VehicleEvent.EventLoadDetails.WithPositionPoints | BradeZa.VehicleEvent.EventLoadDetails.NoFetchTestDrivePeriods)
						orderby rt.StartTime
						select rt);
				}
			catch (Exception x)
				{
				Logs.Log(Logs.LogLevel.Error, x);
				return null;
				}
			finally
				{
				if (conn != null)
					{
					AGS.SqlConnMgr.Unlock(conn);
					}
				}
			}

		/// <summary>
		/// Local midnight today expressed in UTC. At UTC+2 this is 22:00 UTC of the previous day.
		/// </summary>
		DateTime RoutesFromDate => DateTime.Today.ToUniversalTime();

		/// <summary>
		/// Returns a new list of today's routes with the current route appended last. Before
		/// loading, it only sets LoadRoutesNeeded and returns an empty sequence. Nothing in this
		/// getter loads data.
		/// </summary>
		public IEnumerable<BradeZa.VehicleEvent.IVehicleEvent> Routes
			{
			get
				{
				if (RoutesValue == null)
					{
					LoadRoutesNeeded = true;
					return Enumerable.Empty<BradeZa.VehicleEvent.IVehicleEvent>();
					}
				var ret = new List<BradeZa.VehicleEvent.IVehicleEvent>(RoutesValue);
				if (CurrentRoute != null)
					{
					ret.Add(CurrentRoute);
					}
				return ret;
				}
			}

		/// <summary>
		/// Returns the open current route, or null after setting LoadRoutesNeeded when routes were
		/// never loaded.
		/// </summary>
		public BradeZa.VehicleEvent.IVehicleEvent LastRoute
			{
			get
				{
				if (CurrentRoute == null)
					{
					LoadRoutesNeeded = true;
					return null;
					}
				return CurrentRoute;
				}
			}

		/// <summary>
		/// Set by the Routes and LastRoute getters. Cleared only by a successful LoadRoutes.
		/// </summary>
		public bool LoadRoutesNeeded { get; private set; }

		const int RoutesRefreshIntervalInMinutes = 5;


		List<BradeZa.VehicleEvent.IVehicleEvent> RoutesValue;

		CurrentRoute CurrentRoute;

		/// <summary>
		/// MaxValue keeps RefreshRoutes from ever being due until LoadRoutes schedules a real time.
		/// </summary>
		DateTime NextRoutesRefreshTime = DateTime.MaxValue;

		#endregion
		}
	#endregion
	#region Parameter base class

	/// <summary>
	/// Base for all status parameters. Subclasses override Translate and SetValue, and owners
	/// receive time updates through ParmMsg.
	/// </summary>
	public class Parameter
	{
		public		Int32					ID ;
		public int IDMeasureObject ;
		public		ParamTypes				ParamType ;
		public		string					Name ;
		public		string					Unit ;
		public      MOInfo.DOnParamMsg      ParmMsg;
		protected		bool				IsInitialized ;
		/// <summary>
		/// Changed only through the Time property, which is what triggers the owner notification.
		/// </summary>
		private			DateTime			ParamTime = DateTime.MinValue;
		protected Parameter(int id)
		{
			ID=id ;
			IsInitialized=false ;
		}
		/// <summary>
		/// Create new Parameter object based od type
		/// </summary>
		/// <param name="id">Database parameter's ID</param>
		/// <param name="type">Parameter type (ParamTypes enum)</param>
		public static Parameter Create(
			int id,
			ParamTypes type,
            string name,
            int idMO,
            string unit)
		{
			// Several types share one class: RfidDriver uses ParameterBinary, TotalOdometer and
			// Distance use ParameterDistance, and WorkTimer and Worktime use ParameterWorkTime.
			// Any other type gets a plain Parameter that is pre-marked as initialized, so
			// Initialize never looks up a value for it.
			Parameter param;
			switch(type)
				{
				case ParamTypes.Ignition :
					param=new ParameterIgnition(id) ;
					break ;
				case ParamTypes.Binary :				
					param=new ParameterBinary(id) ;
					break ;
				case ParamTypes.Crash :
					param=new ParameterCrash(id) ;
					break ;
				case ParamTypes.Location :
					param=new ParameterLocation(id) ;
					break ;
				case ParamTypes.Speed :
					param=new ParameterSpeed(id) ;
					break ;
				case ParamTypes.Rotation :
					param=new ParameterRotation(id) ;
					break ;
				case ParamTypes.Fuel :
					param=new ParameterFuel(id) ;
					break ;
				case ParamTypes.Analog :
					param=new ParameterAnalog(id) ;
					break ;
				case ParamTypes.Acceleration :
					param=new ParameterAcceleration(id) ;
					break ;
				case ParamTypes.ElectricCurrent :
					param=new ParameterElectricCurrent(id) ;
					break ;
				case ParamTypes.Temperature :
					param=new ParameterTemperature(id) ;
					break ;
				case ParamTypes.RfidDriver:
					param=new ParameterBinary(id);
					break ;
				case ParamTypes.Move :
					param=new ParameterMove(id) ;
					break ;
				case ParamTypes.Direction :
					param=new ParameterDirection(id) ;
					break ;
				case ParamTypes.Pressure :
					param=new ParameterPressure(id) ;
					break ;
				case ParamTypes.Humidity :
					param=new ParameterHumidity(id) ;
					break ;
				case ParamTypes.TotalOdometer :
				case ParamTypes.Distance :
					param=new ParameterDistance(id) ;
					break ;
				case ParamTypes.Voltage :
					param=new ParameterVoltage(id) ;
					break ;
                case ParamTypes.RfidInfo :
                    param=new ParameterRFID(id);
                    break ;
                case ParamTypes.VisibleSatelites :
                    param=new ParameterVisibleSatelites(id);
                    break ;
                case ParamTypes.GsmLevel :
                    param=new ParameterGSMLevel(id);
                    break ;
				case ParamTypes.Digital:
					param=new ParameterDigital(id);
					break;
				case ParamTypes.FuelUsage:
					param = new ParameterFuelUsage(id);
					break;
				case ParamTypes.WorkTimer:
				case ParamTypes.Worktime:
					param = new ParameterWorkTime(id);
					break;
				default:
					param=new Parameter(id);
					param.IsInitialized=true ;
					break ;
				}
			param.ParamType=type ;
			param.Name=name ;
			param.IDMeasureObject=idMO ;
			param.Unit=unit ;
			return param;
		}

		#region Init
		/// <summary>
		/// Returns true only on the call that succeeds. It returns false when already initialized,
		/// and also when Translate fails, which leaves the parameter uninitialized so a later call
		/// can retry.
		/// </summary>
		public bool Initialize()
		{
			if(IsInitialized)
				return false;
			IsInitialized=InitFromDB() ;
			return IsInitialized ;
		}
		#endregion

		#region Value
		/// <summary>
		/// No-op in the base class. Subclasses override it to accept values.
		/// </summary>
		public virtual void SetValue(object val,System.DateTime dt)
		{
		}
		#endregion

		#region Time
		public DateTime Time
		{
			get
			{
				return ParamTime;
			}
			// Notifies on every assignment, even when the time is unchanged. OnParamMsg then
			// ignores times that are not newer.
			set
			{
				ParamTime=value ;
				if(ParmMsg!=null)
					ParmMsg(MOInfo.ParamMsg.TimeChanged,ParamTime,this) ;
			}
		}
		#endregion

		#region IParam methods
		public override string ToString()
		{
			return "";
		}
		/// <summary>
		/// The base class rejects every value. Only subclasses that override this can become
		/// initialized through Initialize.
		/// </summary>
		protected virtual bool Translate(ParamValue p)
		{
			return false;
		}

		/// <summary>
		/// Looks up the stored value for this parameter's ID and hands it to Translate. The result
		/// becomes the initialized state.
		/// </summary>
		protected bool InitFromDB()
		{
			return Translate(StatusValues.GetValue(ID));
		}
		public bool Initialized
		{
			get
			{
				return IsInitialized;
			}
		}
		#endregion
	}
	#endregion
}
