/*
 * Sends mail through a primary SMTP client. When a reserve port is set, a second client on the
 * same host takes over if the primary fails with a socket-level error. After a successful takeover
 * the two clients are swapped, so later sends go first to the one that worked. Init must run
 * before Send.
 */
using System;
using System.Net;
using System.Net.Mail;
using Torlafen.Utils.GlobalConfiguration.Connections;


namespace Torlafen.Kernel {
	public class MailSender {
		protected static MailSender MainInstance;
		protected static MailSender ReserveInstance;

		private SmtpClient Client;

		protected MailSender() {
		}

		public static void Init(ISMTPConfiguration config)
		{
			MainInstance = NewClient(AGS.Config.SMTPServer.Address, AGS.Config.SMTPServer.Port, AGS.Config.SMTPServer.Login, AGS.Config.SMTPServer.Password);
			// The port check uses the config argument, while the client settings come from
			// AGS.Config.SMTPServer. With equal ports ReserveInstance stays null, and every
			// SmtpException is rethrown.
			if (config.ReservePort != config.Port)
			{
				ReserveInstance = NewClient(AGS.Config.SMTPServer.Address, AGS.Config.SMTPServer.ReservePort, AGS.Config.SMTPServer.Login, AGS.Config.SMTPServer.Password);
			}
		}

		private static MailSender NewClient(string address, int port, string login, string password)
		{
			MailSender instance = new MailSender { Client = new SmtpClient(address, port) };
			System.Net.NetworkCredential basicCredential = new NetworkCredential(login, password);
			instance.Client.UseDefaultCredentials = false;
			instance.Client.Credentials = basicCredential;
			return instance;
		}

		public static void Send(MailMessage msg) {
			if (MainInstance == null)
				throw new Exception("Mail sender not initialized");

			try
			{
				MainInstance.SendMessage(msg);
			}
			catch (SmtpException e)
			{//change to reserve connection
				// Failover happens only for a connection failure, meaning a WebException wrapping
				// a SocketException. Any other SMTP error is rethrown. If the reserve send also
				// throws, that exception propagates and no swap takes place.
				if (ReserveInstance != null && e.InnerException is WebException && (e.InnerException as WebException).InnerException is System.Net.Sockets.SocketException)
				{
					ReserveInstance.SendMessage(msg);
					MailSender _backup = ReserveInstance;
					ReserveInstance = MainInstance;
					MainInstance = _backup;
				}
				else
				{
					throw;
				}
			}
		}

		private void SendMessage(MailMessage msg)
		{
			Client.Send(msg);
		}
	}
}
