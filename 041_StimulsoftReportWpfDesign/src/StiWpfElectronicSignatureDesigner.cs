/*
 * Opens the modal electronic signature editor, giving it the designer control and the component
 * cast to StiElectronicSignature. The window is owned by the designer's window, and a ShowDialog
 * result other than true gives Cancel.
 */
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.WpfDesign.Designer;
using System.Windows.Forms;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfElectronicSignatureDesigner : StiWpfComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            var window = new Components.StiElectronicSignatureEditorWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl, component as StiElectronicSignature);
            if (component.Report.Designer != null)
                window.Owner = StiWindowHelper.FindWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl);
            
            if (window.ShowDialog() != true)
                return DialogResult.Cancel;

            return DialogResult.OK;
        }

        #endregion

        public StiWpfElectronicSignatureDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
