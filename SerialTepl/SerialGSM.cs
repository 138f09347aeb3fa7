/*
 * Serial port whose device is reached through a GSM modem dial-up. The first SendArray made while
 * GSMConnect is false dials: it sets fGSMConnecting, swaps FindE for FindEndGSM and MaxRepeat for
 * 1, and runs TryConnectGSM, whose own SendArray calls pass straight to the port. The device's
 * FindE and MaxRepeat are then restored, and the request goes out only if the dial succeeded.
 * DisconnectGSM hangs up using the same FindE swap, and the number dialed is GSMInfo.Tel_Number.
 */
using System;
using System.Collections;

using System.Text;
using System.Threading;
namespace SerialTepl{
    /// <summary>
    /// Класс для работы с последовательным портом
    /// котрый работает через GSM модем
    /// </summary>
    public class SerialGSM:SeriallPort
    {
        public SerialGSM()
        {
            
        }

        /// <summary>
        /// Holds the last dial outcome: -8 after success and 8 after failure. It is 64 when a reply
        /// of 6 on the first dial led to a 12-second wait, and 80 when a reply of 3 led to a
        /// network reset.
        /// </summary>
        public short ResultTryConnect
        {
            get{return resultTryConnect;}
        }

        /// <summary>
        /// Public, and cleared by DisconnectGSM. While it is false, each SendArray call starts a
        /// full dial attempt, which can take tens of seconds.
        /// </summary>
        public bool GSMConnect = false;
        /// <summary>
        /// True only while TryConnectGSM runs, so that its SendArray calls skip the dial logic
        /// instead of recursing.
        /// </summary>
        private bool fGSMConnecting = false;
        private GSMInfo _gsminfo;
        short resultTryConnect = 0;

        #region Константы модема
        private const string ResetModem = "ATZ";
        private const string LineOff = "ATH0";
        private const string CommandON = "+++";
        private const string ConnectNumbe ="ATD";
        private const string EchoOFF = "ATE0";
        private const string AnswerNumbeON = "ATV0";
        private const string ResetNet = "AT+CFUN=1,1";
        private const string GetNet = "AT+CREG?";
        private const string OK = "OK";
        private const string SYSSTART="^SYSSTART";
        private const string CREG="+CREG: 0,1";
        /// <summary>
        /// Carriage return (byte 13) ends each command sent and each reply line parsed.
        /// </summary>
        private const byte BEnd = 13; 

        /// <summary>
        /// Holds the device's FindE while FindEndGSM is installed; SendArray and DisconnectGSM both
        /// use it.
        /// </summary>
        private FindEnd FindEndDevice;

