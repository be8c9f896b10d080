using System.Windows.Forms;
using ObtaFen.Components;
using ObtaFen.Designer;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the electronic signature in the report template.
    /// </summary>
    public class StiCloudElectronicSignatureDesigner : StiWpfInplaceDesigner
    {
        /// <summary>
        /// Builds the in-place editor for an electronic signature; the designer must be a
        /// StiDesignerControl or the cast throws.
        /// </summary>
        protected override Designer.StiWpfInplaceEditorWindow CreateEditorForm(object component)
        {
            StiElectronicSignatureEditorWindow editForm = new StiElectronicSignatureEditorWindow((StiDesignerControl)this.Designer, (Stimulsoft.Report.Components.StiElectronicSignature)component);

            // Ties the editor to the designer's root window so it stays above it.
            editForm.Owner = ((StiDesignerControl)this.Designer).Parameters.GetRootWindow();
            return editForm;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudElectronicSignatureDesigner class.
        /// </summary>
        public StiCloudElectronicSignatureDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
