/*
 * Holds serial line settings: a COM port number, speed, stop-bit text, parity and data bits.
 * Parity is stored once, in _Parity2. The boolean Parity property and constructor are a two-value
 * view of it, where true means Even and false means None.
 */
using System;
namespace SerialTepl{
    [Serializable]
    public class RS232Info
    {
        /// <summary>
        /// This is a number, not a name. SeriallPort.Connect appends it to \\.\Com, so 3 opens
        /// \\.\Com3.
        /// </summary>
        private int _PortName;
        private int _Speed;
        /// <summary>
        /// SeriallPort.SetPort accepts "1", "2" and "1.5", and "1.5" may also be written "1,5".
        /// </summary>
        private string _StopBit;
        private EParity _Parity2;


        public RS232Info()
        {
        }

        public RS232Info(int portnumbe,int speed,string stopbit,bool parity)
        {
            _PortName=portnumbe;
            _Speed=speed;
            _StopBit=stopbit;
            Parity=parity;
            _DataBits=8;
        }

        public RS232Info(int portnumbe,int speed,string stopbit,EParity parity,int databits)
        {
            _PortName=portnumbe;
            _Speed=speed;
            _StopBit=stopbit;
            _Parity2=parity;
            _DataBits=databits;
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive. Any other text, such as "odd" or null, gives None.
        /// </summary>
        public RS232Info(int portnumbe,int speed,string stopbit,string parity,int databits)
        {
            _PortName=portnumbe;
            _Speed=speed;
            _StopBit=stopbit;
            switch(parity){
            case "Odd":
                _Parity2= EParity.Odd;
                break;
            case "Even":
                _Parity2= EParity.Even;
                break;
            case "Space":
                _Parity2= EParity.Space;
                break;
            case "Mark":
                _Parity2= EParity.Mark;
                break;
            default:
                _Parity2= EParity.None;
                break;
            }
            _DataBits=databits;
        }

        public int PortName{
            get{return _PortName;}
            set{_PortName=value;}
        }
        public int Speed{
            get{return _Speed;}
            set{_Speed=value;}
        }
        public string StopBit{
            get{return _StopBit;}
            set{_StopBit=value;}
        }
        public EParity Parity2{
            get{return _Parity2;}
            set{_Parity2=value;}
        }
        /// <summary>
        /// Reading gives true only for Even, so a Parity2 of Odd, Space or Mark reads as false.
        /// Writing replaces any of those with Even or None.
        /// </summary>
        public bool Parity{
            get{return _Parity2==EParity.Even;}
            set{
                if(value)
                    _Parity2=EParity.Even ;
                else
                    _Parity2=EParity.None ;
            }
        }
        
        private int _DataBits = 8;
        public int DataBits{
            get{return _DataBits;}
            set{_DataBits=value;}
        }
    }
}
