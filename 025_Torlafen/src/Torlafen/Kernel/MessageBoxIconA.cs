namespace Torlafen.Kernel
{
	/// <summary>
	/// Types of icons in messagebox
	/// </summary>
	public enum MessageBoxIconA
	{
		/// <summary>
		/// None means the message box shows no icon.
		/// </summary>
		None,
		Question,
		Error,
		Information,
		Correct,
		Warning
	}
}
