/*
 * Carries the session ID and optional map version returned for a session creation request. Load
 * reads both values after the base content, while Save writes them before calling the base Save.
 */
using System;
using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLAnswerTorlafenCreateSessionID : XMLContent
    {
        private long mSessionID;

        /// <summary>
        /// Null means no map version is held, and Save then omits /MapVersion. Load always assigns
        /// the value that GetValue returns, with DateTime.MinValue passed as its second argument.
        /// </summary>
        private DateTime? mMapVersion = null;

        public XMLAnswerTorlafenCreateSessionID() :
            base("TorlafenCreateSessionID", QueryType.TorlafenCreateSessionID, false)
        {
            // Stays zero until Load or the setter supplies an ID.
            mSessionID = 0;
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            mSessionID = doc.GetValue("/SessionID", (Int64)0);
            mMapVersion = doc.GetValue("/MapVersion", DateTime.MinValue);

            return true;
        }

        public override void Save(XMLDocSupport doc)
        {
            doc.PutValue("/SessionID", mSessionID);
            if(mMapVersion != null)
                doc.PutValue("/MapVersion", mMapVersion.Value);

            base.Save(doc);
        }

        public long SessionID
        {
            get
            {
                return mSessionID;
            }
            set
            {
                mSessionID = value;
            }
        }

        public DateTime? MapVersion
        {
            get
            {
                return mMapVersion;
            }
            set 
            {
                mMapVersion = value;
            }
        }

    }
}
