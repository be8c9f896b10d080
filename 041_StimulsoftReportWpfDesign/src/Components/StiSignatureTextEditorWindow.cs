/*
 * A WPF dialog that edits the text, font, color and horizontal alignment of an IStiSignatureText
 * in a hosted WinForms rich text box. The constructor sets up the toolbar, and the rich text box
 * is built only in the Loaded handler. That handler fills the toolbar and the editor from the
 * edited object. The toolbar handlers then push changes into the editor, and RefreshParam pulls
 * the selection's formatting back into the toolbar; the locked flag stops this round trip from
 * feeding itself. Values are written back to the object only by ButtonInsert_Click; Cancel and
 * Escape close the window without writing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms.Integration;
using FontStyle = System.Drawing.FontStyle;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Report.WpfDesign.Components
{
    public partial class StiSignatureTextEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// The edited object; it is read in This_Loaded and written only in ButtonInsert_Click.
        /// </summary>
        private IStiSignatureText signtureText;
        /// <summary>
        /// Stays null until This_Loaded runs, so TextValue and the handlers that use it need the
        /// window to be loaded first.
        /// </summary>
        private StiGdiRichTextBox textEditor;
        /// <summary>
        /// True while code itself sets toolbar controls, so their change handlers return early
        /// instead of applying those values back to the editor.
        /// </summary>
        private bool locked;
        #endregion

        public StiSignatureTextEditorWindow(IStiSignatureText signtureText)
        {
            InitializeComponent();
            // In design mode the window returns here, so localization, state loading and the
            // Loaded hookup are skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.HelpUrl = StiHelpProvider.Report.RichTextOutputEditor;
            this.signtureText = signtureText;
            this.Name = StiWindowHelper.GetName(this);
            // Offers fixed sizes; the size handler also accepts typed text that parses as an
            // integer.
            this.comboBoxFontSize.ItemsSource = new int[]
            {
                5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 76
            };

            Localize();
            DoScaling();
            // Restores the saved window state, with 650x400 as the default; Window_Closing saves
            // it with the same default.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);

            // The editor is built on Loaded, and the handler removes itself so it runs only once.
            this.Loaded += this.This_Loaded;
        }

        public string TextValue
        {
            get
            {
                // Returns plain text without formatting; reading it before Loaded throws a
                // NullReferenceException.
                return this.textEditor.Text;
            }
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.buttonBold.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontBold"));
            this.buttonItalic.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontItalic"));
            this.buttonUnderline.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontUnderline"));
            this.buttonHorLeft.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft"));
            this.buttonHorCenter.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter"));
            this.buttonHorRight.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight"));
            this.buttonColor.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Color"));
            this.comboBoxFont.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontName"));
            this.comboBoxFontSize.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontSize"));

            this.buttonInsert.Content = StiLocalization.Get("PropertyMain", "Insert");
            // Any ampersand in the localized caption is replaced by an underscore, the access-key
            // prefix that WPF content uses.
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Assigns the toolbar images; buttonColor takes its image through Icon rather than
        /// Content.
        /// </summary>
        private void DoScaling()
        {
            this.buttonBold.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.FontStyleBold());
            this.buttonItalic.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.FontStyleItalic());
            this.buttonUnderline.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.FontStyleUnderline());
            this.buttonColor.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.Font());
            this.buttonHorLeft.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.AlignLeft());
            this.buttonHorCenter.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.AlignCenter());
            this.buttonHorRight.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.AlignRight());
        }

        #region Methods
        /// <summary>
        /// Mirrors the selection's formatting in the toolbar under the lock. When SelectionFont is
        /// null, the font, size and style controls keep their previous values. The size is
        /// truncated, so 10.5 pt shows as "10".
        /// </summary>
        private void RefreshParam()
        {
            this.locked = true;

            if (this.textEditor.SelectionFont != null)
            {
                this.buttonBold.IsChecked = this.textEditor.SelectionFont.Bold;
                this.buttonItalic.IsChecked = this.textEditor.SelectionFont.Italic;
                this.buttonUnderline.IsChecked = this.textEditor.SelectionFont.Underline;

                this.comboBoxFont.Text = this.textEditor.SelectionFont.FontFamily.Name;
                this.comboBoxFontSize.Text = ((int)this.textEditor.SelectionFont.Size).ToString();
                this.comboBoxFont.SelectedFont = this.textEditor.SelectionFont.Name;
            }

            // Color and alignment are refreshed even when SelectionFont is null.
            this.buttonColor.SelectedColor = this.textEditor.SelectionColor.ToWpfColor();
            this.buttonHorLeft.IsChecked = this.textEditor.SelectionAlignment == StiRtfSelectionAlign.Left;
            this.buttonHorCenter.IsChecked = this.textEditor.SelectionAlignment == StiRtfSelectionAlign.Center;
            this.buttonHorRight.IsChecked = this.textEditor.SelectionAlignment == StiRtfSelectionAlign.Right;

            this.locked = false;
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            #region Prepare RTF Box
            // HideSelection = false keeps the selected range visible while focus is on the
            // toolbar.
            this.textEditor = new StiGdiRichTextBox
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                HideSelection = false,
                SelectionAlignment = StiRtfSelectionAlign.Left
            };
            // Every caret or selection move re-syncs the toolbar through RefreshParam.
            this.textEditor.SelectionChanged += this.TextEditor_SelectionChanged;

            // WindowsFormsHost lets the WinForms control sit inside the WPF presenter.
            var host = new WindowsFormsHost
            {
                MinHeight = 150,
                Child = textEditor
            };
            this.presenterView.Content = host;
            #endregion

            #region Fill Values

            // Locked so that setting the combos and buttons below does not fire handlers that
            // would write into the editor.
            this.locked = true;

            this.comboBoxFont.Text = this.signtureText.Font.Name;
            // This shows the unrounded size, for example "10.5". RefreshParam at the end of this
            // handler replaces it with "10".
            this.comboBoxFontSize.Text = this.signtureText.Font.Size.ToString();

            this.buttonBold.IsChecked = this.signtureText.Font.Bold;
            this.buttonItalic.IsChecked = this.signtureText.Font.Italic;
            this.buttonUnderline.IsChecked = this.signtureText.Font.Underline;
            this.buttonColor.SelectedColor = this.signtureText.Color.ToWpfColor();
            this.buttonHorLeft.IsChecked = this.signtureText.HorAlignment == StiTextHorAlignment.Left;
            this.buttonHorCenter.IsChecked = this.signtureText.HorAlignment == StiTextHorAlignment.Center;
            this.buttonHorRight.IsChecked = this.signtureText.HorAlignment == StiTextHorAlignment.Right;

            // The font is set on the whole control and the text is loaded before SelectAll, so the
            // alignment below applies to all of it.
            this.textEditor.Font = this.signtureText.Font;
            this.textEditor.Text = this.signtureText.Text;
            this.textEditor.SelectAll();

            // Any other HorAlignment value leaves the Left alignment set in the initializer.
            switch (this.signtureText.HorAlignment)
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

            // Collapses the selection to the start, so the first keystroke does not replace the
            // whole text.
            this.textEditor.Select(0, 0);
            this.locked = false;

            // The toolbar is refreshed after unlocking, so it mirrors the editor's actual
            // formatting.
            RefreshParam();
            this.textEditor.Focus();

            #endregion
        }

        /// <summary>
        /// Escape closes the window without writing anything back to the edited object.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close, whether by Insert, Cancel or Escape, and saves the window
            // state.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }

        /// <summary>
        /// Copies the editor's state back into the edited object. SelectionAlignment is read from
        /// the current selection; the alignment buttons set it for all of the text. If it is none
        /// of the three cases, HorAlignment keeps its old value. Setting DialogResult to true then
        /// closes the dialog.
        /// </summary>
        private void ButtonInsert_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.signtureText.Text = this.textEditor.Text;
            // Takes the control-wide Font, which the style buttons replace for the whole text.
            this.signtureText.Font = this.textEditor.Font;
            // Color comes from the color button, whose handler applies it to all of the text.
            this.signtureText.Color = this.buttonColor.SelectedColor.ToGdiColor();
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
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Not gated by locked; RefreshParam sets and clears the lock itself.
        /// </summary>
        private void TextEditor_SelectionChanged(object sender, EventArgs e)
        {
            RefreshParam();
        }

        /// <summary>
        /// Applies the chosen font name to the current selection only. When the selection has no
        /// single font, the size comes from the size combo (falling back to 8 if its text, such as
        /// "abc", does not parse) and the style from the three toggle buttons. Otherwise the
        /// selection's size and style are kept.
        /// </summary>
        private void ComboBoxFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.locked)
            {
                Font font;
                if (this.textEditor.SelectionFont == null)
                {
                    int fontSize;
                    if (!int.TryParse(this.comboBoxFontSize.Text, out fontSize)) fontSize = 8;
                    FontStyle fontStyle = System.Drawing.FontStyle.Regular;
                    if (this.buttonBold.IsChecked == true) fontStyle |= System.Drawing.FontStyle.Bold;
                    if (this.buttonItalic.IsChecked == true) fontStyle |= System.Drawing.FontStyle.Italic;
                    if (this.buttonUnderline.IsChecked == true) fontStyle |= System.Drawing.FontStyle.Underline;

                    font = new Font(this.comboBoxFont.SelectedFont, (float)fontSize, fontStyle);
                }
                else
                {
                    font = new Font(this.comboBoxFont.SelectedFont, this.textEditor.SelectionFont.Size, this.textEditor.SelectionFont.Style);
                }
                this.textEditor.SelectionFont = font;
                // Re-syncs the toolbar with the font the editor actually applied.
                RefreshParam();
            }
        }

        /// <summary>
        /// Resizes the current selection, either from a picked list item or from typed text.
        /// </summary>
        private void ComboBoxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (locked) return;

            // A picked item is an int because ItemsSource is an int array; otherwise the combo's
            // text is parsed.
            if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is int)
            {
                this.textEditor.SetSelectionSize((int)e.AddedItems[0]);
            }
            else if (!string.IsNullOrEmpty(this.comboBoxFontSize.Text))
            {
                // Text that does not parse, such as "12a", throws inside this block; the exception
                // is swallowed and the size stays unchanged.
                try
                {
                    int fontSize = int.Parse(this.comboBoxFontSize.Text);
                    this.textEditor.SetSelectionSize(fontSize);
                }
                catch { }
            }
        }

        /// <summary>
        /// Bold comes from the button's new state, while italic and underline come from the
        /// control's current Font. The resulting font replaces the whole control's Font, not just
        /// the selection, and the user's selection is saved and restored around the change.
        /// </summary>
        private void ButtonBold_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (locked) return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if (this.buttonBold.IsChecked == true) fontStyle |= System.Drawing.FontStyle.Bold;
            if (this.textEditor.Font.Italic) fontStyle |= System.Drawing.FontStyle.Italic;
            if (this.textEditor.Font.Underline) fontStyle |= System.Drawing.FontStyle.Underline;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();

            this.textEditor.Font = new Font(this.textEditor.Font.Name, this.textEditor.Font.Size, fontStyle);

            // Restoring the selection raises SelectionChanged, which re-syncs the toolbar.
            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Same pattern as ButtonBold_Click, but the italic flag comes from the button and the
        /// other flags from the control's Font.
        /// </summary>
        private void ButtonItalic_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (locked) return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if (this.textEditor.Font.Bold) fontStyle |= System.Drawing.FontStyle.Bold;
            if (this.buttonItalic.IsChecked == true) fontStyle |= System.Drawing.FontStyle.Italic;
            if (this.textEditor.Font.Underline) fontStyle |= System.Drawing.FontStyle.Underline;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();

            this.textEditor.Font = new Font(this.textEditor.Font.Name, this.textEditor.Font.Size, fontStyle);

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Same pattern as ButtonBold_Click, but the underline flag comes from the button and the
        /// other flags from the control's Font.
        /// </summary>
        private void ButtonUnderline_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (locked) return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if (this.textEditor.Font.Bold) fontStyle |= System.Drawing.FontStyle.Bold;
            if (this.textEditor.Font.Italic) fontStyle |= System.Drawing.FontStyle.Italic;
            if (this.buttonUnderline.IsChecked == true) fontStyle |= System.Drawing.FontStyle.Underline;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();

            this.textEditor.Font = new Font(this.textEditor.Font.Name, this.textEditor.Font.Size, fontStyle);

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Checks only the Left button so that exactly one alignment shows as active. Left
        /// alignment is then applied to all of the text through SelectAll, and the user's selection
        /// is restored.
        /// </summary>
        private void ButtonHorLeft_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (locked) return;

            this.buttonHorLeft.IsChecked = true;
            this.buttonHorCenter.IsChecked = false;
            this.buttonHorRight.IsChecked = false;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            // Alignment is set through a full selection so the text carries one alignment, which
            // ButtonInsert_Click later reads from any selection.
            this.textEditor.SelectAll();
            this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Left;

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Same as ButtonHorLeft_Click, but for center alignment.
        /// </summary>
        private void ButtonHorCenter_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (locked) return;

            this.buttonHorLeft.IsChecked = false;
            this.buttonHorCenter.IsChecked = true;
            this.buttonHorRight.IsChecked = false;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Center;

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Same as ButtonHorLeft_Click, but for right alignment.
        /// </summary>
        private void ButtonHorRight_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (locked) return;

            this.buttonHorLeft.IsChecked = false;
            this.buttonHorCenter.IsChecked = false;
            this.buttonHorRight.IsChecked = true;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;

            this.textEditor.SelectAll();
            this.textEditor.SelectionAlignment = StiRtfSelectionAlign.Right;

            this.textEditor.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Applies the picked color to all of the text and then restores the user's selection. The
        /// lock stops RefreshParam's own color updates from re-entering here.
        /// </summary>
        private void ButtonColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (locked) return;

            int selectionStart = this.textEditor.SelectionStart;
            int selectionLength = this.textEditor.SelectionLength;
            this.textEditor.SelectAll();
            this.textEditor.SelectionColor = this.buttonColor.SelectedColor.ToGdiColor();
            this.textEditor.Select(selectionStart, selectionLength);
        }
        #endregion
    }
}
