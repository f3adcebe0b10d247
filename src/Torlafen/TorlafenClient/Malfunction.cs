/*
 * Polls a remote Malfunction.info file on a background thread loop and turns it into an in-memory
 * list of per-server messages. Each check deletes the local copy, downloads a fresh one over FTP,
 * parses its Error nodes and replaces the list. GetMessage reads the same list, so both sides take
 * mLocker. Download, load or parse failures are logged as warnings, and the thread keeps running.
 */
using System.Collections.Generic;
using FentaTo.Log;
using FentaTo.Threads;
using System;
using System.Xml;
using FentaTo.FTP;
using FentaTo;
using Torlafen.Utils;

namespace Torlafen.TorlafenClient
{
	//-----------------------------------------------------------------
	//   class
	//-----------------------------------------------------------------
	class MalfunctionMsg : ThreadBase
	{
		/// <summary>
		/// Starts at construction time, so the first loop pass after Init runs a check at once.
		/// </summary>
		private DateTime	mNextCheck = DateTime.Now;
		private	FTPclient	mFtp = new FTPclient("ftp://ftp.example", "FTP_USER", "FTP_PASSWORD");

		private object						mLocker = new object();
		private List<MalfunctionInfo>		mErrors = new List<MalfunctionInfo>();

		//---------------------------------------------------------------------------
		public MalfunctionMsg()
		{
		}
		//-------------------------------------------------------------------------
		public override void Init()
		{
			base.Init();
			SetSleepTimeMS(200);
		}
		//---------------------------------------------------------------------------
		protected override void LoopOperations()
		{
			base.LoopOperations();
			if (DateTime.Now > mNextCheck)
			{
				CheckForMessages();
				// Advances from the previous slot, not from now. If a 10:20 check runs at 10:45,
				// the next slot is 10:40, which has already passed, so another check runs on the
				// next pass.
				mNextCheck = mNextCheck.AddMinutes(20);
			}
		}
		//---------------------------------------------------------------------------
		private void CheckForMessages()
		{
			try
			{
				String	statup = System.Windows.Forms.Application.StartupPath;
				if (System.IO.File.Exists(statup + "\\Malfunction.info"))
				{
					try
					{
						// A failed delete is ignored, and the download step then decides the
						// outcome.
						System.IO.File.Delete(statup + "\\Malfunction.info");
					}
					catch{}
				}

				if (!mFtp.Download("Malfunction.info", statup + "\\Malfunction.info", true))
				{
					Logs.Log(Logs.LogLevel.Warning, "Can't download Malfunction.info");
					return;
				}
				XMLDocSupport doc = new XMLDocSupport("Malfunction");
				if (!doc.LoadFromFile(statup + "\\Malfunction.info"))
				{
					Logs.Log(Logs.LogLevel.Warning, "Can't load Malfunction.info");
					return;
				}

				lock (mLocker)
				{
					// Clearing and refilling under the lock means GetMessage never sees a
					// half-built list. If parsing throws midway, though, the list keeps only the
					// entries read before the error.
					mErrors.Clear();
					foreach (XmlNode node in doc.SelectNodes("/Errors/Error"))
					{
						XMLDocSupport error = new XMLDocSupport("Error");
						// Each Error node is loaded into its own document so that root-relative
						// paths such as /SerwerDNS resolve within that node.
						error.LoadXML(node.OuterXml);
						MalfunctionInfo mi = new MalfunctionInfo();
						mi.SerwerDNS = error.GetValue("/SerwerDNS");
						mi.SerwerIP = error.GetValue("/SerwerIP");
						// Stored already decrypted, so readers of Message get the usable text.
						mi.Message = PsswdSupport.Decrypt( error.GetValue("/Message"), true );
						mi.Priority = (MessagePriority)error.GetInt("/Priority");
						mi.ValidityTime = error.GetDateTime("/ValidityTime");
						mErrors.Add(mi);
					}
				}
			}
			catch(Exception exc)
			{
				Logs.Log(Logs.LogLevel.Warning, exc);
			}
		}
		//---------------------------------------------------------------------------
		public MalfunctionInfo GetMessage(String serwer, MessagePriority prior)
		{
			lock (mLocker)
			{
				// Gives back the first entry in file order whose IP or DNS name equals serwer,
				// with the exact priority and a validity time still in the future. Otherwise it
				// returns null.
				foreach (MalfunctionInfo mi in mErrors)
					if (mi.SerwerIP == serwer || mi.SerwerDNS == serwer)
						if (mi.Priority == prior && mi.ValidityTime > DateTime.Now)
							return mi;
				return null;
			}
		}
	}
	//-----------------------------------------------------------------
	//   class
	//-----------------------------------------------------------------
	class MalfunctionInfo
	{
		private MessagePriority	mPiority;
		/// <summary>
		/// Not read or set in this class.
		/// </summary>
		private bool			mShowed = false;
		private String			mSerwerDNS = "";
		private String			mSerwerIP = "";
		private String			mMessage = "";
		/// <summary>
		/// With this default, an entry that is never given a validity time can never pass
		/// GetMessage's future-time test.
		/// </summary>
		private DateTime		mValidityTime = DateTime.MinValue;

		//---------------------------------------------------------------------------
		public MalfunctionInfo()
		{
		}
		//---------------------------------------------------------------------------
		public String SerwerDNS
		{
			get { return mSerwerDNS; }
			set { mSerwerDNS = value; }
		}
		//---------------------------------------------------------------------------
		public String SerwerIP
		{
			get { return mSerwerIP; }
			set { mSerwerIP = value; }
		}
		//---------------------------------------------------------------------------
		public String Message
		{
			get { return mMessage; }
			set { mMessage = value; }
		}
		//---------------------------------------------------------------------------
		public MessagePriority Priority
		{
			get { return mPiority; }
			set { mPiority = value; }
		}
		//---------------------------------------------------------------------------
		public DateTime ValidityTime
		{
			get { return mValidityTime; }
			set { mValidityTime = value; }
		}
		//---------------------------------------------------------------------------
		public bool Showed
		{
			get { return mShowed; }
			set { mShowed = value; }
		}
	}
}
