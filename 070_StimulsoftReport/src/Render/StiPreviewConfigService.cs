/*
 * Subclasses the viewer config service, marked obsolete and hidden from editor browsing, and seals
 * its category and service-type overrides so later subclasses cannot change them.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer;
using System;
using System.ComponentModel;

namespace Stimulsoft.Report.Render
{
    [Obsolete("Service '" + nameof(StiPreviewConfigService) + "' is obsolete. Please use '" + nameof(StiViewerConfigService) + "' service.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StiPreviewConfigService : StiViewerConfigService
    {
        #region Properties.Override
        /// <summary>
        /// The category text is looked up through localization on each read, since the property has
        /// no backing field.
        /// </summary>
        public sealed override string ServiceCategory => StiLocalization.Get("Services", "categoryRender");
        public sealed override Type ServiceType => typeof(StiPreviewConfigService);
        #endregion
    }
}
