/*
 * Property-grid editor that picks a container for a component through a modal selection form. It
 * saves an undo step before the form opens and returns the component's Container once the form
 * closes.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Components.Design
{
    public class StiCloneEditor : System.Drawing.Design.UITypeEditor
    {
        #region Methods
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The modal style is offered only when the grid has an instance to edit; otherwise the
            // base editor's style applies.
            if (context != null && context.Instance != null) return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var component = context.Instance as StiComponent;
            // A null result is returned when the edited instance is not a report component.
            if (component == null) return null;

            using (var form = new StiContainerSelectForm(component))
            {
                // The undo state is saved before the dialog opens, so whatever the form changes
                // can be undone as one step.
                component?.Report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Container"), true);
                component?.Report?.Designer?.AddOwnedForm(form);

                form.ShowDialog();

                // The value is read back from the component after the dialog closes, whatever the
                // dialog result.
                return ((IStiClone)component).Container;
            }
        }
        #endregion
    }
}
