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
		Warning,
		// The spellings callers use for the same icons, as Windows Forms pairs them.
		Info = Information, Asterisk = Information, Success = Correct,
		ERROR = Error, Critical = Error, DangerError = Error, Hand = Error, Stop = Error,
		WARNING = Warning, Warn = Warning, Exclamation = Warning
	}
}
