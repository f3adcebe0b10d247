using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerRoutePlannerGetParamValue
	/// </summary>
	public class XMLAnswerRoutePlannerGetParamValue : XMLContent
	{
		private string mParamValue = "";
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerRoutePlannerGetParamValue()
			: base("RoutePlannerGetParamValue", QueryType.RoutePlannerGetParamValue, false )
		{
		}

		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load(Torlafen.Utils.XMLDocSupport doc)
		{
			// ParamValue is read as a string with no check; a missing element does not fail the
			// load.
			if (!base.Load(doc))                return false;
			mParamValue = doc.GetString("/ParamValue");
			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save(Torlafen.Utils.XMLDocSupport doc)
		{
			base.Save(doc);
			doc.PutValue("/ParamValue", mParamValue);
		}

		public string ParamValue
		{
			get{return mParamValue;}
			set{mParamValue = value;}
		}
	}
}
