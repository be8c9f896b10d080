using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// The editor of a markdown component's text: the markdown text box (highlighted in the palette of the theme, Ctrl+F
    /// opening its find form) with OK and Cancel.
    /// </summary>
    public class StiMarkdownEditorForm : StiForm
    {
        #region Fields
        private readonly StiMarkdownTextBox textBox;
        #endregion

        #region Properties
        public string MarkdownText
        {
            get { return textBox.Text; }
            set { textBox.Text = value ?? string.Empty; }
        }
        #endregion

        #region Methods
        private void TextBox_FindRequested(object sender, EventArgs e)
        {
            using (var form = new StiMarkdownEditorFindForm(textBox))
                form.ShowDialog(this);
        }
        #endregion

        public StiMarkdownEditorForm()
        {
            Text = Loc.Get("Components", "StiMarkdown");
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 480);

            textBox = new StiMarkdownTextBox { Dock = DockStyle.Fill, AcceptsTab = true };
            textBox.SetPalette(StiUX.IsDark ? StiMarkdownTextBox.DarkPalette : StiMarkdownTextBox.LightPalette);
            textBox.FindRequested += TextBox_FindRequested;

            var panel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            var buttonOk = new Button { Text = Loc.Get("Buttons", "Ok"), DialogResult = DialogResult.OK, Size = new Size(80, 24), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var buttonCancel = new Button { Text = Loc.Get("Buttons", "Cancel"), DialogResult = DialogResult.Cancel, Size = new Size(80, 24), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            buttonOk.Location = new Point(ClientSize.Width - 176, 8);
            buttonCancel.Location = new Point(ClientSize.Width - 88, 8);
            panel.Controls.AddRange(new Control[] { buttonOk, buttonCancel });

            Controls.Add(textBox);
            Controls.Add(panel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }
    }
}
