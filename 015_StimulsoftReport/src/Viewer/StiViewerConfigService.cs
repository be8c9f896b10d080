using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The configuration service of the report viewers (StiOptions.Services.ViewerConfig): the
    /// viewers take the first registered one.
    /// </summary>
    public class StiViewerConfigService : StiService
    {
        #region IStiService override
        public override string ServiceCategory => StiLocalization.Get("Services", "categoryRender");

        public override Type ServiceType => typeof(StiViewerConfigService);
        #endregion
    }
}