        #endregion
        /// <summary>
        /// Получить массив байтов команды из string
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        private byte[] GetByteCommand(string com)
        {
            // Appends the terminator byte, so "ATZ" becomes four bytes ending in 13.
            byte[] SendBytes =Encoding.ASCII.GetBytes(com) ;
            ArrayList arrPorts = new ArrayList(SendBytes);
            arrPorts.Add(BEnd);
            return (byte[])arrPorts.ToArray(typeof(Byte));
        }
        /// <summary>
        /// Получить string из массива байт
        /// </summary>
        /// <param name="combyte"></param>
        /// <returns></returns>
        private string GetStringCommand(byte[] combyte)
        {
            // Returns the first reply line without its terminator. When the bytes contain "AT" and
            // more than one byte follows the first CR, that first line is taken as the echoed
            // command. The text between the first and second CR is then returned instead: "ATZ" CR
            // "0" CR gives "0", and "0" CR also gives "0".
            if (combyte==null)return "";
            ArrayList arrPorts = new ArrayList(combyte);
            int ind = arrPorts.IndexOf(BEnd);
            int indst=0;
            if (combyte.Length-2>ind){
                string StrComm = Encoding.ASCII.GetString(combyte);
                if (StrComm.IndexOf("AT")>=0){
                    int ind1 = arrPorts.IndexOf(BEnd,ind+2);
                    if (ind1>0){// вычленяем повторение
                        indst=ind+1;
                        ind = ind1;
                    }

                }
            }
            return Encoding.ASCII.GetString(combyte,indst,ind-indst) ;
        }
        /// <summary>
        /// Попытка подключения к модему
        /// </summary>
        /// <returns></returns>
        private bool TryConnectGSM()
        {
            // The value is overwritten at each step, so it ends with the outcome of the last one.
            resultTryConnect = -8;
            bool ret = true;
            if (ret){
                if (GSMConnect == false)
                {
                    FindE = new FindEnd(FindEndGSM);

                    // Makes up to two tries to get a response from the modem. Each try sends a
                    // reset command; if that fails, it pauses 1 second, sends the escape sequence
                    // without a terminator, and then sends a hang-up. A reply counts as positive
                    // when it contains "OK" or the character 0 anywhere.
                    for (int i = 0; i < 2; i++)
                    {
                        string str_res;
                        byte[] BCom = GetByteCommand(ResetModem);

                        byte[] strresult = this.SendArray(BCom);
                        if (strresult != null)
                        {
                            str_res = GetStringCommand(strresult);
                            if ((str_res.IndexOf(OK, 0) >= 0) || (str_res.IndexOf("0", 0) >= 0))
                            {
                                GSMConnect = true;
                                resultTryConnect = -8;
                            }
                            else
                            {
                                GSMConnect = false;
                                resultTryConnect = 8;
                            }
                        }
                        else
                        {
                            GSMConnect = false;
                            resultTryConnect = 8;
                        }
                        if (GSMConnect)
                            break;
                        Thread.Sleep(1000);
                        // A null reply to the escape ends the loop. A positive one leads to the
                        // hang-up, and any answer to that ends the loop with GSMConnect set from
                        // it. The second try runs only when the escape reply was not positive or
                        // the hang-up got no reply.
                        BCom = Encoding.ASCII.GetBytes(CommandON);
                        strresult = this.SendArray(BCom);
                        if (strresult != null)
                        {
                            str_res = GetStringCommand(strresult);
                            if ((str_res.IndexOf(OK, 0) >= 0) || (str_res.IndexOf("0", 0) >= 0))
                            {
                                BCom = GetByteCommand(LineOff);
                                strresult = this.SendArray(BCom);
                                if (strresult != null)
                                {
                                    str_res = GetStringCommand(strresult);
                                    if ((str_res.IndexOf(OK, 0) >= 0) || (str_res.IndexOf("0", 0) >= 0))
                                    {
                                        GSMConnect = true;
                                        resultTryConnect = -8;
                                        break;
                                    }
                                    else
                                    {
                                        GSMConnect = false;
                                        resultTryConnect = 8;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                if (GSMConnect == false)return false;
                // The AnswerNumbeON reply is not checked; only the EchoOFF reply decides whether
                // dialing goes ahead.
                byte[] BCom1 = GetByteCommand(AnswerNumbeON);
                byte[] strresult1 = this.SendArray(BCom1);
                BCom1 = GetByteCommand(EchoOFF);
                strresult1 = this.SendArray(BCom1);
                string str_res1 = GetStringCommand(strresult1);
                if ((str_res1.IndexOf(OK,0)>=0)||(str_res1.IndexOf("0",0)>=0))
                {

                    // State is preset to failure, so only a recognised reply to the dial command
                    // sets success.
                    string NCom = ConnectNumbe +_gsminfo.Tel_Number; // полный нейм команды
                    GSMConnect = false;
                    resultTryConnect = 8;
                    // Makes up to two dial attempts; the second runs only if the first did not
                    // connect.
                    for (int k = 0; k < 2; k++)
                    {
                        byte[] strcomm;
                        byte[] str_prr;
                        byte[] ByteCom = GetByteCommand(NCom);
                        byte[] str_result = SendArray(ByteCom);
                        int i = 0;
                        // A non-null reply is handled once, and i is set to 5 so the increment
                        // ends the loop. A null reply waits 5 s and listens with an empty send,
                        // and the loop gives up after six passes.
                        do
                        {
                            if (str_result != null)
                            {
                                string sr_res = GetStringCommand(str_result);
                                try
                                {
                                    // The reply must be a bare integer. Any other text throws, the
                                    // catch swallows it, and it counts as no connection.
                                    int numbers = int.Parse(sr_res);
                                    // Codes above 10, or equal to 1, count as connected: for
                                    // example 1 or 12 connect, while 0 or 7 do not.
                                    if ((numbers>10)|(1==numbers))
                                    {
                                        GSMConnect = true;
                                        resultTryConnect = -8;

                                    }
                                    else
                                    {
                                        // A 6 on the first attempt waits 12 s, reports
                                        // "pause12000" through _InfoSendBytes, and lets the second
                                        // attempt redial.
                                        if ((numbers == 6) && (k < 1))
                                        {
                                            Thread.Sleep(12000);
                                            strcomm =
                                                Encoding.ASCII.GetBytes("pause12000");
                                            _InfoSendBytes(strcomm);
                                            resultTryConnect = 64;
                                        }

                                        // A 3 waits 30 s and sends the network reset command. On a
                                        // positive reply it listens up to three times for
                                        // ^SYSSTART, then polls registration up to 30 times, one
                                        // second apart, until the reply contains the CREG text.
                                        // The break then leaves the reply loop whether or not
                                        // registration was seen.
                                        if (numbers == 3)
                                        {
                                            Thread.Sleep(30000);
                                            str_prr =
                                                Encoding.ASCII.GetBytes("pause30000");
                                            _InfoSendBytes(str_prr);
                                            resultTryConnect = 80;
                                            ByteCom = GetByteCommand(ResetNet);
                                            str_result = SendArray(ByteCom);
                                            sr_res = GetStringCommand(str_result);
                                            if ((sr_res.IndexOf(OK, 0) >= 0) || (sr_res.IndexOf("0", 0) >= 0))
                                            {
                                                int in_c = 0;
                                                do
                                                {
                                                    Thread.Sleep(1000);
                                                    strcomm = new byte[0];
                                                    str_result = SendArray(strcomm);
                                                    sr_res = GetStringCommand(str_result);
                                                    // Collapsing a matching reply to the constant lets
                                                    // the loop condition compare by equality.
                                                    if (sr_res.IndexOf(SYSSTART) >= 0)
                                                    {
                                                        sr_res = SYSSTART;
                                                    }
                                                    in_c++;
                                                } while (in_c < 3 && sr_res != SYSSTART);
                                                in_c = 0;
                                                bool bFind = false;
                                                do
                                                {
                                                    Thread.Sleep(1000);
                                                    ByteCom = GetByteCommand(GetNet);
                                                    str_result = SendArray(ByteCom);
                                                    sr_res = GetStringCommand(str_result);
                                                    if (sr_res.IndexOf(CREG) >= 0)
                                                    {
                                                        sr_res = CREG;
                                                    }
                                                    in_c++;
                                                } while (in_c < 30 &&sr_res !=CREG);
                                                Thread.Sleep(1000);
                                            }
                                            break;
                                        }
                                    }


                                }
                                catch (Exception)
                                {
                                }
                                i = 5;
                            }
                            else
                            {
                                Thread.Sleep(5000);
                                strcomm = new byte[0];
                                str_result = SendArray(strcomm);
                            }
                            i++;
                        } while (i != 6 && GSMConnect == false);
                        if (GSMConnect)
                            break;
                    }
                }
                else
                {
                    GSMConnect = false;
                    resultTryConnect = 8;
                }

                ret = GSMConnect;

            }
            return ret;
        }

        #region Connect Props
        /// <summary>
        /// The base opens and configures the port first. A ConInf that is an RS232Info but not a
        /// GSMInfo is then rejected, and the port is closed again.
        /// </summary>
        public override  bool Connect(object ConInf)
        {
            bool ret = base.Connect(ConInf);
            if (ret)
            {
                try
                {
                    _gsminfo = (GSMInfo)ConInf;
                }
                catch
                {
                    ret = false;
                    ClosePort();
                }
            }
            return ret;
        }

        public override  void Close()
        {
            base.Close();
        }

        #endregion


        #region Обработка последовательного порта
        /// <summary>
        /// Проверка получены данные или нет
        /// </summary>
        /// <param name="sbIn">
        ///     строка данных для отправки ввиде байт </param>
        /// <param name="sbOut">
        ///     полученные данные из порта ввиде байт
        /// </param>
        /// <returns>
        ///     0 - успешно получили данные</returns>
        /// <remarks>
        /// Используется для проверки полученных данных
        /// </remarks>
        private int FindEndGSM(string sbIn, string sbOut)
        {
            // Reply check used while dialing and hanging up, with sbIn holding the sent command as
            // text. If the first line (through the first CR) equals the sent command, it is an
            // echo and needs a second CR to be complete. For "ATZ" CR, receiving "ATZ" CR gives
            // NoEnd, "ATZ" CR "0" CR gives NoError, and "0" CR gives NoError. Empty text, or a CR
            // at index 0, gives NoEnd.
            if (sbOut.Length == 0) return ErrorFindEnd.NoEnd;
            byte[] bytes =Encoding.ASCII.GetBytes(sbOut);
            ArrayList arrPorts = new ArrayList(bytes);
            int ind = arrPorts.IndexOf(BEnd,0);
            if (ind > 0)
            {
                string ast = sbOut.Substring(0, ind + 1);
                if (ast == sbIn)
                {
                    ind = arrPorts.IndexOf(BEnd,ind+1);
                    if (ind >0)
                    {
                        return ErrorFindEnd.NoError;
                    }else
                    {
                        return ErrorFindEnd.NoEnd;
                    }
                }else
                {
                    return ErrorFindEnd.NoError;
                }
            }
            else
            {
                return ErrorFindEnd.NoEnd;
            }

        }

        public override byte[] SendArray(byte[] OutBytes)
        {
            // Calls made by TryConnectGSM go straight to the port, using the dial-time FindE and
            // MaxRepeat.
            if (fGSMConnecting)
            {
                return base.SendArray(OutBytes);
            }else{

                if (GSMConnect==false)
                {
                    fGSMConnecting = true;
                    FindEndDevice = FindE;
                    // Setting MaxRepeat to 1 makes each dial-time command a single send with no
                    // resend.
                    int irep = MaxRepeat;
                    MaxRepeat=1;
                    FindE = new FindEnd(FindEndGSM);
                    try
                    {
                        GSMConnect = TryConnectGSM();
                    }catch{
                        GSMConnect=false;
                    }
                    // These restores run even when dialing threw, because the catch swallows the
                    // exception first.
                    FindE = FindEndDevice;
                    MaxRepeat=irep;
                    fGSMConnecting = false;
                }
                if (GSMConnect)
                {
                    return base.SendArray(OutBytes);

                }
                else
                {
                    // Returning null tells the caller that no modem link could be made.
                    return null;
                }
            }
        }
        
        public  bool DisconnectGSM()
        {
            // Returns true at once when the port is closed, and also when no dial is active.
            if (Connected == false) return true;
            byte[] bcomm;
            if (GSMConnect)
            {
                FindEndDevice = FindE;
                int irep = MaxRepeat;
                FindE = new FindEnd(FindEndGSM);

                try
                {
                    Thread.Sleep(1000);
                    // The escape is sent without a terminator after a 1-second pause. It goes
                    // through base.SendArray so the dial logic in the override is not triggered,
                    // and its reply is read but not checked.
                    bcomm = System.Text.Encoding.ASCII.GetBytes(CommandON);
                    byte[] str_result = base.SendArray(bcomm);
                    string sr_res;
                    if (str_result != null)
                    {
                        sr_res = GetStringCommand(str_result);
                    }

                    bcomm = GetByteCommand(LineOff);
                    str_result = base.SendArray(bcomm);
                    if (str_result != null)
                    {
                        sr_res = GetStringCommand(str_result);
                        // After a positive hang-up reply it waits 3 s. Otherwise, or when there is
                        // no reply, the hang-up is sent once more and its result is ignored.
                        if ((sr_res.IndexOf(OK, 0) >= 0) || (sr_res.IndexOf("0", 0) >= 0))
                        {
                            Thread.Sleep(3000);
                        }else{
                            str_result = base.SendArray(bcomm);
                            
                        }
                    }
                    else
                    {
                        str_result = base.SendArray(bcomm);
                    }
                }
                catch
                {
                }

                // GSMConnect is cleared even if the hang-up failed or threw, so the next SendArray
                // redials.
                FindE = FindEndDevice;
                MaxRepeat=irep;
                GSMConnect = false;
            }
            return GSMConnect==false;
        }

        #endregion
        #region IProperty

        #region Configuration
        /// <summary>
        /// A null config first hangs up, then returns false when GetType throws. Only the exact
        /// GSMInfo type is accepted. It goes through the boolean SetPort overload, so parity
        /// becomes Even or None, and the data bits come from the inherited DataBits.
        /// </summary>
        public override bool SetConfig(object ConfigInfo)
        {
            try{
                if (ConfigInfo==null)
                {
                    DisconnectGSM();
                }
                if (ConfigInfo.GetType()==typeof(GSMInfo)){
                    _gsminfo  = ((GSMInfo)ConfigInfo);
                    rsInfo = (RS232Info)ConfigInfo;
                    return SetPort(rsInfo.Speed,rsInfo.Parity,rsInfo.StopBit,rsInfo.DataBits);
                }else{
                    return false;
                }
            }catch{
                return false;
            }
        }

        /// <summary>
        /// Returns the GSMInfo stored by Connect or SetConfig, or null before either has run.
        /// </summary>
        public override object GetConfig()
        {
            return _gsminfo;
        }

        #endregion
        #endregion

    }
}
