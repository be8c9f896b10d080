using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Report.Design.Components
{
    /// <summary>
    /// The in-place editor of an electronic signature (StiElectronicSignatureDesigner opens it): a property grid over the signature.
    /// </summary>
    public class StiElectronicSignatureEditorForm : StiInplaceToolForm
    {
        public StiElectronicSignatureEditorForm(StiElectronicSignature signature)
        {
            this.Controls.Add(new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, SelectedObject = signature });
        }
    }
}
