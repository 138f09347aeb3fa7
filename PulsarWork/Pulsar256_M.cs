using System;
using System.Text;
using DeviceWork;

//Реализация классов протокола взаимодействия с прибором 
namespace PulsarWork
{
    /// <summary>
    /// Класс имитирующий RTU
    /// </summary>
	public class Pulsar256_M : PulsarM
	{

		/// <summary>
		/// Конструктор
		/// </summary>
		public Pulsar256_M()
		{
		}
              
        /// <summary>
        /// Считать  несколько параметраов
        /// </summary>
        /// <param name="PVs">Array of Параметры который нужно считать</param>
        public override void GetCurrPars(ParamVal[] PVs)
        {
            // Each parameter is read in array order; the loop stops at the first value whose
            // Qualit is 0, so the remaining entries keep whatever val they already had.
            for (int i=0; i<PVs.Length;i++)
            {
                PVs[i].val = GetCurrPar(PVs[i].NameP1,PVs[i].NameP2,PVs[i].NameP3,PVs[i].NameP4,PVs[i].NameP5);
                if (PVs[i].val.Qualit==0)
                    break;

            }
        }

        /// <summary>
        /// Получить байты проверки
        /// задается строкой вида: K22 или V4
        /// </summary>
        /// <param name="param">типа параметра K или V</param>
        /// <returns>Байты проверки</returns>
        protected override byte[] GetChackChannel(string param)
        {
            string Chstr;
            // A parameter holding K anywhere is treated as K and the prefix length of K is cut
            // off; anything else is assumed to start with V, so an unknown prefix loses its first
            // character instead.
            if (param.IndexOf(PrefectCommand.K) >= 0)
            {
                Chstr = param.Substring(PrefectCommand.K.Length, param.Length - PrefectCommand.K.Length);
            }
            else
            {
                Chstr = param.Substring(PrefectCommand.V.Length, param.Length - PrefectCommand.V.Length);
            }

            // The rest must be a decimal number that fits UInt32, or Convert throws; for example
            // "K22" gives 22 and "V4" gives 4.
            UInt32 ChU = Convert.ToUInt32(Chstr);
            // BitConverter takes the platform byte order, little-endian on x86, so 22 goes out as
            // 16 00 00 00.
            return BitConverter.GetBytes(ChU);
        }

        /// <summary>
        /// Получить байты проверки
        /// </summary>
        /// <param name="param">string[ 4 ] - типа параметра K или V и Номер канала.</param>
        /// <returns>Байты проверки</returns>
        protected override byte[] GetChackChannel(string[] param)
        {
            // Only the first element, the type-and-channel string, decides the check bytes; the
            // other elements are ignored.
            return GetChackChannel(param[0]);
        }
        
    }

}    //конец Пульсар 256М
