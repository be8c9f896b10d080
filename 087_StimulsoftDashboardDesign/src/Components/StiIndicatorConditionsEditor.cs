/*
 * Opens a modal conditions editor form for an indicator element and returns the element's
 * Conditions after the form closes, whatever the dialog result. The form is made an owned form of
 * the designer control when one is available, and it is disposed when the using block ends.
 * Instances that are not indicator elements return value unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Design.Editors.Indicator;

namespace Stimulsoft.Dashboard.Design.Components
{
    public class StiIndicatorConditionsEditor : UITypeEditor
    {
        #region UITypeEditor

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return context == null || context.Instance == null ? base.GetEditStyle(context) : UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            var element = context.Instance as StiIndicatorElement;
            if (element == null)
                return value;

            var report = element?.Report;

            // The dialog result is ignored, so only what the form leaves on the element reaches
            // the grid.
            using (var editForm = new StiIndicatorElementConditionsEditorForm(element))
            {
                // Each step of this chain may be null, and in that case the form is shown with no
                // owner.
                report?.Designer?.DesignerControl?.AddOwnedForm(editForm);
                editForm.ShowDialog();
            }

            // The element's Conditions are read after the form has been disposed.
            return element.Conditions;
        }

        #endregion
    }
}
