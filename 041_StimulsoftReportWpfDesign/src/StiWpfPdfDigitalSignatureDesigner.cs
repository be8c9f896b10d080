/*
 * Component designer for PDF digital signatures whose Design opens no editor and returns Cancel;
 * everything else comes from StiWpfComponentDesigner.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Designer;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfPdfDigitalSignatureDesigner : StiWpfComponentDesigner
    {
        public override DialogResult Design(StiComponent component)
        {
            // Cancel tells the caller that no change was made.
            return DialogResult.Cancel;
        }

        #region Constructors

        public StiWpfPdfDigitalSignatureDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
