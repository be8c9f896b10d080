/*
 * Wraps the designer's modal notices in static calls, so callers don't repeat captions, buttons
 * and owner lookup. Each method either shows a localized message box through StiMessageBox.Show or
 * opens StiDashboardNotSupportedForm as a dialog. Only the file-size prompt returns the user's
 * answer.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Dashboard;

namespace Stimulsoft.Report.Design
{
    public static class StiMessageBoxes
    {
        /// <summary>
        /// Returns true only when the user picks Yes; No or closing the box gives false.
        /// </summary>
        public static bool ShowMaximumFileSizeExceededMessageBox(Form form)
        {
            return StiMessageBox.Show(form, Loc.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// The designer may be null; in that case the form is shown without an owner.
        /// </summary>
        public static void ShowDashboardNotSupportedMessageBox(StiDesignerControl designer)
        {
            using (var question = new StiDashboardNotSupportedForm())
            {
                designer?.AddOwnedForm(question);
                question.ShowDialog();
            }
        }

        /// <summary>
        /// Unlike the dashboard notice, this needs a non-null designer because FindForm is called
        /// on it directly. The directory and extension are removed, so "C:\a\Sales.mrt" shows as
        /// "Sales".
        /// </summary>
        public static void ShowReportTemplateFormatNotRecognizedMessageBox(StiDesignerControl designer, string fileName)
        {
            StiMessageBox.Show(
                designer.FindForm(),
                string.Format(Loc.Get("Cloud", "ReportTemplateFormatNotRecognized"), Path.GetFileNameWithoutExtension(fileName)),
                Loc.Get("DesignerFx", "LoadingReport"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        public static void ShowCanNotLoadThisReportTemplateMessageBox(StiDesignerControl designer, Exception ex)
        {
            StiMessageBox.Show(
                designer.FindForm(),
                Loc.Get("DesignerFx", "CanNotLoadThisReportTemplate") + "\n\n\"" + ex.Message + "\"",
                Loc.Get("DesignerFx", "LoadingReport"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }
}
