/*
 * Holds the integer model codes and the archive resolution codes, and turns a model code into a
 * display name. DeviceBase.Model stores one of these model codes. GetQual and GetCommentErChannel
 * switch on the same constants to decide how a channel status byte is read, so a model's quality
 * and comment depend on which case lists it. DevName only builds text for display. TypeArhiv
 * values are the numbers that archive requests carry as a string in NameP3.
 */
using System;

namespace DeviceWork
{
    /// <summary>
    /// The codes are neither contiguous nor declared in numeric order, so look a model up by its
    /// constant, never by position or range. The largest shown value is 180, so every code fits in
    /// a byte such as ParametrsValuesRecieved.TypeDevice.
    /// </summary>
    public class ModelDevice
    {
        /// <summary>
        /// For this code GetQual treats status byte 1 as valid and every other byte as not valid.
        /// GetCommentErChannel gives texts for 1 and 0 and the unknown-error text for anything
        /// else.
        /// </summary>
        public const int Pulsar6 = 1;
        public const int Pulsar10 = 2;
        public const int Pulsar16 = 3;
        public const int Pulsar16RM = 4;
        /// <summary>
        /// Four status bytes have meaning here: 1 and 2 (contact closed or open) count as valid in
        /// GetQual, while 0 and 3 do not. These match the four texts in GetCommentErChannel.
        /// </summary>
        public const int Pulsar10AN = 5;
        /// <summary>
        /// Меркурий-200
        /// </summary>
        public const int Merkury200 = 6;
        /// <summary>
        /// СПТ-761.1 Сирена
        /// </summary>
        public const int SPT761M = 7;
        public const int KM5 = 8;
        public const int SET561 = 9;
        public const int Pulsar1M = 98;        
        public const int Pulsar10M = 12;
        /// <summary>
        /// Pulsar10M - адресуемый холодоноситель
        /// </summary>
        public const int Pulsar10M_AH = 14;
        public const int Pulsar16M_RM = 99;
        /// <summary>
        /// не использовать, есть Pulsar10M
        /// </summary>
        [Obsolete]
        public const int Pulsar10NS_M = 100;
        public const int Pulsar16M = 101;
        /// <summary>
        /// СЭ-3
        /// </summary>
        public const int Se3 = 17;
        // Пч-3ТА
        public const int PSH3TA = 18;
        /// <summary>
        /// Дозатор
        /// </summary>
        public const int Dozator1 = 102;
        /// <summary>
        /// Гамма-50
        /// </summary>
        public const int Gamma = 35;       
        /// <summary>
        /// The same value as DeviceBase.TModel.T103. Its status byte is read the other way round
        /// from the pulse-counter group: GetQual treats 0 as valid and 1 as not valid, and
        /// GetCommentErChannel labels 0 as sensor connected and 1 as a break.
        /// </summary>
        public const int Pulsar_Pressure = 103;
        public const int Merkury230 = 104;
        public const int EK260 = 105;
        public const int Pulsar256_M = 112;
        /// <summary>
        /// Listed together with the default branch in both GetQual and GetCommentErChannel, so its
        /// status bytes are never valid and always get the unknown-error text. DevName has no case
        /// for it and returns the unknown-type string.
        /// </summary>
        public const int USPD = 113;
        public const int Pulsar2_M = 114;
        public const int Sensonic = 115; //ток
        public const int BKT7 = 116;
        public const int Beregun = 117;
        public const int Foton = 118;
        public const int Irvis = 119;
        /// <summary>
        /// GetCommentErChannel puts this code in the group where 1 means normal. GetQual has no
        /// case for it, so its default branch returns false for every status byte.
        /// </summary>
        public const int Pulsar24M_RM = 120;
        public const int VisT = 121;
        public const int VRSG = 128;
        public const int Multical601 = 131;
        /// <summary>
        /// GetQual puts this code in the group where 1 is valid. GetCommentErChannel has no case
        /// for it, so every byte gets the unknown-error text.
        /// </summary>
        public const int Pulsar1Radio = 132;
        public const int Pulsar2GSM = 145;
        public const int Ervikon = 137;
        public const int Elf = 144;
        public const int PulsarACP10_M = 148;
        public const int Multical66 = 150;
        public const int Magika = 149;
        public const int Pulsar4M = 153;
        public const int Pulsar2M = 154;
        public const int LogikaSPT943 = 152;
        /// <summary>
        /// DevName has no case for this value, so DevName(156) returns the unknown-type string.
        /// </summary>
        public const int DemoDevice = 156;
        public const int Malahit = 146;
        public const int Vzlet_TSRV023 = 135;
        //Меркурий МТКС-02
        public const int MKTS = 161;
        public const int EK88 = 130;
        public const int SEVC_D = 134;
        public const int ENERGOMERA102 = 155;
        public const int Beregun1_2 = 158;
        public const int Beregun3_1 = 159;
        public const int ENERGOMERA301 = 160;
        /// <summary>
        /// Shares value 137 with Ervikon, so the two names are one code. DevName can therefore
        /// carry only one case label for 137, and DevName(137) returns this constant's name.
        /// </summary>
        public const int IRVIKON_200 = ModelDevice.Ervikon;
        public const int RT2000 = 162;
        public const int LogikaSPT941 = 163;
        public const int TEM_104 = 164;
        public const int TEM_106 = 165;
        public const int Pulsar2M_GPRS = 166;
        public const int Vzlet_TSRV024 = 167;
        public const int ESKO_MRT06 = 168;
        public const int Vzlet_TSRV022 = 169;
        public const int STU1 = 170;
        public const int Pulsar24RM_KV = 171;
        public const int Pulsar6M = 172;
        public const int Gamma1 = 173;
        public const int Elf_m = 175;
        public const int ESKO_T = 176;
        public const int VKT5 = 177;
        public const int Sapfir3 = 178;
        public const int Pulsar16MT2 = 179;
        public const int Pulsar_GSM_4AM = 180;

