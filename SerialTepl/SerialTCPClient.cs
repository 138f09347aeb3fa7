/*
 * Opens an outgoing TCP connection to the endpoint in a TCPInfo and hands its stream to the base
 * class, setting the connected flag SendArray needs. Reads on the stream time out after 200 ms,
 * and Close shuts both the stream and the client.
 */
using System;
using System.Net.Sockets;
using Logging;

namespace SerialTepl
{
	public class SerialTCPClient : SerialTCP
	{
		public SerialTCPClient()
		{
		}
		public override bool Connect(object ConInf)
		{
			if(base.Connect(ConInf))
			{
				try
				{
					// A client left from an earlier Connect is closed before it is replaced.
					if(_tcpClient != null) _tcpClient.Close();
					_tcpClient = new TcpClient();
					_tcpClient.ReceiveTimeout = 200;
					_tcpClient.Connect(_ConnectInf.IPEnd);
					_netwstr = _tcpClient.GetStream();
					fConnect = true;
					return true;
				}
				catch(Exception er)
				{
					Logger.AddMessage(er);
					_tcpClient.Close();
					fConnect = false;
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		public override void Close()
		{
			try
			{
				base.Close();
				// Exceptions, such as a null _tcpClient when Connect never ran, are swallowed.
				_tcpClient.Close();
			}
			catch { }
		}

	}
}
