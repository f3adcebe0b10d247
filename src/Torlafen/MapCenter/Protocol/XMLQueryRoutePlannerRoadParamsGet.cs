using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element RoutePlannerRoadParamsGet
	/// </summary>
	public class XMLQueryRoutePlannerRoadParamsGet : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryRoutePlannerRoadParamsGet()
			: base( "RoutePlannerRoadParamsGet", QueryType.RoutePlannerRoadParamsGet, true )
		{
		}
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load(Torlafen.Utils.XMLDocSupport doc)
		{
			// The request carries only the base element and asks for the road settings held by the
			// server.
			if (!base.Load(doc))                return false;
			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save(Torlafen.Utils.XMLDocSupport doc)
		{
			base.Save (doc);
		}
	}
}
