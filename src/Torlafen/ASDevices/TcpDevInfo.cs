/*
 * Adds a TCP connection to device state, with teardown and handover of that connection between
 * DevInfo objects.
 */
using System;
using System.Net.Sockets;
using Torlafen.DataTypes;
using Torlafen.SrvTools;

namespace Torlafen.ASDevices
{
	public class TcpDevInfo : DevInfo
	{
		public TcpClient TCPClient = null;

		public int ResetSMSCount = 0;
		public DateTime LastSMSTime = DateTime.Now;
		public bool LastIgnitionOn = false;

		public void Disconnect()
		{
			if (TCPClient != null)
			{
				// Each close step is tried separately with errors ignored; nulling TCPClient
				// afterwards makes repeated calls do nothing.
				try
				{
					TCPClient.Client.Shutdown(SocketShutdown.Both);
					TCPClient.GetStream().Close();
				}
				catch { }
				try
				{
					TCPClient.Close();
				}
				catch { }

				DisconnectedTime = DateTime.Now;
				TCPClient = null;
			}
		}

		public override void Copy(DevInfo fromObj)
		{
			base.Copy(fromObj);

			// The current connection is closed and replaced by the source's, whose field is
			// cleared so only one object owns the client.
			if (TCPClient != null)
			{
				//у старого TcpClient не перезаписываем, но закрываем
				try
				{
					TCPClient.GetStream().Close();
				}
				catch { }
				try
				{
					TCPClient.Close();
				}
				catch { }
			}
			TCPClient = ((TcpDevInfo)fromObj).TCPClient;
			((TcpDevInfo)fromObj).TCPClient = null; //обнуляем у временного объекта

			RemoteAddr = fromObj.RemoteAddr;
			RemotePort = fromObj.RemotePort;
		}
	}
}
