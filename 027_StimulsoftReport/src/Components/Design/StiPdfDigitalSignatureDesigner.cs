/*
 * Designer for the PDF digital signature component whose Design step opens no editor and reports
 * OK at once.
 */
using System.Windows.Forms;

using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Components.Design
{
    public class StiPdfDigitalSignatureDesigner : StiComponentDesigner
    {
        #region Methods.override
        public override DialogResult Design(StiComponent component)
        {
            return DialogResult.OK;
        }
        #endregion

        public StiPdfDigitalSignatureDesigner(IStiDesignerBase designer)
            : base(designer)
        { }
    }
}
