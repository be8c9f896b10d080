/*
 * Shows the signature editor form as a modal dialog for a signature component in the designer,
 * tying it to the designer window when one is available.
 */
#region Using directives

using Stimulsoft.Report.Design.Components;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;


#endregion

namespace Stimulsoft.Report.Components.Design
{
    public class StiSignatureDesigner : StiComponentDesigner
    {
        #region Methods.override

        /// <summary>
        /// Open a dialog for editing the component.
        /// </summary>
        /// <param name="component">The component to edit.</param>
        /// <returns>Always DialogResult.OK.</returns>
        public override DialogResult Design(StiComponent component)
        {
            // The cast throws InvalidCastException for a component that is not a StiSignature; the
            // using block disposes the form once the dialog closes.
            using (StiSignatureEditorForm signatureEditor = new StiSignatureEditorForm((StiSignature)component))
            {
                // Both null checks let the editor open without an owner when the report has no
                // designer or designer control.
                if (component.Report.Designer != null && component.Report.Designer.DesignerControl != null)
                {
                    component.Report.Designer.DesignerControl.AddOwnedForm(signatureEditor);
                }
                signatureEditor.ShowDialog();
            }
            return DialogResult.OK;
        }

        #endregion

        public StiSignatureDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
