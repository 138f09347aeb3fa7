/*
 * Runs request/response exchanges over a TCP stream as if it were a serial port. Connect here only
 * stores a TCPInfo; subclasses open _tcpClient and _netwstr and set fConnect, which SendArray and
 * Connected read. SendArray discards stale input, writes the request, then polls the stream and
 * passes the request and the reply so far to FindE until it reports a complete answer or AfteTime
 * runs out, repeating the whole write up to MaxRepeat times. A dropped link clears fConnect, so a
 * caller must Connect again. Ping runs the system ping tool and looks for a reply line.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Diagnostics;
using System.Threading;
using Logging;

namespace SerialTepl
{
	public class SerialTCP : SerialPortBase
	{
		protected TCPInfo		_ConnectInf;
		/// <summary>
		/// Opened by the subclasses' Connect; SendArray reads and writes it directly.
		/// </summary>
		protected NetworkStream	_netwstr;
		protected TcpClient		_tcpClient;
		protected TcpListener	_tcpserver;

		protected AsyncCallback dOnSend;

		protected ManualResetEvent ResetEventSend;
		protected IAsyncResult acksend;
		/// <summary>
		/// True only while a subclass-opened stream is believed usable; SendArray refuses to send
		/// while it is false.
		/// </summary>
		protected bool fConnect = false;

		public SerialTCP()
		{
			dOnSend= new AsyncCallback(ONSend);
			// начальное состояние - сигнальное
			ResetEventSend = new ManualResetEvent(true);
		}

		public override bool Connect(object ConInf)
		{
			// The exact type must match, so an object of a type derived from TCPInfo is rejected;
			// a null ConInf throws here.
			if(ConInf.GetType() == typeof(TCPInfo))
			{
				_ConnectInf = (TCPInfo)ConInf;
				return true;
			}
			return false;
		}
		public override bool Connected
		{
			get
			{
				return fConnect;
			}
		}
		protected void ONSend(System.IAsyncResult r)
		{
			try
			{
				_netwstr.EndWrite(acksend);
				ResetEventSend.Set();
			}
			catch(System.Exception)
			{
			}
		}
		/// <summary>
		/// Returns the reply bytes on success, and null when not connected, when no attempt got a
		/// complete reply, or when the link broke. An exception escaping the outer try returns an
		/// empty array instead.
		/// </summary>
		public override byte[] SendArray(byte[] OutBytes)
		{
			byte[] res = new byte[0];

			int NBytesRead;
			int nRepeat = 0;
			bool fTransOK = false;
			string InStr = "";
			string OutStr = "";
			int lres;

			int numberOfBytesRead = 0;
			TimeSpan span;

			// Replies are capped at 1024 bytes: the read loop stops at the end of this buffer.
			byte[] input = new byte[1024];

			if (fConnect)
			{
				// The request is kept as one char per byte so FindE can compare request and reply
				// as strings.
				for (int j = 0; j < OutBytes.Length; j++)
				{
					InStr += Convert.ToChar(OutBytes[j]);
				}
				bool bres = false;
				try
				{
					// Bytes left from an earlier exchange are dropped so they are not taken as
					// part of this reply.
					try
					{
						while (_netwstr.DataAvailable)  _netwstr.ReadByte();
					}
					catch { }
					do
					{
						bres = false;
						// Start of the window that the polling loop compares against AfteTime.
						LastTimeWrite = DateTime.Now;
						try
						{
						// A failed write sets bres, which skips reading for this attempt and, if
						// it is still set after the last attempt, clears fConnect.
						_netwstr.Write(OutBytes, 0, OutBytes.Length);
						}
						catch { bres = true; }
						if(InfoSendBytes != null)InfoSendBytes(OutBytes);

						NBytesRead = 0;
						// Counts attempts including the first, so a MaxRepeat of 1 means a single
						// try.
						nRepeat++;
						if(!bres)
						{
						OutStr = "";
						do
						{
							// read on the tcpstream bytes and format as text
							try
							{
								// Each poll first waits BefoTime ms; the loop below stops at the
								// buffer end or when nothing more is waiting.
								Thread.Sleep(BefoTime);
								numberOfBytesRead = 0;
								while (NBytesRead + numberOfBytesRead < input.Length && _netwstr.DataAvailable)
								{
									int m_bytesRead = _netwstr.ReadByte();
									input[NBytesRead + numberOfBytesRead] = Convert.ToByte(m_bytesRead);
									numberOfBytesRead++;
								}
								span = DateTime.Now - LastTimeWrite;
								// Rebuilt from the whole buffer, so FindE and InfoGetBytes always
								// see every byte since the write, not only this poll's bytes.
								OutStr="";
								for (int j = 0; j < NBytesRead + numberOfBytesRead; j++)
								{
									OutStr += Convert.ToChar(input[j]);
								}
								NBytesRead += numberOfBytesRead;
								lres = FindE(InStr, OutStr);
								fTransOK = lres == ErrorFindEnd.NoError;

							}
							catch (IOException)
							{
								span = DateTime.Now - LastTimeWrite;
								// stop the transaction
								fTransOK = false;
								// With the client still connected, an IOException is treated as no
								// answer yet and polling goes on until AfteTime.
								if(!_tcpClient.Connected)
								{
									fConnect = false;
									_netwstr.Close();
									return null;
								}
							}
							catch (Exception ex)
							{
								Logger.AddMessage(ex);
								return null;
							}
							if(OutStr.Length > 0 && InfoGetBytes != null)
							{
								System.Byte[] RetB = new System.Byte[OutStr.Length];
								for(int j = 0; j < OutStr.Length; j++)RetB[j] = Convert.ToByte(OutStr[j]);
								InfoGetBytes(RetB);
							}
						}while (!(fTransOK || span.TotalMilliseconds >= AfteTime));
					}
					else
						// тормоз
						Thread.Sleep(AfteTime);
						// посылка без пустого ответа должна сработать сразу
						// для этого отрицательные циклы быстро проходятся.
						if(OutStr.Length > 0)
						{
							// тормоз  - некоторым устройствам надо время подумать что отвечать
							Thread.Sleep(BefoTime - 3);
						}
					}while (nRepeat < MaxRepeat && !fTransOK);

					// NBytesRead is the total gathered over all polls of the successful attempt.
					if (fTransOK)
					{
						// transaction was successful
						res =new byte[NBytesRead];
						Array.Copy(input, res, res.Length);
						// the received bytes are returned
						return res;
					}
					// bres reflects only the last attempt.
					if(bres)
					{
						// потеря связи
						fConnect = false;
					}
					return null;
				}

				catch(Exception)
				{
					fConnect = false;
					_netwstr.Close();
					return res;
				}

			}
			else
			{
				return null;
			}
		}
		public override void Close()
		{
			// Only the stream is closed here; subclasses close _tcpClient themselves.
			if (_netwstr != null)
			{
				fConnect = false;
				_netwstr.Close();
			}
		}
		/// <summary>
		/// Accepts any configuration and changes nothing.
		/// </summary>
		public override bool SetConfig(object ConfigInfo)
		{
			return true;
		}
		public bool Ping(string adr)
		{
			// Anything that is not a host name or an IP address is rejected before it is passed to
			// the ping command.
			if(Uri.CheckHostName(adr) == UriHostNameType.Unknown)
			{
				return false;
			}
			using(Process cmd = new Process())
			{
				cmd.StartInfo.UseShellExecute = false;
				cmd.StartInfo.RedirectStandardOutput = true;

				// The address is the only argument, so ping uses its own default count; output is
				// read line by line until it ends.
				cmd.StartInfo.FileName = "ping";
				cmd.StartInfo.Arguments = adr;
				cmd.StartInfo.CreateNoWindow = true;

				cmd.Start();

			
				string s;
				do
				{
					s = cmd.StandardOutput.ReadLine();
					if(s != null)
					{
						// Success means a reply line, the only kind that carries the TTL; the first
						// line, which names the address, does not count.
						if(s.ToUpper().IndexOf("TTL=") >= 0)
						{
							cmd.WaitForExit();
							return true;
						}
					}
				}while(s != null);
				// Output ended with no reply line, so the host is reported unreachable.
				cmd.WaitForExit();
			
				return false;
			}
		}
		/// <summary>
		/// The TCPInfo last accepted by Connect, or null if none was.
		/// </summary>
		public override Object GetConfig()
		{
			return _ConnectInf;
		}

	}
}
