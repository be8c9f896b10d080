namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Объявляет интерфейс для компонентов, у которых может изменяться высота в зависимости от их содержиого.
    /// </summary>
	public interface IStiCanGrow
	{
        #region Properties
        /// <summary>
        /// Получает или задает значение, показывающее может ли компонент расти в соответствии со своим содержимым.
        /// </summary>
        /// <value>Значение показывающее, может ли компонент увеличивать свою высоту.</value>
		bool CanGrow { get; set; }
        #endregion
	}
}
