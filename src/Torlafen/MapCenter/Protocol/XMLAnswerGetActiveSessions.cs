/*
 * Holds the GetActiveSessions answer as one XMLSessionsArray bound to /Sessions. Load and Save
 * both run the base class first and then the array.
 */
using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerGetActiveSessions
	/// </summary>
	public class XMLAnswerGetActiveSessions : XMLContent
	{
		XMLSessionsArray mSessions = new XMLSessionsArray("/Sessions");
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerGetActiveSessions()
			: base( "GetActiveSessions", QueryType.GetActiveSessions, false )
		{
		}

		public override bool Load(Torlafen.Utils.XMLDocSupport doc)
		{
			if( !base.Load( doc ) )                return false;
			return mSessions.Load(doc);
		}
		public override void Save(Torlafen.Utils.XMLDocSupport doc)
		{
			base.Save (doc);
			mSessions.Save(doc);
		}

		public XMLSessionsArray Sessions
		{
			get
			{
				return mSessions;
			}
			set
			{
				// The setter swaps the whole array object, so later Load and Save calls use the
				// replacement's own path.
				mSessions = value;
			}
		}
	}
}
