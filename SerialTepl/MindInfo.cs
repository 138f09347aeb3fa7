/*
 * Holds network and serial settings for one device: an IP endpoint, MAC text, netmask, gateway, a
 * CAN byte and serial line parameters. Each has a default from its field initializer. Constructors
 * and setters only store values, with no checking.
 */
using System;
using System.Net;

namespace SerialTepl{
    [Serializable]
    public class MindInfo
    {
        private IPEndPoint _ipend = new IPEndPoint(IPAddress.Parse("127.0.0.1"),1234);
        private string _MAC="00:00:00:00:00:00";
        private IPAddress _NetMask= IPAddress.Parse("255.255.255.0");
        private IPAddress _Gateway=IPAddress.Parse("255.255.255.0");
        private byte _CAN=0;
        private int _speed=9600;
        private byte _stopbit = 1;
        private EParity _parity = EParity.None;
        private byte _databit = 8;
        private byte _flowcontrol=0;
        private byte _workmode=2;
        
        public MindInfo(){}

        public MindInfo(IPEndPoint ipend){
            _ipend=ipend;
        }
        
        /// <summary>
        /// There is no parameter for stop bit or flow control, so they keep their defaults of 1 and
        /// 0. The endpoint is built fresh from ipadr and nport.
        /// </summary>
        public MindInfo(IPAddress ipadr,
                                int nport,
                                IPAddress netmask,
                                IPAddress gateway,
                                string mac,
                                byte can,
                                int speed,
                                EParity parity,
                                byte databit,
                                byte workmode){
            _ipend = new IPEndPoint(ipadr,nport); 
            _NetMask = netmask;
            _Gateway = gateway;
            _MAC = mac;
            _CAN = can;
            _speed = speed;
            _parity = parity;
            _databit = databit;
            _workmode = workmode;
        }
        
        public  IPEndPoint IPEnd{
            get{return _ipend;}
            set{_ipend=value;}
        }

        /// <summary>
        /// Read-only; to change the address, assign a new IPEnd.
        /// </summary>
        public IPAddress IP{
            get{return _ipend.Address;}
        }

        /// <summary>
        /// Sets Port on the existing IPEndPoint instance. An endpoint passed to the constructor or
        /// to IPEnd is therefore changed for every holder of that reference.
        /// </summary>
        public int nPort{
            get{return _ipend.Port;}
            set { _ipend.Port=value; }
        }

        public string MAC{
            set { _MAC=value; }
            get { return _MAC;}
        }

        public IPAddress NetMask{
            get { return _NetMask; }
            set { _NetMask=value;}
        }
        public IPAddress Gateway{
            get { return _Gateway; }
            set { _Gateway=value;}
        }

        public byte CAN{
            set { _CAN=value; }
            get { return _CAN;}
        }

        public int Speed{
            set{_speed=value;}
            get{return _speed;}
        }
        /// <summary>
        /// No setter or constructor parameter exists for Stopbit or Flowcontrol, so in code they
        /// stay at 1 and 0.
        /// </summary>
        public byte Stopbit{
            get{return _stopbit;}
        }

        public EParity Parity{
            set{_parity=value;}
            get{return _parity;}
        }

        public byte Databit{
            set{_databit=value;}
            get{return _databit;}
        }

        public byte Workmode{
            set{_workmode=value;}
            get{return _workmode;}
        }

        public byte Flowcontrol{
            get{return _flowcontrol;}
        }

    }
}
