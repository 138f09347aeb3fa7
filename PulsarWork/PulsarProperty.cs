namespace PulsarWork
{
	/// <summary>
	/// класс описываюший типа прибора
	/// </summary>
	public class PulsarProperty
	{
		/// <summary>
		/// определяет тип прибора 0 - Device, 1 - TE-200, 5 - RM-3
		/// </summary>
		public int fType;      // RM-3, TE-200, etc.
		/// <summary>
		/// определяет номер прибора
		/// </summary>
		public string fNumber;
		/// <summary>
		/// Создать свойтсвва прибора
		/// </summary>
		/// <param name="Typ">тип прибора</param>
		/// <param name="Numb">номер прибора</param>
		/// <param name="id">код протокола</param>
		public PulsarProperty(int Typ,string Numb,string id)
		{
			// The id argument is not stored.
			fType=Typ;
			fNumber=Numb;
		}
		
	}
}
