/*
 * Data types for one import run. ImportRecord holds one file row plus the IDs, area and contractor
 * found for it, and compares its text with that contractor or builds a new one. Each text is cut
 * to a fixed length before use. SellerRoutes keys one DayRoute per date. DayRoute holds a planned
 * route's points with its calculated and optimized route results, reads per-segment distances and
 * times from them and builds map layers. RoutePoint orders points by Number.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torlafen.Kernel;
using System.Windows.Forms;
using Torlafen.DataTypes;

namespace Torlafen.RoutePlanning.Sollenia
{
	/// <summary>
	/// Jeden rekord odczytany z pliku
	/// </summary>
	class ImportRecord
	{
		/// <summary> Wynik importu </summary>
		public ImportRecordStatus State;

		/// <summary> Wyniki wyszukiwania rekordu w systemie Torlafen </summary>
		/// <remarks> ID czynności handlowca </remarks>
		public int? IdMeasureObject;

		/// <remarks> ID wykonawcy (handlowca) </remarks>
		public int? IdWorker;
		/// <remarks> Obszar do którego przypisaj wykonawcę </remarks>
		public AreaObj WorkerArea;

		/// <remarks> ID znacznika, który wyróżnia obszary wykonawcy </remarks>
		public int? IdTag;
		/// <remarks> Zlokalizowany kontrahent w systemie Torlafen </remarks>
		public Contractor Contractor;

		/// <remarks> Flaga ustalana na etapie importu, czy dane kontrahenta zmieniły się </remarks>
		public bool Changed;

		/// <summary> Poziom zlokalizowania adresu kontrahena </summary>
		public Torlafen.MapInterface.GeocodeLevel GeoLevel;

		/// <summary> Wypełniane dane pliku </summary>
		public int[] Days = new int[6];
		/// <summary>
		/// Text fields start empty rather than null, because Trim reads their Length.
		/// </summary>
		public string Department = "";
		public string Seller = "";
		public string ShortName = "";
		public string Name = "";
		public string City = "";
		public string Street = "";
		public string StreetNumber = "";
		public string PostCode = "";
		/// <summary>
		/// -1 until a value is assigned.
		/// </summary>
		public long ForeignID = -1;
		public int RecordNumber = -1;		// Numer wiersza w pliku

		/// <summary>
		/// Sprawdz czy adres się zmienił
		/// </summary>
		/// <returns></returns>
		public bool AddressChanged()
		{
			// A record with no matched contractor always counts as changed.
			if (Contractor == null) return true;

			// File values are cut to the same limits CreateContractor uses, then compared
			// case-insensitively. Text that only differs beyond the stored length is therefore not
			// reported as a change. The street is the street name and number joined by a space.
			if (Contractor.PostCode.ToLower() != this.Trim(PostCode, 10).ToLower()) return true;
			if (Contractor.City.ToLower() != this.Trim(City, 40).ToLower()) return true;
			if (Contractor.Street.ToLower() != this.Trim(string.Format("{0} {1}", Street, StreetNumber), 100).ToLower()) return true;

			return false;
		}

		/// <summary>
		/// Sprawdź czy dane kontrahenta się zmieniły
		/// </summary>
		/// <returns></returns>
		public bool ContractorChanged()
		{
			if (Contractor  == null) return true;

			// Same length limits as CreateContractor: 60 for the short name, 256 for the name.
			if (Contractor.ShortName.ToLower() != this.Trim(ShortName, 60).ToLower()) return true;
			if (Contractor.Name.ToLower() != this.Trim(Name, 256).ToLower()) return true;

			return false;
		}

		public void CreateContractor()
		{
			// Replaces any matched contractor; ContrID is set to 0 instead of the class default
			// -1.
			Contractor = new Contractor();
			Contractor.ContrID = 0;
			Contractor.ForeignID = ForeignID;
			Contractor.Name = this.Trim(Name, 256);
			Contractor.ShortName = this.Trim(ShortName, 60);
			Contractor.PostCode = this.Trim(PostCode, 10);
			Contractor.City = this.Trim(City, 40);
			Contractor.Street = this.Trim(string.Format("{0} {1}", Street, StreetNumber), 100);
		}

		public string Trim(string val, int maxCnt)
		{
			// The text is cut before whitespace is trimmed, so the result can be shorter than
			// maxCnt. For example "  Warszawa  " with limit 10 becomes "  Warszawa" and then
			// "Warszawa". A null value throws.
			if (val.Length > maxCnt) return val.Substring(0, maxCnt).Trim();

			return val.Trim();
		}

	}

	/// <summary>
	/// Contractor data as stored in Torlafen, filled by FindContractor or CreateContractor; ContrID
	/// is -1 until set.
	/// </summary>
	class Contractor
	{
		public int		ContrID = -1;
		public long		ForeignID = -1;
		public string	ShortName = "";
		public string	Name = "";
		public string	City = "";
		public string	Street = "";
		public string	PostCode = "";
		public AreaObj ContrArea;

		/// <summary> Flaga określa, czy kontrahenta należy zmodyfikować w systemie Torlafen </summary>
		public bool Modify = false;
	}

	/// <summary>
	/// Routes of one seller
	/// </summary>
	class SellerRoutes
	{
		/// <summary>
		/// One DayRoute per date; a second route on the same date replaces the first.
		/// </summary>
		public Dictionary<DateTime, DayRoute> Routes = new Dictionary<DateTime, DayRoute>();

	}

	class DayRoute
	{
		public DateTime Date;
		public BasePlanRoute DBRoute;

		public MapInterface.RouteInformation RouteInfo;
		public MapInterface.RouteOptimized OptimalInfo;

		public List<RoutePoint> Points = new List<RoutePoint>();

		/// <summary>
		/// When optimization succeeded, maps position n in the optimized order to the index of the
		/// original entry. Otherwise n is returned unchanged.
		/// </summary>
		public int GetOptimalIndex(int n)
		{
			if (OptimalInfo != null)
				if (OptimalInfo.Result == MapInterface.OptimizeResult.OptimizeOk)
				{
					return OptimalInfo.OptimiezedPoints[n].DestinationEntryIndex;
				}

			return n;
		}

		public float GetSegmentLen(int n)
		{
			// Counts waypoint entries: a DepartWaypoint at index 0 is segment 0, and each
			// ArriveWaypoint is the next segment. For itinerary Depart, other, Arrive, Arrive, n=2
			// reads the second Arrive. Returns 0 if the route was not calculated or n is out of
			// range.
			if (RouteInfo != null)
				if (RouteInfo.Result == MapInterface.CalculateRoadResult.CalculateOk)
				{
					int ind = 0;
					for (int i = 0; i < RouteInfo.Itinerary.Count; i++)
					{
						MapInterface.RouteItinerary part = RouteInfo.Itinerary[i];
						if (i == 0 && part.Type == MapInterface.ItineraryType.DepartWaypoint)
						{
							if (n == ind) return (float)part.EntryDistance;
							ind++;
						}
						else if (part.Type == MapInterface.ItineraryType.ArriveWaypoint)
						{
							if (n == ind) return (float)part.EntryDistance;
							ind++;
						}
					}
				}

			return 0;
		}

		public int GetSegmentTime(int n)
		{
			if (RouteInfo != null)
				if (RouteInfo.Result == MapInterface.CalculateRoadResult.CalculateOk)
				{
					int ind = 0;
					int lastTime = 0, thisTime = 0;
					for (int i = 0; i < RouteInfo.Itinerary.Count; i++)
					{
						MapInterface.RouteItinerary part = RouteInfo.Itinerary[i];
						if (i == 0 && part.Type == MapInterface.ItineraryType.DepartWaypoint)
						{
							// EntryTime is scaled by 86400 as a fraction of a day, giving seconds
							// (0.5 gives 43200). For n=0, lastTime is still 0, so the departure
							// time itself is returned.
							thisTime = (int)(part.EntryTime * 24 * 60 * 60);
							if (n == ind) return thisTime - lastTime;
							lastTime = thisTime;
							ind++;
						}
						else if (part.Type == MapInterface.ItineraryType.ArriveWaypoint)
						{
							thisTime = (int)(part.EntryTime * 24 * 60 * 60);
							if (n == ind) return thisTime - lastTime;
							lastTime = thisTime; ;
							ind++;
						}
					}
				}

			return 0;
		}

		/// <summary>
		/// Needs DBRoute with a StartTime, plus both RouteInfo and OptimalInfo set. Returns the
		/// layers in the order points, planned, optimized. The counter i advances even for skipped
		/// areas, so the numbers match the positions in DBRoute.Points.
		/// </summary>
		internal List<MapControl.Layer> CreateLayers()
		{
			MapControl.Layer ptsL = new MapControl.Layer() { LayerName = "Punkty trasy" };
			int i = 1;
			foreach (BaseRoutePlanPoint pt in DBRoute.Points)
			{
				MapControl.MapObject mo = GetMapObject(pt.Area);
				if (mo != null)
				{
					SetInfo(mo, i, pt.Area);
					// Links the drawn object back to its plan point.
					mo.Tag2 = pt;
					ptsL.Add(mo);
				}

				i++;
			}

			MapControl.Layer layOpt = new MapControl.Layer() { LayerName = "Optymalna" };
			MapControl.Route newRoute = new MapControl.Route() { Color = System.Drawing.Color.Green, Visible = true, Name = string.Format("Optymalna {0} {1}", DBRoute.Name, DBRoute.StartTime.Value.ToLocalTime().ToString("ddd, yyyy-MM-dd")) };
			newRoute.CarRefNr = newRoute.Name;
			newRoute.Desc = "";
			newRoute.FrameVisible = true;
			newRoute.Tag = EFrameTypeRoutePlan.None;
			newRoute.FrameRenderer = new RoutePlanFrameRenderer(newRoute);
			// The optimized geometry comes from OptimalInfo.RouteInfo, and the planned geometry
			// from RouteInfo.
			foreach (Torlafen.MapInterface.PositionPoint p in OptimalInfo.RouteInfo.Representation)
				newRoute.AddPoint().SetLonLat((double)p.Longitude, (double)p.Latitude);
			layOpt.Add(newRoute);

			MapControl.Layer layPl = new MapControl.Layer() { LayerName = "Planowana" };
			newRoute = new MapControl.Route() { Color = System.Drawing.Color.Blue, Visible = true, Name = string.Format("Planowana {0} {1}", DBRoute.Name, DBRoute.StartTime.Value.ToLocalTime().ToString("ddd, yyyy-MM-dd")) };
			newRoute.CarRefNr = newRoute.Name;
			newRoute.Desc = "";
			newRoute.FrameVisible = true;
			newRoute.Tag = EFrameTypeRoutePlan.None;
			newRoute.FrameRenderer = new RoutePlanFrameRenderer(newRoute);
			foreach (Torlafen.MapInterface.PositionPoint p in RouteInfo.Representation)
				newRoute.AddPoint().SetLonLat((double)p.Longitude, (double)p.Latitude);
			layPl.Add(newRoute);

			return new List<MapControl.Layer>() { ptsL, layPl, layOpt };
		}

		private MapControl.MapObject GetMapObject(BaseDocsArea area)
		{
			MapControl.MapObject mo = null;
			System.Drawing.Color c = System.Drawing.Color.FromArgb(150, System.Drawing.Color.DarkGreen);
			System.Drawing.Color cfill = System.Drawing.Color.FromArgb(80, System.Drawing.Color.Blue);
			// Polygons and polylines take the whole point list, with Tolerance as the line width.
			// A circle needs a centre and a border point. Other area types give null, and
			// CreateLayers skips them.
			switch (area.AreaType)
			{
				case AreaTypes.Poligon:
					MapControl.PolygonArea poly = new MapControl.PolygonArea() { LonLatList = area.PointList };
					poly.FillColor = cfill;
					poly.FrameImage = Torlafen.ResData.Properties.Resources.ObjectPoligon24;
					poly.Color = System.Drawing.Color.Red;
					mo = poly;
					break;
				case AreaTypes.Route:
					MapControl.PolyLineArea route = new MapControl.PolyLineArea() { LonLatList = area.PointList, RouteWidth = area.Tolerance };
					route.FrameImage = Torlafen.ResData.Properties.Resources.Road24;
					route.Color = cfill;
					mo = route;
					break;
				case AreaTypes.Circle:
					if (area.PointList.Count < 2) return null;
					MapControl.CircleArea circle = new MapControl.CircleArea() { CenterPoint = area.PointList[0], BorderPoint = area.PointList[1] };
					circle.FillColor = cfill;
					circle.Color = System.Drawing.Color.Red;
					circle.FrameImage = Torlafen.ResData.Properties.Resources.ObjectRound24;
					mo = circle;
					break;
				default:
					return null;
			}

			// A null area ID is stored as -1.
			mo.IdArea = area.IdArea.IsNull ? -1 : area.IdArea.Value;
			mo.Visible = true;
			mo.Desc = "";
			mo.DescVisible = true;
			mo.Name = "";
			mo.CarRefNr = "";
			mo.CarDesc = "";
			mo.ColorFrame = c;

			return mo;
		}

		private void SetInfo(MapControl.MapObject mo, int nr, BaseDocsArea area)
		{
			// Overrides the colours GetMapObject set, so point markers look uniform.
			mo.Color = System.Drawing.Color.GreenYellow;
			mo.Visible = true;
			mo.DescVisible = true;
			mo.NameVisible = true;
			mo.FrameVisible = true;
			mo.Name = area.Name.Trim();
			mo.Desc = area.Info.Trim();
			mo.CarDesc = "";
			// Label in the form "03: Shop" for nr 3.
			mo.CarRefNr = string.Format("{0:D2}: {1}", nr, area.Name.Trim());
			mo.Number = nr;
			mo.CenterPtColor = System.Drawing.Color.Red;
			mo.CenterPtVisible = true;
			mo.CenterPtDiameter = 12;
			mo.ColorFrame = System.Drawing.Color.FromArgb(160, System.Drawing.Color.LightGreen);
			mo.Tag = EFrameTypeRoutePlan.Number;
			mo.FrameRenderer = new RoutePlanFrameRenderer(mo);
		}

		public string Department
		{
			get
			{
				// These three properties read the first point, so Points must not be empty.
				// IdWorker and IdMO also need the record's values to be set.
				return Points[0].Record.Department;
			}
		}

		public int IdWorker
		{
			get
			{
				return Points[0].Record.IdWorker.Value;
			}
		}

		public int IdMO
		{
			get
			{
				return Points[0].Record.IdMeasureObject.Value;
			}
		}

	}

	class RoutePoint : IComparable
	{
		public ImportRecord Record;
		public BaseRoutePlanPoint DBPoint;
		public int Number;

		public int CompareTo(Object obj)
		{
			// Sorts by Number ascending; passing any other type throws on the cast.
			RoutePoint pt = (RoutePoint)obj;
			return this.Number.CompareTo(pt.Number);
		}
	}
}
