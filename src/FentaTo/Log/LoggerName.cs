namespace FentaTo.Log
{
	/// <summary>
	/// Log ids passed as the first argument of Logs.Log.
	/// </summary>
	public static class LoggerName
	{
		public const byte DEFAULT_NAME = (byte)Logs.LogIDType.Default;
	}
}
