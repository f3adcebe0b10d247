using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerRoutePlannerGetParamValues
	/// </summary>
	public class XMLAnswerRoutePlannerGetParamValues : XMLContent
	{
		private XMLWideStringArray  mParamNames   = new XMLWideStringArray("/ParamNames");
		private XMLWideStringArray  mParamValues   = new XMLWideStringArray("/ParamValues");
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerRoutePlannerGetParamValues()
			: base("RoutePlannerGetParamValues", QueryType.RoutePlannerGetParamValues, false )
		{
		}

		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load(Torlafen.Utils.XMLDocSupport doc)
		{
			if (!base.Load(doc))                return false;
			if (!mParamNames.Load(doc))			return false;
			if (!mParamValues.Load(doc))			return false;
			// Names and values pair up by index, so an answer with counts that differ is turned
			// down even when both lists load.
			return mParamNames.StringList.Count == mParamValues.StringList.Count;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save(Torlafen.Utils.XMLDocSupport doc)
		{
			base.Save(doc);
			mParamNames.Save(doc);
			mParamValues.Save(doc);
		}

		public XMLWideStringArray ParamNames
		{
			get{ return mParamNames;}
			set{ mParamNames = value;}
		}

		public XMLWideStringArray ParamValues
		{
			get{ return mParamValues;}
			set{ mParamValues = value;}
		}

	}
}
