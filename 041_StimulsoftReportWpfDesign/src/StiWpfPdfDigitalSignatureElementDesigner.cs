/*
 * Edits a StiPdfDigitalSignatureElement in a modal editor window, owned by the designer's window
 * when the report has a designer, and maps a true dialog result to OK and anything else to Cancel.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Designer;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfPdfDigitalSignatureElementDesigner : StiWpfComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            // Throws InvalidCastException if the component is not a StiPdfDigitalSignatureElement.
            var signature = (StiPdfDigitalSignatureElement)component;
            var editor = new Components.StiPdfDigitalSignatureElementEditorWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl, signature);

            // Owner is set only when the report has a designer; otherwise the window opens without
            // an owner.
            if (component.Report.Designer != null)
                editor.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl);

            // A false or null result from ShowDialog gives Cancel.
            if (editor.ShowDialog() != true)
                return DialogResult.Cancel;
            return DialogResult.OK;
        }
        #endregion

        #region Constructors

        public StiWpfPdfDigitalSignatureElementDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion
    }
}
