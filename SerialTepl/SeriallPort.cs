/*
 * Drives a COM port through SerialStream. Connect(object) opens \\.\ComN from an RS232Info and
 * applies speed, parity and stop bits. SendArray writes a request, collects the reply byte by
 * byte, and lets the FindE delegate decide when it is complete. Between reading and FindE, bytes
 * travel as strings with one char per byte. _Connected is set on open and cleared on close or on
 * an InvalidOperationException during a read, and it gates SetPort, GetConfigPort and SendArray.
 */
using System;
using System.IO;
using System.Threading;
using SerialStreamReader;
namespace SerialTepl{
    public class SeriallPort :SerialPortBase
    {
        /// <summary>
        /// Public, and replaced on each open. DTR and RTS write to it, so they need an open port.
        /// </summary>
        public SerialStream Port;
        /// <summary>
        /// Kept between SetPort calls, so an unrecognised stop-bit string reuses the last value.
        /// </summary>
        private  SerialStream.StopBits stopbits;
        protected   RS232Info rsInfo;
        private int PauseAnswer=20;
        private int PauseInterval=20;
        /// <summary>
        /// Cap on reply length: a reading pass stops once more than this many chars have been
        /// gathered.
        /// </summary>
        private int MaxByteIn = 1000;
        private bool _Connected = false;
        

        public SeriallPort()
        {
            
        }

        #region Свойства

        public override bool DTR
        {
            set{Port.Dtr =value;}
        }
        public override bool RTS
        {
            set{Port.Rts = value;}
        }

        #endregion

        #region Работа с последовательным портом
        
        /// <summary>
        /// Any open stream is closed first. A failure to open is swallowed and leaves _Connected
        /// false.
        /// </summary>
        private bool Connect(string PortName)
        {
            if (Connected)
            {
                Port.Close();
            }
            
            try{
            Port = new SerialStream(PortName, FileAccess.ReadWrite);
            Port.SetTimeouts(0,30,0,0,0);
                _Connected = true;
            }catch (Exception) {
                _Connected = false;
            }
            return Connected;
        }

        public void ClosePort()
        {
            if (Connected)
            {
                Port.Close();
                _Connected = false;
            }

        }
        
        /// <summary>
        /// true maps to Even and false to None, matching RS232Info.Parity.
        /// </summary>
        public bool SetPort(int Speed,bool oddControl,string StopBit,int DataBit)
        {
            EParity eParity;
            if (oddControl)
            {
                eParity = EParity.Even;
            }else{
                eParity = EParity.None;
            }
            return SetPort(Speed,eParity,StopBit,DataBit);
        }

