using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element KeepSession
	/// </summary>
	public class XMLQueryKeepSession : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryKeepSession()
			: base( "KeepSession", QueryType.KeepSession, true )
		{
		}
	}
}
