using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Объявляет интерфейс приемников данных, которые могут ссылаться только на один определенный источник данных.
    /// </summary>
	public interface IStiDataSource : IStiEnumerator
	{
        #region Properties
        /// <summary>
        /// The report of the component that takes the data (the designer's quick button reads its designer there).
        /// </summary>
        StiReport Report { get; }

        StiDataSource DataSource { get; }

        /// <summary>
        /// Получает или задает имя источника данных, к которому привязан приемник данных.
        /// </summary>
        /// <value>Имя источника данных.</value>
		string DataSourceName { get; set; }
				
		/// <summary>
		/// Возвращает значение, показывающее, есть ли компоненту какая-либо информация об источнике данных.
		/// </summary>
		/// <value>Если true, то у источника нет данных.</value>
		bool IsDataSourceEmpty { get; }
        #endregion
	}
}
