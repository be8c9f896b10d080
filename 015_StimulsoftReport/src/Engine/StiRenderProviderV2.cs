#region Usings
using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
#endregion

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// The preparation of the pages before a render: a page that a subreport shows, or that a component opens
    /// as its drill-down page, is rendered there and not as a page of its own (it is marked Skip).
    /// </summary>
    public static class StiRenderProviderV2
    {
        #region Methods
        /// <summary>
        /// Marks Skip the pages of the report that subreports show or that components open by drill-down.
        /// </summary>
        public static void PrepareSubReportsAndDrillDownPages(StiReport report)
        {
            if (report == null) return;

            foreach (StiPage page in report.Pages)
            {
                foreach (StiComponent comp in page.GetComponents())
                {
                    if (comp is StiSubReport subReport && subReport.SubReportPage != null && subReport.SubReportPage != page)
                        subReport.SubReportPage.Skip = true;

                    var drillDownPage = comp.Interaction != null && comp.Interaction.DrillDownEnabled ? comp.Interaction.DrillDownPage : null;
                    if (drillDownPage != null && drillDownPage != page)
                        drillDownPage.Skip = true;
                }
            }
        }

        /// <summary>
        /// Connects the report to its data before it is shown: the data sources that connect on start (all of them with
        /// connectAll), with the databases, and loads their data.
        /// </summary>
        public static void ConnectToData(StiReport report, bool connectAll)
        {
            if (report?.Dictionary == null) return;

            var dataSources = report.Dictionary.DataSources.Cast<Dictionary.StiDataSource>()
                .Where(d => connectAll || d.ConnectOnStart).ToList();
            report.Dictionary.Connect(true, dataSources, true);
        }

        /// <summary>
        /// Returns whether a component or dashboard element of another page of the report opens this page by drill-down.
        /// </summary>
        public static bool IsUsedAsDrillDownPage(StiPage page)
        {
            var report = page?.Report;
            if (report == null) return false;

            foreach (StiPage other in report.Pages)
            {
                if (other == page) continue;

                foreach (StiComponent comp in other.GetComponents())
                {
                    if (comp.Interaction != null && comp.Interaction.DrillDownEnabled && comp.Interaction.DrillDownPage == page)
                        return true;

                    var interaction = (comp as IStiElementInteraction)?.DashboardInteraction;
#pragma warning disable CS0618 // the page's Guid is its key
                    if (interaction != null && interaction.OnClick == StiInteractionOnClick.DrillDown && interaction.DrillDownPageKey == page.Guid)
#pragma warning restore CS0618
                        return true;
                }
            }
            return false;
        }
        #endregion
    }
}
