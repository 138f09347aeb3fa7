using System;
using System.Net;

namespace SerialTepl
{
    /// <summary>
    /// Информация для перехода Serial - LAN - интерфейс.
    /// Должен быть задан Moxa
    /// </summary>
    [Serializable]
    public class TCPInfo
    {

        #region Поля TCPInfo
        /// <summary>
        /// Конечная точка с IP и номером порта 
        /// </summary>
        private IPEndPoint _ipend;
        /// <summary>
        /// В режиме сервер?
        /// </summary>
        private bool _ServerMode;

        #endregion // Поля TCPInfo
        
        #region Конструкторы TCPInfo

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TCPInfo()
        {
            // Default is loopback port 1100 in server mode.
            _ipend = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 1100);
            _ServerMode = true;
        }

        /// <summary>
        /// Конструктор по конечной точке 
        /// </summary>
        /// <param name="ipend">Конечная точка с IP и номером порта</param>
        /// <param name="servermod">true - Сервер</param>
        public TCPInfo(IPEndPoint ipend, bool servermod)
        {
            // No null check here; a null ipend fails later, for example in the Moxa constructors
            // when they read IPEnd.Address.
            _ipend = ipend;
            _ServerMode = servermod;
        }

        /// <summary>
        /// Конструктор с символьным представлением адреса 
        /// </summary>
        /// <param name="ipadr">Адрес</param>
        /// <param name="nport">Номер порта</param>
        /// <param name="servermod">true - Сервер</param>
        public TCPInfo(string ipadr, int nport, bool servermod)
        {
            // IPAddress.Parse throws FormatException on a malformed address and the IPEndPoint
            // constructor throws ArgumentOutOfRangeException for a port outside 0..65535, so no
            // half-built object is returned.
            _ipend = new IPEndPoint(IPAddress.Parse(ipadr), nport);
            _ServerMode = servermod;
        }

        #endregion // Конструкторы TCPInfo

        #region Свойства TCPInfo

        /// <summary>
        /// Конечная точка с IP и номером порта  
        /// </summary>
        public IPEndPoint IPEnd
        {
            get { return _ipend; }
            // The endpoint is stored by reference; a null value makes IPAdr, nPort and the derived
            // Moxa endpoints throw on access.
            set { _ipend = value; }
        }
        /// <summary>
        /// В режиме сервер?
        /// </summary>
        public bool ServerMode
        {
            get { return _ServerMode; }
            set { _ServerMode = value; }
        }
        /// <summary>
        /// Адрес
        /// </summary>
        public string IPAdr
        {
            get { return _ipend.Address.ToString(); }
        }
        /// <summary>
        /// Номер порта соединения
        /// </summary>
        public int nPort
        {
            get { return _ipend.Port; }
            // Writes the port into the shared IPEndPoint instance, so any holder of the object
            // returned by IPEnd sees the change too.
            set { _ipend.Port = value; }
        }        

