/*
 * Talks to a device in two ways: UDP broadcasts that set its network and serial settings, and a
 * TCP session into which text commands are written. Connect first sets the default 9600 speed by
 * broadcast, opens a TCP session only to send a BEGIN_TRANSIT line and look for BEGIN_TRANSIT_OK,
 * then broadcasts the requested speed and reconnects; only that last connection makes Connected
 * true. Close reverses this: it restores 9600, reconnects to write END_TRANSIT, then releases the
 * session and the UDP socket. Fixed sleeps, mostly 10 s, sit between the steps, so Connect and
 * Close each block for tens of seconds.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using Logging;
using System.Timers;


namespace SerialTepl
{
	public class SerialTCPMindClient : SerialTCPClient
	{
		const string END_TRANSIT = "END_TRANSIT\r";
		const string TRANSIT_OK = "BEGIN_TRANSIT_OK\r\n";
		/// <summary>
		/// Length of TRANSIT_OK (16 letters plus \r\n), and so the shortest read that can contain
		/// it.
		/// </summary>
		const int TRANSIT_OK_LENGTH = 18;
		const string EMPTY = "\r\n";
		/// <summary>
		/// Filled in by Connect with mindInfo.CAN - 1, so a CAN of 3 gives "BEGIN_TRANSIT_2\r".
		/// </summary>
		string BEGIN_TRANSIT_N = "BEGIN_TRANSIT_{0}\r";
		/// <summary>
		/// Empty until Connect formats it, so log lines written before that end with nothing after
		/// "for".
		/// </summary>
		string BEGIN_TRANSIT_X = String.Empty;
		MindInfo mindInfo = null;
		int defaultMindSpeed = 9600; // default mind speed
		int defaultLocalPort = 5001; // default local port
		int defaultMindPort = 1460; // default mind port
		UdpClient udpClient = null;
		/// <summary>
		/// Settings frames go to every host on the local network, not to the device's own address.
		/// </summary>
		IPAddress broadcastIP = IPAddress.Parse("255.255.255.255");
		int testConnectInterval = 180000; // timeout 3 min
		System.Timers.Timer timer_connect = null;
		System.Timers.ElapsedEventHandler timer_connect_handler = null;

		public SerialTCPMindClient()
		{
		}
		/// <summary>
		/// Builds the 49-byte settings frame: "SETT", six MAC bytes, work mode, IP, net mask,
		/// gateway, fixed mode bytes, the local UDP address, fixed port bytes, baud code, data
		/// bits, parity, stop bit and timing bytes. Returns null when mindInfo is null or when any
		/// part fails to parse.
		/// </summary>
		private byte[] BuildMessage(MindInfo mindInfo, int Speed)
		{
			if (mindInfo != null)
			{
				try
				{
				byte[] message = new byte[49];
				message[0] = (byte)'S';
				message[1] = (byte)'E';
				message[2] = (byte)'T';
				message[3] = (byte)'T';
				string sMac = mindInfo.MAC.ToString();
				// The MAC text must split on ':' into six hex pairs; fewer parts throw
				// IndexOutOfRangeException and a non-hex part throws FormatException, both caught
				// below.
				string[] bMac = sMac.Split(':');
				message[4] = Convert.ToByte(bMac[0],16);// ~ 3E - mac3
				message[5] = Convert.ToByte(bMac[1],16);// ~ 02 - mac4
				message[6] = Convert.ToByte(bMac[2],16);// ~ 3C - mac5
				message[7] = Convert.ToByte(bMac[3],16);// ~ 00 - mac6
				message[8] = Convert.ToByte(bMac[4],16);// ~ 50 - mac1
				message[9] = Convert.ToByte(bMac[5],16);// ~ 50 - mac2

				message[10] = mindInfo.Workmode;

				//IPs
				//norm
				string mip = mindInfo.IP.ToString();
				// Each address is rebuilt from dotted decimal text, so it must be IPv4; other text
				// fails the split or Convert.ToByte and makes the frame null.
				string[] bIp = mip.Split('.');
				message[11] = Convert.ToByte(bIp[0]); // ~ c0 - ip1
				message[12] = Convert.ToByte(bIp[1]); // ~ a8 - ip2
				message[13] = Convert.ToByte(bIp[2]); // ~ 00 - ip3
				message[14] = Convert.ToByte(bIp[3]); // ~ 00 - ip4
				string mnetm = mindInfo.NetMask.ToString();
				string[] bNetMask = mnetm.Split('.');
				message[15] = Convert.ToByte(bNetMask[0]); // ~ c0 - nm1
				message[16] = Convert.ToByte(bNetMask[1]); // ~ a8 - nm2 fl_dhcp|ip_origin
				message[17] = Convert.ToByte(bNetMask[2]); // ~ ff - nm3
				message[18] = Convert.ToByte(bNetMask[3]); // ~ e6 - nm4 

				string mgate = mindInfo.Gateway.ToString();
				string[] bGateway = mgate.Split('.');
				message[19] = Convert.ToByte(bGateway[0]); // ~ 04 - gt1
				message[20] = Convert.ToByte(bGateway[1]); // ~ 05 - gt2
				message[21] = Convert.ToByte(bGateway[2]); // ~ 02 - gt3
				message[22] = Convert.ToByte(bGateway[3]); // ~ 09 - gt4 

				//Peer-to-peer auto modes [tcp_cli|tcp_srv|udp]
				message[23] =  5; // ~ 00
				message[24] =  180; // ~ 00

				// Connect binds the UDP socket by port only, to any local address, so this usually
				// stays 0.0.0.0.
				string mlip = "0.0.0.0";
				if(udpClient != null)
				{
					if(udpClient.Client.LocalEndPoint != null)
					{
						mlip = ((IPEndPoint)udpClient.Client.LocalEndPoint).Address.ToString();
					}
				}

				string[] bLocalIp = mlip.Split('.');
				message[25] = Convert.ToByte(bLocalIp[0]); // ~ 00 - lip1
				message[26] = Convert.ToByte(bLocalIp[1]); // ~ 00 - lip2
				message[27] = Convert.ToByte(bLocalIp[2]); // ~ 00 - lip3
				message[28] = Convert.ToByte(bLocalIp[3]); // ~ 00 - lip4

				//Suppose the port is random remote  in the next time.
				message[29] =  19; // ~ 00
				message[30] =  137; // ~ 00 

				//Baudrate*
				byte baudrate = 244;

				// Speeds outside the five listed keep 244, the code for 9600; 38400, for example,
				// is sent as 244.
				switch (Speed) 
				{
					case 1200: baudrate = 160; break;
					case 2400: baudrate = 208; break;
					case 4800: baudrate = 232; break;
					case 9600: baudrate = 244; break;
					case 19200: baudrate = 250; break;
				}
				message[31] =  baudrate; // ~ 244 bps 9600

				message[32] =  mindInfo.Databit;
	
				// 0 unless the parity is Even (1) or Odd (2); any other EParity value sends 0.
				byte parity=0;
				if (EParity.Even == mindInfo.Parity) 
				{
					parity = 1;
				}
				if (EParity.Odd == mindInfo.Parity) 
				{
					parity = 2;
				}
				message[33] =  parity; // none*

				//Stopbit* 
				message[34] = 1; // 1

				//BYTETIME* 
				message[35] =  0;// 0
				message[36] =  0;// 0 
				message[37] =  0;// 0 
				message[38] =  0;// 0 
				message[39] =  0;// 0 
				message[40] =  10;// 10  

				//PACKTIME
				message[41] =  0;// 0 
				message[42] =  0;// 0 
				message[43] =  1;// 1
				message[44] =  4;// 4 

				//GAPTIME 
				message[45] =  5;// 5
				message[46] =  0;// 0 
				message[47] =  0;// 0 
				message[48] =  0;// 0

				string str = String.Empty;
				foreach(byte sb in message)str += sb.ToString("X") + " ";
				Logger.AddMessage("[SerialTCPMindClient][BuildMessage] " + str);

				return message;
				}
				catch(Exception er)
				{
					Logger.AddMessage(er);
					return null;
				}
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Broadcasts the settings frame to port 1460 and takes any datagram of 50 bytes or more as
		/// the answer, without checking who sent it; if none arrives, the frame is sent and awaited
		/// once more. Returns false for a null mindInfo, a speed of 0 or less, no UDP socket, a
		/// frame that failed to build, or no answer after the second try.
		/// </summary>
		private bool SendSpeed(int speedRS232)
		{
			try
			{
			if (mindInfo != null)
			{
				if (speedRS232>0)
				{
					try
					{
						byte[] messageA  = BuildMessage(mindInfo, speedRS232);
						if (messageA!=null)
						{
							if(udpClient != null)
							{
								//send udp message
								IPEndPoint endPoint = new IPEndPoint(broadcastIP, defaultMindPort);
								try
								{
									// A failed send is only logged; the receive is still
									// attempted.
									udpClient.Send(messageA, messageA.Length, endPoint);
								}
								catch(System.IO.IOException ioex_1)
								{
								}
								catch(Exception ex_1)
								{
									Logger.AddMessage(ex_1);
								}
								//recv answer
								try
								{
									IPEndPoint serverEndPoint = null;
									// Receive blocks for up to the 10 s timeout set in Connect; a
									// timeout leaves no answer and the frame is sent once more.
									byte[] resultA = null;
									try
									{
										resultA = udpClient.Receive(ref serverEndPoint);
									}
									catch(SocketException)
									{
									}
									if(resultA != null) 
									{
										if(serverEndPoint != null) 
										{
											if(resultA.Length >= 50) 
											{
												string str = String.Empty;
												foreach(byte sb in resultA)str += sb.ToString("X") + " ";
												Logger.AddMessage("[BuildMessage][SendSpeed] recieved " + str);
												return true;
											}
										}
									}
									// try again
									//send
									try
									{
										// Second and last try.
										udpClient.Send(messageA, messageA.Length, endPoint);
									}
									catch(System.IO.IOException ioex_1)
									{
									}
									catch(Exception ex_1)
									{
										Logger.AddMessage(ex_1);
									}
									//recv answer
									resultA = udpClient.Receive(ref serverEndPoint);
									// The second Receive has no catch of its own: its timeout goes
									// to the outer catch, which is empty, and the method falls
									// through to false.
									if(resultA != null) 
									{
										if(serverEndPoint != null) 
										{
											if(resultA.Length >= 50) 
											{
												string str = String.Empty;
												foreach(byte sb in resultA)str += sb.ToString("X") + " ";
												Logger.AddMessage("[BuildMessage][SendSpeed] recieved " + str);
												return true;
											}
										}
									}
								}
								catch(System.IO.IOException ioex_1)
								{
								}
								catch(Exception ex_1)
								{
								}
							}
						}
					}
					catch
					{
						return false;
					}
				}
			}
					return false;
			}
			catch(Exception er)
			{
				Logger.AddMessage(er);
				return false;
			}
		}
		public override bool Connect(object ConInf)
		{
			Logger.AddMessage("[SerialTCPMindClient][Connect]++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
			// Cleared first so Connected reads false for the whole handshake.
			fConnect = false;

			try
			{
				// An earlier socket is released so port 5001 can be bound again.
				if(udpClient != null)
				{
					try
					{
						udpClient.Close();
						udpClient = null;
					}
					finally
					{
						udpClient = null;
					}
				}
				// If port 5001 cannot be bound, the error is only logged and udpClient stays null,
				// so every SendSpeed call returns false.
				udpClient = new UdpClient(defaultLocalPort);
				if(udpClient != null)
				{
					// Bounds each Receive in SendSpeed to 10 s.
					udpClient.Client.ReceiveTimeout = 10000;
				}
			}
			catch(Exception er)
			{
				Logger.AddMessage(er);
			}


			// ConInf must be a MindInfo; another type throws InvalidCastException, which this
			// method does not catch.
			mindInfo = (MindInfo)ConInf;
			if (mindInfo != null)
			{
				if(SendSpeed(defaultMindSpeed))
				{
					Logger.AddMessage(@"[SerialTCPMindClient][Connect] SUCCESS SendSpeed to " + defaultMindSpeed.ToString() + " for " + BEGIN_TRANSIT_X);
					// Any earlier session is closed before reconnecting, and the 10 s sleep gives
					// the device time after the speed change.
					base.Close();
					Thread.Sleep(10000);
					BEGIN_TRANSIT_X = String.Format(BEGIN_TRANSIT_N, mindInfo.CAN - 1);
					TCPInfo tcpInf = new TCPInfo(mindInfo.IPEnd, true);
					Logger.AddMessage(@"[SerialTCPMindClient][Connect][TCPInfo.IPAdr] " + tcpInf.IPAdr.ToString());
					Logger.AddMessage(@"[SerialTCPMindClient][Connect][TCPInfo.nPort] " + tcpInf.nPort.ToString());
					Logger.AddMessage(@"[SerialTCPMindClient][Connect][TCPInfo.ServerMode] " + tcpInf.ServerMode.ToString());
					// This is SerialTCPClient.Connect, which sets a 200 ms ReceiveTimeout on the
					// new session.
					if(base.Connect(tcpInf))
					{
						Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + " 1 base connected for " + BEGIN_TRANSIT_X);
						// This session only carries the handshake: Connected waits for the final reconnect.
						fConnect = false;
						bool fResult = false;
						try
						{
							// An empty line goes first, then after 1 s the BEGIN_TRANSIT_X line; 3
							// s later a single Read collects the answer.
							byte[] message = System.Text.Encoding.ASCII.GetBytes(EMPTY);
							_netwstr.Write(message, 0, message.Length);
							Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + "  EMPTY sended for " + BEGIN_TRANSIT_X);
							Thread.Sleep(1000);
							message = System.Text.Encoding.ASCII.GetBytes(BEGIN_TRANSIT_X);
							_netwstr.Write(message, 0, message.Length);
							Logger.AddMessage(String.Format(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + "  {0} sended", BEGIN_TRANSIT_X));
							Thread.Sleep(3000);
							byte[] resultbuffer = new byte[1024];
							int numberOfBytesRead = 0;
							try
							{
								// With the 200 ms timeout, a Read that finds nothing throws
								// IOException, swallowed here, leaving numberOfBytesRead at 0.
								numberOfBytesRead = _netwstr.Read(resultbuffer, 0, resultbuffer.Length);
							}
							catch(System.IO.IOException ioex_1)
							{
							}
							catch(Exception ex_1)
							{
								Logger.AddMessage(ex_1);
							}
							if(numberOfBytesRead > 0)
							{
								// Reads shorter than 18 bytes are only logged; a longer read is
								// accepted if TRANSIT_OK appears anywhere in it.
								if(numberOfBytesRead >= TRANSIT_OK_LENGTH)
								{
									byte[] b_result = new byte[numberOfBytesRead];
									for(int i=0; i<numberOfBytesRead; i++)
									{
										b_result[i] = resultbuffer[i];
									}
									string s_result = System.Text.Encoding.ASCII.GetString(b_result);
									int index_result = s_result.IndexOf(TRANSIT_OK);
									if(index_result >= 0)
									{
										fResult = true;
									}
									else
									{
										Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + "  invalid first answer for " + BEGIN_TRANSIT_X);
									}
								}
								Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + "  first numberOfBytesRead = " + numberOfBytesRead.ToString() + " for " + BEGIN_TRANSIT_X);
								string str = String.Empty;
								for(int i=0; i<numberOfBytesRead; i++)
								{
									str += resultbuffer[i].ToString("X") + " ";
								}
								Logger.AddMessage(str);
							}
							else
							{
								Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + "  first read 0 for " + BEGIN_TRANSIT_X);
								// Nothing came back, so the code waits 10 s and tries exactly one
								// more Read with the same checks.
								Thread.Sleep(10000);
								//recv answer
								numberOfBytesRead = 0;
								try
								{
									numberOfBytesRead = _netwstr.Read(resultbuffer, 0, resultbuffer.Length);
								}
								catch(System.IO.IOException ioex_1)
								{
								}
								catch(Exception ex_1)
								{
									Logger.AddMessage(ex_1);
								}
								if(numberOfBytesRead > 0)
								{
									if(numberOfBytesRead >= TRANSIT_OK_LENGTH)
									{
										byte[] b_result = new byte[numberOfBytesRead];
										for(int i=0; i<numberOfBytesRead; i++)
										{
											b_result[i] = resultbuffer[i];
										}
										string s_result = System.Text.Encoding.ASCII.GetString(b_result);
										int index_result = s_result.IndexOf(TRANSIT_OK);
										if(index_result >= 0)
										{
											fResult = true;
										}
										else
										{
											Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + "  second first answer for " + BEGIN_TRANSIT_X);
										}
									}
									Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + "  second numberOfBytesRead = " + numberOfBytesRead.ToString() + " for " + BEGIN_TRANSIT_X);
									string str = String.Empty;
									for(int i=0; i<numberOfBytesRead; i++)
									{
										str += resultbuffer[i].ToString("X") + " ";
									}
									Logger.AddMessage(str);
								}
								else
								{
									Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + "  second read 0 for " + BEGIN_TRANSIT_X);
								}
							}
							// Only after BEGIN_TRANSIT_OK is the requested speed broadcast, the
							// handshake session closed and, 10 s later, a new session opened.
							if(fResult)
							{
								Logger.AddMessage(@"[SerialTCPMindClient][Connect] connected for " + BEGIN_TRANSIT_X);
								Thread.Sleep(10000);
								// BuildMessage sends speeds it does not list with the 9600 code.
								if(SendSpeed(mindInfo.Speed))
								{
									Logger.AddMessage(@"[SerialTCPMindClient][Connect] SUCCESS SendSpeed to " + mindInfo.Speed.ToString() + " for " + BEGIN_TRANSIT_X);
									base.Close();
									Thread.Sleep(10000);
									// Only this reconnect sets Connected, and with it the result.
									if(base.Connect(tcpInf))
									{
										Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + " 2 base connected for " + BEGIN_TRANSIT_X);
										fConnect = true;
									}
								}
								else
								{
									Logger.AddMessage(@"[SerialTCPMindClient][Connect] FAILED SendSpeed to " + mindInfo.Speed.ToString() + " for " + BEGIN_TRANSIT_X);
								}
							}
							// True only when the handshake, the speed change and the reconnect all
							// worked.
							return fConnect;
						}
						catch(Exception er)
						{
							Logger.AddMessage(er);
							return false;
						}
					}
					else
					{
						// SendSpeed succeeded but no session opened; the method still returns
						// false.
						Logger.AddMessage(@"[SerialTCPMindClient][Connect] " + this.GetHashCode().ToString() + "  base NOT connected for " + BEGIN_TRANSIT_X);
					}
				}
				else
				{
					Logger.AddMessage(@"[SerialTCPMindClient][Connect] FAILED SendSpeed to " + defaultMindSpeed.ToString() + " for " + BEGIN_TRANSIT_X);
				}
			}
			// Every path that did not reach the final reconnect ends here or earlier with false.
			return false;
		}
		/// <summary>
		/// Restores 9600 by broadcast, trying twice 10 s apart, then reconnects to write an empty
		/// line and END_TRANSIT, and finally closes the session and the UDP socket. Errors are
		/// logged and never thrown, and the normal path sleeps at least 30 s.
		/// </summary>
		public override void Close()
		{
			try
			{
				// The data session is closed before the speed is reset.
				base.Close();
				Thread.Sleep(10000);
				if(SendSpeed(defaultMindSpeed))
				{
					Logger.AddMessage(@"[SerialTCPMindClient][Close] SUCCESS 1 SendSpeed to " + defaultMindSpeed.ToString() + " for " + BEGIN_TRANSIT_X);
				}
				else
				{
					Logger.AddMessage(@"[SerialTCPMindClient][Close] FAILED 1 SendSpeed to " + defaultMindSpeed.ToString() + " for " + BEGIN_TRANSIT_X);
					Thread.Sleep(10000);
					if(SendSpeed(defaultMindSpeed))
					{
						Logger.AddMessage(@"[SerialTCPMindClient][Close] SUCCESS 2 SendSpeed to " + defaultMindSpeed.ToString() + " for " + BEGIN_TRANSIT_X);
					}
					else
					{
						Logger.AddMessage(@"[SerialTCPMindClient][Close] FAILED 2 SendSpeed to " + defaultMindSpeed.ToString() + " for " + BEGIN_TRANSIT_X);
					}
				}
				Thread.Sleep(10000);
				// A null mindInfo, as when Connect never ran, throws here; the outer catch logs it
				// and the cleanup below still runs.
				TCPInfo tcpInf = new TCPInfo(mindInfo.IPEnd, true);
				Logger.AddMessage(@"[SerialTCPMindClient][Close][TCPInfo.IPAdr] " + tcpInf.IPAdr.ToString());
				Logger.AddMessage(@"[SerialTCPMindClient][Close][TCPInfo.nPort] " + tcpInf.nPort.ToString());
				Logger.AddMessage(@"[SerialTCPMindClient][Close][TCPInfo.ServerMode] " + tcpInf.ServerMode.ToString());
				if(base.Connect(tcpInf))
				{
					try
					{
						// END_TRANSIT is written on a fresh session after an empty line; no answer
						// is read.
						byte[] message = System.Text.Encoding.ASCII.GetBytes(EMPTY);
						_netwstr.Write(message, 0, message.Length);
						Logger.AddMessage(@"[SerialTCPMindClient][Close] " + this.GetHashCode().ToString() + " 2 EMPTY sended for " + BEGIN_TRANSIT_X);
						message = System.Text.Encoding.ASCII.GetBytes(END_TRANSIT);
						_netwstr.Write(message, 0, message.Length);
						Logger.AddMessage(@"[SerialTCPMindClient][Close] " + this.GetHashCode().ToString() + " 2 END_TRANSIT sended for " + BEGIN_TRANSIT_X);
					}
					catch(Exception er)
					{
						Logger.AddMessage(er);
					}
				}
				else
				{
					Logger.AddMessage(@"[SerialTCPMindClient][Close] " + this.GetHashCode().ToString() + "  base NOT connected for " + BEGIN_TRANSIT_X);
				}
			}
			catch(Exception er)
			{
				Logger.AddMessage(er);
			}
			// Cleared whatever happened above.
			fConnect = false;

			if(udpClient != null)
			{
				try
				{
					udpClient.Close();
					udpClient = null;
				}
				finally
				{
					udpClient = null;
				}
			}

			// Closes the session opened for END_TRANSIT.
			base.Close();
			Thread.Sleep(10000);
			Logger.AddMessage(@"[SerialTCPMindClient][Close]--------------------------------------------------------------------");
		}
		/// <summary>
		/// Accepts any configuration; the speed changes only through Connect.
		/// </summary>
		public override bool SetConfig(object ConfigInfo)
		{
			return true;
		}
		/// <summary>
		/// Every testConnectInterval ms (180000, so 3 min) OnTimedConnectEvent runs; AutoReset
		/// repeats it until StopTimerConnect.
		/// </summary>
		private void StartTimerConnect()
		{
			try
			{
				timer_connect = new System.Timers.Timer(testConnectInterval);
				timer_connect_handler = new ElapsedEventHandler(OnTimedConnectEvent);
				timer_connect.Elapsed += timer_connect_handler;
				timer_connect.AutoReset = true;
				timer_connect.Enabled = true;
			}
			catch
			{
			}
		}
		/// <summary>
		/// Stops the timer and detaches the handler before disposing, so no further ticks reach
		/// OnTimedConnectEvent.
		/// </summary>
		private void StopTimerConnect()
		{
			try
			{
				if(timer_connect != null)
				{
					timer_connect.Stop();
					if(timer_connect_handler != null)
					{
						timer_connect.Elapsed -= timer_connect_handler;
					}
					timer_connect.Dispose();
					timer_connect = null;
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Runs on a timer thread and rewrites BEGIN_TRANSIT_X to the current stream; a null or
		/// closed stream throws, which is swallowed.
		/// </summary>
		private void OnTimedConnectEvent(Object source, ElapsedEventArgs e)
		{
			try
			{
				byte[] message = System.Text.Encoding.ASCII.GetBytes(BEGIN_TRANSIT_X);
				_netwstr.Write(message, 0, message.Length);
			}
			catch
			{
			}
		}
	}
}
