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
		prMonth = FullMonth,
		PT_Last_Month = FullMonth
	}
}