        /// <summary>
        /// Определяет по типу модели его название
        /// </summary>
        /// <param name="typ">Номер модели</param>
        /// <returns>Наименование модели</returns>
        public static string DevName(int typ)
        {
            // Each case returns at once. A code with no case falls to default, for example
            // Pulsar10M_AH, Gamma, Merkury230, BKT7 or Pulsar2GSM. Example: DevName(14) returns
            // the unknown-type string, not the Pulsar10M name.
            switch (typ)
            {                
                case ModelDevice.Pulsar6:
                    return "Пульсар-6";
                case ModelDevice.Pulsar10:
                    return "Пульсар-10";
                case ModelDevice.Pulsar16:
                    return "Пульсар-16";
                case ModelDevice.Pulsar16RM:
                    return "Пульсар-16РМ";
                case ModelDevice.Pulsar10AN:
                    return "Пульсар-10Н";
                case ModelDevice.Merkury200:
                    return "Меркурий-200";
                case ModelDevice.SPT761M:
                    return "СПТ761-М";
                case ModelDevice.KM5:
                    return "KM-5";
                case ModelDevice.SET561:
                    return "СЭТ561";                    
                case ModelDevice.Pulsar1M:
                    return "Pulsar1M";
                case ModelDevice.Pulsar10M:
                    return "Pulsar10M";
                case ModelDevice.Pulsar16M:
                    return "Pulsar16M";
                case ModelDevice.Pulsar16M_RM:
                    return "Pulsar16M_RM";
                // The obsolete constant still gets its own name here, because its value 100
                // differs from Pulsar10M's 12.
                case ModelDevice.Pulsar10NS_M:
                    return "Pulsar10_NS";
                case ModelDevice.Se3:
                    return "CЭ-3";
                case ModelDevice.PSH3TA:
                    return "ПСЧ3-TA";
                case ModelDevice.Dozator1:
                    return "Дозатор";
                case ModelDevice.Pulsar_Pressure:
                    return "Контроллер давлений";
                case ModelDevice.EK260:
                    return "ЕК-260";
                case ModelDevice.Pulsar256_M:
                    return "Pulsar256_M";
                case ModelDevice.Pulsar2_M:
                    return "Квартирный модуль";
                case ModelDevice.Sensonic:
                    return "Sensonic";
                case ModelDevice.Irvis:
                    return "Ирвис";
                case ModelDevice.Pulsar24M_RM:
                    return "Pulsar24M_RM";
					case ModelDevice.VisT:
					return "Вис.T";
					case ModelDevice.Multical601:
					return "Multical601";
					case ModelDevice.Pulsar1Radio:
					return "Pulsar1Radio";
					case ModelDevice.Elf:
					return "Elf";
                    case ModelDevice.PulsarACP10_M:
                    return "Пульсар_АЦП10-M";
					case ModelDevice.Multical66:
					return "Multical66";
					case ModelDevice.Magika:
					return "Magika";
					case ModelDevice.Pulsar4M:
					return "Pulsar4M";
                    case ModelDevice.Pulsar2M:
                    return "Pulsar2M";
                case ModelDevice.LogikaSPT943:
					return "LogikaSPT943";
                    case ModelDevice.Malahit:
                    return "Малахит-ТС8";
                    case ModelDevice.Vzlet_TSRV023:
                    return "Взлет ТСРВ023";
                    case ModelDevice.MKTS:
                    return "МКТС";
                case ModelDevice.EK88:
                    return "ЕК88";
                    case ModelDevice.SEVC_D:
                    return "SEVC-D";
                case ModelDevice.ENERGOMERA102:
                    return "Энергомера 102";
                case ModelDevice.Beregun1_2:
                    return "Берегун 1-2";
                case ModelDevice.Beregun3_1:
                    return "Берегун 3-1";
                case ModelDevice.ENERGOMERA301:
                    return "Энергомера 301";
                case ModelDevice.IRVIKON_200:
                    return "Ирвикон";
                case ModelDevice.RT2000:
                    return "РТ2000";
                case ModelDevice.Pulsar2M_GPRS:
                    return "Пульсар2М GPRS";
                case ModelDevice.LogikaSPT941:
                    return "Логика СПТ941";
                case ModelDevice.TEM_104:
                    return "ТЭМ-104";
                case ModelDevice.TEM_106:
                    return "ТЭМ-106";
                case ModelDevice.Vzlet_TSRV024:
                    return "Взлет ТСРВ024";
                case ModelDevice.Pulsar24RM_KV:
                    return "Пульсар24РМ_KV";
                case ModelDevice.VKT5:
                    return "ВКТ5";
                    case ModelDevice.Sapfir3:
                    return "Сапфир3";
                    case ModelDevice.Pulsar16MT2:
                    return "Пульсар16МT2";
                    case ModelDevice.Pulsar_GSM_4AM:
                    return "Пульсар_GSM_4AM";
                    case ModelDevice.Pulsar6M:
                    return "Пульсар6М";
                default:
                    return "Не известный тип";
            }
        }
    }
    /// <summary>
    /// These are the resolution codes that ParametrValueArhivs.typearh refers to.
    /// DemoDevice.GetArhPar reads NameP3 values "1", "2" and "3" as hour, day and month steps,
    /// matching the first three codes.
    /// </summary>
    public class TypeArhiv
    {
        public const int HourArhiv = 1;
        public const int DayArhiv = 2;
        public const int MonthArhiv = 3;
        /// <summary>
        /// DemoDevice.GetArhPar has no case for "4", so a request with this code gets one
        /// ParametrValue with quality 24 instead of a list.
        /// </summary>
        public const int HalfHourArhiv = 4;
        /// <summary>
        /// GroupParamArh builds five lists with indices 0 to 4 from int.Parse(NameP3). A value of 5
        /// therefore raises an exception inside its try, and that entry is given a quality-4 value
        /// instead of being grouped.
        /// </summary>
        public const int VariantArhiv = 5;
    }

}
