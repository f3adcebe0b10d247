using Torlafen.Utils;
using Torlafen.MapInterface;
namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element RoutePlannerGetParamValues
	/// </summary>
	public class XMLQueryRoutePlannerGetParamValues : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryRoutePlannerGetParamValues()
			: base("RoutePlannerGetParamValues", QueryType.RoutePlannerGetParamValues, true )
		{
		}
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load(Torlafen.Utils.XMLDocSupport doc)
		{
			// The request needs nothing past the base; the server returns all names and values in
			// one answer.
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
