using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the bar code in the report template.
    /// </summary>
    public class StiCloudBarCodeDesigner : StiCloudComponentDesigner
    {
        /// <summary>
        /// Returns OK whatever happens in the bar code window, because no close callback is passed.
        /// </summary>
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            StiModalDialogLauncher.RunBarCodeDesignerWindow(this.DesignerControl, (StiBarCode)component, null, null);
            return System.Windows.Forms.DialogResult.OK;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudBarCodeDesigner class.
        /// </summary>
        public StiCloudBarCodeDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
