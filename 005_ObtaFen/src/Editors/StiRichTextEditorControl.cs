/*
 * Hosts a Windows Forms rich text box inside a WPF user control and connects a toolbar of toggle
 * buttons, font and size combos and a color picker to the formatting of the current selection. The
 * text box is created only on the first Loaded event, so the Text property stores incoming content
 * in two fields until then, and This_Loaded applies it. After each selection change or formatting
 * command, RefreshParam copies the selection's state onto the toolbar with the locked flag set, so
 * handlers that check the flag do not write those values back into the editor. The Open and Save
 * buttons load or save the editor content through file dialogs and show any exception through
 * StiExceptionProvider instead of letting it escape.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;

namespace ObtaFen.Editors
{
    /// <summary>
    /// Interaction logic for StiRichTextEditorControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiRichTextEditorControl : UserControl
    {
        /// <summary>
        /// Null until This_Loaded creates it; while it is null, the Text property reads and writes
        /// the buffer fields instead.
        /// </summary>
        private StiGdiRichTextBox textEditor;
        /// <summary>
        /// True only while RefreshParam is pushing selection state onto the toolbar; handlers that
        /// test it ignore the change events those assignments raise.
        /// </summary>
        private bool locked;
        /// <summary>
        /// Content assigned before the editor exists, kept as plain text or RTF. Neither field is
        /// cleared when the other is set, so if both hold values This_Loaded applies textRtf.
        /// </summary>
        private string text;
        private string textRtf;

        /// <summary>
        /// In design mode the constructor returns right after InitializeComponent, so no images,
        /// captions, size list or Loaded handler are set up and the editor is never created.
        /// </summary>
        public StiRichTextEditorControl()
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.InitImage();
            this.Localize();

            //Controls init
            this.comboBoxFontSize.ItemsSource = new[] { 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 76 };

            //Events
            this.Loaded += new RoutedEventHandler(This_Loaded);
        }

        #region Properties
        public StiReport Report { get; set; }

        /// <summary>
        /// Before the editor exists, the getter returns only the buffered RTF string. After that it
        /// returns the editor's current Rtf, which includes the user's edits.
        /// </summary>
        public string Text
        {
            get
            {
                return textEditor == null ? textRtf : textEditor.Rtf;
            }
            set
            {
                try
                {
                    // A value counts as RTF if "rtf1" appears anywhere in it, compared
                    // case-insensitively. For example "{\rtf1\ansi Hi}" goes to Rtf and "Hello"
                    // goes to Text. A null value throws here, and that exception is swallowed by
                    // the empty catch below, the same as any failure from the editor.
                    if (value.TrimStart().ToLowerInvariant().IndexOf("rtf1") != -1)
                    {
                        if (textEditor == null)
                            textRtf = value;
                        else
                        {
                            textEditor.Rtf = value;
                            // Syncs the toolbar with the selection inside the newly assigned
                            // content.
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
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// Fills the labels, headers and tooltips from StiLocalization, each looked up by a
        /// category and a key; StiHint.CreateHint wraps the tooltip strings.
        /// </summary>
        private void Localize()
        {
            this.buttonActionsLabel.Text = StiLocalization.Get("FormDictionaryDesigner", "Actions");
            this.buttonOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.buttonSave.Header = StiLocalization.Get("Buttons", "Save");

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
        /// Menu items take their image through Icon and toolbar buttons through Content. The images
        /// come from both the controls and designer image sets, converted with ToImage.
        /// </summary>
        private void InitImage()
        {
            this.buttonOpen.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.OpenFile());
            this.buttonSave.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SaveFile());

            this.buttonUndo.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.Undo());
            this.buttonRedo.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.Redo());

            this.buttonBold.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.FontStyleBold());
            this.buttonItalic.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.FontStyleItalic());
            this.buttonUnderline.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.FontStyleUnderline());
            this.buttonSubscript.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.FontSubscript());
            this.buttonSuperscript.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.FontSuperscript());
            this.buttonColor.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.Font());
            this.buttonLeft.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.AlignLeft());
            this.buttonCenter.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.AlignCenter());
            this.buttonRight.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.AlignRight());
            this.buttonJustify.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.AlignJustify());
            this.buttonBullets.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.Bullets());
        }

        /// <summary>
        /// Delegates to the editor. Any exception is shown to the user rather than thrown out of
        /// the Open click handler.
        /// </summary>
        private void LoadFile(string fileName)
        {
            try
            {
                textEditor.LoadFile(fileName);
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Same pattern as LoadFile, for writing the editor content to the chosen path.
        /// </summary>
        private void SaveFile(string fileName)
        {
            try
            {
                textEditor.SaveFile(fileName);
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Copies the selection's formatting onto the toolbar. Setting locked first keeps the
        /// change events raised by these assignments from applying formatting back to the
        /// selection.
        /// </summary>
        private void RefreshParam()
        {
            this.locked = true;

            // When SelectionFont is null, the bold, italic and underline buttons and both font
            // combos keep their previous values.
            if (textEditor.SelectionFont != null)
            {
                this.buttonBold.IsChecked = textEditor.SelectionFont.Bold;
                this.buttonItalic.IsChecked = textEditor.SelectionFont.Italic;
                this.buttonUnderline.IsChecked = textEditor.SelectionFont.Underline;
                // The size shown next is cast to int, so a 10.5 pt selection displays as "10".
                this.comboBoxFont.Text = textEditor.SelectionFont.FontFamily.Name;
                (this.comboBoxFontSize).Text = ((int)(textEditor.SelectionFont.Size)).ToString();
                this.comboBoxFont.SelectedFont = textEditor.SelectionFont.Name;
            }

            // The sign of the character offset decides the buttons: negative checks only
            // subscript, positive only superscript, and zero clears both.
            this.buttonSubscript.IsChecked = textEditor.SelectionCharOffset < 0;
            this.buttonSuperscript.IsChecked = textEditor.SelectionCharOffset > 0;
            this.buttonColor.SelectedColor = textEditor.SelectionColor.ToWpfColor();
            this.buttonLeft.IsChecked = textEditor.SelectionAlignment == StiRtfSelectionAlign.Left;
            this.buttonCenter.IsChecked = textEditor.SelectionAlignment == StiRtfSelectionAlign.Center;
            this.buttonRight.IsChecked = textEditor.SelectionAlignment == StiRtfSelectionAlign.Right;
            this.buttonJustify.IsChecked = textEditor.SelectionAlignment == StiRtfSelectionAlign.Justify;

            // Undo and redo availability is refreshed only when this method runs, not after every
            // keystroke.
            this.buttonUndo.IsEnabled = textEditor.CanUndo;
            this.buttonRedo.IsEnabled = textEditor.CanRedo;

            this.locked = false;
        }
        #region Handlers
        /// <summary>
        /// Unsubscribes itself first, so a later Loaded event adds no second editor or host. Builds
        /// the editor with the theme's background. HideSelection is false so the selection stays
        /// visible while focus is on the toolbar. Then it places the editor in a host and applies
        /// the buffered content.
        /// </summary>
        [SecuritySafeCritical]
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(This_Loaded);

            this.textEditor = new StiGdiRichTextBox
            {
                BackColor = StiThemeSkinV3.Office23EditorFillNO.Color.ToGdiColor(),
                Dock = System.Windows.Forms.DockStyle.Fill,
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                HideSelection = false,
                SelectionAlignment = StiRtfSelectionAlign.Left
            };

            // Subscribed before the buffered content is assigned, so any SelectionChanged raised
            // by that assignment also refreshes the toolbar.
            this.textEditor.SelectionChanged += new EventHandler(TextEditor_SelectionChanged);

            // The host gets a minimum size of 150 by 150 so the editing area keeps some space in
            // the grid.
            var host = new WindowsFormsHost
            {
                MinWidth = 150,
                MinHeight = 150,
                Child = textEditor
            };

            // Places the host in row index 2 of rootGrid.
            Grid.SetRow(host, 2);
            this.rootGrid.Children.Add(host);

            try
            {
                // Buffered RTF takes priority over buffered plain text. Any failure while applying
                // it is swallowed, and the editor is still focused.
                if (textRtf != null)
                {
                    textEditor.Rtf = textRtf;
                    RefreshParam();
                }
                else if (text != null)
                {
                    textEditor.Text = text;
                    RefreshParam();
                }
            }
            catch { }
            textEditor.Focus();
        }

        private void TextEditor_SelectionChanged(object sender, EventArgs e)
        {
            RefreshParam();
        }

        /// <summary>
        /// The dialog is disposed by the using block. RestoreDirectory puts the current directory
        /// back after the dialog closes. A blank file name is skipped even when the dialog returns
        /// OK.
        /// </summary>
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles");
                openFileDialog.Title = StiLocalization.Get("Buttons", "Open");
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(openFileDialog.FileName))
                        LoadFile(openFileDialog.FileName);
                }
            }
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                saveFileDialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles");
                saveFileDialog.Title = StiLocalization.Get("Buttons", "Save");
                saveFileDialog.RestoreDirectory = true;
                // Adds ".rtf" when the user types a name without an extension.
                saveFileDialog.DefaultExt = "rtf";

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(saveFileDialog.FileName))
                        SaveFile(saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Changes only the font family. With a single font in the selection, its size and style
        /// are kept. When SelectionFont is null, a font is built from the size combo and the three
        /// style buttons.
        /// </summary>
        private void ComboBoxFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.locked)
            {
                System.Drawing.Font font;
                if (this.textEditor.SelectionFont == null)
                {
                    // If the size text is not an integer (e.g. "abc"), TryParse sets size to 0 and
                    // the next line resets it to 8. So bold checked with text "12" gives 12 pt
                    // Bold in the chosen family.
                    int size = 8;
                    if (!int.TryParse(this.comboBoxFontSize.Text, out size))
                        size = 8;

                    var style = System.Drawing.FontStyle.Regular;
                    if (this.buttonBold.IsChecked.GetValueOrDefault())
                        style |= System.Drawing.FontStyle.Bold;
                    if (this.buttonItalic.IsChecked.GetValueOrDefault())
                        style |= System.Drawing.FontStyle.Italic;
                    if (this.buttonUnderline.IsChecked.GetValueOrDefault())
                        style |= System.Drawing.FontStyle.Underline;

                    font = new System.Drawing.Font(this.comboBoxFont.SelectedFont, size, style);
                }
                else
                {
                    font = new System.Drawing.Font(this.comboBoxFont.SelectedFont, this.textEditor.SelectionFont.Size, this.textEditor.SelectionFont.Style);
                }

                this.textEditor.SelectionFont = font;
                RefreshParam();
            }
        }

        /// <summary>
        /// Unlike the family handler, this one does not call RefreshParam afterwards.
        /// </summary>
        private void ComboBoxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.locked) return;

            // A pick from the list arrives as an int in AddedItems, since the items source is an
            // int array. For example, choosing 14 calls SetSelectionSize(14). Otherwise the
            // combo's text is parsed, and non-numeric text is ignored by the empty catch.
            if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is int)
            {
                this.textEditor.SetSelectionSize((int)e.AddedItems[0]);
            }
            else
            {
                if (!string.IsNullOrEmpty(this.comboBoxFontSize.Text))
                {
                    try
                    {
                        var newFontSize = int.Parse(this.comboBoxFontSize.Text);
                        this.textEditor.SetSelectionSize(newFontSize);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Converts the picker's WPF color to a GDI color for the editor, then refreshes so the
        /// toolbar shows the color the editor reports.
        /// </summary>
        private void ButtonColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SelectionColor = this.buttonColor.SelectedColor.ToNetColor();
                RefreshParam();
            }
        }

        /// <summary>
        /// Applies the button's new checked state, with a null IsChecked treated as false.
        /// </summary>
        private void ButtonBold_Click(object sender, RoutedEventArgs e)
        {
            this.textEditor.SetSelectionBold(this.buttonBold.IsChecked.GetValueOrDefault());
        }

        private void ButtonItalic_Click(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SetSelectionItalic(this.buttonItalic.IsChecked.GetValueOrDefault());
            }
        }

        private void ButtonUnderline_Click(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SetSelectionUnderlined(this.buttonUnderline.IsChecked.GetValueOrDefault());
            }
        }

        /// <summary>
        /// Checking sets an offset of -4 and unchecking sets 0. The refresh that follows unchecks
        /// superscript, because the offset is now negative.
        /// </summary>
        private void ButtonSubscript_Click(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SelectionCharOffset = this.buttonSubscript.IsChecked.GetValueOrDefault() ? -4 : 0;
                RefreshParam();
            }
        }

        /// <summary>
        /// The mirror of subscript: an offset of +4 makes RefreshParam uncheck subscript.
        /// </summary>
        private void ButtonSuperscript_Click(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SelectionCharOffset = this.buttonSuperscript.IsChecked.GetValueOrDefault() ? 4 : 0;
                RefreshParam();
            }
        }

        /// <summary>
        /// Toggles from the editor's current bullet state, not from the button's checked state.
        /// </summary>
        private void ButtonBullets_Click(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SelectionBullet = !this.textEditor.SelectionBullet;
                RefreshParam();
            }
        }

        /// <summary>
        /// After the refresh exactly one of the four alignment buttons is checked, because
        /// RefreshParam compares each one with SelectionAlignment.
        /// </summary>
        private void ButtonLeft_Click(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Left;
                RefreshParam();
            }
        }

        private void ButtonCenter_Click(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Center;
                RefreshParam();
            }
        }

        private void ButtonRight_Click(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Right;
                RefreshParam();
            }
        }

        private void ButtonJustify_Click(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Justify;
                RefreshParam();
            }
        }

        /// <summary>
        /// No refresh follows, so the undo and redo buttons' enabled states change only when
        /// RefreshParam next runs.
        /// </summary>
        private void ButtonUndo_Click(object sender, RoutedEventArgs e)
        {
            this.textEditor.Undo();
        }

        private void ButtonRedo_Click(object sender, RoutedEventArgs e)
        {
            this.textEditor.Redo();
        }
        #endregion
    }
}
