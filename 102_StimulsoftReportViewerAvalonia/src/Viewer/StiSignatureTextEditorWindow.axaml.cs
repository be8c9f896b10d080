/*
 * Provides a dialog for editing the text of a signature element, with a font, size, style and
 * alignment toolbar around a text box. The constructor loads the markup and binds the named
 * controls, fills the font and size lists, then applies theme brushes, toolbar images and
 * localized strings. When the window first opens, the element's current text is copied into the
 * editor. Insert writes only the editor's horizontal alignment back to the element; the edited
 * text stays readable through TextValue after the window closes.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using System;
using Avalonia.Input;
using Avalonia.Interactivity;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    /// <summary>
    /// Dialog window bound to one signature text object, which is supplied at construction.
    /// </summary>
    public class StiSignatureTextEditorWindow : Window
    {
        #region Fields
        /// <summary>
        /// Read when the window opens and given a new HorAlignment on Insert; it is set only by the
        /// constructor.
        /// </summary>
        private IStiSignatureText signtureText;

        /// <summary>
        /// These control fields are filled by InitializeComponent from named elements in the loaded
        /// markup; theming, images and localization all dereference them, so binding must happen
        /// first.
        /// </summary>
        internal ComboBox comboBoxFont;
        internal ComboBox comboBoxFontSize;
        internal global::Avalonia.Controls.Shapes.Rectangle separator1;
        internal ToggleButton buttonBold;
        internal ToggleButton buttonItalic;
        internal ToggleButton buttonUnderline;
        internal global::Avalonia.Controls.Shapes.Rectangle separator2;
        internal global::Avalonia.Controls.Shapes.Rectangle separator3;
        internal ToggleButton buttonHorLeft;
        internal ToggleButton buttonHorCenter;
        internal ToggleButton buttonHorRight;
        internal TextBox textEditor;
        internal Button buttonInsert;
        internal Button buttonCancel;
        #endregion

        #region Properties
        /// <summary>
        /// Reads the editor live, so after closing it still returns what was typed, whether the
        /// user chose Insert or Cancel, because neither path resets the text box.
        /// </summary>
        public string TextValue
        {
            get
            {
                return textEditor.Text;
            }
        }
        #endregion

        #region Methods.Localization
        /// <summary>
        /// Tooltips wrap each localized string in a hint object; the two action buttons get plain
        /// localized text as their content.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormViewer", "GoToPage");

            ToolTip.SetTip(buttonBold, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontBold")));
            ToolTip.SetTip(buttonItalic, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontItalic")));
            ToolTip.SetTip(buttonUnderline, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontUnderline")));
            ToolTip.SetTip(buttonHorLeft, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft")));
            ToolTip.SetTip(buttonHorCenter, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter")));
            ToolTip.SetTip(buttonHorRight, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight")));
            ToolTip.SetTip(comboBoxFont, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontName")));
            ToolTip.SetTip(comboBoxFontSize, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontSize")));

            buttonInsert.Content = StiLocalization.Get("PropertyMain", "Insert");
            // The localized label marks its access key with "&", which is swapped for "_", the
            // access-key marker Avalonia button content recognizes.
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Brushes are read from the current theme once, during construction, so a theme switched
        /// while the window is open is not picked up here.
        /// </summary>
        private void DoTheming()
        {
            Background = StiAvaloniaTheme.Current.WindowBrush;

            separator1.Fill = StiAvaloniaTheme.Current.ToolBarStroke;
            separator2.Fill = StiAvaloniaTheme.Current.ToolBarStroke;
            separator3.Fill = StiAvaloniaTheme.Current.ToolBarStroke;
        }

        /// <summary>
        /// Toolbar toggle buttons show converted images instead of text, which is why the tooltips
        /// set in Localize carry their meaning.
        /// </summary>
        private void InitImage()
        {
            buttonBold.Content = StiReportViewerImages.Editor.FontStyleBold().ToImage();
            buttonItalic.Content = StiReportViewerImages.Editor.FontStyleItalic().ToImage();
            buttonUnderline.Content = StiReportViewerImages.Editor.FontStyleUnderline().ToImage();

            buttonHorLeft.Content = StiReportViewerImages.Layout.ContentAlignLeft().ToImage();
            buttonHorCenter.Content = StiReportViewerImages.Layout.ContentAlignCenter().ToImage();
            buttonHorRight.Content = StiReportViewerImages.Layout.ContentAlignRight().ToImage();
        }

        /// <summary>
        /// Pushes the editor's current formatting into the toolbar so the toggles and combo boxes
        /// reflect it.
        /// </summary>
        private void RefreshParam()
        {
            buttonBold.IsChecked = textEditor.FontWeight == FontWeight.SemiBold;
            buttonItalic.IsChecked = textEditor.FontStyle == FontStyle.Italic;

            comboBoxFont.SelectedItem = textEditor.FontFamily.Name;
            // The size is truncated before matching, so a font size of 10.5 selects the entry
            // "10".
            comboBoxFontSize.SelectedItem = ((int)textEditor.FontSize).ToString();

            buttonHorLeft.IsChecked = textEditor.TextAlignment == TextAlignment.Left;
            buttonHorCenter.IsChecked = textEditor.TextAlignment == TextAlignment.Center;
            buttonHorRight.IsChecked = textEditor.TextAlignment == TextAlignment.Right;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Unsubscribes itself first so only the first Opened event copies the element's text into
        /// the editor; reopening would not overwrite edits.
        /// </summary>
        private void This_Opened(object sender, EventArgs e)
        {
            this.Opened -= this.This_Opened;

            textEditor.Text = this.signtureText.Text;
            // Focus goes to the editor so the user can type immediately without clicking.
            textEditor.Focus();
        }

        /// <summary>
        /// Escape closes like Cancel; marking it handled stops the key from reaching other
        /// handlers.
        /// </summary>
        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Maps the editor's alignment onto the element's alignment enum, then closes.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Only Left, Center and Right are mapped; any other value, such as Justify, falls
            // through and leaves the element's HorAlignment unchanged.
            switch (textEditor.TextAlignment)
            {
                case TextAlignment.Left:
                    signtureText.HorAlignment = StiTextHorAlignment.Left;
                    break;

                case TextAlignment.Center:
                    signtureText.HorAlignment = StiTextHorAlignment.Center;
                    break;

                case TextAlignment.Right:
                    signtureText.HorAlignment = StiTextHorAlignment.Right;
                    break;
            }

            this.Close();
        }

        /// <summary>
        /// Closes without touching the signature object.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Chains to the main constructor with no signature object.
        /// </summary>
        public StiSignatureTextEditorWindow() : this(null)
        {
        }

        public StiSignatureTextEditorWindow(IStiSignatureText signtureText)
        {
            // Must run first because every step below uses the bound controls. Without arguments
            // this call resolves to the private parameterless overload, since C# prefers a
            // candidate that needs no omitted optional parameters.
            this.InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();

            this.signtureText = signtureText;

            // The size list holds ints, not strings.
            comboBoxFontSize.ItemsSource = new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 76 };

            // Fixed list of font family names shown in the font combo box; it is not read from the
            // fonts installed on the machine.
            comboBoxFont.ItemsSource = new string[] {
                "Aharoni",
                "Aldhabi",
                "Andalus",
                "Angsana New",
                "AngsanaUPC",
                "Aparajita",
                "Arabic Typesetting",
                "Arial",
                "Bahnschrift",
                "Batang",
                "BatangChe",
                "Browallia New",
                "Calibri",
                "Cambria",
                "Cambria Math",
                "Candara",
                "Cascadia Code",
                "Comic Sans MS",
                "Consolas",
                "Constantia",
                "Corbel",
                "Cordia New",
                "CordiaUPC",
                "Courier New",
                "DaunPenh",
                "David",
                "Dotum",
                "DotumChe",
                "Ebrima",
                "Estrangelo Edessa",
                "Euphemia",
                "FangSong",
                "Franklin Gothic",
                "FrankRuehl",
                "Gabriola",
                "Gadugi",
                "Gautami",
                "Georgia",
                "Gill Sans MT",
                "Gisha",
                "Gulim",
                "GulimChe",
                "Gungsuh",
                "GungsuhChe",
                "Impact",
                "Ink Free",
                "Iskoola Pota",
                "Javanese Text",
                "Kalinga",
                "Kartika",
                "Khmer UI",
                "Kokila",
                "Lao UI",
                "Latha",
                "Leelawadee",
                "LilyUPC",
                "Lucida Console",
                "Lucida Sans Unicode",
                "Malgun Gothic",
                "Mangal",
                "Marlett",
                "Microsoft Himalaya",
                "Microsoft JhengHei",
                "Microsoft JhengHei UI",
                "Microsoft New Tai Lue",
                "Microsoft PhagsPa",
                "Microsoft Sans Serif",
                "Microsoft Tai Le",
                "Microsoft Uighur",
                "Microsoft YaHei",
                "Microsoft YaHei UI",
                "Microsoft Yi Baiti",
                "Miriam",
                "Miriam Fixed",
                "Mongolian Baiti",
                "MoolBoran",
                "MS Gothic",
                "MS PGothic",
                "MS Mincho",
                "MS PMincho",
                "MS UI Gothic",
                "MV Boli",
                "Myanmar Text",
                "Narkisim",
                "NSimSun",
                "Nyala",
                "OCR-A Extended",
                "Palatino Linotype",
                "Plantagenet Cherokee",
                "Raavi",
                "Rod",
                "Sakkal Majalla",
                "Sanskrit Text",
                "Segoe Print",
                "Segoe Script",
                "Segoe UI",
                "Segoe UI Emoji",
                "Segoe UI Historic",
                "Segoe UI Symbol",
                "Segoe UI Variable",
                "Segoe Fluent Icons",
                "Shonar Bangla",
                "Shruti",
                "SimHei",
                "Simplified Arabic",
                "SimSun",
                "Sitka Banner",
                "Sitka Display",
                "Sitka Heading",
                "Sitka Small",
                "Sitka Subheading",
                "Sitka Text",
                "Sylfaen",
                "Symbol",
                "Tahoma",
                "Times New Roman",
                "Traditional Arabic",
                "Trebuchet MS",
                "Tw Cen MT",
                "Tunga",
                "Urdu Typesetting",
                "Utsaah",
                "Vani",
                "Verdana",
                "Vijaya",
                "Vrinda",
                "Webdings",
                "Wingdings",
                "Yu Gothic",
                "Yu Gothic UI",
                "Yu Mincho"
            };

            // Runs after the item sources are set and the controls are bound, so every field these
            // methods touch is already assigned.
            this.DoTheming();
            this.InitImage();
            this.Localize();

            // The text is copied on Opened rather than here, so it is loaded when the window is
            // shown.
            this.Opened += this.This_Opened;
        }
        #endregion

        #region InitializeComponent (Manual Code)
        /// <summary>
        /// Loads the markup, then resolves each control by name through the window's name scope; if
        /// no scope is found, every control field stays unassigned.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.comboBoxFont = nameScope.Find<ComboBox>("comboBoxFont");
                this.comboBoxFontSize = nameScope.Find<ComboBox>("comboBoxFontSize");
                this.separator1 = nameScope.Find<global::Avalonia.Controls.Shapes.Rectangle>("separator1");
                this.buttonBold = nameScope.Find<ToggleButton>("buttonBold");
                this.buttonItalic = nameScope.Find<ToggleButton>("buttonItalic");
                this.buttonUnderline = nameScope.Find<ToggleButton>("buttonUnderline");
                this.separator2 = nameScope.Find<global::Avalonia.Controls.Shapes.Rectangle>("separator2");
                this.separator3 = nameScope.Find<global::Avalonia.Controls.Shapes.Rectangle>("separator3");
                this.buttonHorLeft = nameScope.Find<ToggleButton>("buttonHorLeft");
                this.buttonHorCenter = nameScope.Find<ToggleButton>("buttonHorCenter");
                this.buttonHorRight = nameScope.Find<ToggleButton>("buttonHorRight");
                this.textEditor = nameScope.Find<TextBox>("textEditor");
                this.buttonInsert = nameScope.Find<Button>("buttonInsert");
                this.buttonCancel = nameScope.Find<Button>("buttonCancel");
            }
        }

        public void InitializeComponent(bool loadXaml = true,
            bool attachDevTools = true)
        {

#pragma warning disable 0612, 0618
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);
#pragma warning restore 0612, 0618
            this.comboBoxFont = this.FindControl<ComboBox>("comboBoxFont");
            this.comboBoxFontSize = this.FindControl<ComboBox>("comboBoxFontSize");
            this.separator1 = this.FindControl<global::Avalonia.Controls.Shapes.Rectangle>("separator1");
            this.buttonBold = this.FindControl<ToggleButton>("buttonBold");
            this.buttonItalic = this.FindControl<ToggleButton>("buttonItalic");
            this.buttonUnderline = this.FindControl<ToggleButton>("buttonUnderline");
            this.separator2 = this.FindControl<global::Avalonia.Controls.Shapes.Rectangle>("separator2");
            this.separator3 = this.FindControl<global::Avalonia.Controls.Shapes.Rectangle>("separator3");
            this.buttonHorLeft = this.FindControl<ToggleButton>("buttonHorLeft");
            this.buttonHorCenter = this.FindControl<ToggleButton>("buttonHorCenter");
            this.buttonHorRight = this.FindControl<ToggleButton>("buttonHorRight");
            this.textEditor = this.FindControl<TextBox>("textEditor");
            this.buttonInsert = this.FindControl<Button>("buttonInsert");
            this.buttonCancel = this.FindControl<Button>("buttonCancel");
        }
        #endregion
    }
}
