using ObtaFen.Components;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the data band in the report template.
    /// </summary>
    public class StiCloudDataBandDesigner : StiCloudBandDesigner
    {
        /// <summary>
        /// Opens the band editor on the data source tab and returns OK whatever the dialog result.
        /// </summary>
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            StiBandWindow editForm = new StiBandWindow(this.DesignerControl, component, StiDataSelectionControl.StartTab.DataSource);

            editForm.Owner = this.DesignerControl.Parameters.GetRootWindow();
            editForm.ShowDialog();

            return System.Windows.Forms.DialogResult.OK;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudDataBandDesigner class.
        /// </summary>
        public StiCloudDataBandDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
