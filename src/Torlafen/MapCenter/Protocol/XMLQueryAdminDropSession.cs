/*
 * Defines the query and answer for an administrative request to drop a user session. The query
 * carries the session ID, IP and user name, which are read and written after the base content. The
 * answer carries nothing beyond the base content. Both pass QueryType.AdminDropSession, the query
 * with true and the answer with false as the third base argument.
 */
using System.Text;
using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLQueryAdminDropSession : XMLContent
    {
        private long mUserSessionID;
        private string mUserSessionIP;
        private string mUserSessionName;

        public XMLQueryAdminDropSession()
            : base("AdminDropSession", QueryType.AdminDropSession,true)
        {
            
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            // The three fields are read without validation, so Load succeeds whenever the base
            // content loads.
            mUserSessionID = doc.GetLong("/UserSessionID");
            mUserSessionIP = doc.GetString("/SessionIP");
            mUserSessionName = doc.GetString("/SessionUserName");

            return true;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);

            // The element names differ from the property names: the IP goes to /SessionIP and the
            // name to /SessionUserName.
            doc.PutValue("/UserSessionID", mUserSessionID);
            doc.PutValue("/SessionIP", mUserSessionIP);
            doc.PutValue("/SessionUserName", mUserSessionName);
        }

        public long UserSessionID
        {
            get
            {
                return mUserSessionID;
            }
            set
            {
                mUserSessionID = value;
            }
        }

        public string UserSessionIP
        {
            get
            {
                return mUserSessionIP;
            }
            set
            {
                mUserSessionIP = value;
            }
        }

        public string UserSessionName
        {
            get
            {
                return mUserSessionName;
            }
            set
            {
                mUserSessionName = value;
            }
        }
    }

    public class XMLAnswerAdminDropSession : XMLContent
    {
        public XMLAnswerAdminDropSession() : base("AdminDropSession", QueryType.AdminDropSession, false)
        {
        }
    }
}
