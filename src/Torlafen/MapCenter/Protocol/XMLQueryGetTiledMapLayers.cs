using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element GetTiledMapLayers
	/// </summary>
	public class XMLQueryGetTiledMapLayers : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryGetTiledMapLayers()
			: base( "GetTiledMapLayers", QueryType.GetTiledMapLayers, true )
		{
		}
	}
}
