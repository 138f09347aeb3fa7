/*
 * Base of the serial connector classes: it implements IConnectorSerial with no-op virtual members,
 * where Connect and SetConfig return false and SendArray returns null. It also keeps the settings
 * and callbacks that SeriallPort.SendArray uses, and subclasses override the members and read the
 * protected fields directly.
 */
using System;


using SerialStreamReader;

namespace SerialTepl
{
    /// <summary>
    /// Базовый класс для работы с последовательным портом
    /// </summary>
    public class SerialPortBase : IConnectorSerial
    {
        protected SerialBytes _InfoSendBytes;
        protected SerialBytes _InfoGetBytes;
        
        /// <summary>
        /// SeriallPort.SendArray invokes this with the sent and received text to decide whether a
        /// reply is complete. There is no null check there, so it must be set before sending.
        /// </summary>
        protected FindEnd _FindE;
        /// <summary>
        /// Defaults: up to 3 sends per SendArray call, and a 50 ms base for the pause after a reply
        /// (SeriallPort sleeps BefoTime - 3, so 47 ms). The reply wait after each write is 5000 ms.
        /// </summary>
        protected int _MaxRepeat=3;
        protected int _BefoTime = 50;
        protected int _AfteTime = 5000;
        /// <summary>
        /// Reset just before each write; the reply wait is measured from it.
        /// </summary>
        protected DateTime LastTimeWrite = DateTime.Now;

        public SerialPortBase()
        {
        }

        #region Свойства

        public virtual bool DTR {set{ } }
        public virtual bool RTS { set { } }

        public SerialBytes InfoSendBytes
        {
            get {return _InfoSendBytes;}
            set{_InfoSendBytes=value;}
        }
        public SerialBytes InfoGetBytes
        {
            get {return _InfoGetBytes;}
            set{_InfoGetBytes=value;}
        }
       
        public FindEnd FindE
        {
            set{_FindE=value;}
            get {return _FindE;}
        }

        public int MaxRepeat{
            set { _MaxRepeat=value;}
            get{return _MaxRepeat;}
        }

        public int BefoTime
        {
            get {return _BefoTime;}
            set {_BefoTime=value;}
        }
        public int AfteTime
        {
            get {return _AfteTime;}
            set {_AfteTime=value;}
        }
        #endregion
        #region IProperty

        public virtual  bool Connect(object ConInf)
        {
            return false;
        }

        public virtual  bool Connected
        {
            get { return false; }
        }
        public virtual  void Close()
        {}

        public virtual bool SetConfig(object ConfigInfo)
        {
            return false;
        }

        public virtual object GetConfig()
        {
            return null;
        }
        #endregion

        public virtual byte[] SendArray(byte[] OutBytes)
        {
            return null;
        }

    
    }
}
