using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Components
{
    [StiEngine(StiEngineVersion.EngineV2)]
    public interface IStiKeepFooterTogether
    {
        #region Properties
        bool KeepFooterTogether { get; set; }
        #endregion
    }
}
