using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// The picture of a page on its tab in the designer and the dashboards' viewer: a page of the
    /// report, a dialog form, a dashboard or a screen.
    /// </summary>
    public static class StiPageImageHelper
    {
        #region Methods
        public static Image GetPageImage(StiPage page, bool allowCache)
        {
            if (page.IsDashboard)
                return StiReportImages.Components.Dashboard(StiImageSize.Normal, allowCache);

            if (page.IsScreen)
                return StiReportImages.Components.Screen(StiImageSize.Normal, allowCache);

            if (page.IsForm)
                return StiReportImages.Components.Form(StiImageSize.Normal, allowCache);

            return StiReportImages.Components.Page(StiImageSize.Normal, allowCache);
        }
        #endregion
    }
}
