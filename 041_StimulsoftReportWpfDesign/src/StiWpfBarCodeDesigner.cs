/*
 * Opens the modal bar code editor for a bar code component and turns the dialog result into a
 * WinForms DialogResult. The window is owned by the window that holds the designer control, and OK
 * is returned only when ShowDialog returns true.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base;


namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfBarCodeDesigner : StiWpfComponentDesigner
    {
        #region Methods
        /// <summary>
        /// The component must be a StiBarCode, because the direct cast throws otherwise; a
        /// ShowDialog result of false or null both give Cancel.
        /// </summary>
        public override System.Windows.Forms.DialogResult Design(StiComponent component)
        {
            var window = new StiBarCodeEditorWindow((StiWpfDesignerControl)component.Report.Designer.DesignerControl, (StiBarCode)component);
            if (component.Report.Designer != null)
                window.Owner = StiWindowHelper.FindWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl);
            
            if (window.ShowDialog() != true)
                return System.Windows.Forms.DialogResult.Cancel;

            return System.Windows.Forms.DialogResult.OK;
        }

        #endregion

        public StiWpfBarCodeDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
