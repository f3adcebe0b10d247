/*
 * Serializable record of one alarm-message receiver, ordered by the worker record its IdUser
 * points to in the Workers cache.
 */
using System;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using FentaTo;

namespace Torlafen.Alarms
{
	[Serializable]
	public class AlarmReceiver : IComparable 
	{
		public int IdReceiver;
		public int IdUser;
		public string Name;
		public string Email;
		public AlarmMsgType MsgType;
		[Obsolete]
		public EStandardAlarms AlarmType;
		[Obsolete]
		public EAlarmGroup AlarmGroup;       // Odbiorca w grupie (w tabeli AlarmReceivers pole idGroup)
		public int IdOwner = -1;			// wlasciciel obietu, jesli relacja grupa klient/osobno
		public int IdMeasureObject = -1;
	
		/// <summary>
		/// Returns 0, meaning equal, when the cache or either worker is missing, so such receivers
		/// get no defined order. A null or non-AlarmReceiver obj makes ar null, so ar.IdUser throws
		/// once the cache and this worker are found.
		/// </summary>
		public int CompareTo(object obj)
		{
			var ar = obj as AlarmReceiver;

			var workers = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers, CacheRefreshType.Once) as WorkersCache;
			if(workers == null)
				return 0;
			
			var user1 = workers.TryGetItem(this.IdUser);
			if(user1 == null)
				return 0;

			var user2 = workers.TryGetItem(ar.IdUser);
			if(user2 == null)
				return 0;
			
			return user1.CompareTo(user2);
		}
	}
}
