/*
 * Edits a report's preview settings in a modal dialog through a temporary report. The settings are
 * handed to a throwaway StiReport, an undo point is saved on the source report's designer, and the
 * form edits the copy. The result is then assigned back to the source report and returned.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Render.Design
{
    public class StiPreviewSettingsEditor : UITypeEditor
    {
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if ((context != null) && (context.Instance != null))
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value) 
		{
			StiReport report = context.Instance as StiReport;

		    using (StiReport copyReport = new StiReport())
            {
                copyReport.PreviewSettings = report.PreviewSettings;
                if (report.Designer != null)
                {
                    report.Designer.UndoRedoSave(StiLocalization.Get("FormPreview", "titlePageSettings"));
                }
                using (StiPreviewSettingsEditorForm form = new StiPreviewSettingsEditorForm(copyReport))
                {
                    form.ShowDialog();
                }

                // This assignment runs whatever the dialog's result, because the return value of
                // ShowDialog is not checked; the undo point saved above lets the user revert the
                // change.
                report.PreviewSettings = copyReport.PreviewSettings;
            }
			return report.PreviewSettings;
		}
	}
}
