/*
 * Edits a subreport's page through a modal dialog: GetEditStyle asks for modal editing when an
 * instance exists, and EditValue shows the dialog and returns the subreport's page.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.Design
{
    public class StiSubReportEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null) return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var subreport = context.Instance as StiSubReport;
            // Without a subreport instance, the value comes back unchanged.
            if (subreport == null) return value;

            using (var form = new StiSubReportPageSelectForm(subreport, false))
            {
                if (subreport.Report != null && subreport.Report.Designer != null)
                {
                    subreport.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "SubReportPage"), true);
                    subreport.Report.Designer.AddOwnedForm(form);
                }
                form.ShowDialog();

                // The page is read from the subreport whatever the dialog result, so cancelling
                // returns the current page.
                return subreport.SubReportPage;
            }
        }
    }
}
