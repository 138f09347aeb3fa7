using System;
using System.Collections.Generic;
using SerialTepl;
using System.Collections;

namespace DeviceWork
{
    /// <summary>
    /// Класс описывающий любое устройство
    /// </summary>
    public class DeviceBase
    {
        /// <summary>
        /// Модели, которые программа различает по имени
        /// </summary>
        public class TModel
        {
            /// <summary>
            /// Регулятор давления (флаги PRESON, RAZNMINON, RAZNMAXON)
            /// </summary>
            public const int T103 = ModelDevice.Pulsar_Pressure;
        }

        #region Свойства и поля

        /// <summary>
        /// Номер модели текущего устройства
        /// </summary>
        private int fModel = 0;
        
        /// <summary>
        /// The ComPort setter copies this reference into the port, so assign it before ComPort.
        /// </summary>
        public SerialBytes InfoSendBytes = null;
        /// <summary>
        /// The ComPort setter copies this reference into the port, so assign it before ComPort.
        /// </summary>
        public SerialBytes InfoGetBytes = null;

        protected IConnectorSerial fComPort;
        /// <summary>
        /// Текущий сом порт или другой порт для соединения с устройством
        /// </summary>
        public virtual IConnectorSerial ComPort
        {
            get { return fComPort; }
            set 
            {
                // The byte-info references are copied only at this moment. Reassigning
                // InfoGetBytes or InfoSendBytes afterwards does not reach a port that is already
                // set, so ComPort has to be set again.
                fComPort = value;

                fComPort.InfoGetBytes = InfoGetBytes;
                fComPort.InfoSendBytes = InfoSendBytes;
            }
        }

        /// <summary>
        /// Определяет текущую модель устройства(см.класс ModelDevice)
        /// </summary>
        public virtual int Model
        {
            get { return fModel; }
            set { fModel = value; }
        }

        /// <summary>
        /// Текущая ошибка работы устройства, подгоняется под ошибки описиваемые этим классом
        /// </summary>
        public int DeviceError = 0;

        /// <summary>
        /// Массив байт для отправки(сброса)
        /// </summary>
        public byte[] WriteArr = null;

        /// <summary>
        /// Массив байт - результат отправки
        /// </summary>
        public byte[] ReadArr = null;

        /// <summary>
        /// Проверяет возможность установления связи с устройством по правилам указанным в ComPort.TypeDevice
        /// </summary>
        /// <param name="sbIn">Обсуживаемые байты</param>
        /// <param name="sbOut">Не обсуживаемые байты</param>
        /// <returns>Индекс последнего обсуживаемого байта +1</returns>
        public virtual int FindE(string sbIn, string sbOut)
        {
            return 0;
        }

        /// <summary>
        /// Объект для блокировки доступа к StopRead
        /// </summary>
        protected object stopreadLocker = new object();
        
        /// <summary>
        /// Флаг остановки чтения
        /// </summary>
        private bool fStopRead = false;

        /// <summary>
        /// Флаг остановки
        /// </summary>
        public bool StopRead
        {
            // Reads and writes go through stopreadLocker, so another thread can raise the stop
            // flag while a read is running.
            get { lock (stopreadLocker) { return fStopRead; } }
            set { lock (stopreadLocker) { fStopRead = value; } }
        }

        #endregion

        public DeviceBase()
        {
        }
        
        /// <summary>
        /// Написать(запросить получение) данных с прибора
        /// </summary>
        /// <param name="NameP1">параметр определяющий цель читаемых данных(группа -ы)</param>
        /// <param name="NameP2">Подчиненный для определения цели</param>
        /// <param name="NameP3">более детальное определение цели</param>
        /// <param name="NameP4">более детальное определение цели</param>
        /// <param name="NameP5">более детальное определение цели</param>
        public virtual ParametrValue GetCurrPar(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5)
        {
            return null;
        }
        /// <summary>
        /// Выделяет тип устройства из буфера байт
        /// </summary>
        /// <param name="bs">буфер байт</param>
        /// <returns>Тип устройства(-1 -не определен)</returns>
        public static int GetParsedTypeDevice(ref byte[] bs)
        {
            // Returns -1 when the buffer is null or has fewer than 5 bytes, because the type is
            // taken from index 4.
            if (bs == null)
                return -1;
            if (bs.Length < 5)
                return -1;
            // The type byte sits at index 4, so a buffer of exactly 5 bytes is enough. For
            // example, {0,0,0,0,7} gives 7.
            return bs[4];
        }

