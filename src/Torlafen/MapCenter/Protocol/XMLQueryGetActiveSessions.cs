using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element GetActiveSessions
	/// </summary>
	public class XMLQueryGetActiveSessions : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryGetActiveSessions()
			: base( "GetActiveSessions", QueryType.GetActiveSessions, true )
		{
		}
	}
}
