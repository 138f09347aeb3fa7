/*
 * Drives a device over two TCP links: the inherited one carries serial data, and a second
 * SerialTCPClient, tcpClient, carries command frames. Connect opens the command link, then the
 * data link, then sends three command frames in order, each needing a reply that FindEndMoxa
 * accepts; a missing reply closes both links and fails. MoxaBaude turns a baud rate into the
 * one-byte code those frames carry, and SetConfig resends command frames with a new speed code.
 * The DTR, RTS, RX, TX, FCTS and FRTS properties only keep 0 or 1 in their fields; none of the
 * frames built here reads them.
 */
using System;
using System.Net.Sockets;


namespace SerialTepl
{
	public struct Baude
	{
		public int  Speed;
		public byte MoxaParam;
		public Baude(int speed, byte param)
		{
			Speed = speed;
			MoxaParam = param;
		}
	}
	public class MoxaBaude
	{
		/// <summary>
		/// Codes 12 and 13 are absent, but lookup goes by Speed rather than by index, so the gap
		/// has no effect.
		/// </summary>
		public static Baude [] BaudeRate = 
			new Baude [] 
			{
				new Baude(300,0),
				new Baude(600,1),
				new Baude(1200,2),
				new Baude(2400,3),
				new Baude(4800,4),
				new Baude(7200,5),
				new Baude(9600,6),
				new Baude(19200,7),
				new Baude(38400,8),
				new Baude(57600,9),
				new Baude(115200,10),
				new Baude(230400,11),

				new Baude(150,14),
				new Baude(134,15),
				new Baude(110,16),
				new Baude(75 ,17),
				new Baude(50 ,18)
			};
		/// <summary>
		/// Linear search by exact speed; an unlisted rate, such as 14400, gets 19.
		/// </summary>
		public static byte GetBaude(int speed)
		{
			foreach(Baude b in BaudeRate)
				if(b.Speed == speed) return b.MoxaParam;
			return 19;
		}
	}
	public class SerialTCPClientMoxa : SerialTCPClient
	{
		/// <summary>
		/// Command link, separate from the inherited stream that carries the data.
		/// </summary>
		private SerialTCPClient tcpClient;
		private byte fDTR = 0;
		private byte fRTS = 0;
		private byte fRX  = 1;
		private byte fTX  = 1;
		private byte fFlowCTS = 0;
		private byte fFlowRTS = 0;


