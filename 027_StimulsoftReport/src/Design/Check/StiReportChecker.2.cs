using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Check
{
    /// <summary>
    /// Represents a report checker.
    /// </summary>
    public class StiReportChecker
    {
        #region Methods
        /// <summary>
        /// Runs the report checker without a report.
        /// </summary>
        public static void RunReportChecker()
        {
            // Loads the default localization, because no designer has set one up when the checker
            // runs on its own.
            StiOptions.Localization.LoadDefault();

            // The type is only resolved here; the result is discarded.
            var tmpType = typeof(System.Data.DataSet);
            tmpType.ToString();

            RunReportChecker(null, false);
        }

        /// <summary>
        /// Runs the check of the specified report.
        /// </summary>
        /// <param name="report">The specified report.</param>
        /// <param name="checkKeyEscape">A value indicating whether Esc shall be an alterantive for closing the form.</param>
        public static void RunReportChecker(StiReport report, bool checkKeyEscape)
        {
            using (var form = new StiChecksViewerForm(report, checkKeyEscape))
            {
                // Owned by the designer control, the dialog stays above it; this is skipped when
                // there is no report or no designer.
                if (report?.Designer != null && report.Designer.DesignerControl != null)
                    report.Designer.DesignerControl.AddOwnedForm(form);

                form.ShowDialog();
            }
        }
        #endregion

        #region Events.GoToCode
        internal static event EventHandler GoToCode;

        /// <summary>
        /// Raised with a null sender, and does nothing when no handler is attached.
        /// </summary>
        internal static void InvokeGoToCode()
        {
            if (GoToCode != null)
                GoToCode(null, EventArgs.Empty);
        }
        #endregion
    }
}
