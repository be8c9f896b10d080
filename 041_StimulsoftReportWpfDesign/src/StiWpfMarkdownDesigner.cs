/*
 * Opens a modal markdown editor window for a StiMarkdown component, owned by the designer's
 * window, and returns OK only when the window closes with a true result, otherwise Cancel.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Designer;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfMarkdownDesigner : StiWpfComponentDesigner
    {
        public override DialogResult Design(StiComponent component)
        {
            // Throws InvalidCastException if the component is not a StiMarkdown.
            var markdown = (StiMarkdown)component;
            // Null when the report has no designer or its control is not a StiWpfDesignerControl;
            // that null is passed on to the editor and FindWindow.
            var designer = component.Report.Designer?.DesignerControl as StiWpfDesignerControl;

            var editMarkdownControl = new Stimulsoft.Report.WpfDesign.Components.StiWpfMarkdownEditorWindow(designer, component.Report, markdown);
            editMarkdownControl.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designer);
            // ShowDialog returns a nullable bool, so both false and null give Cancel.
            if (editMarkdownControl.ShowDialog() != true)                                                                      
                return DialogResult.Cancel;
            return DialogResult.OK;
        }

        public StiWpfMarkdownDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
