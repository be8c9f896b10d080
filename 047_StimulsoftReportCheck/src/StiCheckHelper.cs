#region Using
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Keeps the results of the last check of a report and the messages of its last rendering,
    /// with their counts by status, for the designer's status bar and check panel.
    /// </summary>
    public class StiCheckHelper
    {
        #region Properties
        /// <summary>
        /// The problems found by the last BuildChecks; null before the first.
        /// </summary>
        public List<StiCheck> Checks { get; private set; }

        /// <summary>
        /// The messages of the last rendering, one check each; null before the first BuildReportRenderingMessages.
        /// </summary>
        public List<StiCheck> ReportRenderingMessagesChecks { get; private set; }

        public int ErrorsCount => CountOf(StiCheckStatus.Error);

        public int WarningsCount => CountOf(StiCheckStatus.Warning);

        public int InformationMessagesCount => CountOf(StiCheckStatus.Information);

        public int ReportRenderingMessagesCount => ReportRenderingMessagesChecks != null ? ReportRenderingMessagesChecks.Count : 0;

        /// <summary>
        /// True when the last check or rendering left anything to show.
        /// </summary>
        public bool IsMessagesPresent => (Checks != null && Checks.Count > 0) || ReportRenderingMessagesCount > 0;
        #endregion

        #region Methods
        private int CountOf(StiCheckStatus status)
        {
            return Checks != null ? Checks.Count(c => c.Status == status) : 0;
        }

        /// <summary>
        /// Checks the report with the check engine and keeps the problems found. A report calculated by
        /// compilation is compiled first (its CompiledReport is then ready for rendering), and each error
        /// of the compiler becomes a compilation error check.
        /// </summary>
        public void BuildChecks(StiReport report)
        {
            BuildChecks(report, true);
        }

        /// <summary>
        /// Checks the report and keeps the problems found; the report is compiled (as above) only when
        /// <paramref name="compileReport"/> asks for it.
        /// </summary>
        public void BuildChecks(StiReport report, bool compileReport)
        {
            var checks = new StiCheckEngine().CheckReport(report);

            if (compileReport && report != null && report.CalculationMode == StiCalculationMode.Compilation)
            {
                try
                {
                    report.Compile();
                }
                catch (Exception)
                {
                    // The compiler's errors are read from CompilerResults below.
                }

                if (report.CompilerResults != null)
                {
                    foreach (CompilerError error in report.CompilerResults.Errors)
                    {
                        if (error.IsWarning) continue;

                        checks.Add(new StiCompilationErrorCheck
                        {
                            Element = report,
                            Error = error
                        });
                    }
                }
            }

            this.Checks = checks;
        }

        /// <summary>
        /// Keeps the messages that the report wrote during its last rendering.
        /// </summary>
        public void BuildReportRenderingMessages(StiReport report)
        {
            var checks = new List<StiCheck>();

            if (report != null && report.ReportRenderingMessages != null)
            {
                foreach (string message in report.ReportRenderingMessages)
                {
                    checks.Add(new StiReportRenderingMessageCheck
                    {
                        Element = report,
                        Message = message
                    });
                }
            }

            this.ReportRenderingMessagesChecks = checks;
        }
        #endregion
    }
}