        public virtual ParametrsValuesRecieved ParsePacket(ref byte[] bs)
        {
            return null;
        }

        /// <summary>
        /// Прочитать текущие данные
        /// </summary>
        /// <param name="PVs">массив где результаты читаются и записываются параметры</param>
        public virtual void GetCurrPars(ParamVal[] PVs)
        {
            // Results are written back into each PVs[i].val in input order.
            for (int i = 0; i < PVs.Length; i++)
            {
                 PVs[i].val = GetCurrPar(PVs[i].NameP1, PVs[i].NameP2, PVs[i].NameP3, PVs[i].NameP4, PVs[i].NameP5);
                 // Stops at the first result with quality 0. Later entries keep whatever val they
                 // already had.
                 if (PVs[i].val.Qualit == 0)
                     return;
            }
        }

        /// <summary>
        /// получения сервисных параметров
        /// </summary>
        public virtual string GetTestParametr(string TestedParametr)
        {
            return "";
        }
        /// <summary>
        /// получения массива сервисных параметров
        /// </summary>
        public string[] GetTestParametrs(string[] TestedParametrs)
        {
            // The result has one entry per requested name, in the same order.
            string[] res = new string[TestedParametrs.Length];
            for (int i = 0; i < res.Length; i++)
                res[i] = GetTestParametr(TestedParametrs[i]);
            return res;
        }
        /// <summary>
        /// Получает флаги значений для определения достоверности
        /// </summary>
        /// <param name="model">тип текущего устройства</param>
        /// <param name="er">текущий байт полученный с устройства</param>
        /// <returns>true - значение достоверно, false - нет</returns>
        public static bool GetQual(int model, byte er)
        {
            bool fe = false;
            // Decides whether the channel byte counts as a valid reading. Any model or byte not
            // listed gives false.
            switch (model)
            {
                case ModelDevice.Pulsar6:
                    switch (er)
                    {
                        case 1: fe = true; break;
                        case 0: fe = false; break;
                        default: fe = false; break;
                    }
                    break;
                case ModelDevice.Pulsar10:
                case ModelDevice.Pulsar10M:
                case ModelDevice.Pulsar1M:
                case ModelDevice.Pulsar16M_RM:
                case ModelDevice.Pulsar10NS_M:
                case ModelDevice.Pulsar16M:
                case ModelDevice.Dozator1:
                case ModelDevice.Pulsar256_M:
                case ModelDevice.Pulsar2_M:
                case ModelDevice.Pulsar1Radio:
                case ModelDevice.PulsarACP10_M:
                case ModelDevice.Pulsar4M:
                case ModelDevice.Pulsar2M:
                case ModelDevice.Pulsar2M_GPRS:
                case ModelDevice.Pulsar24RM_KV:
                case ModelDevice.Pulsar6M:
                case ModelDevice.Pulsar16MT2:
                case ModelDevice.Pulsar_GSM_4AM:
                    switch (er)
                    {
                        case 1: fe = true; break;
                        case 0: fe = false; break;
                        default: fe = false; break;
                    }
                    break;
                // For this model the meaning is inverted: 0 is valid and 1 is not, matching the
                // texts in GetCommentErChannel.
                case ModelDevice.Pulsar_Pressure:
                    switch (er)
                    {
                        case 0: fe = true; break;
                        case 1: fe = false; break;
                        default: fe = false; break;
                    }
                    break;
                // Only 1 and 2 (contact closed or open) count as valid. 0 and 3 mean a fault.
                case ModelDevice.Pulsar10AN:
                    switch (er)
                    {
                        case 0: fe = false; break;
                        case 1: fe = true; break;
                        case 2: fe = true; break;
                        case 3: fe = false; break;
                        default: fe = false; break;
                    }
                    break;
                case ModelDevice.Pulsar16:
                    switch (er)
                    {
                        case 1: fe = true; break;
                        case 0: fe = false; break;
                        default: fe = false; break;
                    }
                    break;
                case ModelDevice.Pulsar16RM:
                    switch (er)
                    {
                        case 1: fe = true; break;
                        case 0: fe = false; break;
                        default: fe = false; break;
                    }
                    break;
                // USPD and every model not listed are never treated as valid.
                case ModelDevice.USPD:
                default:
                    fe = false;
                    break;
            }
            return fe;
        }
        /// <summary>
        /// получение комментария в зависимости от типа конкретного устройства
        /// </summary>
        /// <param name="model">тип текущего устройства</param>
        /// <param name="er">байт ошибки</param>
        public static string GetCommentErChannel(int model, byte er)
        {
            string fe = "";
            // Maps a channel byte to a display text for the model. Unlisted models and bytes give
            // the "unknown error" text.
            switch (model)
            {
                // For the dispenser the byte is a valve state, not a line fault.
                case ModelDevice.Dozator1:
                    switch (er)
                    {
                        case 1: fe = "Открыт"; break;
                        case 0: fe = "Закрыт"; break;
                        default: fe = "Не известный вид ошибки"; break;
                    }
                    break;
                case ModelDevice.Pulsar6:
                    switch (er)
                    {
                        case 1: fe = "Норма"; break;
                        case 0: fe = "Обрыв"; break;
                        default: fe = "Не известный вид ошибки"; break;
                    }
                    break;
                case ModelDevice.Pulsar10:
                case ModelDevice.Pulsar10M:
                case ModelDevice.Pulsar1M:
                case ModelDevice.Pulsar16M_RM:
                case ModelDevice.Pulsar10NS_M:
                case ModelDevice.Pulsar16M:
                case ModelDevice.Pulsar256_M:
                case ModelDevice.Pulsar2_M:
                case ModelDevice.Pulsar24M_RM:
                case ModelDevice.PulsarACP10_M:
                case ModelDevice.Pulsar4M:
                case ModelDevice.Pulsar2M:
                case ModelDevice.Pulsar2M_GPRS:
                case ModelDevice.Pulsar24RM_KV:
                case ModelDevice.Pulsar6M:
                case ModelDevice.Pulsar16MT2:
                case ModelDevice.Pulsar_GSM_4AM:
                    switch (er)
                    {
                        case 1: fe = "Норма"; break;
                        case 0: fe = "Обрыв"; break;
                        default: fe = "Не известный вид ошибки"; break;
                    }
                    break;
                case ModelDevice.Pulsar_Pressure:
                    switch (er)
                    {
                        case 0: fe = "Датч. подкл."; break;
                        case 1: fe = "Обрыв"; break;
                        default: fe = "Не известный вид ошибки"; break;
                    }
                    break;
                case ModelDevice.Pulsar10AN:
                    switch (er)
                    {
                        case 0: fe = "Корокое замыкание"; break;
                        case 1: fe = "Контакт замкнут"; break;
                        case 2: fe = "Контакт разомкнут"; break;
                        case 3: fe = "Обрыв"; break;
                        default: fe = "Не известный вид ошибки"; break;
                    }
                    break;
                case ModelDevice.Pulsar16:
                    switch (er)
                    {
                        case 1: fe = "Норма"; break;
                        case 0: fe = "Обрыв"; break;
                        default: fe = "Не известный вид ошибки"; break;
                    }
                    break;
                case ModelDevice.Pulsar16RM:
                    switch (er)
                    {
                        case 1: fe = "Норма"; break;
                        case 0: fe = "Обрыв"; break;
                        default: fe = "Не известный вид ошибки"; break;
                    }
                    break;
                case ModelDevice.USPD:
                default:
                    fe = "Не известный вид ошибки";
                    break;
            }
            return fe;
        }
        /// <summary>
        /// Прочитать архивные данные
        /// </summary>
        /// <param name="NameP1">параметр определяющий цель читаемых данных(группа -ы)</param>
        /// <param name="NameP2">Подчиненный для определения цели</param>
        /// <param name="NameP3">более детальное определение цели</param>
        /// <param name="NameP4">более детальное определение цели</param>
        /// <param name="NameP5">более детальное определение цели</param>
        /// <param name="DateStart">Дата начала чтения</param>
        /// <param name="DateEnd">Дата окончания чтения</param>
        public virtual Object GetArhPar(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5, DateTime DateStart, DateTime DateEnd)
        {
            return null;
        }
        /// <summary>
        /// Прочитать архивные данные
        /// </summary>
        /// <param name="PVs">массив где результаты читаются и записываются параметры</param>
        public virtual void GetArhPars(ParamValArh[] PVs)
        {
            // Results are written into PVs[i].vals. Each one is either a single ParametrValue or
            // an ArrayList of ParametrValue.
            for (int i = 0; i < PVs.Length; i++)
            {
                 Object obj  = GetArhPar(PVs[i].NameP1, PVs[i].NameP2, PVs[i].NameP3, PVs[i].NameP4, PVs[i].NameP5, PVs[i].DateStart, PVs[i].DateEnd);
                 PVs[i].vals = obj;
                 // Any result that is not exactly a ParametrValue is treated as an ArrayList
                 // below.
                 if (obj.GetType() == typeof(ParametrValue))
                 {
                     ParametrValue pv = obj as ParametrValue;
                     // Quality 12 ends the whole pass. Every remaining entry gets its own copy
                     // with the same time and quality, and none of them is queried.
                     if (pv.Qualit == 12)
                     {
                         for (int j = i + 1; j < PVs.Length; j++)
                         {
                             ParametrValue npv = new ParametrValue();
                             npv.Time = pv.Time;
                             npv.Qualit = pv.Qualit;
                             PVs[j].vals = npv;
                         }
                         break;
                     }
                 }
                 else
                 {
                     // An empty list is kept as it is.
                     ArrayList arr = (ArrayList)PVs[i].vals;
                     if (arr.Count > 0)
                     {
                         ParametrValue testpv = (ParametrValue)arr[0];
                         // If the first record has quality 4, the list is replaced by one
                         // ParametrValue with quality 4 stamped with the current time.
                         if (testpv.Qualit == 4)
                         {
                             ParametrValue npv = new ParametrValue();
                             npv.Time = DateTime.Now;
                             npv.Qualit = testpv.Qualit;
                             PVs[i].vals = npv;
                         }
                     }
                 }
            }
        }
        /// <summary>
        /// Получение интервала соответствующего максимальному интервалу дат чтения
        /// </summary>
        /// <param name="PVArhs">Параметры для чтения</param>
        /// <param name="DateMin">минимальная дата</param>
        /// <param name="DateMax">максимальная дата</param>
        protected void FindMinMaxInterval(ParamValArh[] PVArhs, out DateTime DateMin, out DateTime DateMax)
        {
            // Widens the span to cover every request. For example, ranges 01–05 and 03–10 give
            // 01–10.
            if (PVArhs.Length > 0)
            {
                DateMin = PVArhs[0].DateStart;
                DateMax = PVArhs[0].DateEnd;
                foreach (ParamValArh pva in PVArhs)
                {
                    if (DateMin > pva.DateStart)
                        DateMin = pva.DateStart;
                    if (DateMax < pva.DateEnd)
                        DateMax = pva.DateEnd;
                }
            }
            else
            {                
                // With no requests both bounds are the current time, so the span is empty.
                DateMin = DateTime.Now;
                DateMax = DateTime.Now;
            }
        }
        /// <summary>
        /// Группирует массив ParamValArh по расширению Архива для дальнейшего однопоточного чтения
        /// </summary>
        /// <param name="PVArhs">Параметры для чтения</param>
        protected System.Collections.Generic.List<ParamValArh>[] GroupParamArh(ParamValArh[] PVArhs)
        {
            // Five buckets indexed directly by the number in NameP3, so only 0..4 are accepted.
            System.Collections.Generic.List<ParamValArh>[] tmparh = new System.Collections.Generic.List<ParamValArh>[5];
            for (int i = 0; i < tmparh.Length; i++)
                tmparh[i] = new System.Collections.Generic.List<ParamValArh>();
            foreach (ParamValArh pva in PVArhs)
            {
                try
                {
                    // A value that is not an integer, or that falls outside 0..4 (VariantArhiv = 5
                    // included), lands in the catch.
                    int tarh = int.Parse(pva.NameP3);
                    tmparh[tarh].Add(pva);
                }
                catch
                {
                    // A rejected request gets quality 4 immediately and is left out of every
                    // bucket.
                    ParametrValue npv = new ParametrValue();
                    npv.Time = DateTime.Now;
                    npv.Qualit = 4;
                    pva.vals = npv;
                    continue;
                }
            }
            return tmparh;
        }
        /// <summary>
        /// Записать в прибор данные и прочитать ответ NewValue.GetType().ToString() -: System.String
        /// </summary>
        /// <param name="NameP1">параметр определяющий цель читаемых данных(группа -ы)</param>
        /// <param name="NameP2">Подчиненный для определения цели</param>
        /// <param name="NameP3">более детальное определение цели</param>
        /// <param name="NameP4">более детальное определение цели</param>
        /// <param name="NameP5">более детальное определение цели</param>
        /// <param name="NewValue">Значение для записи</param>
        public virtual ParametrValue  NewCurrPar(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5, Object NewValue)
        {
            return null;
        }
        /// <summary>
        /// Записать в прибор данные и прочитать ответ для массива
        /// </summary>
        /// <param name="PVs">Параметры для записи</param>
        public virtual ParametrValue[] NewCurrPars(ParamVal[] PVs)
        {
            // The result array is always the same length as PVs, and positions match.
            ParametrValue[] pvs = new ParametrValue[PVs.Length];
            for (int i = 0; i < PVs.Length; i++)
            {
                // Null entries, or entries without a value to write, yield null at the same
                // position and are not sent.
                if (PVs[i] != null)
                {
                    if (PVs[i].val != null)
                    {
                        pvs[i] = NewCurrPar(PVs[i].NameP1, PVs[i].NameP2, PVs[i].NameP3, PVs[i].NameP4, PVs[i].NameP5, PVs[i].val.Value);
                        // Quality 0 stops the batch. All later positions stay null.
                        if (pvs[i].Qualit == 0)
                            break;
                    }
                    else
                        pvs[i] = null;
                }
                else
                    pvs[i] = null;
            }
            return pvs;
        }
    }
    /// <summary>
    /// Класс предназначенный для подделки опроса устройства
    /// </summary>
    public class DemoDevice : DeviceBase
    {
        /// <summary>
        /// A single generator is shared by all calls. Results depend on the order of calls.
        /// </summary>
        private System.Random r = new System.Random();

