using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;
namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element RoutePlannerSetParamValue
	/// </summary>
	public class XMLQueryRoutePlannerSetParamValue : XMLContent
	{
		private string mParamName = "";
		private string mParamValue = "";
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryRoutePlannerSetParamValue()
			: base("RoutePlannerSetParamValue", QueryType.RoutePlannerSetParamValue, true )
		{
		}
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load(Torlafen.Utils.XMLDocSupport doc)
		{
			// The name and value are plain strings with no checks; an empty name is still sent as
			// is.
			if (!base.Load(doc))                return false;
			mParamName = doc.GetString("/ParamName");
			mParamValue = doc.GetString("/ParamValue");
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
			doc.PutValue("/ParamValue", mParamValue);
		}

		public string ParamName
		{
			get{return mParamName;}
			set{mParamName = value;}
		}
		
		public string ParamValue
		{
			get{return mParamValue;}
			set{mParamValue = value;}
		}
	}
}
