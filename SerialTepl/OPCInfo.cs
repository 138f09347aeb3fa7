/*
 * Holds the address of an OPC server plus the DA and HDA server names, which default to "DA" and
 * "HDA". The string constructors use port 0 and IPAddress.Parse, which throws FormatException on
 * text that is not an IP address.
 */
using System;
using System.Net;

namespace SerialTepl{
    [Serializable]
    public class OPCInfo
    {
        private IPEndPoint _ipend;
        public OPCInfo(){
            _ipend = new IPEndPoint(IPAddress.Parse("127.0.0.1"),0);
        }

        public OPCInfo(IPEndPoint ipend){
            _ipend=ipend;
        }

        public OPCInfo(string ipadress){
            _ipend = new IPEndPoint(IPAddress.Parse(ipadress),0);
        }

        /// <summary>
        /// The HDA name comes before the DA name. The field initializers have already set the
        /// defaults, and these assignments replace them.
        /// </summary>
        public OPCInfo(string ipadress,string hda_name,string da_name){
            _ipend = new IPEndPoint(IPAddress.Parse(ipadress),0);
            _da_name = da_name;
            _hda_name = hda_name;

        }

        public  IPEndPoint IPEnd{
            get{return _ipend;}
            set{_ipend=value;}
        }

        public string IPAdress{
            get{return _ipend.Address.ToString();}
        }
        private string _hda_name="HDA";
        public string HDA_Name
        {
            set{ _hda_name=value;}
            get{return _hda_name;}
        }

        private string _da_name="DA";
        public string DA_Name
        {
            set{ _da_name=value;}
            get{return _da_name;}
        }

    }
}
