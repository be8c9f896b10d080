using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Editor
{
    /// <summary>
    /// The text box of code that the older forms of the designer (the view data, image, condition and data
    /// store forms) create beside their code editor: a multi-line text box. The designer's code editor is
    /// Stimulsoft.Report.Design.Intellisense.StiSyntaxCodeTextBox, which those forms show through StiCodeEditor.
    /// </summary>
    [ToolboxItem(false)]
    public class SyntaxEdit : TextBox
    {
        /// <summary>
        /// Gets or sets the border of the box.
        /// </summary>
        public new EditBorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? EditBorderStyle.None : EditBorderStyle.Fixed3D;
            }
            set
            {
                base.BorderStyle = value == EditBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }

        /// <summary>
        /// Creates the box in the container of the form's components.
        /// </summary>
        public SyntaxEdit(IContainer container)
        {
            this.Multiline = true;
            this.WordWrap = false;
            this.ScrollBars = ScrollBars.Both;
            container?.Add(this);
        }
    }
}
