/*
 * Provides a rich text editor that hosts a Windows Forms StiGdiRichTextBox inside a WPF
 * WindowsFormsHost, with a toolbar for font, size, style, color, alignment, bullets, undo/redo and
 * RTF file open/save. The inner editor is only created when the control first loads, so content
 * assigned through Text before then is held in the text or textRtf fields and pushed into the
 * editor by This_Loaded. Toolbar handlers write formatting to the current selection, and
 * RefreshParam reads the selection's formatting back into the toolbar. RefreshParam raises the
 * locked flag while it does this, so the toolbar events fired by that sync are not applied to the
 * text again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using System.Collections.Generic;

using Stimulsoft.Base;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using StiGdiRichTextBox = Stimulsoft.Controls.Wpf.ControlsV3.StiGdiRichTextBox;
using StiRtfSelectionAlign = Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign;

namespace ObtaFen.Editors
{
	[DesignTimeVisible(false)]
	public partial class StiWpfRichTextEditorControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Null until This_Loaded runs; the toolbar handlers use it without a null check, so they
        /// rely on the control having loaded first.
        /// </summary>
        private StiGdiRichTextBox textEditor = null;
        /// <summary>
        /// True only while RefreshParam is copying selection state into the toolbar; handlers that
        /// test it then skip writing to the editor, which keeps the sync from looping back as a
        /// formatting edit.
        /// </summary>
        private bool locked = false;
        /// <summary>
        /// Buffers for content assigned before the editor exists; the Text setter fills one or the
        /// other, depending on whether the value looks like RTF.
        /// </summary>
        private string text = null;
        private string textRtf = null;
        #endregion

        #region Properties
        public StiReport Report { get; set; }

        /// <summary>
        /// Accepts either RTF or plain text, but once the editor exists the getter always returns
        /// RTF markup.
        /// </summary>
        public string Text
        {
            // Reads the live editor once This_Loaded has run; before that the stored value is
            // returned.
            get
            {
                // If both buffers were filled by separate assignments, the RTF one is returned.
                if (textEditor == null)
                    return textRtf ?? text;
                // Plain text assigned after loading comes back here converted to RTF by the
                // editor.
                return textEditor.Rtf;
            }
            set
            {
                // Any exception is swallowed, including the one from calling TrimStart on a null
                // value and one from the editor rejecting malformed RTF, so a failed assignment
                // reports nothing to the caller.
                try
                {
                    // The search is case-insensitive and matches anywhere in the string; for
                    // example "{\rtf1\ansi Hello}" is loaded as RTF, and so is any plain string
                    // that happens to contain "RTF1".
                    if (value.TrimStart().ToLowerInvariant().IndexOf("rtf1") != -1)
                    {
                        if (textEditor == null)
                            textRtf = value;
                        else
                        {
                            textEditor.Rtf = value;
                            // Resyncs the toolbar so it shows the formatting at the caret in the
                            // new content.
                            RefreshParam();
                        }
                    }
                    else
                    {
                        if (textEditor == null)
                            text = value;
                        else
                        {
                            textEditor.Text = value;
                            RefreshParam();
                        }
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills toolbar tooltips and button labels from StiLocalization; the constructor calls it
        /// once, so a later language change is not picked up.
        /// </summary>
        private void Localize()
        {
            this.buttonOpen.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Open"));
            this.labelButtonOpen.Text = StiLocalization.Get("Buttons", "Open");
            this.buttonSave.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Save"));
            this.labelButtonSave.Text = StiLocalization.Get("Buttons", "Save");
            this.buttonBold.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontBold"));
            this.buttonItalic.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontItalic"));
            this.buttonUnderline.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontUnderline"));
            this.buttonSubscript.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontSubscript"));
            this.buttonSuperscript.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontSuperscript"));
            this.buttonUndo.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditUndo"));
            this.buttonRedo.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditRedo"));
            this.buttonLeft.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft"));
            this.buttonCenter.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter"));
            this.buttonRight.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight"));
            this.buttonJustify.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignWidth"));
            this.buttonBullets.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormRichTextEditor", "Bullets"));
            this.buttonColor.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Color"));
            this.comboBoxFont.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontName"));
            this.comboBoxFontSize.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontSize"));
        }

        /// <summary>
        /// Sets the icons of the toolbar buttons; the open and save buttons use separate image
        /// elements, and the other buttons get their image as content.
        /// </summary>
        private void InitImage()
        {
            imageOpen.InitImage(StiDesignerWpfImages.Actions.Open());
            imageSave.InitImage(StiDesignerWpfImages.Actions.Save());
            this.buttonUndo.Content = StiDesignerWpfImages.Editor.Undo().ToDesignerImage();
            this.buttonRedo.Content = StiDesignerWpfImages.Editor.Redo().ToDesignerImage();
            this.buttonBold.Content = StiDesignerWpfImages.Editor.FontStyleBold().ToDesignerImage();
            this.buttonItalic.Content = StiDesignerWpfImages.Editor.FontStyleItalic().ToDesignerImage();
            this.buttonUnderline.Content = StiDesignerWpfImages.Editor.FontStyleUnderline().ToDesignerImage();
            this.buttonSubscript.Content = StiDesignerWpfImages.Editor.FontSubscript().ToDesignerImage();
            this.buttonSuperscript.Content = StiDesignerWpfImages.Editor.FontSuperscript().ToDesignerImage();
            this.buttonColor.Icon = StiDesignerWpfImages.Editor.BrushFont().ToDesignerImage();
            this.buttonLeft.Content = StiDesignerWpfImages.Editor.AlignLeft().ToDesignerImage();
            this.buttonCenter.Content = StiDesignerWpfImages.Editor.AlignCenter().ToDesignerImage();
            this.buttonRight.Content = StiDesignerWpfImages.Editor.AlignRight().ToDesignerImage();
            this.buttonJustify.Content = StiDesignerWpfImages.Editor.AlignJustify().ToDesignerImage();
            this.buttonBullets.Content = StiDesignerWpfImages.Editor.Bullets().ToDesignerImage();
        }

        /// <summary>
        /// Load errors are shown to the user through StiExceptionProvider and not passed back to
        /// ButtonOpen_Click.
        /// </summary>
        private void LoadFile(string fileName)
        {
            try
            {
                this.textEditor.LoadFile(fileName);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void SaveFile(string fileName)
        {
            try
            {
                this.textEditor.SaveFile(fileName);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Mirrors the selection's formatting into the toolbar: toggle states, font name and size,
        /// char offset, color, alignment, and whether undo and redo are available.
        /// </summary>
        private void RefreshParam()
        {
            locked = true;
            // When the editor gives no single selection font, the bold, italic, underline and font
            // controls keep their previous values.
            if (this.textEditor.SelectionFont != null)
            {
                this.buttonBold.IsChecked = this.textEditor.SelectionFont.Bold;
                this.buttonItalic.IsChecked = this.textEditor.SelectionFont.Italic;
                this.buttonUnderline.IsChecked = this.textEditor.SelectionFont.Underline;
                this.comboBoxFont.Text = this.textEditor.SelectionFont.FontFamily.Name;
                // The size is truncated to an integer for display, so 10.5 pt shows as "10".
                this.comboBoxFontSize.Text = ((int)this.textEditor.SelectionFont.Size).ToString();
                this.comboBoxFont.SelectedFont = this.textEditor.SelectionFont.Name;
            }
            // The sign of the char offset picks the state: below zero checks subscript, above zero
            // checks superscript, and zero leaves both unchecked.
            this.buttonSubscript.IsChecked = this.textEditor.SelectionCharOffset < 0;
            this.buttonSuperscript.IsChecked = this.textEditor.SelectionCharOffset > 0;
            this.buttonColor.SelectedColor = this.textEditor.SelectionColor.ToWpfColor();

            // Only one of the four alignment buttons can end up checked, which makes them act as a
            // radio group.
            this.buttonLeft.IsChecked = this.textEditor.SelectionAlignment == StiRtfSelectionAlign.Left;
            this.buttonCenter.IsChecked = this.textEditor.SelectionAlignment == StiRtfSelectionAlign.Center;
            this.buttonRight.IsChecked = this.textEditor.SelectionAlignment == StiRtfSelectionAlign.Right;
            this.buttonJustify.IsChecked = this.textEditor.SelectionAlignment == StiRtfSelectionAlign.Justify;

            this.buttonUndo.IsEnabled = this.textEditor.CanUndo;
            this.buttonRedo.IsEnabled = this.textEditor.CanRedo;
            // Must be reset after the sync, or every later toolbar edit would be ignored by the
            // handlers that test it.
            locked = false;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// In the XAML designer the constructor stops after InitializeComponent, so no images,
        /// localization or Loaded hookup run there.
        /// </summary>
        public StiWpfRichTextEditorControl()
		{
			this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            
            this.InitImage();
            this.Localize();
            // These sizes are ints, which ComboBoxFontSize_SelectionChanged relies on when it
            // checks the type of the added item.
            this.comboBoxFontSize.ItemsSource = new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 76 };
            this.Loaded += This_Loaded;
        }

        [System.Security.SecuritySafeCritical]
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooked on first use, so if the control is unloaded and loaded again no second
            // editor or host is created.
            this.Loaded -= This_Loaded;

            // HideSelection is false so the selection stays highlighted while focus is on a
            // toolbar button or combo box.
            this.textEditor = new StiGdiRichTextBox
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                HideSelection = false,
                SelectionAlignment = StiRtfSelectionAlign.Left,
            };
            // Keeps the toolbar tracking the caret as the user moves through the text.
            this.textEditor.SelectionChanged += this.TextEditor_SelectionChanged;

            var windowsFormsHost = new System.Windows.Forms.Integration.WindowsFormsHost
            {
                Margin = new Thickness(4, 0, 4, 4),
                MinWidth = 150,
                MinHeight = 150,
                Child = this.textEditor
            };
            // Placed in row 2 of rootGrid, below the toolbar rows defined in XAML.
            Grid.SetRow(windowsFormsHost, 2);
            this.rootGrid.Children.Add(windowsFormsHost);

            try
            {
                // Pushes buffered content into the new editor; RTF takes precedence over plain
                // text, and errors are swallowed just as in the Text setter.
                if (textRtf != null)
                {
                    this.textEditor.Rtf = this.textRtf;
                    this.RefreshParam();
                }
                else
                {
                    if (text != null)
                    {
                        this.textEditor.Text = this.text;
                        this.RefreshParam();
                    }
                }
            }
            catch
            { }

            this.textEditor.Focus();
        }

        private void TextEditor_SelectionChanged(object sender, EventArgs e)
        {
            this.RefreshParam();
        }


        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles");
                openFileDialog.Title = StiLocalization.Get("Buttons", "Open");
                openFileDialog.RestoreDirectory = true;
                // A cancelled dialog or a blank file name does nothing.
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(openFileDialog.FileName))
                    this.LoadFile(openFileDialog.FileName);                
            }
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                saveFileDialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles");
                saveFileDialog.Title = StiLocalization.Get("Buttons", "Save");
                saveFileDialog.RestoreDirectory = true;
                // Appends .rtf when the user types a file name with no extension.
                saveFileDialog.DefaultExt = "rtf";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(saveFileDialog.FileName))
                    this.SaveFile(saveFileDialog.FileName);
            }
        }


        /// <summary>
        /// Applies the chosen font family to the selection.
        /// </summary>
        private void ComboBoxFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!locked)
            {
                Font font;
                // When the editor reports no selection font, a font is built from the toolbar
                // state; for example, size text "abc" falls back to 8 pt, and bold plus italic
                // checked gives Bold | Italic.
                if (this.textEditor.SelectionFont == null)
                {
                    if (!int.TryParse(this.comboBoxFontSize.Text, out var fontSize))
                        fontSize = 8;
                    var style = System.Drawing.FontStyle.Regular;
                    if (this.buttonBold.IsChecked.GetValueOrDefault())
                        style |= System.Drawing.FontStyle.Bold;
                    if (this.buttonItalic.IsChecked.GetValueOrDefault())
                        style |= System.Drawing.FontStyle.Italic;
                    if (this.buttonUnderline.IsChecked.GetValueOrDefault())
                        style |= System.Drawing.FontStyle.Underline;
                    font = new Font(this.comboBoxFont.SelectedFont, fontSize, style);
                }
                else
                    font = new Font(this.comboBoxFont.SelectedFont, this.textEditor.SelectionFont.Size, this.textEditor.SelectionFont.Style);
                this.textEditor.SelectionFont = font;
                this.RefreshParam();
            }
        }

        private void ComboBoxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (locked)
                return;

            // An int picked from the list is applied directly; otherwise the typed text is parsed,
            // so "14" applies 14 pt, while "12pt" throws a FormatException that is swallowed and
            // changes nothing.
            if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is int)
            {
                this.textEditor.SetSelectionSize((int)e.AddedItems[0]);
            }
            else if (!string.IsNullOrEmpty(this.comboBoxFontSize.Text))
            {
                try
                {
                    var textSize = Int32.Parse(this.comboBoxFontSize.Text);
                    this.textEditor.SetSelectionSize(textSize);
                }
                catch
                { }
            }
        }


        private void ButtonColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                // The color button's brush is cast to SolidColorBrush and converted to a
                // System.Drawing color for the editor.
                this.textEditor.SelectionColor = ((System.Windows.Media.SolidColorBrush)this.buttonColor.SelectedBrush).Color.ToNetColor();
                this.RefreshParam();
            }
        }

        private void ButtonBold_Click(object sender, RoutedEventArgs e)
        {
            // By the time Click fires, the toggle has already flipped IsChecked, so the new button
            // state is the value applied.
            this.textEditor.SetSelectionBold(this.buttonBold.IsChecked.GetValueOrDefault());
        }

        private void ButtonItalic_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
                this.textEditor.SetSelectionItalic(this.buttonItalic.IsChecked.GetValueOrDefault());
        }

        private void ButtonUnderline_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
                this.textEditor.SetSelectionUnderlined(this.buttonUnderline.IsChecked.GetValueOrDefault());
        }

        private void ButtonSubscript_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                // Subscript and superscript share one offset value, so checking subscript replaces
                // any superscript, and the RefreshParam that follows unchecks the superscript
                // button.
                this.textEditor.SelectionCharOffset = this.buttonSubscript.IsChecked.GetValueOrDefault() ? -4 : 0;
                this.RefreshParam();
            }
        }

        private void ButtonSuperscript_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                // A positive offset of 4 raises the text; unchecking the button returns it to the
                // baseline with 0.
                this.textEditor.SelectionCharOffset = this.buttonSuperscript.IsChecked.GetValueOrDefault() ? 4 : 0;
                this.RefreshParam();
            }
        }

        private void ButtonBullets_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                // Toggles based on the editor's bullet state, not the button's, so the two cannot
                // drift apart.
                this.textEditor.SelectionBullet = !this.textEditor.SelectionBullet;
                this.RefreshParam();
            }
        }

        private void ButtonLeft_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                // RefreshParam afterwards rechecks this button and unchecks the other three
                // alignment buttons.
                this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Left;
                this.RefreshParam();
            }
        }

        private void ButtonCenter_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Center;
                this.RefreshParam();
            }
        }

        private void ButtonRight_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Right;
                this.RefreshParam();
            }
        }

        private void ButtonJustify_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Justify;
                this.RefreshParam();
            }
        }

        private void ButtonUndo_Click(object sender, RoutedEventArgs e)
        {
            // The undo and redo buttons are only enabled or disabled again by RefreshParam, which
            // runs on the next selection change or toolbar edit.
            this.textEditor.Undo();
        }

        private void ButtonRedo_Click(object sender, RoutedEventArgs e)
        {
            this.textEditor.Redo();
        }
        #endregion
    }
}
