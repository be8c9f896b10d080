/*
 * Supplies a designer whose inplace editor is a visual-states editor form built around the edited
 * component taken as a button element.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiButtonVisualStatesElementDesigner : StiElementDesigner
    {
        #region Methods
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object comp)
        {
            // If the component is not a StiButtonElement, the cast yields null, and the form is
            // still created with that null.
            var button = comp as Stimulsoft.Dashboard.Components.Button.StiButtonElement;
            return new Stimulsoft.Dashboard.Design.Editors.StiButtonVisualStatesEditorForm(button);
        }
        #endregion

        public StiButtonVisualStatesElementDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
