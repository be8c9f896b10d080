/*
 * Opens the report checker as a modal dialog and disposes it when it closes. Also exposes a static
 * GoToCode event.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Check
{
    public class StiReportChecker
    {
        public static void RunReportChecker()
        {
            Stimulsoft.Report.StiOptions.Localization.LoadDefault();

            var type = typeof(System.Data.DataSet);
            type.ToString();

            // With a null report, the dialog opens without an owner.
            RunReportChecker(null, false);
        }

        public static void RunReportChecker(StiReport report, bool checkKeyEscape)
        {
            using (var viewerForm = new StiChecksViewerForm(report, checkKeyEscape))
            {
                // The dialog is attached as an owned form only when the report, its designer and
                // its designer control all exist.
                if (report != null && report.Designer != null && report.Designer.DesignerControl != null)
                {
                    report.Designer.DesignerControl.AddOwnedForm(viewerForm);
                }

                viewerForm.ShowDialog();
            }
        }

        internal static event EventHandler GoToCode;
        internal static void InvokeGoToCode()
        {
            // Nothing happens when there are no subscribers. Subscribers receive a null sender.
            if (GoToCode != null)
                GoToCode(null, EventArgs.Empty);
        }
    }
}
