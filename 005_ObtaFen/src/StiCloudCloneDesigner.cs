using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods to copy report components in designer.
    /// </summary>
    public class StiCloudCloneDesigner : StiCloudComponentDesigner
    {
        /// <summary>
        /// Opens the container selection window for a clone component and always returns OK.
        /// </summary>
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            Components.StiContainerSelectWindow form = new Components.StiContainerSelectWindow(this.DesignerControl, component);

            form.Owner = this.DesignerControl.Parameters.GetRootWindow();
            // A component without a page is given the current page before the window opens.
            if (component.Page == null)
                component.Page = DesignerControl.Report.GetCurrentPage();

            form.ShowDialog();
            return System.Windows.Forms.DialogResult.OK;
        }
        
        /// <summary>
        /// Creates a new instance of the StiCloudCloneDesigner class.
        /// </summary>
        public StiCloudCloneDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
