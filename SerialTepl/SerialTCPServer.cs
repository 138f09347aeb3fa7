/*
 * Accepts one incoming TCP connection on the endpoint in a TCPInfo and uses it as the data link.
 * Connect listens, waits once, takes a pending client if one is queued, and stops listening either
 * way, so a peer that connects later needs another Connect.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using Logging;


namespace SerialTepl
{
	public class SerialTCPServer : SerialTCP
	{
		int TimeOutdoConnect = 5000;

		public SerialTCPServer() : base()
		{
		}
		public override bool Connect(object ConInf)
		{
			if(base.Connect(ConInf))
			{
				try
				{
					_tcpserver = new TcpListener(_ConnectInf.IPEnd);
					_tcpserver.Start();
					// A single check after the 5000 ms wait: if no peer is queued by then, Connect
					// returns false.
					Thread.Sleep(TimeOutdoConnect);
					if(_tcpserver.Pending())
					{
						_tcpClient = _tcpserver.AcceptTcpClient();
						// Reads on the accepted stream time out after AfteTime ms.
						_tcpClient.ReceiveTimeout = AfteTime;
						_netwstr = _tcpClient.GetStream();
						fConnect = true;
					}
					else
					{
						fConnect = false;
					}
					try
					{
						_tcpserver.Stop();
					}
					catch{}
					return fConnect;
				}
				catch(Exception)
				{
					fConnect = false;
					return false;
				}
			}
			return false;
		}
	}
}
