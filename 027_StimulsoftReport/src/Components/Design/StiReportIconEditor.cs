/*
 * Edits a report's icon bytes in a modal StiReportIconEditorForm, owned by the report's designer
 * when the instance is a StiReport that has one. The form's ReportIcon is returned only on OK;
 * otherwise the original bytes come back.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;



namespace Stimulsoft.Report.Components.Design
{
    public class StiReportIconEditor : UITypeEditor
    {

        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var bytes = value as byte[];

            // The using block disposes the form once the dialog closes, whether or not it was
            // accepted.
            using (var editorForm = new StiReportIconEditorForm(bytes))
            {
                (context.Instance as StiReport)?.Designer?.AddOwnedForm(editorForm);

                if (editorForm.ShowDialog() == DialogResult.OK)
                    return editorForm.ReportIcon;
            }

            return bytes;
        }
        #endregion
    }
}
