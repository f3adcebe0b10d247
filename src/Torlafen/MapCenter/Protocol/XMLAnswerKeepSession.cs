using Torlafen.Utils;
using Torlafen.MapInterface;
using Torlafen.MapCenter;


namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerKeepSession
	/// </summary>
	public class XMLAnswerKeepSession : XMLContent
	{		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerKeepSession()
			: base( "KeepSession", QueryType.KeepSession, false )
		{
		}
	}
}
