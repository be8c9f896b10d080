using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Editors
{
    /// <summary>
    /// The editor of an RTF text that the rich text forms host: a tool bar (open, save, bold,
    /// italic, underline, alignment, insert of a field of the dictionary) over the text.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class StiRichTextEditorControl : UserControl
    {
        #region Fields
        private ToolStrip toolBar;
        private ToolStripButton buttonOpen;
        private ToolStripButton buttonSave;
        private ToolStripButton buttonBold;
        private ToolStripButton buttonItalic;
        private ToolStripButton buttonUnderline;
        private ToolStripButton buttonLeft;
        private ToolStripButton buttonCenter;
        private ToolStripButton buttonRight;
        private ToolStripDropDownButton buttonInsert;
        private StiRichTextBox richTextBox;
        #endregion

        #region Properties
        public StiReport Report { get; set; }

        /// <summary>
        /// Gets or sets the text: read as RTF; set as RTF when it holds "rtf1", else as plain text.
        /// </summary>
        public override string Text
        {
            get
            {
                return richTextBox.Rtf;
            }
            set
            {
                try
                {
                    if (value != null && value.TrimStart().ToLowerInvariant().IndexOf("rtf1", StringComparison.Ordinal) != -1)
                        richTextBox.Rtf = value;
                    else
                        richTextBox.Text = value ?? string.Empty;
                }
                catch (ArgumentException)
                {
                    // Text that is no valid RTF is shown as it is.
                    richTextBox.Text = value;
                }
            }
        }

        public bool ShowOpenSaveButtons
        {
            get
            {
                return buttonOpen.Visible;
            }
            set
            {
                buttonOpen.Visible = buttonSave.Visible = value;
            }
        }

        public bool ShowExpressionButton
        {
            get
            {
                return buttonInsert.Visible;
            }
            set
            {
                buttonInsert.Visible = value;
            }
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles");
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    richTextBox.LoadFile(dialog.FileName);
            }
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles");
                dialog.DefaultExt = "rtf";
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    richTextBox.SaveFile(dialog.FileName);
            }
        }

        private void ButtonStyle_Click(object sender, EventArgs e)
        {
            var font = richTextBox.SelectionFont ?? richTextBox.Font;
            var style = sender == buttonBold ? FontStyle.Bold : sender == buttonItalic ? FontStyle.Italic : FontStyle.Underline;
            richTextBox.SelectionFont = new Font(font, font.Style ^ style);
            RefreshButtons();
        }

        private void ButtonAlignment_Click(object sender, EventArgs e)
        {
            richTextBox.SelectionAlignment = sender == buttonCenter ? StiRtfSelectionAlign.Center
                : sender == buttonRight ? StiRtfSelectionAlign.Right : StiRtfSelectionAlign.Left;
            RefreshButtons();
        }

        /// <summary>
        /// The fields of the dictionary (the columns of the data sources and the variables); a
        /// chosen one goes in at the caret as an expression in braces.
        /// </summary>
        private void ButtonInsert_DropDownOpening(object sender, EventArgs e)
        {
            buttonInsert.DropDownItems.Clear();
            if (Report == null) return;

            foreach (StiDataSource dataSource in Report.Dictionary.DataSources)
            {
                var item = new ToolStripMenuItem(dataSource.Name);
                foreach (StiDataColumn column in dataSource.Columns)
                    item.DropDownItems.Add(column.Name, null, (s, a) => InsertExpression($"{dataSource.Name}.{column.Name}"));

                buttonInsert.DropDownItems.Add(item);
            }

            foreach (StiVariable variable in Report.Dictionary.Variables)
                buttonInsert.DropDownItems.Add(variable.Name, null, (s, a) => InsertExpression(variable.Name));
        }

        private void InsertExpression(string expression)
        {
            richTextBox.SelectedText = "{" + expression + "}";
        }

        private void RichTextBox_SelectionChanged(object sender, EventArgs e)
        {
            RefreshButtons();
        }
        #endregion

        #region Methods
        private void RefreshButtons()
        {
            var font = richTextBox.SelectionFont;
            if (font != null)
            {
                buttonBold.Checked = font.Bold;
                buttonItalic.Checked = font.Italic;
                buttonUnderline.Checked = font.Underline;
            }

            buttonLeft.Checked = richTextBox.SelectionAlignment == StiRtfSelectionAlign.Left;
            buttonCenter.Checked = richTextBox.SelectionAlignment == StiRtfSelectionAlign.Center;
            buttonRight.Checked = richTextBox.SelectionAlignment == StiRtfSelectionAlign.Right;
        }

        private void Localize()
        {
            buttonOpen.Text = StiLocalization.Get("Buttons", "Open");
            buttonSave.Text = StiLocalization.Get("Buttons", "Save");
            buttonBold.Text = StiLocalization.Get("PropertyMain", "Bold");
            buttonItalic.Text = StiLocalization.Get("PropertyMain", "Italic");
            buttonUnderline.Text = StiLocalization.Get("PropertyMain", "Underline");
            buttonLeft.Text = StiLocalization.Get("Toolbars", "AlignLeft");
            buttonCenter.Text = StiLocalization.Get("Toolbars", "AlignCenter");
            buttonRight.Text = StiLocalization.Get("Toolbars", "AlignRight");
            buttonInsert.Text = StiLocalization.Get("MainMenu", "menuInsert");
        }

        private static ToolStripButton CreateButton(EventHandler click)
        {
            var button = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            button.Click += click;
            return button;
        }
        #endregion

        public StiRichTextEditorControl()
        {
            this.buttonOpen = CreateButton(ButtonOpen_Click);
            this.buttonSave = CreateButton(ButtonSave_Click);
            this.buttonBold = CreateButton(ButtonStyle_Click);
            this.buttonItalic = CreateButton(ButtonStyle_Click);
            this.buttonUnderline = CreateButton(ButtonStyle_Click);
            this.buttonLeft = CreateButton(ButtonAlignment_Click);
            this.buttonCenter = CreateButton(ButtonAlignment_Click);
            this.buttonRight = CreateButton(ButtonAlignment_Click);
            this.buttonInsert = new ToolStripDropDownButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            this.buttonInsert.DropDownOpening += ButtonInsert_DropDownOpening;

            this.toolBar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            this.toolBar.Items.AddRange(new ToolStripItem[]
            {
                buttonOpen, buttonSave, new ToolStripSeparator(),
                buttonBold, buttonItalic, buttonUnderline, new ToolStripSeparator(),
                buttonLeft, buttonCenter, buttonRight, new ToolStripSeparator(),
                buttonInsert
            });

            this.richTextBox = new StiRichTextBox { Dock = DockStyle.Fill, AcceptsTab = true };
            this.richTextBox.SelectionChanged += RichTextBox_SelectionChanged;

            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.toolBar);

            Localize();
        }
    }
}
