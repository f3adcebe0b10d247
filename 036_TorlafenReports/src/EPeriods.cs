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
		FullYear = 11
	}
}
