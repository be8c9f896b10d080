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

        #region Properties
        // Whether the viewers show each of their buttons and panels: null leaves it to the viewer's
        // own settings, true or false decides it.
        public bool? PrintEnabled { get; set; }

        public bool? OpenEnabled { get; set; }

        public bool? SaveEnabled { get; set; }

        public bool? SendEMailEnabled { get; set; }

        public bool? SaveDocumentFileEnabled { get; set; }

        public bool? SendEMailDocumentFileEnabled { get; set; }

        public bool? PageNewEnabled { get; set; }

        public bool? PageDeleteEnabled { get; set; }

        public bool? PageDesignEnabled { get; set; }

        public bool? PageSizeEnabled { get; set; }

        public bool? FirstPageEnabled { get; set; }

        public bool? PreviousPageEnabled { get; set; }

        public bool? NextPageEnabled { get; set; }

        public bool? LastPageEnabled { get; set; }

        public bool? PageControlEnabled { get; set; }

        public bool? PageViewModeSingleEnabled { get; set; }

        public bool? PageViewModeContinuousEnabled { get; set; }

        public bool? PageViewModeMultipleEnabled { get; set; }

        public bool? ThumbsPanelEnabled { get; set; }

        public bool? ToolFindEnabled { get; set; }

        public bool? ToolEditorEnabled { get; set; }

        public bool? ToolSignatureEnabled { get; set; }

        public bool? ToolbarEnabled { get; set; }

        public bool? ZoomEnabled { get; set; }

        public bool? FullScreenEnabled { get; set; }

        public bool? CloseEnabled { get; set; }

        public bool? HelpEnabled { get; set; }
        #endregion
    }
}
