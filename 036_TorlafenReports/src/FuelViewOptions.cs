namespace Torlafen.Reports {
	/// <summary>
	/// Zero member optShowAll is the default, so unset options show every entry.
	/// </summary>
	public enum FuelViewOptions {
		optShowAll,
		optOnlyAccepted,
		optOnlyDiscard
	}
}
