using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;
namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element RoutePlannerGetParamValue
	/// </summary>
	public class XMLQueryRoutePlannerGetParamValue : XMLContent
	{
		private string mParamName = "";
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryRoutePlannerGetParamValue()
			: base("RoutePlannerGetParamValue", QueryType.RoutePlannerGetParamValue, true )
		{
		}
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load(Torlafen.Utils.XMLDocSupport doc)
		{
			// Only the parameter name is sent; the matching value comes back in the answer's
			// ParamValue.
			if (!base.Load(doc))                return false;
			mParamName = doc.GetString("/ParamName");
			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save(Torlafen.Utils.XMLDocSupport doc)
		{
			base.Save (doc);
			doc.PutValue("/ParamName", mParamName);
		}

		public string ParamName
		{
			get{return mParamName;}
			set{mParamName = value;}
		}
	}
}
