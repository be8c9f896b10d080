/*
 * Loads a report template version and works out whether its pages include ordinary report pages
 * and dashboards; ContainsDashboards keeps only the second flag.
 */
using System;
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiReportContentHelper
    {
        #region Methods

        public static bool ContainsDashboards(string reportTemplateKey, string versionKey = null)
        {
            bool containsReportPages;
            bool containsDashboards;

            RetrieveReportPagesInfo(reportTemplateKey, versionKey, out containsReportPages, out containsDashboards);

            return containsDashboards;
        }

        /// <summary>
        /// Both flags start false and stay false if the key is not a report template, the version
        /// has no content, or loading fails.
        /// </summary>
        public static void RetrieveReportPagesInfo(string reportTemplateKey, string versionKey, out bool containsReportPages, out bool containsDashboards)
        {
            containsReportPages = false;
            containsDashboards = false;

            var item = StiItems.Table.Get(reportTemplateKey) as StiReportTemplateItem;

            if (item == null) return;

            var datas = StiItemVersionExt.GetContent(reportTemplateKey, versionKey, null, null);

            if (datas == null) return;

            var report = new StiReport();
            try
            {
                // An empty byte array skips Load, so the flags are read from a new, unloaded
                // StiReport.
                if (datas.Length > 0)
                    report.Load(datas);

                containsReportPages = report.Pages.ToList().Any(p => p.IsPage);
                containsDashboards = report.Pages.ToList().Any(p => p.IsDashboard);
            }
            catch (Exception e)
            {
                // Load errors are logged, not thrown, and the finally block disposes the report
                // either way.
                StiLog.Reports.WriteError(e);
            }
            finally
            {
                report.Dispose();
            }
        }

        #endregion
    }
}
