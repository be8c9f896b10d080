/*
 * Opens the interaction editor dialog for a component, starting on the page-bookmark tab. It
 * returns the component's Interaction only when the dialog reports OK; otherwise the incoming
 * value is kept.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Interaction;

namespace Stimulsoft.Report.Components.Design
{
    public class StiInteractionEditor : UITypeEditor
    {
        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiComponent comp;

            // With a multi-selection the grid passes an array, and only its first element is
            // edited.
            if (context.Instance is Array)
            {
                Array array = (Array)context.Instance;
                comp = array.GetValue(0) as StiComponent;
            }
            else
            {
                comp = context.Instance as StiComponent;
            }

            if (comp != null)
            {
                using (var form = new StiInteractionEditorForm(comp, StiInteractionEditorForm.StartTab.PageBookmark))
                {
                    comp?.Report?.Designer?.AddOwnedForm(form);

                    // Only OK returns the component's interaction; any other result falls through
                    // to the incoming value.
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        return comp.Interaction;
                }
            }

            // A cancelled dialog, or an instance that is not a component, returns the incoming
            // value so the property stays unchanged.
            return value;
        }
        #endregion Methods
    }
}
