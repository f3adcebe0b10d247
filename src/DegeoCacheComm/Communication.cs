/*
 * Declares the message types for Degeo cache results and updates, each deriving from MsgBase and
 * tagged with its own static ClassID. MsgInitialization.Initialize hands this assembly to
 * MsgBase.Initialize.
 */
using System.Reflection;


using FentaTo.Communication;


namespace DegeoCacheComm
{
	#region MSG_DegeoCacheResults

	public class MSG_DegeoCacheResults : MsgBase
	{
		#region Constructor

		public MSG_DegeoCacheResults() { }

		#endregion

		#region Definitions

		public static uint ClassID = 4129;

        public MsgList<MSG_DegeoCacheResult> S_ResultsList;

		#endregion
	};

	#endregion

	#region MSG_DegeoCacheUpdate

	public class MSG_DegeoCacheUpdate : MsgBase
	{
		#region Constructor

		public MSG_DegeoCacheUpdate() { }

		#endregion

		#region Definitions

		public static uint ClassID = 4144;

		/// <summary>
		/// One update pairs a position with its cache info, and MSG_DegeoCacheUpdates gathers
		/// several of them in S_UpdatesList.
		/// </summary>
		public MSG_DegeoLonLat S_DPoint;
		public MSG_DegeoCacheInfo S_DInfo;

		#endregion
	};

	#endregion

	#region MSG_DegeoCacheUpdates

	public class MSG_DegeoCacheUpdates : MsgBase
	{
		#region Constructor

		public MSG_DegeoCacheUpdates() { }

		#endregion

		#region Definitions

		public static uint ClassID = 4145;

        public MsgList<MSG_DegeoCacheUpdate> S_UpdatesList;

		#endregion
	};

	#endregion

	#region MsgInitialization

	public class MsgInitialization
	{
		public static void Initialize()
		{
			// Only the assembly that holds MsgInitialization is passed, so MsgBase is given just
			// the message types defined in this assembly.
			Assembly[] assemblies = new Assembly[] { Assembly.GetAssembly(typeof(MsgInitialization)) };
			MsgBase.Initialize(assemblies);
		}
	}
}
#endregion
