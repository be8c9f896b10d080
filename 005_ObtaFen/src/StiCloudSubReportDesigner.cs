namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the subreport page in the report template.
    /// </summary>
    public class StiCloudSubReportDesigner : StiCloudComponentDesigner
    {
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            // Returns OK at once; a redraw happens in OnWindowClosed, and only when the window was
            // accepted.
            StiModalDialogLauncher.RunSubReportEditorWindow(this.DesignerControl, (Stimulsoft.Report.Components.StiSubReport)component, null, OnWindowClosed);

            return System.Windows.Forms.DialogResult.OK;
        }

        private void OnWindowClosed(object sender, System.EventArgs e)
        {
            Components.StiSubReportPageSelectWindow window = (Components.StiSubReportPageSelectWindow)sender;

            if (window.ResDialogResult)
                this.DesignerControl.SimpleRedraw();
        }


        /// <summary>
        /// Creates a new instance of the StiCloudSubReportDesigner class.
        /// </summary>
        public StiCloudSubReportDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
