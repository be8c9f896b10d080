using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Объявляет интерфейс приемников данных, которые могут ссылаться только на один определенный источник данных.
    /// </summary>
	public interface IStiDataRelation
	{
        #region Properties
        /// <summary>
        /// The report of the component that takes the relation (the designer's quick button reads its designer there).
        /// </summary>
        StiReport Report { get; }

        StiDataRelation DataRelation { get; }

        /// <summary>
        /// Получает или задает имя отношения данных, к которому привязан приемник данных.
        /// </summary>
        /// <value>Имя отношения данных.</value>
		string DataRelationName { get; set; }
        #endregion
	}
}
