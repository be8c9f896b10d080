/*
 * Picks a content type for a report from the kinds of its pages.
 */
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Accounts.Wpf.Helper
{
    internal static class StiReportContentHelper
    {
        /// <summary>
        /// The order of the checks matters because dashboards are tested first and Report is the
        /// fallback. If no page is enabled, All returns true on the empty set, so FormContainer is
        /// returned.
        /// </summary>
        internal static StiItemContentType GetItemContentType(StiReport report)
        {
            if (report.Pages.ContainsOnlyDashboards)
                return StiItemContentType.Dashboard;

            if (report.Pages.ToList().Where(p => p.Enabled).All(p => p.IsFormContainer))
                return StiItemContentType.FormContainer;

            if (report.Pages.ToList().Where(p => p.Enabled).All(p => p.IsPage))
                return StiItemContentType.Page;

            if (report.Pages.ToList().Where(p => p.Enabled).All(p => p.IsScreen))
                return StiItemContentType.Screen;

            return StiItemContentType.Report;
        }
    }
}
