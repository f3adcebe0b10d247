using Torlafen.Utils;
using Torlafen.MapInterface;
using Torlafen.MapCenter;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element GetAvailableImageFormats
	/// </summary>
	public class XMLQueryGetAvailableImageFormats : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryGetAvailableImageFormats()
			: base( "GetAvailableImageFormats", QueryType.GetAvailableImageFormats, true )
		{
		}
	}
}
