using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Объявляет интерфейс бизнес-объектов.
    /// </summary>
    public interface IStiBusinessObject : IStiEnumerator
    {
        #region Properties

        StiBusinessObject BusinessObject { get; }

        /// <summary>
        /// Получает или задает значение, уникальный идентификатор бизнес-объекта.
        /// </summary>
        /// <value>Значение в виде строки, уникальный идентификатор бизнес-объекта.</value>
		string BusinessObjectGuid { get; set; }
        
        /// <summary>
		/// Возвращает значение, показывающее, есть ли компоненту какая-либо информация о бизнес-объекте.
		/// </summary>
		/// <value>Если true, то у источника нет данных о бизнес-объекте.</value>
		bool IsBusinessObjectEmpty { get; }
        #endregion
    }
}
