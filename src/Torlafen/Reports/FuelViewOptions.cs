namespace Torlafen.Reports {
	/// <summary>
	/// Zero member optShowAll is the default, so unset options show every entry.
	/// </summary>
	public enum FuelViewOptions {
		optShowAll,
		optOnlyAccepted,
		optOnlyDiscard,
		// 040's name for no extra view options.
		None = optShowAll
	}
}
