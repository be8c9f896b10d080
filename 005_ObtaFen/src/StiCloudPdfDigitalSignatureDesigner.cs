using System.Windows.Forms;
using ObtaFen.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the PDF digital signature in the report template.
    /// </summary>
    public class StiCloudPdfDigitalSignatureDesigner : StiCloudComponentDesigner
    {
        /// <summary>
        /// Has no editor; double-clicking a PDF digital signature always returns OK and changes
        /// nothing.
        /// </summary>
        public override DialogResult Design(StiComponent component)
        {
            return DialogResult.OK;
        }

        /// <summary>
        /// Creates a new instance of the StiCloudPdfDigitalSignatureDesigner class.
        /// </summary>
        public StiCloudPdfDigitalSignatureDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
