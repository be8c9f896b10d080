using ObtaFen.Editors;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the rich text editor in the report template.
    /// </summary>
    public class StiCloudRichTextDesigner : StiCloudComponentDesigner
    {
        /// <summary>
        /// Returns OK only when the rich text dialog ends with true; otherwise Cancel.
        /// </summary>
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            var richText = (StiRichText)component;

            StiSystemRichTextEditorWindow richTextEditorWindow = new StiSystemRichTextEditorWindow(this.DesignerControl, component.Report, (StiRichText)component,
                StiSystemRichTextEditorWindow.StartTab.None);

            richTextEditorWindow.Owner = this.DesignerControl.Parameters.GetRootWindow();
            System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.DialogResult.Cancel;

            if (richTextEditorWindow.ShowDialog() == true)
                dialogResult = System.Windows.Forms.DialogResult.OK;

            return dialogResult;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudRichTextDesigner class.
        /// </summary>
        public StiCloudRichTextDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
