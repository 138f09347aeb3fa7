/*
 * Holds the settings for a serial port reached through a GSM modem: the inherited RS232Info line
 * settings, plus the number that SerialGSM dials and extra timing and repeat values. The
 * nine-argument constructor chains through the five-argument one into RS232Info's boolean-parity
 * constructor. As a result, parity ends up Even or None and the inherited DataBits is 8.
 */
using System;
namespace SerialTepl
{
    /// <summary>
    /// Информация о конфигурации GSM
    /// </summary>
    [Serializable]
    public class GSMInfo :RS232Info
    {
        private string _tel;
        private int _TimeOutAnswer;
        private int _TimeOutAfter;
        private int _MaxRepeat ;
        /// <summary>
        /// This is a separate field from the inherited DataBits, and SerialGSM.SetConfig passes
        /// DataBits to the port. Only the nine-argument constructor or this property changes
        /// DataBit.
        /// </summary>
        private int _DataBit = 8;
        
        public GSMInfo()
        {
        }
        
        /// <summary>
        /// Leaves the timeouts and the repeat count at 0 and DataBit at 8.
        /// </summary>
        public GSMInfo(int portnumbe,
                       int speed,
                       string stopbit,
                       bool parity,
                       string tel_number) : base(portnumbe,speed,stopbit,parity)
        {
            _tel=tel_number;
        }
                       
        public GSMInfo(int portnumbe,
                       int speed,
                       string stopbit,
                       bool parity,
                       string tel_number,
                       int timeoutanswer,
                       int timeoutafter,
                       int maxrepeat,
             int databit) :this(portnumbe,speed,stopbit,parity,tel_number)
        {
            _TimeOutAnswer=timeoutanswer;
            _TimeOutAfter=timeoutafter;
            _MaxRepeat=maxrepeat;
            _DataBit = databit;
        }
        
        public string Tel_Number
        {
            set{_tel=value;}
            get{return _tel;}
        }
        public int TimeOutAnswer
        {
            set{_TimeOutAnswer=value;}
            get{return _TimeOutAnswer;}
        }
        public int TimeOutAfter
        {
            set{_TimeOutAfter=value;}
            get{return _TimeOutAfter;}
        }
        public int MaxRepeat
        {
            set{_MaxRepeat=value;}
            get{return _MaxRepeat;}
        }
        
        public int DataBit
        {
            set{_DataBit=value;}
            get{return _DataBit;}
        }
    }
}
