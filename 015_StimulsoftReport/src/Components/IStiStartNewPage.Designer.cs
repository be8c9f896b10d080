using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Components
{
    [StiEngine(StiEngineVersion.EngineV1)]
    public interface IStiStartNewPage
    {
        #region Properties
        bool StartNewPage { get; set; }
        float StartNewPageIfLessThan { get; set; }
        #endregion
    }
}
