using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The configuration service of the dot-matrix viewers (StiOptions.Services.DotMatrixViewerConfig):
    /// which of their buttons are shown; null leaves it to the preview settings of the report.
    /// </summary>
    public class StiDotMatrixViewerConfigService : StiService
    {
        #region IStiService override
        public override string ServiceCategory => StiLocalization.Get("Services", "categoryRender");

        public override Type ServiceType => typeof(StiDotMatrixViewerConfigService);
        #endregion

        #region Properties
        public bool? PrintEnabled { get; set; }

        public bool? SaveEnabled { get; set; }

        public bool? OpenEnabled { get; set; }

        public bool? CloseEnabled { get; set; }
        #endregion
    }
}
