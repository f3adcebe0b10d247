using System;
using FentaTo;
using FentaTo.Log;
using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{	
	/// <summary>
	/// Container for xml data.
	/// </summary>
	public class XMLData
	{
        #region data

		/// <summary>
		/// XMLDocSupport
		/// </summary>
		protected XMLDocSupport mDocument;

		/// <summary>
		/// XMLContent
		/// </summary>
		protected XMLContent mContent;

        #endregion

        #region constructor

        /// <summary>
        /// Contructor.
        /// </summary>
        public XMLData(XMLDocSupport doc, XMLContent content)
		{
			// Document and content are kept by reference; Parse and Save act on these same
			// instances.
			mDocument = doc;
			mContent = content;
		}

        #endregion
		
		/// <summary>
		/// Parses the XMLContent. Return false on a parse error.
		/// </summary>
		/// <returns>true if successfull</returns>
		public virtual bool Parse()
		{
			// Any exception from loading is logged and turned into false, so callers see thrown
			// errors and failed loads the same way.
			try
			{
				return mContent.Load(mDocument);
			}
			catch(Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				return false;
			}
		}

		/// <summary>
		/// Saves the XMLContent.
		/// </summary>
		public virtual void Save()
		{
			// Unlike Parse, exceptions from saving are not caught here and reach the caller.
			mContent.Save(mDocument);
		}
		
		/// <summary>
		/// Gets the name of the query.
		/// </summary>
		/// <value>The name of the query.</value>
		public string QueryName
		{
			get
			{
				return mContent.QueryName;
			}
		}

		/// <summary>
		/// Gets the query type.
		/// </summary>
		/// <value>The type of the query.</value>
		public QueryType Type
		{
			get
			{
				return mContent.Type;
			}
		}
		
		/// <summary>
		/// Gets the string containing converted xml data.
		/// </summary>
		/// <value>The XML.</value>
		public string XML
		{
			get 
			{
				// Reflects the document's current text, so it includes the content only after Save
				// has run.
				return mDocument.DocumentText;
			}
		}

		/// <summary>
		/// Gets the XML content.
		/// </summary>
		/// <value>The content.</value>
		public XMLContent Content
		{
			get
			{
				return mContent;
			}
		}
	}
}
