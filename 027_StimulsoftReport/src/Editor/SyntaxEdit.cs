using System;
using System.ComponentModel;
using System.Drawing;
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
        /// Gets or sets the back color of the box while it is disabled.
        /// </summary>
        public Color DisabledBackColor { get; set; } = SystemColors.Control;

        /// <summary>
        /// Gets or sets the text color of the box while it is disabled.
        /// </summary>
        public Color DisabledForeColor { get; set; } = SystemColors.GrayText;

        /// <summary>
        /// Gets the gutter of line numbers beside the text (this box draws none; its switch is kept).
        /// </summary>
        public EditGutter Gutter { get; } = new EditGutter();

        private Color enabledBackColor = Color.Empty;
        private Color enabledForeColor = Color.Empty;

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (!this.Enabled)
            {
                enabledBackColor = this.BackColor;
                enabledForeColor = this.ForeColor;
                this.BackColor = DisabledBackColor;
                this.ForeColor = DisabledForeColor;
            }
            else if (!enabledBackColor.IsEmpty)
            {
                this.BackColor = enabledBackColor;
                this.ForeColor = enabledForeColor;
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