        #endregion // Свойства TCPInfo   
    }

    /// <summary>
    /// Информация для перехода Serial - LAN - интерфейс.
    /// Должен быть задан Moxa
    /// </summary>
    [Serializable]
    public class TCPInfoMoxa : TCPInfo
    {
        #region Поля TCPInfoMoxa
        /// <summary>
        /// Конечная точка с IP и номером порта Moxa командного интерфейсa 
        /// </summary>
        private IPEndPoint _ipendComand;
        /// <summary>
        /// Информация о настройках Serial-интерфейса  
        /// </summary>
        private RS232Info _rs232;

        #endregion // Поля TCPInfoMoxa

        #region Конструктор TCPInfoMoxa

        /// <summary>
        /// Конструктор TCPInfoMoxa по умолчанию
        /// </summary>
        public TCPInfoMoxa()
        {
            // The command endpoint takes the address of the base endpoint at construction time;
            // IPEndMoxa later refreshes it, but nPortMoxa keeps its own port.
            _ipendComand = new IPEndPoint(IPEnd.Address, 966);
            _rs232 = new RS232Info();
        }

        /// <summary>
        /// Конструктор TCPInfoMoxa
        /// </summary>
        /// <param name="speed">Биты в секунду. (от 50 до 115200, по умолчанию 9600)</param>
        /// <param name="stopbit">Стоповые биты</param>
        /// <param name="parity">Паритет</param>
        /// <param name="databits">Биты данных</param>
        /// <param name="ipend">Конечная точка с IP и номером порта</param>
        /// <param name="commandPort">Номер порта Moxa командного интерфейса</param>
        /// <param name="servermod">Сервер или клиент</param>
        public TCPInfoMoxa(int speed, string stopbit, EParity parity, int databits,
            IPEndPoint ipend, int commandPort, bool servermod)
            : base(ipend, servermod)
        {
            // The command port starts at 966 on the data address and is then overwritten by
            // commandPort below, so 966 only survives if a caller passes it.
            _ipendComand = new IPEndPoint(IPEnd.Address, 966);
            _rs232 = new RS232Info();

            // Values are stored as given, with no range check on speed or data bits.
            _rs232.Speed = speed;
            _rs232.StopBit = stopbit;
            _rs232.Parity2 = parity;
            _rs232.DataBits = databits;

            nPortMoxa = commandPort;
        }

        /// <summary>
        /// Конструктор TCPInfoMoxa
        /// </summary>
        /// <param name="speed">Биты в секунду. (от 50 до 115200, по умолчанию 9600)</param>
        /// <param name="stopbit">Стоповые биты</param>
        /// <param name="parity">Паритет</param>
        /// <param name="databits">Биты данных</param>
        /// <param name="ipadr">IP Адрес</param>
        /// <param name="nport">Номер порта</param>
        /// <param name="commandPort">Номер порта Moxa командного интерфейса</param>
        /// <param name="servermod">Сервер или клиент</param>
        public TCPInfoMoxa(int speed, string stopbit, EParity parity, int databits,
            string ipadr, int nport, int commandPort, bool servermod)
            : base(ipadr, nport, servermod)
        {
            // Same order as the IPEndPoint constructor: base first parses the address, then the
            // command endpoint copies it and takes commandPort.
            _ipendComand = new IPEndPoint(IPEnd.Address, 966);
            _rs232 = new RS232Info();

            _rs232.Speed = speed;
            _rs232.StopBit = stopbit;
            _rs232.Parity2 = parity;
            _rs232.DataBits = databits;

            nPortMoxa = commandPort;
        } 

        #endregion // Конструктор TCPInfoMoxa

        #region Свойства TCPInfoMoxa

        /// <summary>
        /// Конечная точка с IP и номером порта Moxa командного интерфейсa 
        /// </summary>
        public IPEndPoint IPEndMoxa
        {
            get
            {
                // The command endpoint keeps its own copy of the address, so it is re-synced from
                // IPEnd on every read; without this, a later change to IPEnd would leave the
                // command port pointing at the old host.
                _ipendComand.Address = IPEnd.Address;
                return _ipendComand;
            }
        }
        /// <summary>
        /// Номер порта Moxa командного интерфейса
        /// </summary>
        public int nPortMoxa
        {
            get { return _ipendComand.Port; }
            set { _ipendComand.Port = value; }
        }
        /// <summary>
        /// Дает конечную точку для клиента 
        /// </summary>
        public TCPInfo GetTCPInfoClient
        {
            // Builds a fresh client-mode copy each call, so edits to the result do not affect this
            // object.
            get { return new TCPInfo(IPAdr, nPort, false); }
        }
        /// <summary>
        /// Дает конечную точку для команды 
        /// </summary>
        public TCPInfo GetTCPInfoCommand
        {
            get { return new TCPInfo(GetTCPInfoClient.IPAdr, nPortMoxa, false); }
        }
        /// <summary>
        /// Биты в секунду 
        /// </summary>
        public int Speed
        {get { return _rs232.Speed; }set { _rs232.Speed = value; }}
        /// <summary>
        /// Стоповые биты
        /// </summary>
        public string StopBit
        { get { return _rs232.StopBit; } set { _rs232.StopBit = value; } }
        /// <summary>
        /// Паритет 
        /// </summary>
        public EParity Parity
        { get { return _rs232.Parity2; } set { _rs232.Parity2 = value; } }
        /// <summary>
        /// Кол-во бит данных
        /// </summary>
        public int DataBits
        { get { return _rs232.DataBits; } set { _rs232.DataBits = value; } }

        #endregion // Свойства TCPInfoMoxa
    }
}
