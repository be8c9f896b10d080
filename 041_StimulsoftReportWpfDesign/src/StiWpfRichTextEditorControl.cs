/*
 * Edits rich text in a WinForms rich text box hosted inside a WPF control. A toolbar offers file
 * open and save, font, size, color, bold, italic, underline, sub- and superscript, bullets,
 * alignment, undo and redo, and a dictionary tree inserts report expressions. The editor is
 * created only when the control first loads, so the Text setter buffers values in text or textRtf
 * until OnLoaded applies them. Toolbar handlers change the current selection and then call
 * RefreshParam, which copies the selection's formatting back into the toolbar. RefreshParam sets
 * the locked flag while it works, so the change events it raises are not written back to the
 * editor.
 */
using static Stimulsoft.Controls.Wpf.Extensions;
namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiWpfRichTextEditorControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiWpfRichTextEditorControl : System.Windows.Controls.UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes the XAML layout first. In the designer it stops there, so images, localized
        /// tooltips and the Loaded subscription are skipped.
        /// </summary>
        public StiWpfRichTextEditorControl()
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            DoScaling();
            Localize();
            // The editor is not built here; OnLoaded creates it, so Text and the toolbar handlers
            // behave differently before and after the first Loaded event.
            this.Loaded += OnLoaded;
        }

        #endregion

        #region Fields
        /// <summary>
        /// Stays null until OnLoaded runs, and the Text property branches on this. The toolbar
        /// handlers and RefreshParam use it without a null check, so they rely on OnLoaded having
        /// run.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiGdiRichTextBox rtbCodeEditor = null;
        /// <summary>
        /// True only while RefreshParam copies selection formatting into the toolbar. Handlers that
        /// check it skip writing to the editor, so a toolbar value set by that copy is not applied
        /// back to the selection.
        /// </summary>
        private bool locked = false;

        private Stimulsoft.Report.StiReport report;
        /// <summary>
        /// A non-null report fills the dictionary tree from it and hooks the tree's double-click to
        /// insert expressions. Null hides the dictionary panel instead.
        /// </summary>
        public Stimulsoft.Report.StiReport Report
        {
            get
            {
                return this.report;
            }
            set
            {
                this.report = value;
                if (this.report != null)
                {
                    this.dictionaryControl.Build(this.report);
                    this.dictionaryControl.tvData.MouseDoubleClick += tvData_MouseDoubleClick;
                }
                else
                {
                    this.dictionaryControl.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Holds plain text assigned before the editor exists; OnLoaded applies it only when
        /// textRtf is null.
        /// </summary>
        private string text;
        /// <summary>
        /// Holds RTF assigned before the editor exists; OnLoaded applies it ahead of text when both
        /// are set.
        /// </summary>
        private string textRtf;
        /// <summary>
        /// Gets or sets a expression in text format.
        /// </summary>
        public string Text
        {
            get
            {
                // This getter returns RTF once the editor exists, even when the value was set as
                // plain text. Before that it returns the buffered value.
                if (this.rtbCodeEditor == null)
                    return this.textRtf ?? this.text;
                return rtbCodeEditor.Rtf;
            }
            set
            {
                try
                {
                    // A value is treated as RTF if "rtf1" appears anywhere in it,
                    // case-insensitively, not only at the start. "{\rtf1\ansi ...}" goes to the
                    // Rtf property, while "Hello" goes to Text. A null value throws at TrimStart,
                    // the empty catch swallows it, and the current content is left unchanged.
                    if (value.TrimStart().ToLowerInvariant().IndexOf("rtf1") != -1)
                    {
                        if (this.rtbCodeEditor == null)
                            this.textRtf = value;
                        else
                        {
                            this.rtbCodeEditor.Rtf = value;
                            // Syncs the toolbar with the formatting of the new content at the
                            // caret.
                            RefreshParam();
                        }
                    }
                    else
                    {
                        if (this.rtbCodeEditor == null)
                            this.text = value;
                        else
                        {
                            this.rtbCodeEditor.Text = value;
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

        #region Methods.Events

        [System.Security.SecuritySafeCritical]
        void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // WPF can raise Loaded again when the control is re-added to a visual tree.
            // Unsubscribing ensures only one editor and host are ever created.
            this.Loaded -= OnLoaded;

            #region Code
            // HideSelection is false, so the selection stays visible while the user works with
            // toolbar buttons that take focus.
            this.rtbCodeEditor = new Stimulsoft.Controls.Wpf.ControlsV3.StiGdiRichTextBox()
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                HideSelection = false,
                SelectionAlignment = Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign.Left
            };
            // Keeps the toolbar in step with the caret: each selection move re-reads its
            // formatting through RefreshParam.
            this.rtbCodeEditor.SelectionChanged += RtbCodeEditor_SelectionChanged;
            var host = new System.Windows.Forms.Integration.WindowsFormsHost()
            {
                Margin = new System.Windows.Thickness(4, 0, 4, 4),
                MinWidth = 150,
                MinHeight = 150,
                Child = this.rtbCodeEditor
            };
            // The host goes into row 2 of rootGrid, below the toolbar rows declared in XAML.
            System.Windows.Controls.Grid.SetRow(host, 2);
            this.rootGrid.Children.Add(host);

            try
            {
                // Applies whatever Text buffered before loading, preferring RTF. If parsing
                // throws, the empty catch leaves the editor blank and no error is shown.
                if (this.textRtf != null)
                {
                    this.rtbCodeEditor.Rtf = this.textRtf;
                    RefreshParam();
                }
                else if (this.text != null)
                {
                    this.rtbCodeEditor.Text = this.text;
                    RefreshParam();
                }
            }
            catch
            {
            }
            this.rtbCodeEditor.Focus();
            #endregion
        }

        private void RtbCodeEditor_SelectionChanged(object sender, System.EventArgs e)
        {
            RefreshParam();
        }

        /// <summary>
        /// Converts the selected tree item into expression text in Expression mode. The result is
        /// wrapped in braces and replaces the current selection, or is inserted at the caret. If
        /// the call returned "Customers.Name", the editor would receive "{Customers.Name}". A null
        /// result inserts nothing, and the Insert popup closes in both cases.
        /// </summary>
        private void tvData_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var selectedItem = (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.dictionaryControl.tvData.SelectedItem;
            var selectedText = StiWpfCodeEditor.GetTextFromDictionaryTree(this.report, selectedItem, StiCodeEditorMode.Expression);
            if (selectedText != null)
            {
                this.rtbCodeEditor.SelectedText = "{" + selectedText + "}";
            }
            this.tbInsert.ClosePopup();
        }
        private void tbOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            #region Code
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Filter = Stimulsoft.Base.Localization.StiLocalization.Get("FileFilters", "RtfFiles");
                openFileDialog.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Open");
                openFileDialog.RestoreDirectory = true;

                // A cancelled dialog or a blank file name leaves the editor untouched.
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(openFileDialog.FileName))
                {
                    LoadFile(openFileDialog.FileName);
                }
            }
            #endregion
        }

        private void tbSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            #region Code
            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                saveFileDialog.Filter = Stimulsoft.Base.Localization.StiLocalization.Get("FileFilters", "RtfFiles");
                saveFileDialog.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Save");
                saveFileDialog.RestoreDirectory = true;
                // A name typed without an extension gets ".rtf" appended by the dialog.
                saveFileDialog.DefaultExt = "rtf";

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(saveFileDialog.FileName))
                {
                    SaveFile(saveFileDialog.FileName);
                }
            }
            #endregion
        }

        /// <summary>
        /// Changes the font family of the selection. When SelectionFont is null, size and style
        /// come from the toolbar instead. The size is the size box text if it parses as an integer,
        /// otherwise 8 ("10.5" gives 8). The style is built from the Bold, Italic and Underline
        /// toggles. Otherwise the selection's own size and style are kept and only the family
        /// changes.
        /// </summary>
        private void fbFont_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!this.locked)
            {
                System.Drawing.Font font;

                if (this.rtbCodeEditor.SelectionFont == null)
                {
                    if (!int.TryParse(this.cbFontSize.Text, out int size))
                        size = 8;

                    var style = System.Drawing.FontStyle.Regular;
                    if (this.tbBold.IsChecked == true) style |= System.Drawing.FontStyle.Bold;
                    if (this.tbItalic.IsChecked == true) style |= System.Drawing.FontStyle.Italic;
                    if (this.tbUnderline.IsChecked == true) style |= System.Drawing.FontStyle.Underline;

                    // Applying one font here gives the whole selection the same family, size and
                    // style.
                    font = new System.Drawing.Font(this.fbFont.SelectedFont, size, style);
                }
                else
                {
                    font = new System.Drawing.Font(this.fbFont.SelectedFont, this.rtbCodeEditor.SelectionFont.Size, this.rtbCodeEditor.SelectionFont.Style);
                }

                this.rtbCodeEditor.SelectionFont = font;
                RefreshParam();
            }
        }

        /// <summary>
        /// Sets the selection's size. It takes the newly chosen ComboBoxItem's content when there
        /// is one, and the box's text otherwise. Unlike the other format handlers, it does not call
        /// RefreshParam afterwards.
        /// </summary>
        private void cbFontSize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!this.locked)
            {
                object ss;
                if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is System.Windows.Controls.ComboBoxItem)
                    ss = ((System.Windows.Controls.ComboBoxItem)e.AddedItems[0]).Content;
                else ss = this.cbFontSize.Text;

                if (ss != null && ss != System.Windows.DependencyProperty.UnsetValue)
                {
                    try
                    {
                        // int.Parse accepts whole numbers only. "10.5" or non-string content
                        // throws, the empty catch swallows it, and the size is left unchanged.
                        double size = int.Parse((string)ss);
                        rtbCodeEditor.SetSelectionSize((int)size);
                    }
                    catch { }
                }
            }
        }
        private void tbColor_SelectedColorChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked)
            {
                // ToNetColor, from the statically imported Extensions, converts the WPF color to
                // the System.Drawing color the editor uses.
                this.rtbCodeEditor.SelectionColor = tbColor.SelectedColor.ToNetColor();
                RefreshParam();
            }
        }

        /// <summary>
        /// WPF toggles IsChecked before raising Click, so the new checked state is the state to
        /// apply.
        /// </summary>
        private void tbBold_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            rtbCodeEditor.SetSelectionBold(this.tbBold.IsChecked == true);
        }

        private void tbItalic_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked) rtbCodeEditor.SetSelectionItalic(this.tbItalic.IsChecked == true);
        }

        private void tbUnderline_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked) rtbCodeEditor.SetSelectionUnderlined(this.tbUnderline.IsChecked == true);
        }

        private void tbSubscript_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked)
            {
                // Subscript and superscript share one character offset: subscript sets -4 and
                // superscript +4. Switching superscript on while subscript is active overwrites -4
                // with 4, and RefreshParam then unchecks the subscript toggle because it reads
                // both from the offset's sign.
                this.rtbCodeEditor.SelectionCharOffset = this.tbSubscript.IsChecked == true ? -4 : 0;
                RefreshParam();
            }
        }

        private void tbSuperscript_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.rtbCodeEditor.SelectionCharOffset = this.tbSuperscript.IsChecked == true ? 4 : 0;
                RefreshParam();
            }
        }

        private void tbBullets_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked)
            {
                // The button switches bullets of the selection on or off, and RefreshParam does
                // not update its state.
                this.rtbCodeEditor.SelectionBullet = !this.rtbCodeEditor.SelectionBullet;
                RefreshParam();
            }
        }

        /// <summary>
        /// The four alignment handlers set one alignment each. RefreshParam then checks only the
        /// matching toggle, so the four buttons act as a single choice.
        /// </summary>
        private void tbLeft_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.rtbCodeEditor.SelectionAlignment = Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign.Left;
                RefreshParam();
            }
        }

        private void tbCenter_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.rtbCodeEditor.SelectionAlignment = Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign.Center;
                RefreshParam();
            }
        }

        private void tbRight_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.rtbCodeEditor.SelectionAlignment = Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign.Right;
                RefreshParam();
            }
        }

        private void tbJustify_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.locked)
            {
                this.rtbCodeEditor.SelectionAlignment = Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign.Justify;
                RefreshParam();
            }
        }

        private void tbUndo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Undo and Redo do not refresh the toolbar themselves. Their enabled states change
            // only when RefreshParam next runs, for example after the selection changes.
            this.rtbCodeEditor.Undo();
        }

        private void tbRedo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.rtbCodeEditor.Redo();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reads every tooltip and label once from StiLocalization by category and key. It runs
        /// only in the constructor, so text already set does not follow later language changes.
        /// </summary>
        private void Localize()
        {
            this.tbOpen.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Open"));
            this.textBlockOpen.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Open");

            this.tbSave.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Save"));
            this.textBlockSave.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Save");

            this.tbBold.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "FontBold"));
            this.tbItalic.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "FontItalic"));
            this.tbUnderline.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "FontUnderline"));
            this.tbSubscript.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "FontSubscript"));
            this.tbSuperscript.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "FontSuperscript"));

            this.tbUndo.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditUndo"));
            this.tbRedo.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditRedo"));
            this.tbLeft.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Toolbars", "AlignLeft"));
            this.tbCenter.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Toolbars", "AlignCenter"));
            this.tbRight.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Toolbars", "AlignRight"));
            this.tbJustify.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Toolbars", "AlignWidth"));
            this.tbBullets.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormRichTextEditor", "Bullets"));

            this.tbInsert.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Insert"));
            this.tbColor.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Color"));
            this.fbFont.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "FontName"));
            this.cbFontSize.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "FontSize"));
        }

        /// <summary>
        /// Loads the toolbar images. Open and Save pass theirs through InitImage into existing
        /// image elements; the other buttons get a new image as Content, and Insert gets one as
        /// Header.
        /// </summary>
        private void DoScaling()
        {
            #region Images
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.OpenFile(), this.imageOpen);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.SaveFile(), this.imageSave);

            this.tbUndo.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.Undo());
            this.tbRedo.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.Redo());

            this.tbInsert.Header = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Function());

            this.tbBold.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.FontStyleBold());
            this.tbItalic.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.FontStyleItalic());
            this.tbUnderline.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.FontStyleUnderline());
            this.tbSubscript.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.FontSubscript());
            this.tbSuperscript.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.FontSuperscript());

            this.tbColor.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.FontColor());

            this.tbLeft.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.AlignLeft());
            this.tbCenter.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.AlignCenter());
            this.tbRight.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.AlignRight());
            this.tbJustify.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.AlignJustify());
            this.tbBullets.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Editor.Bullets());
            #endregion
        }

        /// <summary>
        /// Errors from reading the file are shown to the user through StiExceptionProvider and are
        /// not rethrown.
        /// </summary>
        private void LoadFile(string fileName)
        {
            try
            {
                this.rtbCodeEditor.LoadFile(fileName);
            }
            catch (System.Exception e)
            {
                Stimulsoft.Base.StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Errors from writing the file are shown through StiExceptionProvider and are not
        /// rethrown.
        /// </summary>
        private void SaveFile(string fileName)
        {
            try
            {
                this.rtbCodeEditor.SaveFile(fileName);
            }
            catch (System.Exception e)
            {
                Stimulsoft.Base.StiExceptionProvider.Show(e);
            }
        }

        private void RefreshParam()
        {
            // Setting toggles, the font box, the size text and the color below can raise their
            // change handlers. While locked is true, the handlers that check it do nothing, so
            // copying the state does not reformat the selection.
            this.locked = true;

            // SelectionFont can be null, and then the font, size and style controls keep their
            // previous values.
            if (this.rtbCodeEditor.SelectionFont != null)
            {
                this.tbBold.IsChecked = this.rtbCodeEditor.SelectionFont.Bold;
                this.tbItalic.IsChecked = this.rtbCodeEditor.SelectionFont.Italic;
                this.tbUnderline.IsChecked = this.rtbCodeEditor.SelectionFont.Underline;
                this.fbFont.Text = this.rtbCodeEditor.SelectionFont.FontFamily.Name;
                // The size is truncated for display, so a 10.5-point selection shows "10".
                this.cbFontSize.Text = ((int)this.rtbCodeEditor.SelectionFont.Size).ToString();
                this.fbFont.SelectedFont = this.rtbCodeEditor.SelectionFont.Name;
            }

            this.tbSubscript.IsChecked = this.rtbCodeEditor.SelectionCharOffset < 0;
            this.tbSuperscript.IsChecked = this.rtbCodeEditor.SelectionCharOffset > 0;

            // ToWpfColor converts the editor's System.Drawing color back for the color button.
            this.tbColor.SelectedColor = this.rtbCodeEditor.SelectionColor.ToWpfColor();

            this.tbLeft.IsChecked = this.rtbCodeEditor.SelectionAlignment == Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign.Left;
            this.tbCenter.IsChecked = this.rtbCodeEditor.SelectionAlignment == Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign.Center;
            this.tbRight.IsChecked = this.rtbCodeEditor.SelectionAlignment == Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign.Right;
            this.tbJustify.IsChecked = this.rtbCodeEditor.SelectionAlignment == Stimulsoft.Controls.Wpf.ControlsV3.StiRtfSelectionAlign.Justify;

            // Undo and Redo are enabled only when the editor reports something to undo or redo.
            this.tbUndo.IsEnabled = this.rtbCodeEditor.CanUndo;
            this.tbRedo.IsEnabled = this.rtbCodeEditor.CanRedo;

            this.locked = false;
        }
        #endregion
    }
}