        public bool SetPort(int Speed,EParity oddControl,string StopBit,int DataBit)
        {

            
            // Returns false without touching the port when none is open, or when the library
            // throws while applying settings.
            if (Connected)
            {
                try
            {
                SerialStream.Parity ePar;
                switch (oddControl)
                {
                    case EParity.Odd: ePar = SerialStream.Parity.ODD; break;
                    case EParity.Even: ePar = SerialStream.Parity.EVEN; break;
                    case EParity.Space: ePar = SerialStream.Parity.SPACE; break;
                    case EParity.Mark: ePar = SerialStream.Parity.MARK; break;
                    default: ePar = SerialStream.Parity.NO; break;
                }
                
                // Turns a decimal comma into a point, so "1,5" becomes "1.5". A comma at index 0
                // is left alone.
                int ind_punkt = StopBit.LastIndexOf(",");
                if (ind_punkt > 0)
                {
                    StopBit = StopBit.Remove(ind_punkt, 1);
                    StopBit = StopBit.Insert(ind_punkt, ".");
                }

                switch (StopBit)
                {
                    case "1":
                        stopbits = SerialStream.StopBits.ONE;
                        break;
                    case "1.5":
                        stopbits = SerialStream.StopBits.ONEHALF;
                        break;
                    case "2":
                        stopbits = SerialStream.StopBits.TWO;
                        break;
                }
            Port.SetPortSettings((uint)Speed,SerialStream.FlowControl.NONE, 
                    ePar, (byte)DataBit, stopbits);
                                // Установка таймаутов чтения и записи
                Port.SetTimeouts(0, 10, 0, 0, 0);
                return true;
            }
        catch
        {
            return false;
        }
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Reads the live settings back. oddControl is true only when the DCB parity field is 1,
        /// and a stop-bit code other than 0, 1 or 2 is reported as "0".
        /// </summary>
        public bool GetConfigPort(ref int speed,ref bool oddControl,ref string StopBit,ref int DataBit)
        {
            SerialStream.DCB serialSettings = new SerialStream.DCB();
            if (!Connected)return false;
            Port.GetPortSettings(ref serialSettings);
            speed = (int)serialSettings.BaudRate;
            oddControl = serialSettings.Parity == 1;
            switch(serialSettings.StopBits){
                    case 0:
                        StopBit="1";
                        break;
                    case 1:
                        StopBit = "1.5";
                        break;
                    case 2:
                        StopBit="2";
                        break;
                    default:
                        StopBit="0";
                        break;
            }
            DataBit = serialSettings.ByteSize;
            
            return true;
        }
        #endregion

        public override bool Connected
        {
            get
            {
                return _Connected;
            }
        }

        public override void Close()
        {
            ClosePort();
        }

        #region IProperty
/// <summary>
/// Sends one request and returns the reply that FindE accepts, or null. Each attempt drains stale
/// input, writes, then reads until a read times out and asks FindE. It keeps reading until FindE
/// reports NoError or CrcError, or until AfteTime has passed since the write. Attempts repeat until
/// NoError or MaxRepeat attempts, so a CrcError reply causes a resend. An empty OutBytes skips the
/// drain, so the call just reads what arrives.
/// </summary>
public override byte[] SendArray(byte[] OutBytes)
        {
            int ret = 0;
            string ast ="";
            string StrOutBytes = "";
            int bt=0;
            bool FindOK=false;
            int ShetCount=0;
            TimeSpan Tims;
            int bt1=0;

            // Each byte becomes the char with the same code, which is the form passed to FindE as
            // the sent text.
            for (int i=0;i<OutBytes.Length ;i++)
            {
                StrOutBytes = StrOutBytes + Convert.ToChar(OutBytes[i]);
            }
            if (Connected)
            {
                do{
                    ast="";
                    // Bytes left from earlier traffic are read and discarded until a read times
                    // out, so they are not taken as part of this reply.
                    if (OutBytes.Length>0)
                    {
                        do
                        {
                            try
                            {
                                bt1 = Port.ReadByte();

                            }catch(TimeoutException e)
                            {
                                bt1 =-1;
                                            
                            }catch(InvalidOperationException e)
                            {
                                // The port is treated as lost, and later calls return null until
                                // Connect reopens it.
                                _Connected = false;
                                return null;
                            }
                        } while (bt1 != -1);
                    }
                    LastTimeWrite = DateTime.Now;
                    Port.Write(OutBytes);
                    if (InfoSendBytes!=null)
                        InfoSendBytes(OutBytes);
                    do
                    {
                        do
                        {
                            try
                            {
                                bt = Port.ReadByte();
                            }catch(TimeoutException e)
                            {
                                bt =-1;
                                            
                            }catch(InvalidOperationException e)
                            {
                                _Connected = false;
                                return null;
                            }
                            
                            // Updated on every read, so the outer loop's check sees the time since
                            // LastTimeWrite.
                            Tims = DateTime.Now - LastTimeWrite;
                            if (bt>=0)
                            ast = ast + Convert.ToChar(bt);

                        } while ((!(bt<0 | (ast.Length) >MaxByteIn)));
                        ret = FindE(StrOutBytes, ast);
                         FindOK = ((ret==ErrorFindEnd.NoError)|(ret==ErrorFindEnd.CrcError));
                    } while (!(FindOK | (Tims.TotalMilliseconds>=AfteTime)));
                    // The pause follows only a non-empty reply; with BefoTime at 50 it lasts 47
                    // ms.
                    if (ast.Length>0)
                    {
                        Thread.Sleep(BefoTime -3);
                    }

                    ShetCount = ShetCount +1;
                     if ((ast.Length>0)&&(InfoGetBytes!=null))
                    {
                        byte[] InBus = new  byte[ast.Length];
                        for (int i=0;i< ast.Length ;i++)
                        {
                            InBus[i] = Convert.ToByte(ast[i]);
                        }
                        InfoGetBytes(InBus);
                    }
                    
                } while ((!((ret==ErrorFindEnd.NoError)|(ShetCount >=MaxRepeat) )));
            }
            // Only a NoError result yields bytes; a CrcError reply still standing after the last
            // attempt gives null.
            if (ret == ErrorFindEnd.NoError)
            {
                byte[] InBytes = new byte[ast.Length];
                for (int i=0; i<ast.Length;i++)
                {
                    InBytes[i] = (byte)ast[i];
                }
                return InBytes;
            }else{
                return null;
            }
        }
        #endregion
        
        #region Connected, Configuration etc
            /// <summary>
            /// Takes an RS232Info or a subclass, and a wrong type or null returns false. An open
            /// port is closed before reopening. Data bits are set to 8 here, whatever DataBits
            /// holds.
            /// </summary>
            public override  bool Connect(object ConInf)
            {
                try{
                    rsInfo = (RS232Info)ConInf;
                }catch{return false;}
                if (Connected)
                {
                    Close();
                }
                if (rsInfo==null)return false;

                if (Connect("\\\\.\\Com"+rsInfo.PortName.ToString())){
                    // A port that opens but cannot be configured is closed again.
                    if (SetPort(rsInfo.Speed,rsInfo.Parity2,rsInfo.StopBit,8)) return true;
                    Close();
                    return false;
                }else{
                    return false;
                }
            }

        #region Configuration
        /// <summary>
        /// Accepts only the exact RS232Info type, so a GSMInfo is rejected. A null config throws
        /// inside the try and returns false. Data bits are fixed at 8.
        /// </summary>
        public override bool SetConfig(object ConfigInfo)
        {
            try{
                if (ConfigInfo.GetType()==typeof(RS232Info)){
                    rsInfo = (RS232Info)ConfigInfo;
                    return SetPort(rsInfo.Speed,rsInfo.Parity2,rsInfo.StopBit,8);
                }else{
                    return false;
                }
            }catch{
                return false;
            }
        }

        public override object GetConfig()
        {
            return rsInfo;
        }

        #endregion
        #endregion
    }
}
