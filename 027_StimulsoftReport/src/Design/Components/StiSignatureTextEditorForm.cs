/*
 * Shows a dialog for editing the text, font, color and horizontal alignment of an
 * IStiSignatureText object. The constructor copies the object's values into the rich text box and
 * the toolbar controls while the locked flag mutes the toolbar handlers. After that, each toolbar
 * handler reapplies one attribute to the whole text and then puts the user's caret or selection
 * back. Nothing goes back to the object until Insert is clicked: that copies the editor's text and
 * font, the color button's color and the editor's alignment into it and closes with OK. Cancel
 * only closes. Window settings are loaded at the end of construction and saved whenever the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Components
{
    public class StiSignatureTextEditorForm : StiForm
    {
        #region Fields
        /// <summary>
        /// The object being edited. It is read only in the constructor and written only in
        /// ButtonInsert_Click, so a cancelled dialog leaves it unchanged.
        /// </summary>
        private IStiSignatureText signtureText;
        /// <summary>
        /// True only while the constructor loads initial values into the controls. Every toolbar
        /// handler returns at once while it is set, so filling the controls cannot rewrite the
        /// editor's contents.
        /// </summary>
        private bool locked;
        #endregion

        /// <summary>
        /// Owns the tooltip and is disposed in Dispose.
        /// </summary>
        private IContainer components = null;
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
        private Stimulsoft.Report.Win.Controls.StiColorButtonUX buttonColor;
        private StiToolButton buttonHorLeft;
        private StiToolButton buttonHorCenter;
        private StiToolButton buttonHorRight;
        private StiRichTextBox textEditor;
        private StiToolButton separatorButton1;
        private StiToolButton separatorButton2;
        /// <summary>
        /// stiToolButton2 and stiToolButton3 are line-style dividers that sit beside the font size
        /// box in the toolbar; no code reads them.
        /// </summary>
        private StiToolButton stiToolButton2;
        private StiToolButton stiToolButton3;
        private StiGroupLine topLine;
        private StiToolButton separatorButtons;
        #region Methods
        public StiSignatureTextEditorForm(IStiSignatureText signtureText)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            this.InitializeComponent();
            // In the designer the form stops after building its controls, so signtureText is never
            // read there.
            if (this.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            this.signtureText = signtureText;
            this.textEditor.Text = signtureText.Text;

            Localize();
            DoScaling();
            DoTheming();

            // GetName(0) asks for each family name in the neutral language. Families that return
            // an empty name are left out of the list.
            List<System.Drawing.FontFamily> fonts = StiFontCollection.GetFontFamilies();
            this.comboBoxFont.Items.Clear();
            fonts.FindAll(font => !string.IsNullOrEmpty(font.GetName(0))).ForEach(font => this.comboBoxFont.Items.Add(font.GetName(0)));

            // Locking must come before the control values below are set; otherwise the handlers
            // would each rebuild the editor font while only half of the state was loaded.
            this.locked = true;
            this.comboBoxFont.Text = signtureText.Font.Name;
            // The size is shown with the current culture, for example 10 becomes "10".
            // ComboBoxFontSize_SelectedIndexChanged parses it back with the same culture.
            this.comboBoxFontSize.Text = signtureText.Font.Size.ToString();
            this.buttonBold.Pushed = signtureText.Font.Bold;
            this.buttonItalic.Pushed = signtureText.Font.Italic;
            this.buttonUnderline.Pushed = signtureText.Font.Underline;
            this.buttonColor.SelectedColor = signtureText.Color;
            this.buttonHorLeft.Pushed = signtureText.HorAlignment == StiTextHorAlignment.Left;
            this.buttonHorCenter.Pushed = signtureText.HorAlignment == StiTextHorAlignment.Center;
            this.buttonHorRight.Pushed = signtureText.HorAlignment == StiTextHorAlignment.Right;

            // The font is set for the whole box, but color and alignment only act on the
            // selection, so everything is selected before they are applied.
            this.textEditor.Font = signtureText.Font;
            this.textEditor.SelectAll();
            this.textEditor.SelectionColor = signtureText.Color;

            // Any alignment other than these three leaves the editor at the Left alignment set in
            // InitializeComponent.
            switch (signtureText.HorAlignment)
            {
                case StiTextHorAlignment.Left:
                    textEditor.SelectionAlignment = StiRtfSelectionAlign.Left;
                    break;

                case StiTextHorAlignment.Center:
                    textEditor.SelectionAlignment = StiRtfSelectionAlign.Center;
                    break;

                case StiTextHorAlignment.Right:
                    textEditor.SelectionAlignment = StiRtfSelectionAlign.Right;
                    break;
            }
            // Collapses the selection so the dialog opens with the caret at the start and no text
            // highlighted.
            this.textEditor.Select(0, 0);
            this.locked = false;

            StiSettings.Load();
            StiFormSettings.Load(this, false, true);

            this.ShowIcon = false;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // The title reuses the general text editor caption.
            this.Text = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.buttonInsert.Text = StiLocalization.Get("PropertyMain", "Insert");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.toolTip.SetToolTip(this.buttonBold, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontBold")));
            this.toolTip.SetToolTip(this.buttonItalic, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontItalic")));
            this.toolTip.SetToolTip(this.buttonUnderline, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontUnderline")));

            this.toolTip.SetToolTip(this.buttonHorLeft, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft")));
            this.toolTip.SetToolTip(this.buttonHorCenter, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter")));
            this.toolTip.SetToolTip(this.buttonHorRight, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight")));
            this.toolTip.SetToolTip(this.buttonColor, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Color")));
        }

        private void DoTheming()
        {
            if (StiUX.IsDark)
                this.textEditor.BackColor = StiColor.Get("#888888");
        }

        private void DoScaling()
        {
            // Toolbar images are taken in small size, and the combo box sizes go through
            // StiScaleUI so they follow the display scale.
            this.buttonBold.Image = StiReportDesignImages.Editor.FontStyleBold(StiImageSize.Small, true);
            this.buttonItalic.Image = StiReportDesignImages.Editor.FontStyleItalic(StiImageSize.Small, true);
            this.buttonUnderline.Image = StiReportDesignImages.Editor.FontStyleUnderline(StiImageSize.Small, true);

            this.buttonHorLeft.Image = StiReportDesignImages.Editor.AlignLeft(StiImageSize.Small, true);
            this.buttonHorCenter.Image = StiReportDesignImages.Editor.AlignCenter(StiImageSize.Small, true);
            this.buttonHorRight.Image = StiReportDesignImages.Editor.AlignRight(StiImageSize.Small, true);

            this.buttonColor.Image = StiReportDesignImages.Editor.FontColor(StiImageSize.Small, true);

            this.comboBoxFont.DropDownWidth = StiScaleUI.XXI(400);
            this.comboBoxFont.DropDownHeight = StiScaleUI.YYI(500);

            this.comboBoxFont.Width = StiScaleUI.XXI(127);
            this.comboBoxFontSize.Width = StiScaleUI.XXI(50);
            this.comboBoxFontSize.DropDownHeight = StiScaleUI.XXI(400);

            comboBoxFont.DropDownWidth = 400;
            comboBoxFont.DropDownHeight = 500;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Focus is moved by a 50 ms timer instead of here, so the editor gets it once the form
            // is on screen. The tick handler stops the timer, so it fires once.
            var timerSetFocus = new Timer { Interval = 50 };
            timerSetFocus.Tick += this.TimerSetFocus_Tick;
            timerSetFocus.Start();
        }

        private void ButtonInsert_Click(object sender, EventArgs e)
        {
            // Font comes from the editor as a whole and color from the color button. Each handler
            // applies them to all the text, so they describe the whole signature.
            this.signtureText.Text = this.textEditor.Text;
            this.signtureText.Font = this.textEditor.Font;
            this.signtureText.Color = this.buttonColor.SelectedColor;

            // Alignment is read from the current selection; the alignment handlers always apply to
            // all text, so that is the whole text's alignment. Any other value leaves HorAlignment
            // as it was.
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

            // Setting DialogResult closes the modal dialog and reports OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether by Insert, Cancel or the window's close box.
            StiFormSettings.Save(this);
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.RichTextOutputEditor);
        }
        #endregion

        private void TimerSetFocus_Tick(object sender, EventArgs e)
        {
            var timer = (Timer)sender;
            // Stopped before focusing so the tick runs only once.
            timer.Stop();

            this.textEditor.Focus();
        }

        private void ComboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.locked) return;

            // With a drop-down list SelectedText is normally empty, so the chosen item is used
            // instead. For example, picking "14" parses to 14f and builds a font with the same
            // name and style at size 14. If the text does not parse, the font stays as it is.
            string text = this.comboBoxFontSize.SelectedText;
            if (string.IsNullOrEmpty(text)) text = this.comboBoxFontSize.SelectedItem as string;

            if (float.TryParse(text, out float fontSize))
            {
                int selectionStart = this.textEditor.SelectionStart;
                int selectionLength = this.textEditor.SelectionLength;
                System.Drawing.Color color = this.buttonColor.SelectedColor;

                // Replacing the font of the whole text also resets its color, so the color
                // button's color is applied again before the saved selection is restored.
                this.textEditor.SelectAll();
                this.textEditor.Font = new System.Drawing.Font(this.textEditor.Font.Name, fontSize, this.textEditor.Font.Style);
                this.textEditor.SelectionColor = color;
                this.textEditor.Select(selectionStart, selectionLength);
            }
        }

        private void ComboBoxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.locked) return;

            // Works like the size handler: it keeps the current size and style and swaps only the
            // family name.
            string text = this.comboBoxFont.SelectedText;
            if (string.IsNullOrEmpty(text)) text = this.comboBoxFont.SelectedItem as string;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;
            System.Drawing.Color color = this.buttonColor.SelectedColor;


            this.textEditor.SelectAll();
            this.textEditor.Font = new System.Drawing.Font(text, this.textEditor.Font.Size, this.textEditor.Font.Style);
            this.textEditor.SelectionColor = color;
            this.textEditor.Select(selectionStart, selectionLength);
        }

        private void ButtonBold_Click(object sender, EventArgs e)
        {
            if (this.locked) return;

            // The style is rebuilt from scratch. Bold follows the button's pushed state, and
            // italic and underline are kept from the editor's current font. For example, italic
            // text with Bold pushed becomes Bold | Italic.
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            if (this.buttonBold.Pushed) style |= System.Drawing.FontStyle.Bold;
            if (this.textEditor.Font.Italic) style |= System.Drawing.FontStyle.Italic;
            if (this.textEditor.Font.Underline) style |= System.Drawing.FontStyle.Underline;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;
            System.Drawing.Color color = this.buttonColor.SelectedColor;

            // Same sequence as the other font handlers: select all, replace the font, restore the
            // color, then restore the user's selection.
            this.textEditor.SelectAll();
            this.textEditor.Font = new System.Drawing.Font(this.textEditor.Font.Name, this.textEditor.Font.Size, style);
            this.textEditor.SelectionColor = color;
            this.textEditor.Select(selectionStart, selectionLength);
        }

        private void ButtonItalic_Click(object sender, EventArgs e)
        {
            if (this.locked) return;

            // Italic follows its button; bold and underline are kept from the current font.
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            if (this.textEditor.Font.Bold) style |= System.Drawing.FontStyle.Bold;
            if (this.buttonItalic.Pushed) style |= System.Drawing.FontStyle.Italic;
            if (this.textEditor.Font.Underline) style |= System.Drawing.FontStyle.Underline;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;
            System.Drawing.Color color = this.buttonColor.SelectedColor;

            this.textEditor.SelectAll();
            this.textEditor.Font = new System.Drawing.Font(this.textEditor.Font.Name, this.textEditor.Font.Size, style);
            this.textEditor.SelectionColor = color;
            this.textEditor.Select(selectionStart, selectionLength);
        }

        private void ButtonUnderline_Click(object sender, EventArgs e)
        {
            if (this.locked) return;

            // Underline follows its button; bold and italic are kept from the current font.
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            if (this.textEditor.Font.Bold) style |= System.Drawing.FontStyle.Bold;
            if (this.textEditor.Font.Italic) style |= System.Drawing.FontStyle.Italic;
            if (this.buttonUnderline.Pushed) style |= System.Drawing.FontStyle.Underline;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;
            System.Drawing.Color color = this.buttonColor.SelectedColor;

            this.textEditor.SelectAll();
            this.textEditor.Font = new System.Drawing.Font(this.textEditor.Font.Name, this.textEditor.Font.Size, style);
            this.textEditor.SelectionColor = color;
            this.textEditor.Select(selectionStart, selectionLength);
        }

        private void ButtonColor_SelectedColorChanged(object sender, EventArgs e)
        {
            if (this.locked) return;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            // Only the color changes, and it applies to all the text, matching the single color
            // that ButtonInsert_Click stores.
            this.textEditor.SelectAll();
            this.textEditor.SelectionColor = this.buttonColor.SelectedColor;
            this.textEditor.Select(selectionStart, selectionLength);
        }

        private void ButtonLeft_Click(object sender, EventArgs e)
        {
            if (this.locked) return;

            // The three alignment buttons act as a radio group, and each handler leaves exactly
            // one of them pushed.
            this.buttonHorLeft.Pushed = true;
            this.buttonHorCenter.Pushed = false;
            this.buttonHorRight.Pushed = false;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Left;
            this.textEditor.Select(selectionStart, selectionLength);
        }

        private void ButtonCenter_Click(object sender, EventArgs e)
        {
            if (this.locked) return;

            // Same as ButtonLeft_Click but for center alignment.
            this.buttonHorLeft.Pushed = false;
            this.buttonHorCenter.Pushed = true;
            this.buttonHorRight.Pushed = false;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Center;
            this.textEditor.Select(selectionStart, selectionLength);
        }

        private void ButtonRight_Click(object sender, EventArgs e)
        {
            if (this.locked) return;

            // Same as ButtonLeft_Click but for right alignment.
            this.buttonHorLeft.Pushed = false;
            this.buttonHorCenter.Pushed = false;
            this.buttonHorRight.Pushed = true;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Right;
            this.textEditor.Select(selectionStart, selectionLength);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the tooltip created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The footer is docked at the bottom with Insert and Cancel docked
        /// right. The editor panel is anchored on all sides, with the toolbar and a line above the
        /// rich text box, which fills it. The size box is a drop-down list of fixed sizes from 5 to
        /// 76. AcceptButton and CancelButton tie Insert and Cancel to the form's accept and cancel
        /// keys, and the FormClosing and HelpButtonClicked handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.separatorButton1 = new Stimulsoft.Controls.StiToolButton();
            this.separatorButton2 = new Stimulsoft.Controls.StiToolButton();
            this.buttonInsert = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.footerPanel = new Stimulsoft.Controls.StiButtonPanel();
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
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.topLine = new Stimulsoft.Controls.StiGroupLine();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.footerPanel.SuspendLayout();
            this.editorPanel.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // separatorButton1
            // 
            this.separatorButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorButton1.Location = new System.Drawing.Point(1103, 6);
            this.separatorButton1.Name = "separatorButton1";
            this.separatorButton1.Size = new System.Drawing.Size(24, 52);
            this.separatorButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButton1.TabIndex = 25;
            // 
            // separatorButton2
            // 
            this.separatorButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorButton2.Location = new System.Drawing.Point(1007, 6);
            this.separatorButton2.Name = "separatorButton2";
            this.separatorButton2.Size = new System.Drawing.Size(24, 52);
            this.separatorButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButton2.TabIndex = 25;
            // 
            // buttonInsert
            // 
            this.buttonInsert.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonInsert.Location = new System.Drawing.Point(1370, 24);
            this.buttonInsert.Margin = new System.Windows.Forms.Padding(6);
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.Size = new System.Drawing.Size(150, 52);
            this.buttonInsert.TabIndex = 14;
            this.buttonInsert.Text = "Insert";
            this.buttonInsert.UseVisualStyleBackColor = true;
            this.buttonInsert.Click += new System.EventHandler(this.ButtonInsert_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(1536, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // footerPanel
            // 
            this.footerPanel.Controls.Add(this.buttonInsert);
            this.footerPanel.Controls.Add(this.separatorButtons);
            this.footerPanel.Controls.Add(this.buttonCancel);
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footerPanel.Location = new System.Drawing.Point(0, 840);
            this.footerPanel.Margin = new System.Windows.Forms.Padding(6);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(1710, 100);
            this.footerPanel.TabIndex = 17;
            // 
            // topLine
            // 
            this.topLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.topLine.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.topLine.Location = new System.Drawing.Point(28, 70);
            this.topLine.Margin = new System.Windows.Forms.Padding(4);
            this.topLine.Name = "topLine";
            this.topLine.Size = new System.Drawing.Size(1658, 23);
            this.topLine.TabIndex = 70;
            // 
            // editorPanel
            // 
            this.editorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editorPanel.BackColor = System.Drawing.Color.White;
            this.editorPanel.Controls.Add(this.textEditor);
            this.editorPanel.Controls.Add(this.topLine);
            this.editorPanel.Controls.Add(this.toolBar);
            this.editorPanel.Location = new System.Drawing.Point(24, 8);
            this.editorPanel.Margin = new System.Windows.Forms.Padding(8);
            this.editorPanel.Name = "editorPanel";
            this.editorPanel.Size = new System.Drawing.Size(1656, 815);
            this.editorPanel.TabIndex = 16;
            // 
            // textEditor
            // 
            this.textEditor.AcceptsTab = true;
            this.textEditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEditor.HideSelection = false;
            this.textEditor.Location = new System.Drawing.Point(0, 70);
            this.textEditor.Margin = new System.Windows.Forms.Padding(6);
            this.textEditor.Name = "textEditor";
            this.textEditor.SelectionAlignment = Stimulsoft.Controls.StiRtfSelectionAlign.Left;
            this.textEditor.Size = new System.Drawing.Size(1656, 751);
            this.textEditor.TabIndex = 17;
            this.textEditor.Text = "";
            // 
            // stiToolButton2
            // 
            this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton2.Location = new System.Drawing.Point(696, 0);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(16, 52);
            this.stiToolButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Line;
            this.stiToolButton2.TabIndex = 22;
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton3.Location = new System.Drawing.Point(696, 0);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(16, 52);
            this.stiToolButton3.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Line;
            this.stiToolButton3.TabIndex = 22;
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
            this.toolBar.Controls.Add(this.stiToolButton2);
            this.toolBar.Controls.Add(this.comboBoxFontSize);
            this.toolBar.Controls.Add(this.stiToolButton3);
            this.toolBar.Controls.Add(this.comboBoxFont);
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.Font = new System.Drawing.Font("Arial", 9F);
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.MinimumSize = new System.Drawing.Size(0, 58);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(1656, 64);
            this.toolBar.TabIndex = 10;
            // 
            // buttonHorRight
            // 
            this.buttonHorRight.AutoWidth = true;
            this.buttonHorRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonHorRight.Location = new System.Drawing.Point(1261, 6);
            this.buttonHorRight.Name = "buttonHorRight";
            this.buttonHorRight.Size = new System.Drawing.Size(67, 52);
            this.buttonHorRight.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Button;
            this.buttonHorRight.TabIndex = 0;
            this.buttonHorRight.Click += new System.EventHandler(this.ButtonRight_Click);
            // 
            // buttonHorCenter
            // 
            this.buttonHorCenter.AutoWidth = true;
            this.buttonHorCenter.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonHorCenter.Location = new System.Drawing.Point(1194, 6);
            this.buttonHorCenter.Name = "buttonHorCenter";
            this.buttonHorCenter.Size = new System.Drawing.Size(67, 52);
            this.buttonHorCenter.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Button;
            this.buttonHorCenter.TabIndex = 1;
            this.buttonHorCenter.Click += new System.EventHandler(this.ButtonCenter_Click);
            // 
            // buttonHorLeft
            // 
            this.buttonHorLeft.AutoWidth = true;
            this.buttonHorLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonHorLeft.Location = new System.Drawing.Point(1127, 6);
            this.buttonHorLeft.Name = "buttonHorLeft";
            this.buttonHorLeft.Size = new System.Drawing.Size(67, 52);
            this.buttonHorLeft.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Button;
            this.buttonHorLeft.TabIndex = 2;
            this.buttonHorLeft.Click += new System.EventHandler(this.ButtonLeft_Click);
            // 
            // buttonColor
            // 
            this.buttonColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonColor.ForeColor = System.Drawing.Color.Transparent;
            this.buttonColor.Location = new System.Drawing.Point(1031, 6);
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.SelectedColor = System.Drawing.Color.Transparent;
            this.buttonColor.Size = new System.Drawing.Size(72, 52);
            this.buttonColor.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Button;
            this.buttonColor.TabIndex = 3;
            this.buttonColor.SelectedColorChanged += new System.EventHandler(this.ButtonColor_SelectedColorChanged);
            // 
            // buttonUnderline
            // 
            this.buttonUnderline.AutoWidth = true;
            this.buttonUnderline.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonUnderline.Location = new System.Drawing.Point(940, 6);
            this.buttonUnderline.Name = "buttonUnderline";
            this.buttonUnderline.Size = new System.Drawing.Size(67, 52);
            this.buttonUnderline.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Button;
            this.buttonUnderline.TabIndex = 4;
            this.buttonUnderline.Click += new System.EventHandler(this.ButtonUnderline_Click);
            // 
            // buttonItalic
            // 
            this.buttonItalic.AutoWidth = true;
            this.buttonItalic.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonItalic.Location = new System.Drawing.Point(873, 6);
            this.buttonItalic.Name = "buttonItalic";
            this.buttonItalic.Size = new System.Drawing.Size(67, 52);
            this.buttonItalic.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Button;
            this.buttonItalic.TabIndex = 5;
            this.buttonItalic.Click += new System.EventHandler(this.ButtonItalic_Click);
            // 
            // buttonBold
            // 
            this.buttonBold.AutoWidth = true;
            this.buttonBold.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonBold.Location = new System.Drawing.Point(806, 6);
            this.buttonBold.Name = "buttonBold";
            this.buttonBold.Size = new System.Drawing.Size(67, 52);
            this.buttonBold.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Button;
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
            this.comboBoxFontSize.Location = new System.Drawing.Point(406, 6);
            this.comboBoxFontSize.Margin = new System.Windows.Forms.Padding(6);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(400, 52);
            this.comboBoxFontSize.TabIndex = 7;
            this.comboBoxFontSize.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFontSize_SelectedIndexChanged);
            // 
            // comboBoxFont
            // 
            this.comboBoxFont.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxFont.DropDownHeight = 500;
            this.comboBoxFont.DropDownWidth = 242;
            this.comboBoxFont.Location = new System.Drawing.Point(6, 6);
            this.comboBoxFont.Margin = new System.Windows.Forms.Padding(6);
            this.comboBoxFont.Name = "comboBoxFont";
            this.comboBoxFont.Size = new System.Drawing.Size(400, 52);
            this.comboBoxFont.TabIndex = 8;
            this.comboBoxFont.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFont_SelectedIndexChanged);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(1520, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Line;
            this.separatorButtons.TabIndex = 16;
            // 
            // StiSignatureTextEditorForm
            // 
            this.AcceptButton = this.buttonInsert;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1710, 940);
            this.Controls.Add(this.editorPanel);
            this.Controls.Add(this.footerPanel);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSignatureTextEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Text Editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_FormClosing);
            this.footerPanel.ResumeLayout(false);
            this.editorPanel.ResumeLayout(false);
            this.toolBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
