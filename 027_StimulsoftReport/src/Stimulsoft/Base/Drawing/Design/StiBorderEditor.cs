/*
 * A modal property editor for borders. It opens StiBorderEditorForm with the current value as a
 * StiBorder, owned by the report designer's control when StiFontEditor.FindReportInContext finds
 * one. On OK the form's border is assigned to the instance when it is an IStiBorder or a StiStyle,
 * and is also returned. Any other dialog result returns the original value cast to StiBorder,
 * which is null for other types.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Components;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiBorderEditor : UITypeEditor
    {
        #region Methods.override
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null) return base.GetEditStyle(context);

            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return ChangeBorder(context, value);
        }

        public static object ChangeBorder(ITypeDescriptorContext context, object value)
        {
            var report = StiFontEditor.FindReportInContext(context);

            using (var form = new StiBorderEditorForm(value as StiBorder))
            {
                // Owning the form by the designer control ties the dialog to the designer window;
                // this is skipped when any link in the chain is null.
                report?.Designer?.DesignerControl?.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Both type checks run independently, so the border is set directly on the
                    // instance as well as returned to the grid.
                    var comp = context.Instance as IStiBorder;
                    if (comp != null) comp.Border = form.Border;

                    var style = context.Instance as StiStyle;
                    if (style != null) style.Border = form.Border;

                    return form.Border;
                }
                else
                    return value as StiBorder;
            }
        }
        #endregion
    }
}
