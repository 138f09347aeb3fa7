using System;

namespace SerialTepl{
    /// <summary>
    /// Конфигурация TCP сервера слушающего Pulsar контроллеры
    /// </summary>
    [Serializable]
    public class PulsarServerInfo
    {
        /// <summary>
        /// The only constructor overwrites this value, so 20000 never survives construction.
        /// </summary>
        ushort _port = 20000;

        public PulsarServerInfo(ushort port){
            _port = port;
        }

        public  ushort Port{
            get{return _port;}
            set{_port=value;}
        }

    }
}
