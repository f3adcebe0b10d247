using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerRoutePlannerSetParamValue
	/// </summary>
	public class XMLAnswerRoutePlannerSetParamValue : XMLContent
	{
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerRoutePlannerSetParamValue()
			: base("RoutePlannerSetParamValue", QueryType.RoutePlannerSetParamValue, false )
		{
		}

		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load(Torlafen.Utils.XMLDocSupport doc)
		{
			// The answer has no content of its own, so success rests on the base part alone.
			if (!base.Load(doc))                return false;

			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save(Torlafen.Utils.XMLDocSupport doc)
		{
			base.Save(doc);

		}
	}
}
