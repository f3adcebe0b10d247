using System;
using System.Threading;
using Torlafen.MapCenter;
using Torlafen.MapCenter.Protocol;
using Torlafen.PublicKey;
using Torlafen.Utils;
using FentaTo.Log;
using System.Net;

namespace MapCenter
{
	/// <summary>
	/// Tato trida zapozdiuje logiku MapCeneter Soucasny MapCenter muze odpovedet na dotaz s kodem -10001.
	/// To signalizuje, ze teh aktualni session je zavrena a je nunto se znova pripojit.
	/// Puvodni trida nic takoveho nedela a vraci pouze info o chybe, ktera vzniknstala.
	/// Tato castr rozsiruje puvodni tridu o automatickym zajistenim operace a pripojeni,
	/// pokud to bylo potreba. Timto padem se snaz
	/// mapvGCdataSource ukryt implementaci pripojeni pri doptazu na data
	/// </summary>
	public class MapCenterDataSourceEx : MapCenterDataSource
	{
		#region MapCenterDataSourceEx functionality
		/// <summary>
		/// Starts signalled so the first ReConnect gets in at once; ReConnect sets it again in
		/// finally, so at most one reconnect runs at a time and the others wait for it.
		/// </summary>
		AutoResetEvent ReconnectAutoResetEvent = new AutoResetEvent(true);
		// maximalni doba az se priojime, nez bude hlasena cyba
        int MaxWaitingForReconnectMS = 15000;

		/// <summary>
		/// Returns null in offline mode or when the answer can't be parsed, so callers must check
		/// for null.
		/// </summary>
		protected override XMLAnswer SendQueryIntermediate(XMLDataQuery query)
		{
			if (mOffLineMode)
				return null;

			mLastQuery = DateTime.Now;
			query.SessionID = mSessionID; // pri kazdem dotazu vkladame session ID wz automaticky
			query.Save();

			XMLAnswer ans = SendQuery(query);

			// pokud se jedna o dotaz, ktery sme nezavreli na pozadatvek u
			if (query.Type != QueryType.DropSession)
			{
				// byl udeln error, ktery signalitzuje ze session je ukocnem
				if (ans.Result == ResultError.SessionExpired || ans.Result == ResultError.NonauthorizedAccess)
				{
					// vynulovani session ID
					mSessionID = 0L;
					// zavolame reconnect
					if (ReConnect())
					{
						// ReConnect has replaced the cleared session ID, so the repeated query
						// must carry the new one and be saved again before it is sent.
						query.SessionID = mSessionID;
						query.Save();
						ans = SendQuery(query); // opakovani dotazu
					}
					else
					{
							// Reconnect failed, so the failed answer is returned after a pause.
							// This slows down a caller that retries straight away.
							Thread.Sleep(5000);
					}
				}
			}

            if (!ans.Parse())
            {
                Logs.Log(Logs.LogLevel.Warning, "Can't parse answer {0}", ans.QueryName);
                return null;
            }
			
			return ans;
		}

		public override bool ReConnect()
		{
			// On timeout it returns false without reconnecting and without calling Set, as it does
			// not hold the event; the reconnect still running sets it when it ends.
			if(!ReconnectAutoResetEvent.WaitOne(MaxWaitingForReconnectMS))
				return false;
			try
			{
				return base.ReConnect();
			}
			finally { ReconnectAutoResetEvent.Set(); }
		}

		public void Init(string address, System.Int16 port, string license, int reconnectTimeoutMs)
		{
			Init(address, port, license, null, true, true, reconnectTimeoutMs, false);
		}

		public void Init(string address, System.Int16 port, string license, int reconnectTimeoutMs, bool useDefaultProxy)
		{
			Init(address, port, license, null, true, true, reconnectTimeoutMs, useDefaultProxy);
		}

		public void Init(string address, System.Int16 port, string license, string proxy, bool bypassLocal, bool useDefCred, int reconnectTimeoutMs, bool useDefaultProxy = false)
		{
			// adresa Map Center serveru
			SetMapCenterAdress(address, port);

			if (!string.IsNullOrEmpty(proxy))
			{
				mUseProxy = true;
				mProxy = new WebProxy(proxy, bypassLocal);
				mProxy.UseDefaultCredentials = useDefCred;
			}

			// The default proxy flag wins over an explicit proxy string, because it sets mProxy
			// back to null after the WebProxy is built.
			if (useDefaultProxy)
			{
				mUseProxy = true;
				mProxy = null;
			}

			// nacteni licenci a test na spravnou structura
			LicenseKey lcng = new LicenseKey();
			// An invalid license throws here, before mLicence and the reconnect timeout are set
			// and before the base Init runs.
			if (!lcng.LoadXMLAndVeryfi(license, PublicKey.PubKey))
			{
				throw new Exception("License verification fail");
			}
			// zapamatuj si licenci
			mLicence = lcng.DocumentRootXML;
			
			// Zero or a negative value falls back to the 15000 ms default, the same as the field's
			// starting value.
			if (!(reconnectTimeoutMs > 0))
				MaxWaitingForReconnectMS = 15000;
			else
				MaxWaitingForReconnectMS = reconnectTimeoutMs;
			// je treba inicializovat chache a dalsi veci
			Init();
		}

		public override bool Connect(string adress, Int16 port, string license)
		{
			throw new NotImplementedException(@"Don't use Connect. After initialization connection is created automatically if needed.");
		}

		public override bool Connect(string adress, Int16 port, string license, bool useProxy)
		{
			throw new NotImplementedException(@"Don't use Connect. After initialization connection is created automatically if needed.");
		}

		public override bool Connect(string adress, Int16 port, string license, string proxy, bool bypassLocal, bool useDefCred)
		{
			throw new NotImplementedException(@"Don't use Connect. After initialization connection is created automatically if needed.");
		}

		public override bool Connect(string adress, Int16 port, string license, string proxy, bool bypassLocal)
		{
			throw new NotImplementedException(@"Don't use Connect. After initialization connection is created automatically if needed.");
		}

		public override void Disconnect()
		{
			throw new NotImplementedException(@"Don't use Disconnect. Use Dispose if you want release this object and close session.");
		}
		#endregion
	}
}
