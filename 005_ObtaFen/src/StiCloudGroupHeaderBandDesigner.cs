using ObtaFen.Editors;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the group header band in the report template.
    /// </summary>
    public class StiCloudGroupHeaderBandDesigner : StiCloudBandDesigner
    {
        /// <summary>
        /// Opens the condition editor for the group header with no start tab and no callbacks, then
        /// returns OK.
        /// </summary>
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            StiModalDialogLauncher.RunConditionEditorWindow(this.DesignerControl, (StiGroupHeaderBand)component, StiConditionEditorWindow.StartTab.None, null, null);
            return System.Windows.Forms.DialogResult.OK;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudGroupHeaderBandDesigner class.
        /// </summary>
        public StiCloudGroupHeaderBandDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
