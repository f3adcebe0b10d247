namespace Torlafen.Reports {
	/// <summary>
	/// Custom is zero, so a default-initialised period means caller-chosen dates.
	/// </summary>
	public enum EPeriods {
		Custom = 0,
		OneHour = 1,
		OneDay = 2,
		SevenDays = 3,
		FourteenDays = 4,
		ThirtyDays = 5,
		FullHour = 6,
		FullDay = 7,
		FullWeek = 8,
		FullMonth = 9,
		FullBillMonth = 10,
		FullYear = 11,
		// The names 040's panels use: no period (dates chosen by hand), a whole day (yesterday is
		// the whole day the period steps back to) and the full month.
		pNone = Custom,
		PT_Null = Custom,
		Day = FullDay,
		pYesterday = FullDay,
		// 019's device efficiency panel: the whole current day.
		pToday = FullDay,
		prMonth = FullMonth,
		PT_Last_Month = FullMonth,
		// 040's EVNEREX2: the range exactly as its default dates give it (stepped by its own length).
		Right = Custom,
		// 040's SYLETEC_R1 panel: yesterday, last week and last month, the whole periods the range
		// steps back to.
		YesterdayShifted = FullDay,
		LastWeekShifted = FullWeek,
		LastMonthShifted = FullMonth
	}
}