        /// <summary>
        /// Получить эмулированное значение соответствующее NameP2
        /// </summary>
        /// <param name="NameP2">наименование параметра</param>
        private Object EmitateValue(string NameP2)
        {
            // A value is chosen by parameter name. Unknown names give the integer 0, not a double.
            switch (NameP2)
            {
                case "T1":
                case "T2":
                    // Uniform in [Tmin, Tmax), that is 10..80.
                    return Tmin + r.NextDouble() * (Tmax - Tmin);
                case "V1":
                case "V2":
                    // Uniform in [Vmin, Vmax), that is 0..100.
                    return Vmin + r.NextDouble() * (Vmax - Vmin);
                case "P1":
                case "P2":
                    // Uniform in [Pmin, Pmax), that is 100..150.
                    return Pmin + r.NextDouble() * (Pmax - Pmin);
                case "D":
                    return DateTime.Now;
                case "N":
                    return "serial33";
                default:
                    return 0;
            }
        }

        private const string V1 = "V1";

        private const string V2 = "V2";

        /// <summary>
        /// M1 and M2 carry the same strings as V1 and V2, so masses are emulated like volumes.
        /// </summary>
        private const string M1 = "V1";

        private const string M2 = "V2";

        private const string T1 = "T1";

        private const string T2 = "T2";

