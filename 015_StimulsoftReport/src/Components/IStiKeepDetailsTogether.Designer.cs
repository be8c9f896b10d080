using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Components
{
    [StiEngine(StiEngineVersion.EngineV2)]
    public interface IStiKeepDetailsTogether
    {
        #region Properties
        /// <summary>
        /// Получает или задает значение, показывающее, будут ли компоненты перемещаться на другую страницу, если будет отображаться только одна строка.
        /// </summary>
        bool KeepDetailsTogether { get; set; }
        #endregion
    }
}
