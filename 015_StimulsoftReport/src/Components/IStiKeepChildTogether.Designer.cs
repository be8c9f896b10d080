namespace Stimulsoft.Report.Components
{
    public interface IStiKeepChildTogether
    {
        #region Properties
        /// <summary>
        /// Получает или задает значение, показывающее, будут ли компоненты перемещаться на другую страницу, если будет отображаться только одна строка.
        /// </summary>
        bool KeepChildTogether { get; set; }
        #endregion
    }
}
