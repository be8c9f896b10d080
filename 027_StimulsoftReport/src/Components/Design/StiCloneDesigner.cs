/*
 * Opens a container-selection dialog for a component from the report designer, then refreshes the
 * designer and returns how the dialog was closed.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.Design
{
    public class StiCloneDesigner : StiComponentDesigner
    {
        #region Methods
        public override System.Windows.Forms.DialogResult Design(StiComponent component)
        {
            using (StiContainerSelectForm form = new StiContainerSelectForm(component))
            {
                component?.Report?.Designer?.AddOwnedForm(form);

                // If the component has no page yet, it takes the designer's current page before
                // the dialog opens.
                if (component.Page == null) component.Page = Designer.Report.GetCurrentPage();

                form.ShowDialog();

                // The refresh runs whatever the dialog result is, so the designer redraws even
                // after a cancel.
                Designer.Refresh();

                return form.DialogResult;
            }
        }
        #endregion

        public StiCloneDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
