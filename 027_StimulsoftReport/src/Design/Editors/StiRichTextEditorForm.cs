using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Editors
{
    /// <summary>
    /// The dialog that edits an RTF text (StiRichTextEditor.EditText). TextValue holds the edited
    /// RTF once OK is pressed; Cancel leaves it empty.
    /// </summary>
    public class StiRichTextEditorForm : StiForm
    {
        #region Fields
        private StiRichTextEditorControl editorControl;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private Panel panelButtons;
        #endregion

        #region Properties
        public string TextValue { get; set; } = string.Empty;

        public bool ShowExpressionButton
        {
            get
            {
                return editorControl.ShowExpressionButton;
            }
            set
            {
                editorControl.ShowExpressionButton = value;
            }
        }
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            this.TextValue = editorControl.Text;
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("Components", "StiRichText");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void InitializeComponent()
        {
            this.editorControl = new StiRichTextEditorControl { Dock = DockStyle.Fill };
            this.buttonOk = new StiButton { Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.buttonCancel = new StiButton { Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            this.panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };

            this.buttonOk.Location = new Point(this.panelButtons.Width - 164, 8);
            this.buttonCancel.Location = new Point(this.panelButtons.Width - 84, 8);
            this.buttonOk.Click += ButtonOk_Click;
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.buttonCancel);

            this.Controls.Add(this.editorControl);
            this.Controls.Add(this.panelButtons);

            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(690, 410);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
        #endregion

        public StiRichTextEditorForm(StiReport report, string text, bool showOpenSaveButtons = true)
        {
            InitializeComponent();

            this.editorControl.Report = report;
            this.editorControl.Text = text;
            this.editorControl.ShowOpenSaveButtons = showOpenSaveButtons;

            Localize();
        }
    }
}
