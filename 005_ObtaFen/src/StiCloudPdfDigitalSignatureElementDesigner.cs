using System.Windows.Forms;
using ObtaFen.Components;
using ObtaFen.Designer;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the PDF digital signature element in the report template.
    /// </summary>
    public class StiCloudPdfDigitalSignatureElementDesigner : StiWpfInplaceDesigner
    {
        /// <summary>
        /// Builds the in-place editor for a PDF digital signature element; the designer must be a
        /// StiDesignerControl.
        /// </summary>
        protected override Designer.StiWpfInplaceEditorWindow CreateEditorForm(object component)
        {
            var editForm = new StiPdfDigitalSignatureElementEditorWindow((StiDesignerControl)this.Designer, (StiPdfDigitalSignatureElement)component);
            editForm.Owner = ((StiDesignerControl)this.Designer).Parameters.GetRootWindow();
            return editForm;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudPdfDigitalSignatureElementDesigner class.
        /// </summary>
        public StiCloudPdfDigitalSignatureElementDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
