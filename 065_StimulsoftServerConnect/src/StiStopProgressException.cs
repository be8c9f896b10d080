using System;

namespace Stimulsoft.Server.Connect
{
	/// <summary>
	/// Специальное исключение для остановки выполнения функции преобразования.
	/// </summary>
	public class StiStopProgressException : System.Exception
	{
		#region Constructors
		/// <summary>
		/// Создает новый экземпляр класса Stimulsoft.Server.Connect.StiStopProgressException.
		/// </summary>
		public StiStopProgressException() : base()
		{
		}
		#endregion
	}
}
