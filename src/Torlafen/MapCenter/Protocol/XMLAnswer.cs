/*
 * Wraps a protocol answer document around a result code, and both parsing and saving branch on
 * whether that code is ResultError.OperationSuccessful. On success the XMLData base handles the
 * content; otherwise only the optional error content object is read or written. The result code is
 * read lazily from the document, trying /RESULT first and /Result second, and is cached in
 * mResult.
 */
using System;
using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLAnswer : XMLData
    {
        /// <summary>
        /// Cached result code. Uknown means it has not been read yet, so Parse and the Result
        /// getter both keep reading the document while it stays Uknown.
        /// </summary>
        private ResultError mResult;
        private IXMLContent mErrorCnt = null;

        public XMLAnswer(XMLDocSupport doc, XMLContent content)
            : base(doc, content)
        {
            mResult = ResultError.Uknown;
        }

        public XMLAnswer(XMLDocSupport doc, XMLContent content, IXMLContent errContent)
            : base(doc, content)
        {
            mResult = ResultError.Uknown;
            mErrorCnt = errContent;
        }

        public override bool Parse()
        {
            // Both spellings of the element name are tried. /Result is read only when /RESULT
            // still casts to Uknown.
            if (mResult == ResultError.Uknown)
                mResult = (ResultError)mDocument.GetValue("/RESULT",(Int64)0);
            if (mResult == ResultError.Uknown)
                mResult = (ResultError)mDocument.GetValue("/Result",(Int64)0);

            if (mResult == ResultError.OperationSuccessful)
            {
                return base.Parse();
            }
            else
            {
                // A failed answer with no error content object still parses as true, so callers
                // must check Result rather than the return value.
                if(mErrorCnt != null)
                    return mErrorCnt.Load(mDocument);
                else
                    return true;
            }
        }

        public override void Save()
        {
            // Only the upper-case name is written, although reading also accepts /Result.
            mDocument.PutValue("/RESULT", (Int32)mResult);

            if (mResult == ResultError.OperationSuccessful)
            {
                base.Save();
            }
            else {
                // On failure the content's query name is stored instead of the content's own
                // fields.
                mDocument.PutValue("/MC_ANSWER_NAME",mContent.QueryName);
               if(mErrorCnt != null)
                   mErrorCnt.Save(mDocument);
            }
        }

        public ResultError Result
        {
            get
            {
                if (mResult == ResultError.Uknown)
                    mResult = (ResultError)mDocument.GetValue("/RESULT", (Int64)0);
                if (mResult == ResultError.Uknown)
                    mResult = (ResultError)mDocument.GetValue("/Result", (Int64)0);

                return mResult;
            }
            set
            {
                // Setting any value other than Uknown stops the getter from reading the document.
                mResult = value;
            }
        }

        public IXMLContent ErrorContent
        {
            get 
            {
                return mErrorCnt;
            }
        }

    }
}
