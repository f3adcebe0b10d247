using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element GetDegeocodeLayers
	/// </summary>
	public class XMLQueryGetDegeocodeLayers : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryGetDegeocodeLayers()
			: base( "GetDegeocodeLayers", QueryType.GetDegeocodeLayers, true )
		{
		}
	}
}
