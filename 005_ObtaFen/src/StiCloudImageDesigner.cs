using ObtaFen.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the image in the report template.
    /// </summary>
    public class StiCloudImageDesigner : StiCloudComponentDesigner
    {
        /// <summary>
        /// Opens the image editor and returns OK without waiting for the dialog result.
        /// </summary>
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            // An "as" cast, so a component that is not StiImage is passed on as null.
            StiImage image = component as StiImage;

            StiModalDialogLauncher.RunImageEditorWindow(this.DesignerControl, image, null, null, StiCloudImageEditorWindow.StartTab.None);
            
            return System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Creates a new instance of the StiCloudImageDesigner class.
        /// </summary>
        public StiCloudImageDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
