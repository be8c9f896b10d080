using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Объявляет интерфейс приемников данных, которые могут ссылаться только на один определенный источник данных.
    /// </summary>
	public interface IStiDataRelation
	{
        #region Properties
        StiDataRelation DataRelation { get; }

        /// <summary>
        /// Получает или задает имя отношения данных, к которому привязан приемник данных.
        /// </summary>
        /// <value>Имя отношения данных.</value>
		string DataRelationName { get; set; }
        #endregion
	}
}
