using System.Windows.Forms;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// The designer of the markdown component (a double click, or its Text property's editor): its text in the markdown
    /// editor; OK writes it back.
    /// </summary>
    public class StiMarkdownDesigner : StiComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            var markdown = component as StiMarkdown;
            if (markdown == null) return DialogResult.Cancel;

            using (var form = new StiMarkdownEditorForm { MarkdownText = markdown.Text })
            {
                var result = form.ShowDialog();
                if (result == DialogResult.OK)
                    markdown.Text = form.MarkdownText;
                return result;
            }
        }
        #endregion

        public StiMarkdownDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
