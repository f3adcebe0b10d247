/*
 * Holds route-planner data: schedules hold points, and each point holds a contractor, its
 * itinerary visits and a per-point item counter. GetSummary folds a point's documents, events and
 * visits into a PointSummData. That summary carries the summed document values, a description
 * built from the document-type label plus the event texts, the earliest arrival, the latest
 * departure and the stop seconds inside the declared window. Event descriptions that start with a
 * "specials" element are rewritten into readable text by ParseSpecials, which also fills the
 * point's item counter that the summary returns. Item-type names come from a static map that
 * LoadDictionary fills from the garbage configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.RoutePlanning.Privibex;
using Torlafen.Utils;
using FentaTo.Log;

namespace Torlafen.RoutePlanning
{
	class RoutePlannerPoint
	{
		public int IdRoutePlannerPoint;
		public int IdArea;
		public DateTime? PlanedTime;
		public DateTime? DeclareStart;
		public DateTime? DeclareStop;
		public ContractorData Contractor = new ContractorData();
		public List<RoutePlannerItinerary> Itinerary = new List<RoutePlannerItinerary>();
		//для обработки таблички Тесла
		public PrivibexItemsCount PrivibexPointCount = new PrivibexItemsCount();

		/// <summary>
		/// Returns the first visit whose arrival and departure equal the given times exactly, or
		/// null if there is none.
		/// </summary>
		public RoutePlannerItinerary GetItinerary(DateTime aStart, DateTime aStop)
		{
			foreach (var itin in Itinerary)
				if (itin.ArriveTime==aStart && itin.DepartTime==aStop)
					return itin;
			return null;
		}

		// Возвращает итоговые данные
		public PointSummData GetSummary()
		{
			PointSummData res = new PointSummData();

			// ParseSpecials rebuilds the counts from the event descriptions on each call, so a
			// summary made earlier from this point, which shares this object, sees them cleared.
			PrivibexPointCount.Clear();

			res.Name = Contractor.ContrName;
			// For these two database names the contractor's short name is appended to the name,
			// after a space.
			if (AGS.CurrentDBName.ToLower().Equals("torlafen_privibex") ||
				AGS.CurrentDBName.ToLower().Equals("torlafen_daas"))
				res.Name += string.Format(" {0}", Contractor.ContrShortName);
			res.City = Contractor.ContrCity;
			res.PlanedTime = PlanedTime;
			res.IdArea = IdArea;
			res.IdRoutePlannerPoint = IdRoutePlannerPoint;
			res.DeclareStart = DeclareStart;
			res.DeclareStop = DeclareStop;

			// The last document whose type is not EMailOrder picks the label. With no documents,
			// or only e-mail ones, the EMailOrder label is used. Example: documents typed EMail,
			// Telephone, EMail give TelephoneOrder.
			var docType = OrderDocTypes.EMailOrder;
			foreach (var doc in Contractor.Documents)
			{
				res.Value += doc.Value;
				if (doc.Type!=OrderDocTypes.EMailOrder)
					docType = doc.Type;
			}
			res.Description = OrderDocTypesDict.Dict[docType];

			foreach (var ev in Contractor.Events)
			{
				if (string.IsNullOrEmpty(ev.Description))
					continue;
				// Non-empty event texts are joined with newlines, and no newline is put before the
				// first text when the label is empty.
				if (!string.IsNullOrEmpty(res.Description))
					res.Description += "\n";
				res.Description += ParseSpecials(ev.Description);
			}

			// With a declared window, only visits that overlap it count, with both ends inclusive.
			// Example: for a window of 8:00–10:00, a visit from 9:30 to 11:00 counts, but one from
			// 10:01 to 11:00 does not.
			if (DeclareStart!=null && DeclareStop!=null)
			{
				foreach (var itin in Itinerary)
				{
					if (itin.ArriveTime<=DeclareStop && itin.DepartTime>=DeclareStart)
					{
						if (res.ArriveTime==null || res.ArriveTime>itin.ArriveTime)
							res.ArriveTime = itin.ArriveTime;
						if (res.DepartTime==null || res.DepartTime<itin.DepartTime)
							res.DepartTime = itin.DepartTime;
						// A visit with recorded stops adds only the stops that overlap the window,
						// each with its full length in seconds and not cut to the window. A visit
						// without recorded stops adds its own StopTime whole.
						if (itin.Stops.Count>0)
						{
							foreach (var stop in itin.Stops)
							{
								if (stop.Start<=DeclareStop && stop.Stop>=DeclareStart)
								{
									if (res.StopTime!=null)
										res.StopTime += (int) (stop.Stop - stop.Start).TotalSeconds;
									else
										res.StopTime = (int) (stop.Stop - stop.Start).TotalSeconds;
								}
							}
						}
						else
						{
							if (res.StopTime!=null)
								res.StopTime += itin.StopTime;
							else
								res.StopTime = itin.StopTime;
						}
					}
				}
			}

			// This runs when there is no window, or when no overlapping stop time was found:
			// arrival and departure are then widened to span all visits. Stop seconds are summed
			// here only when the window is missing, so with a window and nothing counted, StopTime
			// stays null.
			if (DeclareStart==null || DeclareStop==null || res.StopTime==null)
			{
				foreach (var itin in Itinerary)
				{
					if (res.ArriveTime==null || res.ArriveTime>itin.ArriveTime)
						res.ArriveTime = itin.ArriveTime;
					if (res.DepartTime==null || res.DepartTime<itin.DepartTime)
						res.DepartTime = itin.DepartTime;
					if (DeclareStart==null || DeclareStop==null)
						{
						if (res.StopTime != null)
							res.StopTime += itin.StopTime;
						else
							res.StopTime = itin.StopTime;
					}
				}
			}
			// The point's counter object itself is handed over, not a copy, so these counts change
			// if GetSummary runs again on the point.
			res.PrivibexSumCnt = PrivibexPointCount;

			return res;
		}

		private string ParseSpecials(string desc)
		{
			// Only a description that begins exactly with "<specials>" is parsed; any other text
			// is returned unchanged.
			if (desc.IndexOf("<specials>") != 0)
				return desc;

			try
			{
				var sb = new StringBuilder();
				var doc = new XMLDocSupport("specials");
				doc.LoadXML(desc);

				string value = doc.GetValue("/promProd", "");
				if (value != "")
					sb.Append(value);

				// The packet count goes on its own line after the product text, when both are
				// present.
				value = doc.GetValue("/promPacket", "");
				if (value != "")
				{
					if (sb.Length > 0)
						sb.Append("\n");
					sb.AppendFormat("Pakietów: {0}", value);
				}

				value = doc.GetValue("/action", "");
				int action;
				// Codes outside the handled cases add no action text, but the /desc suffix is
				// still appended.
				if (value != "" && int.TryParse(value, out action))
				{
					var act = (EPrivibexAction) action;
					switch (act)
					{
						case EPrivibexAction.Absence:
							sb.Append(PrivibexActionDict.Dict[(EPrivibexAction) action]);
							break;
						case EPrivibexAction.NoStuff:
							sb.Append(PrivibexActionDict.Dict[(EPrivibexAction) action]);
							break;
						case EPrivibexAction.Received:
							// Each item's type and count are added to the point's counter. The
							// appended text is the running total of all events parsed since the
							// last Clear.
							foreach (XmlNode node in doc.SelectNodes("/garbages/item"))
							{
								int itemtype = int.Parse(node.Attributes["type"].Value);
								int itemcount = int.Parse(node.Attributes["count"].Value);

								PrivibexPointCount.Add(itemtype, itemcount);
							}
							sb.Append(PrivibexPointCount.ToString());
							break;
						case EPrivibexAction.OtherTerm:
							sb.Append(PrivibexActionDict.Dict[(EPrivibexAction) action]);
							break;
						case EPrivibexAction.Omitted:
							sb.Append(PrivibexActionDict.Dict[(EPrivibexAction) action]);
							break;
						case EPrivibexAction.ByList:
							sb.Append(PrivibexActionDict.Dict[(EPrivibexAction) action]);
							break;
					}
					value = doc.GetValue("/desc", "");
					if (!string.IsNullOrEmpty(value))
						sb.AppendFormat(": {0}", value);
				}
				return sb.ToString();
			}
			catch (Exception ex)
			{
				// On any parse error the error is logged and the raw description is kept.
				Logs.Log(Logs.LogLevel.Error, ex);
				return desc;
			}
		}

	}

	class RoutePlannerShedule
	{
		public int IdRoutePlannerShedule;
		public int IdRoutePlanner;
		public DateTime StartTime;
		public DateTime StopTime;
		public List<RoutePlannerPoint> Points = new List<RoutePlannerPoint>();

		/// <summary>
		/// Searches the points in order by point id and returns null when the id is absent.
		/// </summary>
		public RoutePlannerPoint GetPoint(int idPt)
		{
			foreach (var point in Points)
			{
				if (point.IdRoutePlannerPoint==idPt)
					return point;
			}
			return null;
		}

		/// <summary>
		/// Matches the contractor id and the exact declared window; a point without a declared
		/// window never matches.
		/// </summary>
		public RoutePlannerPoint GetPoint(int idContr, DateTime start, DateTime stop)
		{
			foreach (var point in Points)
			{
				if (point.Contractor.IdContractor==idContr &&
					point.DeclareStart!=null && point.DeclareStop!=null &&
					point.DeclareStart.Value==start && point.DeclareStop.Value==stop)
					return point;
			}
			return null;
		}
	}

	public class PointSummData
	{
		public int IdRoutePlannerPoint;
		public int IdArea;
		public DateTime? PlanedTime,				// планируемое время размещения
			DeclareStart, DeclareStop, ArriveTime, DepartTime;
		public int? StopTime;
		public double Value;
		public string Name = "", City = "", Description = "";				// клиент, город, описание
		public PrivibexItemsCount PrivibexSumCnt = new PrivibexItemsCount();
	}

	/// <summary>
	/// Counts items per type id, and keeps a static map from type id to display name.
	/// </summary>
	public class PrivibexItemsCount
	{
		public void Clear()
		{
			Counts.Clear();
		}

		/// <summary>
		/// Merges another counter into this one, summing the counts per type.
		/// </summary>
		public void Add(PrivibexItemsCount item)
		{
			foreach (var pair in item.Counts)
			{
				if (Counts.ContainsKey(pair.Key))
					Counts[pair.Key] += pair.Value;
				else
					Counts.Add(pair.Key, pair.Value);
			}
		}

		public void Add(int type, int count)
		{
			if (Counts.ContainsKey(type))
				Counts[type] += count;
			else
				Counts.Add(type, count);
		}

		/// <summary>
		/// Writes "name: count" pairs two to a line: odd-numbered pairs end with ", " and
		/// even-numbered pairs end with a newline, including the last pair. Example: A=1, B=2, C=3
		/// gives "A: 1, B: 2\nC: 3, ".
		/// </summary>
		public override string ToString()
		{
			var res = new StringBuilder("");
			string crlf = "";
			int i = 0;
			foreach (var pair in Counts)
			{
				i++;
				crlf = (i%2 == 0) ? "\n" : ", ";
				res.AppendFormat("{0}: {1}{2}", GetGCName(pair.Key), pair.Value, crlf);
			}
			return res.ToString();
		}

		/// <summary>
		/// Type ids that were not loaded are shown as "Unknown".
		/// </summary>
		internal static string GetGCName(int gcType)
		{
			if (GCTypes.ContainsKey(gcType))
				return GCTypes[gcType];
			return "Unknown";
		}

		/// <summary>
		/// Returns false if the config can't be read or parsing fails. An empty config returns true
		/// and keeps the names already loaded. The map is cleared only once a non-empty config has
		/// been read, and a failure part way keeps the entries added so far.
		/// </summary>
		internal static bool LoadDictionary()
		{
			try
			{
				var cfg = new BaseGlobalConfig();
				if (!cfg.Read(GlobalConfigTypes.GarbageConfig))
					return false;
				if (string.IsNullOrEmpty(cfg.Config))
					return true;

				GCTypes.Clear();

				var doc = new XMLDocSupport("garbages");
				doc.LoadXML(cfg.Config);

				foreach (XmlNode category in doc.SelectNodes("/category"))
				{
					var cat = category.Attributes["name"].Value;

					foreach (XmlNode node in category.SelectNodes("item"))
					{
						int id = int.Parse(node.Attributes["ID"].Value);
						string name = node.Attributes["name"].Value;
						// Items named "inne" (any case) are stored as "category:name"; all other
						// items use their name alone. A duplicate ID makes Add throw, which the
						// catch turns into false.
						if (name.Equals("inne", StringComparison.CurrentCultureIgnoreCase))
							GCTypes.Add(id, cat + ":" + name);
						else
							GCTypes.Add(id, name);
					}
				}
			}
			catch (Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				return false;
			}
			return true;
		}

		public Dictionary<int, int> Counts = new Dictionary<int, int>();
		public static Dictionary<int, string> GCTypes = new Dictionary<int, string>();
	}
}
