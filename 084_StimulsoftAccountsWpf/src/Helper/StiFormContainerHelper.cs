/*
 * Wraps form content in a report and reads it back out. CreateReportWithForm builds a report whose
 * only page is a form container. FormContentFromReport accepts such a report or its saved bytes
 * and returns the content of the first enabled form container.
 */
using Stimulsoft.Report;
using System.Linq;

namespace Stimulsoft.Accounts.Wpf.Helper
{
    public static class StiFormContainerHelper
    {
        public static StiReport CreateReportWithForm(string content)
        {
            var report = new StiReport();

            var formContainer = new Report.Design.Forms.StiFormContainer(report);
            formContainer.Content = content;

            // Clearing first makes the form container the report's only page.
            report.Pages.Clear();
            report.Pages.Add(formContainer);

            return report;
        }

        public static string FormContentFromReport(object obj)
        {
            StiReport report = null;
            if (obj is StiReport stiReport)
            {
                report = stiReport;
            }
            else if (obj is byte[] bytes)
            {
                report = new StiReport();
                report.Load(bytes);
            }

            // First throws if there is no enabled form container. For any obj other than a report
            // or a byte array, report stays null and this line throws.
            var formContainer = report.Pages.ToList().First(p => p is Report.Design.Forms.StiFormContainer && p.Enabled) as Report.Design.Forms.StiFormContainer;

            return formContainer.Content;
        }
    }
}
