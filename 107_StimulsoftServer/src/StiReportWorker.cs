using System;
using System.Collections.Concurrent;
using System.Linq;
using Stimulsoft.Report;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The server's report work that outlives one task: the compiled reports, kept by template and version so that a
    /// template is compiled once while it stays unchanged, and dropped after an hour unused (the elements processor
    /// cleans them up).
    /// </summary>
    internal static class StiReportWorker
    {
        /// <summary>
        /// Renders a report of the server into its snapshot (snapshotKey, in the workspace): the pages stay with the
        /// report, which the runner then saves (as one document, as pages or as blocks of the report group).
        /// </summary>
        internal class Run
        {
            #region Fields
            private readonly StiReport report;

            private readonly string snapshotKey;

            private readonly string workspaceKey;
            #endregion

            #region Methods
            internal void RunReport(StiReportInAppDomain.Run runner, bool isSubReport, string reportGroupKey)
            {
                StiLog.Reports.WriteInformation("Reports.[{0}].Rendering.Snapshot.[{1}]", report.ReportName, snapshotKey);

                // A sub-report renders inside its parent's run, which shows the progress; the report renders with
                // no window of its own either way.
                report.Render(false);
            }
            #endregion

            internal Run(StiReport report, string snapshotKey, string workspaceKey)
            {
                this.report = report;
                this.snapshotKey = snapshotKey;
                this.workspaceKey = workspaceKey;
            }
        }

        internal static class Compile
        {
            #region Fields
            private static readonly ConcurrentDictionary<string, Entry> compiled = new ConcurrentDictionary<string, Entry>();

            private static readonly TimeSpan keepTime = TimeSpan.FromHours(1);
            #endregion

            #region Methods
            /// <summary>
            /// Returns the compiled report of the template's version (from the cache, or compiled now), a fresh copy
            /// of it for each caller; a report that fails to compile is returned as it is (it runs interpreted).
            /// </summary>
            internal static StiReport CompileReport(StiReport report, string itemKey, string versionKey)
            {
                var key = $"{itemKey}:{versionKey}:{report.ReportGuid}";

                if (compiled.TryGetValue(key, out var entry))
                {
                    entry.Used = DateTime.UtcNow;
                    return entry.Report.CompiledReport != null ? CreateCopy(entry.Report) : report;
                }

                try
                {
                    report.Compile();
                }
                catch (Exception exception)
                {
                    StiLog.Reports.WriteError(exception);
                    return report;
                }

                compiled[key] = new Entry { Report = report, Used = DateTime.UtcNow };
                return report;
            }

            /// <summary>
            /// Drops the compiled reports unused for longer than the keep time.
            /// </summary>
            internal static void Clean()
            {
                var limit = DateTime.UtcNow - keepTime;
                foreach (var key in compiled.Where(p => p.Value.Used < limit).Select(p => p.Key).ToList())
                    compiled.TryRemove(key, out _);
            }

            private static StiReport CreateCopy(StiReport report)
            {
                var copy = (StiReport)Activator.CreateInstance(report.CompiledReport.GetType());
                copy.RegData(report.DataStore);
                return copy;
            }
            #endregion

            private class Entry
            {
                public StiReport Report;

                public DateTime Used;
            }
        }
    }
}