		public SerialTCPClientMoxa() : 
			base()
		{
			tcpClient = new SerialTCPClient();
			tcpClient.MaxRepeat = 1;
		}
		public override bool Connect(object ConInf)
		{
			// A fresh command client on every Connect, with FindEndMoxa as its reply test so
			// SendArray stops as soon as a command is answered.
			tcpClient = new SerialTCPClient();
			tcpClient.FindE = new FindEnd(FindEndMoxa);
			// ConInf must be a TCPInfoMoxa; any other type throws InvalidCastException here.
			if(tcpClient.Connect(((TCPInfoMoxa)ConInf).GetTCPInfoCommand))
			{
				if(!base.Connect(((TCPInfoMoxa)ConInf).GetTCPInfoClient))
				{
					tcpClient.Close();
					return false;
				}
				// Byte 0 is the command, byte 1 the count of bytes after it, byte 2 the speed
				// code, byte 3 is 3, bytes 4 to 9 are zero, then the machine name one byte per
				// char. For a 6-char name the frame is 16 bytes and byte 1 is 14.
				byte [] str =new byte[10 + System.Environment.MachineName.Length];
				str[0] = 0x002C;
				str[1] = (byte)(str.Length - 2);
				str[2] = MoxaBaude.GetBaude(((TCPInfoMoxa)ConInf).Speed);
				str[3] = 0x0003;
				str[4] = 0;
				str[5] = 0;
				str[6] = 0;
				str[7] = 0;
				str[8] = 0;
				str[9] = 0;
				for(int i = 10; i < str.Length; i++)
					str[i] = (byte)System.Environment.MachineName[i - 10];
				tcpClient.MaxRepeat = 1;
				// The first command may take up to 5000 ms to answer; the time is not put back.
				tcpClient.AfteTime = 5000;
				str = tcpClient.SendArray(str);
				if(str == null)
				{
					// Close shuts both the data link and the command link.
					Close();
					return false;
				}
				str = new byte[3]{0x30, 0x01, 0x10};
				str = tcpClient.SendArray(str);
				if(str == null)
				{
					Close();
					return false;
				}
				str = new byte[4]{0x18, 0x02, 0x00, 0x00};
				str = tcpClient.SendArray(str);
				if(str == null)
				{
					Close();
					return false;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Decides by the first request byte: 0x2C needs a reply of exactly 9 bytes, and 0x10, 0x18
		/// and 0x30 need reply bytes 1 and 2 to be 'O' and 'K'. NoEnd keeps SendArray polling until
		/// AfteTime. Re-encoding as ASCII turns reply chars above 127 into '?', which keeps
		/// lengths; an empty request throws on In[0] and is caught as NoEnd.
		/// </summary>
		public int FindEndMoxa(string sbIn, string sbOut)
		{
			try
			{
				byte [] In = System.Text.Encoding.ASCII.GetBytes(sbIn);
				byte [] Out = System.Text.Encoding.ASCII.GetBytes(sbOut);
				if(Out.Length > 0)
				{
					// отвечает MOXA
					switch(In[0])
					{
						case 0x002C:
							// Exactly 9: a longer reply never matches, so that exchange waits out
							// AfteTime and fails.
							if(Out.Length == 9)
							{
								return ErrorFindEnd.NoError;
							}
							break;
						case 0x0010:
						case 0x0018:
						case 0x0030:
							if(Out.Length >= 3)
							{
								if(Out[1] == (byte)'O' && Out[2] == (byte)'K')
								{
									return ErrorFindEnd.NoError;
								}
							}
							break;
					}
				}
				return ErrorFindEnd.NoEnd;
			}
			catch
			{
				return ErrorFindEnd.NoEnd;
			}
		}
		/// <summary>
		/// tcpClient is Connected only after a successful Connect. Since Connect left AfteTime at
		/// 5000, each of these commands may also wait up to 5000 ms.
		/// </summary>
		public override bool SetConfig(object ConfigInfo)
		{
			// Returns true once the three commands are answered, as Connect requires of its own.
			if(tcpClient.Connected && ConfigInfo != null)
			{
				byte [] str = new byte[3]{0x30, 0x01, 0x10};
				str = tcpClient.SendArray(str);
				if(str == null) return false;
				str = new byte[4]{0x18, 0x02, 0x00, 0x00};
				str = tcpClient.SendArray(str);
				if(str == null) return false;
				// Byte 2 is overwritten with the speed code for ConfigInfo, which must be a
				// TCPInfoMoxa; bytes 0, 1 and 3 stay as written.
				str = new byte[4]{0x10, 0x02, 0x00, 0x03};
				str[2] = MoxaBaude.GetBaude(((TCPInfoMoxa)ConfigInfo).Speed);
				str = tcpClient.SendArray(str);
				return str != null;
			}
			return false;

		}
		/// <summary>
		/// This and the five properties below map true to 1 and false to 0 in their fields.
		/// </summary>
		public bool DTR
		{
			get
			{
				return fDTR == 1;
			}
			set
			{
				if(value) fDTR = 1;
				else fDTR = 0;
			}
		}
		public bool RTS
		{
			get
			{
				return fRTS == 1;
			}
			set
			{
				if(value) fRTS = 1;
				else fRTS = 0;
			}
		}
		public bool RX
		{
			get
			{
				return fRX == 1;
			}
			set
			{
				if(value) fRX = 1;
				else fRX = 0;
			}
		}
		public bool TX
		{
			get
			{
				return fTX == 1;
			}
			set
			{
				if(value) fTX = 1;
				else fTX = 0;
			}
		}
		public bool FCTS
		{
			get
			{
				return fFlowCTS == 1;
			}
			set
			{
				if(value) fFlowCTS = 1;
				else fFlowCTS = 0;
			}
		}
		public bool FRTS
		{
			get
			{
				return fFlowRTS == 1;
			}
			set
			{
				if(value) fFlowRTS = 1;
				else fFlowRTS = 0;
			}
		}
		public override void Close()
		{
			if(tcpClient != null)
			{
				base.Close();
				// tcpClient is closed even when its link has dropped; closing twice does no harm.
				tcpClient.Close();
			}
		}
	}
}
