namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the Markdown component in the report template.
    /// </summary>
    public class StiCloudMarkdownDesigner : StiCloudComponentDesigner
    {
        /// <summary>
        /// Unlike the callback-based designers, this returns Cancel unless the Markdown dialog ends
        /// with true; a closed window with null counts as Cancel.
        /// </summary>
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            var markdown = (Stimulsoft.Report.Components.StiMarkdown)component;

            Editors.StiMarkdownEditorWindow richTextEditorWindow = 
                new Editors.StiMarkdownEditorWindow(this.DesignerControl, component.Report, markdown);

            richTextEditorWindow.Owner = this.DesignerControl.Parameters.GetRootWindow();
            if (richTextEditorWindow.ShowDialog() != true)
                return System.Windows.Forms.DialogResult.Cancel;
            else
                return System.Windows.Forms.DialogResult.OK;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudMarkdownDesigner class.
        /// </summary>
        public StiCloudMarkdownDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
