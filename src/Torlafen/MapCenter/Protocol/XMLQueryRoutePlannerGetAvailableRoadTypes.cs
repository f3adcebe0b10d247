using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element RoutePlannerGetAvailableRoadTypes
	/// </summary>
	public class XMLQueryRoutePlannerGetAvailableRoadTypes : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryRoutePlannerGetAvailableRoadTypes()
			: base( "RoutePlannerGetAvailableRoadTypes", QueryType.RoutePlannerGetAvailableRoadTypes, true )
		{
		}
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load(Torlafen.Utils.XMLDocSupport doc)
		{
			// The request carries nothing past the base element, so the base result is the whole
			// result.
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
