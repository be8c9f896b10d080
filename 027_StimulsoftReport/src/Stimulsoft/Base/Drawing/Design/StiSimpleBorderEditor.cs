/*
 * Edits a simple border in a modal dialog opened from a property grid. EditValue hands the work to
 * the static ChangeBorder. ChangeBorder finds the report from the context and makes the dialog an
 * owned form of the designer control when one exists. When the dialog ends with OK, it stores the
 * new border on the instance if that instance is an IStiSimpleBorder and returns it; otherwise it
 * returns the original value.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Components;

#endregion

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiSimpleBorderEditor : UITypeEditor
    {
        #region Methods.override
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no context or instance, the base class decides the style instead of the modal
            // dialog.
            if (context == null || context.Instance == null)
                return base.GetEditStyle(context);

            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return ChangeBorder(context, value);
        }
        #endregion

        #region Methods
        public static object ChangeBorder(ITypeDescriptorContext context, object value)
        {
            var report = StiFontEditor.FindReportInContext(context);
            var borderValue = value as StiSimpleBorder;
            using (var borderEditor = new StiSimpleBorderEditorForm(borderValue))
            {
                // With no report, designer or designer control, the null-conditional chain skips
                // the ownership call and the dialog opens without an owner.
                report?.Designer?.DesignerControl?.AddOwnedForm(borderEditor);

                if (borderEditor.ShowDialog() == DialogResult.OK)
                {
                    // The border is written straight onto the instance as well as being returned,
                    // so the component is updated even before the grid applies the returned value.
                    var iSimpleBorder = context.Instance as IStiSimpleBorder;
                    if (iSimpleBorder != null)
                        iSimpleBorder.Border = borderEditor.Border;

                    return borderEditor.Border;
                }

                return borderValue;
            }
        }
        #endregion
    }
}
