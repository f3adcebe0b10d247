using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element GetProjections
	/// </summary>
	public class XMLQueryGetProjections : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryGetProjections()
			: base( "GetProjections", QueryType.GetProjections, true )
		{
		}
	}
}
