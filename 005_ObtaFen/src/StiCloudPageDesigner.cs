/*
 * Opens page setup for a page component unless a global handler takes over. The method returns OK
 * only when the setup window is confirmed.
 */
using ObtaFen.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the page in the report template.
    /// </summary>
    public class StiCloudPageDesigner : StiCloudComponentDesigner
    {
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            // When InvokeRunPageSetupInDesigner returns true, no window is shown and Cancel is
            // returned.
            if (!StiOptions.Engine.GlobalEvents.InvokeRunPageSetupInDesigner(component as StiPage))
            {
                var form = new StiPageSetupWindow(this.Designer.DesignerControl as StiDesignerControl,
                                                  component as StiPage,
                                                  StiPageSetupWindow.StartPage.Paper);

                form.Owner = this.DesignerControl.Parameters.GetRootWindow();
                var dialogResult = form.ShowDialog();
                // The owner is cleared once the dialog closes, so the window stops referring to
                // the root window.
                form.Owner = null;

                // ShowDialog gives a nullable bool; false and null both map to Cancel.
                return   dialogResult == true ? 
                                   System.Windows.Forms.DialogResult.OK : 
                                   System.Windows.Forms.DialogResult.Cancel;
            }

            else
            {
                return System.Windows.Forms.DialogResult.Cancel;
            }
        }
        
        /// <summary>
        /// Creates a new instance of the StiCloudPageDesigner class.
        /// </summary>
        public StiCloudPageDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
