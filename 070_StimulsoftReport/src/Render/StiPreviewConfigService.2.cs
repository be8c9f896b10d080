/*
 * Viewer configuration service marked obsolete in favor of StiViewerConfigService; it differs from
 * the base only in reporting its own type and a localized render category.
 */
using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.Render
{
    [Obsolete("Service 'StiPreviewConfigService' is obsolete. Please use 'StiViewerConfigService' service.")]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class StiPreviewConfigService : StiViewerConfigService
    {
        #region IStiService override
        public override sealed string ServiceCategory
        {
            get
            {
                // The category text comes from the localization table under the render key.
                return StiLocalization.Get("Services", "categoryRender");
            }
        }

        public override sealed Type ServiceType
        {
            get
            {
                // Returning this subclass rather than the base type makes the service report its
                // own type.
                return typeof(StiPreviewConfigService);
            }
        }
        #endregion
    }
}
