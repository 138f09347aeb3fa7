/*
 * Holds the URL and optional user name and password for an OPC UA server connection, and every
 * field defaults to an empty string. The one-argument constructor chains to the three-argument one
 * with empty credentials.
 */
using System;

namespace SerialTepl{
    /// <summary>
    /// Параметры подключения к OPC UA серверу
    /// </summary>
    [Serializable]
    public class OPCUAInfo
    {
        string _URL = string.Empty;
        string _username = string.Empty;
        string _password = string.Empty;

        /// <summary>
        /// This constructor is private, so outside code must supply at least a URL.
        /// </summary>
        private OPCUAInfo() { }

        public OPCUAInfo(string url) : this(url,string.Empty, string.Empty) {
            _URL = url;
        }

        public OPCUAInfo(string url,string username, string password)
        {
            _URL = url;
            _username = username;
            _password = password;

        }

        public string URL
        {
            get{return _URL;}
            set{_URL=value;}
        }

        public string Username
        {
            get { return _username;}
            set { _username=value;}
        }

        public string Password
        {
            get { return _password;}
            set { _password=value;}
        }

    }
}