        private const string P1 = "P1";

        private const string P2 = "P2";

        private const string D = "D";

        private const string N = "N";

        private const double Vmin = 0;

        private const double Vmax = 100;

        private const double Tmin = 10;

        private const double Tmax = 80;

        private const double Pmin = 100;

        private const double Pmax = 150;

        /// <summary>
        /// вероятность ошибки опроса
        /// </summary>
        private const double procDeviceError = 0.1;

        public override int FindE(string sbIn, string sbOut)
        {            
            return 0;
        }


        /// <summary>
        /// Записать в память сгенерированный для текущего параметра случайные
        ///значения и выдать их в качестве считанныхs
        /// </summary>
        /// <param name="NameP1">Параметр 1</param>
        /// <param name="NameP2">Параметр 2</param>
        /// <param name="NameP3">Параметр 3</param>
        /// <param name="NameP4">Параметр 4</param>
        /// <param name="NameP5">Параметр 5</param>
        public override ParametrValue GetCurrPar(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5)
        {
            ParametrValue pv = new ParametrValue();
            pv.Time = DateTime.Now;
            // A failed read carries no value, only the time and quality 12. GetArhPars treats 12
            // as a reason to stop.
            if (r.NextDouble() < procDeviceError)
            {
                // если обломался генерим ошибку ()
                pv.Qualit = 12;
                return pv;
            }
            else
            {
                // 192 is the same quality ParametrValue gets by default.
                pv.Qualit = ParameterBase.TQuality.BQGood;
                pv.Value = EmitateValue(NameP2);
            }
            return pv;
        }        
        /// <summary>
        /// Возвращает фиктивные результаты опросов архива
        /// </summary>
        /// <param name="NameP1">Параметр 1</param>
        /// <param name="NameP2">Параметр 2</param>
        /// <param name="NameP3">разрешение архива</param>
        /// <param name="NameP4">Параметр 4</param>
        /// <param name="NameP5">Параметр 5</param>
        /// <param name="DateStart">время начала опроса архива</param>
        /// <param name="DateEnd">время окончания опроса архива</param>
        public override Object GetArhPar(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5, DateTime DateStart, DateTime DateEnd)
        {
            // End is rounded down and start rounded up to the archive step, so only whole steps
            // inside the range are produced.
            DateTime dte = DateEnd;
            DateTime dtb = DateStart;
            switch (NameP3)
            {
                // Hourly. For example, start 10:15 becomes 11:00 and end 13:40 becomes 13:00,
                // giving the records 11:00, 12:00 and 13:00.
                case "1":
                    dte = new DateTime(dte.Year, dte.Month, dte.Day, dte.Hour, 0, 0);
                    if (dtb.Minute > 0 || dtb.Second > 0 || dtb.Millisecond > 0)
                    {
                        dtb = new DateTime(dtb.Year, dtb.Month, dtb.Day, dtb.Hour, 0, 0);
                        dtb = dtb.AddHours(1);
                    }
                    break;
                // Daily. A start after midnight moves to the next midnight, and the end is cut to
                // its own midnight.
                case "2":
                    dte = new DateTime(dte.Year, dte.Month, dte.Day, 0, 0, 0);
                    if (dtb.Hour > 0 || dtb.Minute > 0 || dtb.Second > 0 || dtb.Millisecond > 0)
                    {
                        dtb = new DateTime(dtb.Year, dtb.Month, dtb.Day, 0, 0, 0);
                        dtb = dtb.AddDays(1);
                    }
                    break;
                // Monthly. A start after the 1st at 00:00 moves to the next month's 1st, and the
                // end is cut to its own month's 1st.
                case "3":
                    dte = new DateTime(dte.Year, dte.Month, 1, 0, 0, 0);
                    if (dtb.Day > 1 || dtb.Hour > 0 || dtb.Minute > 0 || dtb.Second > 0 || dtb.Millisecond > 0)
                    {
                        dtb = new DateTime(dtb.Year, dtb.Month, 1, 0, 0, 0);
                        dtb = dtb.AddMonths(1);
                    }
                    break;
                default:
                    // An unsupported archive kind returns a single ParametrValue with quality 24
                    // instead of a list.
                    ParametrValue pv = new ParametrValue();
                    pv.Qualit = 24;
                    return pv;
            }
            ArrayList arr = new ArrayList();
            // If rounding pushes start past end, for example 10:15–10:50 hourly, the list is
            // returned empty.
            if (dtb <= dte)
            {
                DateTime dti = dtb;
                do
                {
                    ParametrValue pv = new ParametrValue();
                    pv.Time = dti;
                    pv.Qualit = ParameterBase.TQuality.BQGood;
                    pv.Value = EmitateValue(NameP2);
                    arr.Add(pv);
                    switch (NameP3)
                    {
                        case "1": dti = dti.AddHours(1); break;
                        case "2": dti = dti.AddDays(1); break;
                        case "3": dti = dti.AddMonths(1); break;
                        default: dti = dti.AddYears(10); break;
                    }
                } while (dti <= dte);
            }
            return arr;
        }

    }

}
