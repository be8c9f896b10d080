/*
 * Shows a modal editor for an IStiSignatureText: the constructor copies the object's text, font,
 * color and horizontal alignment into a rich text box and toolbar while the locked flag keeps the
 * toolbar handlers idle. Each toolbar handler then applies its change to the editor's whole text,
 * not just the selection. Insert writes text, font, color and alignment back to the same object
 * and closes with OK. Cancel closes without writing anything. Saved form settings are loaded at
 * the end of construction and saved again whenever the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Win.Controls;
using Stimulsoft.Report.Win.Images;

namespace Stimulsoft.Report.Viewer
{
    public class StiSignatureTextEditorForm : StiForm
    {
        #region Fields
        /// <summary>
        /// The object being edited; it is read once in the constructor and changed only in
        /// ButtonInsert_Click.
        /// </summary>
        private IStiSignatureText signtureText;
        /// <summary>
        /// True only while the constructor pushes the initial values into the controls, so the
        /// change and click handlers return early instead of rebuilding the editor font from
        /// half-set controls.
        /// </summary>
        private bool locked;
        #endregion

        #region StiSignatureTextEditorForm
        public StiSignatureTextEditorForm(IStiSignatureText signtureText)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            InitializeComponent();

            // In the designer no signature object is available, so setup stops before signtureText
            // is first used.
            if (this.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.signtureText = signtureText;
            this.textEditor.Text = signtureText.Text;

            Localize();
            DoScaling();
            DoTheming();

            // Families with an empty name for language 0 are skipped, so the font list never gets
            // a blank entry.
            var list = StiFontCollection.GetFontFamilies();
            comboBoxFont.Items.Clear();
            list.FindAll(font => !string.IsNullOrEmpty(font.GetName(0))).ForEach(font => comboBoxFont.Items.Add(font.GetName(0)));

            // Everything up to the reset of locked below may raise SelectedIndexChanged, Click or
            // SelectedColorChanged; those handlers see locked and do nothing.
            this.locked = true;

            this.comboBoxFont.Text = signtureText.Font.Name;
            // The size items are whole-number strings, so a size such as 12 can match an entry
            // while a fractional size has no matching item.
            this.comboBoxFontSize.Text = signtureText.Font.Size.ToString();

            this.buttonBold.Pushed = signtureText.Font.Bold;
            this.buttonItalic.Pushed = signtureText.Font.Italic;
            this.buttonUnderline.Pushed = signtureText.Font.Underline;

            this.buttonColor.SelectedColor = signtureText.Color;

            this.buttonHorLeft.Pushed = signtureText.HorAlignment == StiTextHorAlignment.Left;
            this.buttonHorCenter.Pushed = signtureText.HorAlignment == StiTextHorAlignment.Center;
            this.buttonHorRight.Pushed = signtureText.HorAlignment == StiTextHorAlignment.Right;

            // Font is set on the whole control, but color and alignment go through the selection,
            // so all text is selected first and the caret is collapsed to position 0 afterwards.
            this.textEditor.Font = signtureText.Font;
            this.textEditor.SelectAll();
            this.textEditor.SelectionColor = signtureText.Color;

            // Any alignment other than these three leaves the Left alignment assigned in
            // InitializeComponent.
            switch (signtureText.HorAlignment)
            {
                case StiTextHorAlignment.Left:
                    this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Left;
                    break;

                case StiTextHorAlignment.Center:
                    this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Center;
                    break;

                case StiTextHorAlignment.Right:
                    this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Right;
                    break;
            }
            this.textEditor.Select(0, 0);

            this.locked = false;

            // Restores the saved form settings; This_FormClosing saves them again.
            StiSettings.Load();
            StiFormSettings.Load(this, false, true);
            this.ShowIcon = false;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.buttonInsert.Text = StiLocalization.Get("PropertyMain", "Insert");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            toolTip.SetToolTip(this.buttonBold, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontBold")));
            toolTip.SetToolTip(this.buttonItalic, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontItalic")));
            toolTip.SetToolTip(this.buttonUnderline, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontUnderline")));
            toolTip.SetToolTip(this.buttonHorLeft, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft")));
            toolTip.SetToolTip(this.buttonHorCenter, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter")));
            toolTip.SetToolTip(this.buttonHorRight, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight")));
            toolTip.SetToolTip(this.buttonColor, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Color")));
        }

        private void DoTheming()
        {
            // In the dark theme the editor gets a grey background instead of its default.
            if (StiUX.IsDark)
                textEditor.BackColor = StiColor.Get("#888888");
        }

        private void DoScaling()
        {
            this.buttonBold.Image = StiReportViewerImages.Editor.FontStyleBold(StiImageSize.Small, allowCache: true);
            this.buttonItalic.Image = StiReportViewerImages.Editor.FontStyleItalic(StiImageSize.Small, allowCache: true);
            this.buttonUnderline.Image = StiReportViewerImages.Editor.FontStyleUnderline(StiImageSize.Small, allowCache: true);
            this.buttonHorLeft.Image = StiReportViewerImages.Editor.AlignLeft(StiImageSize.Small, allowCache: true);
            this.buttonHorCenter.Image = StiReportViewerImages.Editor.AlignCenter(StiImageSize.Small, allowCache: true);
            this.buttonHorRight.Image = StiReportViewerImages.Editor.AlignRight(StiImageSize.Small, allowCache: true);
            this.buttonColor.Image = StiReportViewerImages.Editor.FontColor(StiImageSize.Small, allowCache: true);

            // The unscaled assignments at the end of this method replace these scaled drop-down
            // values, so the font list ends up 400 wide and 500 high.
            this.comboBoxFont.DropDownWidth = StiScaleUI.XXI(400);
            this.comboBoxFont.DropDownHeight = StiScaleUI.YYI(500);

            this.comboBoxFont.Width = StiScaleUI.XXI(127);
            this.comboBoxFontSize.Width = StiScaleUI.XXI(50);
            this.comboBoxFontSize.DropDownHeight = StiScaleUI.XXI(400);
            this.comboBoxFont.DropDownWidth = 400;
            this.comboBoxFont.DropDownHeight = 500;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Focus is moved after a 50 ms delay rather than here; the tick handler stops the
            // timer, so focusing happens once.
            var timer = new Timer { Interval = 50 };
            timer.Tick += TimerSetFocus_Tick;
            timer.Start();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Only the dialog result is set; signtureText is left unchanged.
        /// </summary>
        private void This_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on every close, whether by Insert, Cancel or the window frame.
        /// </summary>
        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            StiFormSettings.Save(this);
        }

        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.RichTextOutputEditor);
        }

        private void TimerSetFocus_Tick(object sender, EventArgs e)
        {
            var timer = (Timer)sender;
            timer.Stop();
            this.textEditor.Focus();
        }

        /// <summary>
        /// SelectedText is the highlighted part of the edit portion and is usually empty in a
        /// drop-down list, so the selected item is used instead. Text that does not parse as a
        /// float leaves the font as it is. The new font keeps the current name and style.
        /// </summary>
        private void ComboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (locked) return;

            var text = this.comboBoxFontSize.SelectedText;
            if (string.IsNullOrEmpty(text))
                text = this.comboBoxFontSize.SelectedItem as string;

            float size;
            if (float.TryParse(text, out size))
                this.textEditor.Font = new Font(this.textEditor.Font.Name, size, this.textEditor.Font.Style);
        }

        /// <summary>
        /// The new font keeps the editor's current size and style and takes only the chosen family
        /// name.
        /// </summary>
        private void ComboBoxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (locked) return;

            var text = this.comboBoxFont.SelectedText;
            if (string.IsNullOrEmpty(text))
                text = this.comboBoxFont.SelectedItem as string;

            this.textEditor.Font = new Font(text, this.textEditor.Font.Size, this.textEditor.Font.Style);
        }

        /// <summary>
        /// The new style takes bold from the button's pushed state and italic and underline from
        /// the current editor font. For example, with an italic editor font and Bold pushed, the
        /// result is Bold | Italic. The selection is saved, the whole text is selected so the font
        /// change covers everything, and then the user's selection is restored.
        /// </summary>
        private void ButtonBold_Click(object sender, EventArgs e)
        {
            if (locked) return;

            var fontStyle = FontStyle.Regular;
            if (this.buttonBold.Pushed) fontStyle |= FontStyle.Bold;
            if (this.textEditor.Font.Italic) fontStyle |= FontStyle.Italic;
            if (this.textEditor.Font.Underline) fontStyle |= FontStyle.Underline;

            var selectionStart = this.textEditor.SelectionStart;
            var selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.Font = new Font(this.textEditor.Font.Name, this.textEditor.Font.Size, fontStyle);

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Same pattern as ButtonBold_Click, with italic taken from the button and bold and
        /// underline from the current font.
        /// </summary>
        private void ButtonItalic_Click(object sender, EventArgs e)
        {
            if (locked) return;

            var fontStyle = FontStyle.Regular;
            if (this.textEditor.Font.Bold) fontStyle |= FontStyle.Bold;
            if (this.buttonItalic.Pushed) fontStyle |= FontStyle.Italic;
            if (this.textEditor.Font.Underline) fontStyle |= FontStyle.Underline;

            var selectionStart = this.textEditor.SelectionStart;
            var selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.Font = new Font(this.textEditor.Font.Name, this.textEditor.Font.Size, fontStyle);

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Same pattern as ButtonBold_Click, with underline taken from the button and bold and
        /// italic from the current font.
        /// </summary>
        private void ButtonUnderline_Click(object sender, EventArgs e)
        {
            if (locked) return;

            var fontStyle = FontStyle.Regular;
            if (this.textEditor.Font.Bold) fontStyle |= FontStyle.Bold;
            if (this.textEditor.Font.Italic) fontStyle |= FontStyle.Italic;
            if (this.buttonUnderline.Pushed) fontStyle |= FontStyle.Underline;

            var selectionStart = this.textEditor.SelectionStart;
            var selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.Font = new Font(this.textEditor.Font.Name, this.textEditor.Font.Size, fontStyle);

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Color is applied through SelectionColor over all text. The saved selection is put back
        /// afterwards, so the user's caret is kept.
        /// </summary>
        private void ButtonColor_SelectedColorChanged(object sender, EventArgs e)
        {
            if (locked) return;

            var selectionStart = this.textEditor.SelectionStart;
            var selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.SelectionColor = this.buttonColor.SelectedColor;

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// The three alignment buttons are check-style, so they are kept mutually exclusive here by
        /// clearing the other two. The alignment is then set on all text and the selection
        /// restored.
        /// </summary>
        private void ButtonLeft_Click(object sender, EventArgs e)
        {
            if (locked) return;

            this.buttonHorLeft.Pushed = true;
            this.buttonHorCenter.Pushed = false;
            this.buttonHorRight.Pushed = false;

            var selectionStart = this.textEditor.SelectionStart;
            var selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Left;

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Same pattern as ButtonLeft_Click, making Center the only pushed alignment button.
        /// </summary>
        private void ButtonCenter_Click(object sender, EventArgs e)
        {
            if (locked) return;

            this.buttonHorLeft.Pushed = false;
            this.buttonHorCenter.Pushed = true;
            this.buttonHorRight.Pushed = false;

            var selectionStart = this.textEditor.SelectionStart;
            var selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Center;

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Same pattern as ButtonLeft_Click, making Right the only pushed alignment button.
        /// </summary>
        private void ButtonRight_Click(object sender, EventArgs e)
        {
            if (locked) return;

            this.buttonHorLeft.Pushed = false;
            this.buttonHorCenter.Pushed = false;
            this.buttonHorRight.Pushed = true;

            var selectionStart = this.textEditor.SelectionStart;
            var selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Right;

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// The font is taken from the editor control and the color from the color button rather
        /// than from the text. The alignment is read from the current selection, which every
        /// alignment handler sets over the whole text.
        /// </summary>
        private void ButtonInsert_Click(object sender, EventArgs e)
        {
            this.signtureText.Text = this.textEditor.Text;
            this.signtureText.Font = this.textEditor.Font;
            this.signtureText.Color = this.buttonColor.SelectedColor;

            // Any other selection alignment leaves HorAlignment as it was on the object.
            switch (this.textEditor.SelectionAlignment)
            {
                case StiRtfSelectionAlign.Left:
                    this.signtureText.HorAlignment = StiTextHorAlignment.Left;
                    break;

                case StiRtfSelectionAlign.Center:
                    this.signtureText.HorAlignment = StiTextHorAlignment.Center;
                    break;

                case StiRtfSelectionAlign.Right:
                    this.signtureText.HorAlignment = StiTextHorAlignment.Right;
                    break;
            }

            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Components
        /// <summary>
        /// Owns the tooltip and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ToolTip toolTip;
        private StiButton buttonInsert;
        private StiButton buttonCancel;
        private Panel editorPanel;
        private StiButtonPanel footerPanel;
        private StiToolBar toolBar;
        private StiComboBox comboBoxFont;
        private StiComboBox comboBoxFontSize;
        private StiToolButton buttonBold;
        private StiToolButton buttonItalic;
        private StiToolButton buttonUnderline;
        private StiColorButtonUX buttonColor;
        private StiToolButton buttonHorLeft;
        private StiToolButton buttonHorCenter;
        private StiToolButton buttonHorRight;
        private StiRichTextBox textEditor;
        private StiToolButton separatorButton1;
        private StiToolButton separatorButton2;
        private StiToolButton separatorButton3;
        private StiToolButton stiToolButton4;
        #endregion

        #region Methods.Dispose
        /// <summary>
        /// Disposes the components container, and with it the tooltip, only when called with
        /// disposing true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Methods.InitializeComponent
        /// <summary>
        /// The toolbar children are docked Left and added in reverse order, so the locations place
        /// comboBoxFont at the left edge and buttonHorRight at the right end. buttonInsert is the
        /// AcceptButton. buttonCancel is the CancelButton and also carries DialogResult.Cancel. The
        /// font-size list is a DropDownList, so only the listed sizes can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.separatorButton1 = new Stimulsoft.Controls.StiToolButton();
            this.separatorButton2 = new Stimulsoft.Controls.StiToolButton();
            this.separatorButton3 = new Stimulsoft.Controls.StiToolButton();
            this.buttonInsert = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.footerPanel = new Stimulsoft.Controls.StiButtonPanel();
            this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
            this.editorPanel = new System.Windows.Forms.Panel();
            this.textEditor = new Stimulsoft.Controls.StiRichTextBox();
            this.toolBar = new Stimulsoft.Controls.StiToolBar();
            this.buttonHorRight = new Stimulsoft.Controls.StiToolButton();
            this.buttonHorCenter = new Stimulsoft.Controls.StiToolButton();
            this.buttonHorLeft = new Stimulsoft.Controls.StiToolButton();
            this.buttonColor = new Stimulsoft.Report.Win.Controls.StiColorButtonUX();
            this.buttonUnderline = new Stimulsoft.Controls.StiToolButton();
            this.buttonItalic = new Stimulsoft.Controls.StiToolButton();
            this.buttonBold = new Stimulsoft.Controls.StiToolButton();
            this.comboBoxFontSize = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxFont = new Stimulsoft.Controls.StiComboBox();
            this.footerPanel.SuspendLayout();
            this.editorPanel.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // separatorButton1
            // 
            this.separatorButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorButton1.Location = new System.Drawing.Point(558, 3);
            this.separatorButton1.Name = "separatorButton1";
            this.separatorButton1.Size = new System.Drawing.Size(12, 26);
            this.separatorButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButton1.TabIndex = 25;
            // 
            // separatorButton2
            // 
            this.separatorButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorButton2.Location = new System.Drawing.Point(510, 3);
            this.separatorButton2.Name = "separatorButton2";
            this.separatorButton2.Size = new System.Drawing.Size(12, 26);
            this.separatorButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButton2.TabIndex = 25;
            // 
            // separatorButton3
            // 
            this.separatorButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorButton3.Location = new System.Drawing.Point(203, 3);
            this.separatorButton3.Name = "separatorButton3";
            this.separatorButton3.Size = new System.Drawing.Size(8, 26);
            this.separatorButton3.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Stretch;
            this.separatorButton3.TabIndex = 25;
            // 
            // buttonInsert
            // 
            this.buttonInsert.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonInsert.Location = new System.Drawing.Point(552, 12);
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.Size = new System.Drawing.Size(75, 26);
            this.buttonInsert.TabIndex = 0;
            this.buttonInsert.Text = "Insert";
            this.buttonInsert.UseVisualStyleBackColor = true;
            this.buttonInsert.Click += new System.EventHandler(this.ButtonInsert_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(635, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // footerPanel
            // 
            this.footerPanel.Controls.Add(this.buttonInsert);
            this.footerPanel.Controls.Add(this.stiToolButton4);
            this.footerPanel.Controls.Add(this.buttonCancel);
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footerPanel.Location = new System.Drawing.Point(0, 408);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(722, 50);
            this.footerPanel.TabIndex = 0;
            // 
            // stiToolButton4
            // 
            this.stiToolButton4.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton4.Location = new System.Drawing.Point(627, 12);
            this.stiToolButton4.Name = "stiToolButton4";
            this.stiToolButton4.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton4.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Stretch;
            this.stiToolButton4.TabIndex = 17;
            // 
            // editorPanel
            // 
            this.editorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editorPanel.BackColor = System.Drawing.Color.White;
            this.editorPanel.Controls.Add(this.textEditor);
            this.editorPanel.Controls.Add(this.toolBar);
            this.editorPanel.Location = new System.Drawing.Point(12, 4);
            this.editorPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.editorPanel.Name = "editorPanel";
            this.editorPanel.Size = new System.Drawing.Size(697, 390);
            this.editorPanel.TabIndex = 16;
            // 
            // textEditor
            // 
            this.textEditor.AcceptsTab = true;
            this.textEditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEditor.HideSelection = false;
            this.textEditor.Location = new System.Drawing.Point(0, 32);
            this.textEditor.Name = "textEditor";
            this.textEditor.SelectionAlignment = Stimulsoft.Controls.StiRtfSelectionAlign.Left;
            this.textEditor.Size = new System.Drawing.Size(697, 358);
            this.textEditor.TabIndex = 1;
            this.textEditor.Text = "";
            // 
            // toolBar
            // 
            this.toolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.toolBar.Controls.Add(this.buttonHorRight);
            this.toolBar.Controls.Add(this.buttonHorCenter);
            this.toolBar.Controls.Add(this.buttonHorLeft);
            this.toolBar.Controls.Add(this.separatorButton1);
            this.toolBar.Controls.Add(this.buttonColor);
            this.toolBar.Controls.Add(this.separatorButton2);
            this.toolBar.Controls.Add(this.buttonUnderline);
            this.toolBar.Controls.Add(this.buttonItalic);
            this.toolBar.Controls.Add(this.buttonBold);
            this.toolBar.Controls.Add(this.comboBoxFontSize);
            this.toolBar.Controls.Add(this.separatorButton3);
            this.toolBar.Controls.Add(this.comboBoxFont);
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.Font = new System.Drawing.Font("Arial", 9F);
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.MinimumSize = new System.Drawing.Size(0, 30);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(697, 32);
            this.toolBar.TabIndex = 0;
            // 
            // buttonHorRight
            // 
            this.buttonHorRight.AutoWidth = true;
            this.buttonHorRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonHorRight.Location = new System.Drawing.Point(636, 3);
            this.buttonHorRight.Location = new System.Drawing.Point(636, 3);
            this.buttonHorRight.Name = "buttonHorRight";
            this.buttonHorRight.Size = new System.Drawing.Size(33, 26);
            this.buttonHorRight.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
            this.buttonHorRight.TabIndex = 0;
            this.buttonHorRight.Click += new System.EventHandler(this.ButtonRight_Click);
            // 
            // buttonHorCenter
            // 
            this.buttonHorCenter.AutoWidth = true;
            this.buttonHorCenter.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonHorCenter.Location = new System.Drawing.Point(603, 3);
            this.buttonHorCenter.Name = "buttonHorCenter";
            this.buttonHorCenter.Size = new System.Drawing.Size(33, 26);
            this.buttonHorCenter.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
            this.buttonHorCenter.TabIndex = 1;
            this.buttonHorCenter.Click += new System.EventHandler(this.ButtonCenter_Click);
            // 
            // buttonHorLeft
            // 
            this.buttonHorLeft.AutoWidth = true;
            this.buttonHorLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonHorLeft.Location = new System.Drawing.Point(570, 3);
            this.buttonHorLeft.Name = "buttonHorLeft";
            this.buttonHorLeft.Size = new System.Drawing.Size(33, 26);
            this.buttonHorLeft.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
            this.buttonHorLeft.TabIndex = 2;
            this.buttonHorLeft.Click += new System.EventHandler(this.ButtonLeft_Click);
            // 
            // buttonColor
            // 
            this.buttonColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonColor.ForeColor = System.Drawing.Color.Transparent;
            this.buttonColor.Location = new System.Drawing.Point(522, 3);
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.SelectedColor = System.Drawing.Color.Transparent;
            this.buttonColor.Size = new System.Drawing.Size(36, 26);
            this.buttonColor.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
            this.buttonColor.TabIndex = 3;
            this.buttonColor.SelectedColorChanged += new System.EventHandler(this.ButtonColor_SelectedColorChanged);
            // 
            // buttonUnderline
            // 
            this.buttonUnderline.AutoWidth = true;
            this.buttonUnderline.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonUnderline.Location = new System.Drawing.Point(477, 3);
            this.buttonUnderline.Name = "buttonUnderline";
            this.buttonUnderline.Size = new System.Drawing.Size(33, 26);
            this.buttonUnderline.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
            this.buttonUnderline.TabIndex = 4;
            this.buttonUnderline.Click += new System.EventHandler(this.ButtonUnderline_Click);
            // 
            // buttonItalic
            // 
            this.buttonItalic.AutoWidth = true;
            this.buttonItalic.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonItalic.Location = new System.Drawing.Point(444, 3);
            this.buttonItalic.Name = "buttonItalic";
            this.buttonItalic.Size = new System.Drawing.Size(33, 26);
            this.buttonItalic.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
            this.buttonItalic.TabIndex = 5;
            this.buttonItalic.Click += new System.EventHandler(this.ButtonItalic_Click);
            // 
            // buttonBold
            // 
            this.buttonBold.AutoWidth = true;
            this.buttonBold.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonBold.Location = new System.Drawing.Point(411, 3);
            this.buttonBold.Name = "buttonBold";
            this.buttonBold.Size = new System.Drawing.Size(33, 26);
            this.buttonBold.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
            this.buttonBold.TabIndex = 6;
            this.buttonBold.Click += new System.EventHandler(this.ButtonBold_Click);
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxFontSize.DropDownHeight = 200;
            this.comboBoxFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFontSize.FormattingEnabled = true;
            this.comboBoxFontSize.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "76"});
            this.comboBoxFontSize.Location = new System.Drawing.Point(211, 3);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(200, 26);
            this.comboBoxFontSize.TabIndex = 7;
            this.comboBoxFontSize.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFontSize_SelectedIndexChanged);
            // 
            // comboBoxFont
            // 
            this.comboBoxFont.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxFont.DropDownHeight = 500;
            this.comboBoxFont.DropDownWidth = 242;
            this.comboBoxFont.Location = new System.Drawing.Point(3, 3);
            this.comboBoxFont.Name = "comboBoxFont";
            this.comboBoxFont.Size = new System.Drawing.Size(200, 26);
            this.comboBoxFont.TabIndex = 8;
            this.comboBoxFont.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFont_SelectedIndexChanged);
            // 
            // StiSignatureTextEditorForm
            // 
            this.AcceptButton = this.buttonInsert;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(722, 458);
            this.Controls.Add(this.editorPanel);
            this.Controls.Add(this.footerPanel);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSignatureTextEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Text Editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_FormClosing);
            this.footerPanel.ResumeLayout(false);
            this.footerPanel.PerformLayout();
            this.editorPanel.ResumeLayout(false);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
