namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Объявляет интерфейс для компонентов, у которых может изменяться высота в зависимости от их содержиого.
    /// </summary>
	public interface IStiCanShrink
	{
        #region Properties
        /// <summary>
        /// Получает или задает значение, показывающее может ли компонент уменьшать свою высоту при отсутствии данных.
        /// </summary>
        /// <value>Значение показывающее, может ли компонент уменьшать свою высоту.</value>
		bool CanShrink { get; set; }
        #endregion
	}
}
