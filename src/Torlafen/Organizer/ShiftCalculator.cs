/*
 * Turns the schedule entries cached for an organisational unit into a list of shifts with UTC
 * start and stop over a requested range, ordered by time, and fills the gaps with free-time
 * entries. Calculate finds the schedule owner by climbing the unit hierarchy through GetParent. It
 * then expands each matching schedule entry day by day against the day calendar and adds whole-day
 * shifts for weekend days marked as working. Finally it sorts the list with CompareShift and
 * passes it to CreateFreeTime and, optionally, to MidnightDivide. GetShiftForVehicles runs
 * Calculate for each measure object and keeps one shift number. The constructor refreshes the
 * organisation, schedule and schedule task caches that Calculate reads.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Organizer
{
	/// <summary>
	/// Mutable shift record: CreateFreeTime and MidnightDivide change Start and Stop in place, and
	/// entries with Number 4 are the free-time gaps added in this file.
	/// </summary>
	public class ShiftData
	{
		public DateTime Start;
		public DateTime Stop;
		public Int32 Number;
		public String Name;
		public Int32 BreakTime;

		/// <summary>
		/// Copies every field, so MidnightDivide can change the copy's times without touching the
		/// shift it came from.
		/// </summary>
		public ShiftData(ShiftData shift)
		{
			this.Start = shift.Start;
			this.Stop = shift.Stop;
			this.Number = shift.Number;
			this.Name = shift.Name;
			this.BreakTime = shift.BreakTime;
		}

		public ShiftData(DateTime start, DateTime stop, Int32 nr, String name, Int32 btime)
		{
			this.Start = start;
			this.Stop = stop;
			this.Number = nr;
			this.Name = name;
			this.BreakTime = btime;
		}

		public override string ToString()
		{
			return String.Format("{0} {1}: {2} - {3}", Number, Name, Start, Stop);
		}
	}

	public class ShiftCalculator
	{
		public ShiftCalculator()
		{
			AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.OrganizationStructure);
			AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.Schedule);
			AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.ScheduleTasks);
		}

		/// <summary>
		/// Returns null when the schedule or schedule task cache is unavailable; otherwise
		/// CreateFreeTime clamps the result to start and stop.
		/// </summary>
		public List<ShiftData> Calculate(DateTime start, DateTime stop, Int32 owner, Int32? idMo, Boolean isMidnightDivide = false)
		{
			var schCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Schedule) as ScheduleDataCache;
			if (schCache == null) { return null; }
			// Sprawdzam harmonogram z zak³adu dla zadanego obiektu. W pierwszej kolejnoœci sprawdzam bezpoœrednie przypisanie
			// do OU, jeœli nie uda siê, sprawdzam kolejne po drzewie hierarchii wy¿ej.
			Entity owEn		= new Entity(owner, EntityTypes.OrgUnit);
			Boolean found	= false;

			// K³adê start
			var st1			= start.ToLocalTime();
			// Reaching one local day back lets a shift that began the previous evening, e.g. 22:00
			// to 06:00, contribute its morning hours to a range that starts at midnight.
			DateTime start0	= st1.AddDays(-1d);
			var et1			= stop.ToLocalTime();
			DateTime stop0	= et1;
			// Konwertujê na pocz¹tki doby
			DateTime rangeStart	= start0.GetStartOfDayUTC();
			DateTime rangeStop	= stop0.GetStartOfDayUTC();

			// Climbs the hierarchy until a schedule entry covering rangeStart is found; GetParent
			// returns null past the super root or for an unknown unit, which leaves owEn null and
			// produces no scheduled shifts.
			while (owEn != null && !found)
			{
				foreach (ScheduleDataObj item in schCache.Items)
				{
					if (item.EntityLongId == owEn.LongId && item.StartDate <= rangeStart)
					{
						if (item.IsActual || item.StopDate >= rangeStart)
						{
							found = true;
							break;
						}
					}
				}
				if (!found) { owEn = GetParent(owEn); }
			}
			var schTasksCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.ScheduleTasks) as ScheduleTaskCache;
			if (schTasksCache == null) { return null; }
			DayCalendar dayCalendar	= new DayCalendar();
			Dictionary<System.DateTime, Boolean> workDaysDictionary		= dayCalendar.CheckDays(start0, stop0, idMo, owner);
			Dictionary<DateTime, DayCalendarItem> dayDefDictionary		= dayCalendar.CheckDays1(start0, stop0, idMo, owner);
			List<ShiftData> retData			= new List<ShiftData>();
			List<ScheduleDataObj> schlst	= new List<ScheduleDataObj>();

			if (owEn != null)
			{
				foreach (ScheduleDataObj item in schCache.Items)
				{
					if (item.EntityLongId == owEn.LongId)
					{
						// Skips entries that ended by the range start, or that start at or after
						// the range stop.
						if (item.StartDate < rangeStart && item.StopDate <= rangeStart) { continue; }
						if (item.StartDate >= rangeStop) { continue; }
						schlst.Add(item);
						// Days run from the later of the range start and the entry's local start
						// date up to the earlier of the range stop and the entry's stop date.
						DateTime key = start0.Date;
						if (item.StartDate.ToLocalTime().Date > key) { key = item.StartDate.ToLocalTime().Date; }
						DateTime startUTC = item.StartHourLoc;
						DateTime stopUTC = item.StopHourLoc;
						while (key <= stop0.Date && key <= item.StopDate.ToLocalTime().Date)
						{
							// A day matches when the entry names this weekday and it is a working
							// day, when it names no weekday and repeats every work day on a Monday
							// to Friday working day, or whenever its repeat type is EveryDay.
							if ((item.Day != null && workDaysDictionary[key] && item.Day == key.DayOfWeek) ||
								(item.Day == null &&
								((item.RepeatType == TaskRepeatType.EveryWorkDay) ? (workDaysDictionary[key] && key.DayOfWeek > System.DayOfWeek.Sunday && key.DayOfWeek < System.DayOfWeek.Saturday) : false) ||
								item.RepeatType == TaskRepeatType.EveryDay))
							{
								ScheduleTaskObj sch = schTasksCache.GetItem(item.IdScheduleTask);
								DateTime startDate = new DateTime(key.Year, key.Month, key.Day, startUTC.Hour, startUTC.Minute, startUTC.Second);
								DateTime stopDate;
								// Only hours are compared: for a 22:00 to 06:00 entry, stop hour 6
								// is not above 22, so the stop moves to the next day.
								if (stopUTC.Hour > startUTC.Hour)
								{
									stopDate = new DateTime(key.Year, key.Month, key.Day, stopUTC.Hour, stopUTC.Minute, stopUTC.Second);
								}
								else
								{
									stopDate = new DateTime(key.Year, key.Month, key.Day, stopUTC.Hour, stopUTC.Minute, stopUTC.Second);
									stopDate = stopDate.AddDays(1d);
								}
								// The times built from the key date have no kind, so
								// ToUniversalTime treats them as local time.
								ShiftData sd = new ShiftData(startDate.ToUniversalTime(), stopDate.ToUniversalTime(), sch.OrderNumber, sch.Name, item.BreakTime);
								retData.Add(sd);
							}
							key = key.AddDays(1);
						}
					}
				}
			}

			// Weekend days marked as working in the day definitions, with no weekday-specific
			// entry for that weekday, get a whole-day shift from schedule task 1 with no break.
			foreach (var key in workDaysDictionary.Keys)
			{
				if (key.DayOfWeek == DayOfWeek.Saturday || key.DayOfWeek == DayOfWeek.Sunday)
				{
					if (dayDefDictionary.ContainsKey(key) && dayDefDictionary[key].WorkDay && !FindSchedule(schlst, key))
					{
						DateTime startDate = key.GetStartOfDayUTC();
						DateTime stopDate = key.GetEndOfDayUTC();
						var sch = schTasksCache.GetItem(1);
						retData.Add(new ShiftData(startDate, stopDate, sch.OrderNumber, sch.Name, 0));
					}
				}
			}
			// Sortowanie po czasie
			retData.Sort(CompareShift);
			CreateFreeTime(retData, start, stop);
			if (isMidnightDivide) { MidnightDivide(retData); }
			return retData;
		}

		/// <summary>
		/// Runs Calculate for each measure object with its owning unit; unknown ids and null
		/// results are left out of the dictionary.
		/// </summary>
		public Dictionary<Int32, List<ShiftData>> GetShiftForVehicles(DateTime start, DateTime stop, Int32 shiftNo, IEnumerable<Int32> moList)
		{
			// Struktura zwrotna do wype³nienia.
			Dictionary<Int32, List<ShiftData>> retData = new Dictionary<Int32, List<ShiftData>>();
			// Sprawdzenie dostêpnoœci struktur danych MeasureObjectsData.
			var cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects) as Torlafen.Kernel.MeasureObjectsCache;
			if (cache == null) { return null; }

			foreach (Int32 objectId in moList)
			{
				Torlafen.Kernel.MeasureObjectObj item = cache.TryGetItem(objectId);
				if (item == null) { continue; }

				List<ShiftData> curShift = Calculate(start, stop, item.IdOwner, objectId, false);
				if (curShift != null)
				{
					// Walking backwards keeps indices valid while removing; free-time entries have
					// Number 4, so they stay only when shiftNo is 4.
					for (Int32 loop = curShift.Count - 1; loop >= 0; loop--)
					{
						if (curShift[loop].Number != shiftNo) { curShift.RemoveAt(loop); }
					}
					retData.Add(objectId, curShift);
				}
			}
			return retData;
		}

		private Boolean FindSchedule(List<ScheduleDataObj> schList, DateTime key)
		{
			foreach (var schItem in schList)
			{
				if (schItem.Day != null && (DayOfWeek)schItem.Day == key.DayOfWeek)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Null entries sort first; otherwise shifts are ordered by Start alone.
		/// </summary>
		private static Int32 CompareShift(ShiftData x, ShiftData y)
		{
			if (x == null)
			{
				if (y == null) { return 0; }
				return -1;
			}
			if (y == null) { return 1; }
			if (x.Start < y.Start)
			{
				return -1;
			}
			if (x.Start > y.Start)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Sprawdzenie przynale¿noœci jednostki struktury do wy¿szej jednostki struktury.
		/// </summary>
		/// <param name="en">Identyfikator jednostki struktury, dla której nastêpuje poszukiwanie jednostki macierzystej.</param>
		private Entity GetParent(Entity en)
		{
			// Only organisational units have parents, so a super root or any other type ends the
			// climb in Calculate.
			if (en.EntityType != EntityTypes.OrgUnit) { return null; }
			var cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.OrganizationStructure) as OrgUnitCache;
			if (cache == null) { return null; }

			foreach (OrgUnitObj item in cache.Items)
			{
				if (item.Index == en.IdEntity)
				{
					if (item.Parent != null) { return new Entity((Int32)item.Parent, EntityTypes.OrgUnit); }
					// A unit without a parent belongs to the super root, entity 1.
					return new Entity(1, EntityTypes.SuperRoot);
				}
			}
			return null;
		}

		/// <summary>
		/// Dzieli zakresy dat na doby.
		/// </summary>
		/// <param name="lst">Lista do podzielenia.</param>
		private void MidnightDivide(List<ShiftData> lst)
		{
			List<ShiftData> retData = new List<ShiftData>();
			foreach (var sh in lst)
			{
				var startLoc = sh.Start.ToLocalTime();
				var stopLoc = sh.Stop.ToLocalTime();

				// A shift ending after the next local midnight is cut to one second before
				// midnight, and a copy carries the rest from midnight to the old stop; e.g. 22:00
				// to 06:00 becomes 22:00 to 23:59:59 and 00:00 to 06:00. Each shift is split at
				// most once.
				var endDay = startLoc.Date.AddDays(1d);
				if (stopLoc > endDay)
				{
					sh.Stop = endDay.AddSeconds(-1d).ToUniversalTime();
					ShiftData newSh = new ShiftData(sh);
					newSh.Start = endDay.ToUniversalTime();
					newSh.Stop = stopLoc.ToUniversalTime();
					retData.Add(newSh);
				}
			}
			// New parts are collected separately because the list cannot change inside the
			// foreach; the whole list is then re-sorted.
			lst.AddRange(retData);
			lst.Sort(CompareShift);
		}

		/// <summary>
		/// Tworzy w liœcie czasy wolne (pomiêdzy zmianami i w zmianach pracuj¹cych ci¹gle).
		/// </summary>
		/// <param name="lst">Lista, na której bêdzie wykonywana operacja</param>
		private void CreateFreeTime(List<ShiftData> lst, DateTime start, DateTime stop)
		{
			// With no shifts, each local day from start to stop becomes one free-time entry; the
			// first starts at start and later ones at midnight.
			if (lst.Count == 0)
			{
				var startLoc = start.ToLocalTime();
				var endLoc = stop.ToLocalTime();
				for (DateTime day = startLoc; endLoc.Date >= day.Date; day = day.Date.AddDays(1))
				{
					DateTime enddd = day.GetEndOfDay();
					ShiftData newFree = new ShiftData(day.ToUniversalTime(), enddd.ToUniversalTime(), 4, LC.Localizer["Common.FreeTime"], 0);
					lst.Add(newFree);
				}
				return;
			}
			ShiftData sh = lst[0];
			if (sh.Start > start)
			{
				ShiftData newFree = new ShiftData(start, sh.Start, 4, LC.Localizer["Common.FreeTime"], 0);
				lst.Insert(0, newFree);
			}
			// Gaps of two seconds or less are ignored. After an insert the loop moves onto the new
			// entry, whose stop equals the next start, so each gap is filled once.
			for (Int32 indx = 0; indx < lst.Count - 1; indx++)
			{
				ShiftData current = lst[indx];
				ShiftData next = lst[indx + 1];
				if ((next.Start - current.Stop).TotalSeconds > 2d)
				{
					ShiftData newFree = new ShiftData(current.Stop, next.Start, 4, LC.Localizer["Common.FreeTime"], 0);
					lst.Insert(indx + 1, newFree);
				}
			}
			sh = lst[lst.Count - 1];
			if (sh.Stop < stop)
			{
				// The trailing free time starts one second after the last stop.
				ShiftData newFree = new ShiftData(sh.Stop.AddSeconds(1d), stop, 4, LC.Localizer["Common.FreeTime"], 0);
				lst.Add(newFree);
			}
			//Podzia³ dni
			for (Int32 indx = 0; indx < lst.Count; indx++)
			{
				sh = lst[indx];
				// Entries longer than a day are cut at the next local midnight; the remainder is
				// inserted next and checked on the following pass, so a long gap becomes day-sized
				// pieces.
				if ((sh.Stop - sh.Start).TotalDays > 1d)
				{
					DateTime startLoc = sh.Start.ToLocalTime();
					startLoc = startLoc.Date.AddDays(1d);
					startLoc = startLoc.ToUniversalTime();
					ShiftData newFree = new ShiftData(startLoc, sh.Stop, 4, LC.Localizer["Common.FreeTime"], 0);
					lst.Insert(indx + 1, newFree);
					sh.Stop = startLoc;
				}
			}
			//Usuwanie wpisów poza zakresem
			for (Int32 loop = lst.Count - 1; loop >= 0; loop--)
			{
				// Entries wholly outside the range are dropped before the rest are clamped to
				// start and stop.
				if (lst[loop].Start > stop || lst[loop].Stop < start)
				{
					lst.RemoveAt(loop);
				}
			}
			// Ograniczenie wpisów do zakresu
			for (Int32 indx = lst.Count - 1; indx >= 0; indx--)
			{
				if (lst[indx].Start < start)
				{
					lst[indx].Start = start;
				}
				if (lst[indx].Stop > stop)
				{
					lst[indx].Stop = stop;
				}
			}
		}
	}
}
