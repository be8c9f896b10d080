/*
 * Opens the modal image editor for an image component, owned by the designer's window when a
 * designer exists. It returns OK whatever the dialog result was.
 */
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfImageDesigner : StiWpfComponentDesigner
    {
        #region Methods
        public override System.Windows.Forms.DialogResult Design(StiComponent component)
        {
            var image = component as StiImage;

            var form = new StiWpfImageEditorWindow(image);
            if (image.Report.Designer != null)
            {
                form.Owner = StiWindowHelper.FindWindow(image.Report.Designer.DesignerControl as StiWpfDesignerControl);
            }

            // The ShowDialog result is not checked, so closing the editor in any way still reports
            // OK.
            form.ShowDialog();
            return System.Windows.Forms.DialogResult.OK;
        }
        #endregion

        public StiWpfImageDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
