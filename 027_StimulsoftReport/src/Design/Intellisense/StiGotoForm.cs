/*
 * Prompts for a line number between 1 and the editor's line count, prefilled with the current
 * line. The constructor clamps both the count and the starting value, the key filter keeps typing
 * to digits, and SelectedLine is filled only as the form closes with OK.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Intellisense;

/// <summary>
/// Go to Line dialog for the code editors.
/// </summary>
public sealed class StiGotoForm : StiForm
{
    #region Fields
    private readonly int totalLines;
    private IContainer components;
    private StiLabel labelPrompt;
    private StiTextBox textBoxLine;
    private StiButtonPanel buttonsPanel;
    private StiButton buttonOk;
    private StiToolButton separatorButtons;
    private StiButton buttonCancel;
    #endregion

    #region Properties
    public int SelectedLine { get; private set; }
    #endregion

    #region Constructor
    public StiGotoForm(int currentLine, int totalLines)
    {
        this.InitializeComponent();

        // A count of zero or less becomes 1, so every range below has an upper bound of at least
        // 1.
        this.totalLines = Math.Max(1, totalLines);
        this.buttonsPanel.DefaultPanelPadding = new Padding(StiScale.XXI(12));

        // Runs after totalLines is set because the prompt text embeds that count.
        this.Localize();

        // Example: currentLine 250 with 120 lines starts the box at 120; currentLine 0 starts it
        // at 1.
        var initial = Math.Max(1, Math.Min(this.totalLines, currentLine));
        this.textBoxLine.Text = initial.ToString();
        this.textBoxLine.SelectAll();
    }
    #endregion

    #region Methods
    private void Localize()
    {
        this.Text = StiLocalization.Get("Editor", "titleGotoLine");
        this.labelPrompt.Text = string.Format(StiLocalization.Get("Editor", "LineNumberIndex"), 1, this.totalLines);
        this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
        this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
    }

    private void TextBoxLine_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Non-digit characters above space are dropped; space and control keys such as Backspace
        // still reach the box.
        if (e.KeyChar > ' ' && (e.KeyChar < '0' || e.KeyChar > '9'))
            e.Handled = true;
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        if (this.DialogResult == DialogResult.OK)
        {
            // Out-of-range numbers clamp to 1 or totalLines; text that does not parse, such as an
            // empty box, gives 0.
            this.SelectedLine = int.TryParse(this.textBoxLine.Text, out var value)
                ? Math.Max(1, Math.Min(this.totalLines, value))
                : 0;
        }

        base.OnFormClosing(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();

        base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
        this.labelPrompt = new StiLabel();
        this.textBoxLine = new StiTextBox();
        this.buttonsPanel = new StiButtonPanel();
        this.buttonOk = new StiButton();
        this.separatorButtons = new StiToolButton();
        this.buttonCancel = new StiButton();
        this.buttonsPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // labelPrompt
        // 
        this.labelPrompt.Location = new Point(14, 13);
        this.labelPrompt.Name = "labelPrompt";
        this.labelPrompt.Size = new Size(292, 20);
        this.labelPrompt.TabIndex = 0;
        this.labelPrompt.Text = "Line number (1 - 1)";
        this.labelPrompt.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // textBoxLine
        // 
        this.textBoxLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.textBoxLine.Location = new Point(14, 39);
        this.textBoxLine.Name = "textBoxLine";
        this.textBoxLine.Size = new Size(294, 24);
        this.textBoxLine.TabIndex = 1;
        this.textBoxLine.KeyPress += new KeyPressEventHandler(this.TextBoxLine_KeyPress);
        // 
        // buttonsPanel
        // 
        this.buttonsPanel.Controls.Add(this.buttonOk);
        this.buttonsPanel.Controls.Add(this.separatorButtons);
        this.buttonsPanel.Controls.Add(this.buttonCancel);
        this.buttonsPanel.DefaultPanelPadding = new Padding(12);
        this.buttonsPanel.Dock = DockStyle.Bottom;
        this.buttonsPanel.Location = new Point(0, 75);
        this.buttonsPanel.Name = "buttonsPanel";
        this.buttonsPanel.Size = new Size(320, 50);
        this.buttonsPanel.TabIndex = 4;
        // 
        // buttonOk
        // 
        this.buttonOk.DialogResult = DialogResult.OK;
        this.buttonOk.Dock = DockStyle.Right;
        this.buttonOk.Location = new Point(150, 12);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Size = new Size(75, 26);
        this.buttonOk.TabIndex = 4;
        this.buttonOk.Text = "Ok";
        this.buttonOk.UseVisualStyleBackColor = true;
        // 
        // separatorButtons
        // 
        this.separatorButtons.Dock = DockStyle.Right;
        this.separatorButtons.Location = new Point(225, 12);
        this.separatorButtons.Name = "separatorButtons";
        this.separatorButtons.Size = new Size(8, 26);
        this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
        this.separatorButtons.TabIndex = 11;
        // 
        // buttonCancel
        // 
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Dock = DockStyle.Right;
        this.buttonCancel.Location = new Point(233, 12);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(75, 26);
        this.buttonCancel.TabIndex = 5;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = true;
        // 
        // StiGotoForm
        // 
        this.AcceptButton = this.buttonOk;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new Size(320, 125);
        this.Controls.Add(this.buttonsPanel);
        this.Controls.Add(this.labelPrompt);
        this.Controls.Add(this.textBoxLine);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "StiGotoForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Go to Line";
        this.buttonsPanel.ResumeLayout(false);
        this.buttonsPanel.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion
}
