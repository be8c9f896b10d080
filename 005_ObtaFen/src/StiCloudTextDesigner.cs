/*
 * Opens a text editor suited to the report type. A page-designer report gets an expression editor
 * whose result is written back in TextEditorWindowClosed; otherwise the system text editor runs.
 * Design returns OK in both branches.
 */
using ObtaFen.Editors;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System.Windows;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the text in the report template.
    /// </summary>
    public class StiCloudTextDesigner : StiCloudComponentDesigner
    {
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            if (component.Report.IsPageDesigner)
            {
                var text = (StiText)component;
                var textValue = text.Text.Value;
                // The editor always receives a non-null string, so a null expression opens as
                // empty.
                if (textValue == null) textValue = string.Empty;
                StiModalDialogLauncher.RunTextEditorWindow(this.DesignerControl, component.Report, textValue,
                    StiCodeEditorMode.EditorExpression, null, TextEditorWindowClosed, text, Visibility.Collapsed);
            }

            else
                StiModalDialogLauncher.RunSystemTextEditorWindow(this.DesignerControl, component.Report, (StiText)component, null, null);

            // OK is returned however the editor closes; any change is applied by the close
            // handler.
            return System.Windows.Forms.DialogResult.OK;
        }

        void TextEditorWindowClosed(object sender, System.EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;

            if (window.ResDialogResult)
            {
                // The handler expects the window's Tag to hold the edited StiText. It copies the
                // new value back and redraws only when the result was confirmed.
                StiText text = (StiText)window.Tag;
                text.Text.Value = window.TextValue;

                this.DesignerControl.SimpleRedraw();
            }
        }

        /// <summary>
        /// Creates a new instance of the StiCloudTextDesigner class.
        /// </summary>
        public StiCloudTextDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
