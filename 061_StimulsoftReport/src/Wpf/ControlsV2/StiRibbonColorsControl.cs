/*
 * Builds the body of a colour-picking popup and routes whichever colour the user picks to the
 * IStiColorButton passed to the constructor. The constructor loads the XAML elements, sets the
 * more-colors image and the localized label texts, then paints every swatch button from the first
 * cached ribbon theme and subscribes the click handlers. Each swatch click reads the colour back
 * from that button's own Background brush, so the theme colours are stored only in the buttons
 * themselves. The transparent button sends Colors.Transparent, and the more-colors path closes the
 * popup and opens a modal picker dialog. Every chosen colour leaves through
 * colorButton.SetNewColor.
 */
using System.Linq;
using StiRibbonTheme = Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonTheme;
using StiRibbonThemeCache = Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonThemeCache;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public partial class StiRibbonColorsControl
    {
        #region Fields
        /// <summary>
        /// Target of every chosen colour and owner of the popup closed in InvokeMoreColors. It is
        /// set once in the constructor and read by every handler without a null check, so the
        /// constructor argument must not be null.
        /// </summary>
        private IStiColorButton colorButton;

        /// <summary>
        /// Theme list taken from StiRibbonThemeCache in InitTheme. Only element 0 is read in this
        /// class, and it is applied once, at construction.
        /// </summary>
        private System.Collections.Generic.List<StiRibbonTheme> themes;
        #endregion

        #region Methods
        /// <summary>
        /// Reads each label's text from the localization table under the Gui category and strips
        /// every '&amp;', so a value such as "No &amp;Fill" shows as "No Fill". It can be called
        /// again after construction to refresh the texts, because it only overwrites the four Text
        /// properties.
        /// </summary>
        public void Localize()
        {
            this.labelThemeColors.Text = Base.Localization.StiLocalization.Get("Gui", "colorpicker_themecolorslabel").Replace("&", string.Empty);
            this.labelStandardColors.Text = Base.Localization.StiLocalization.Get("Gui", "colorpicker_standardcolorslabel").Replace("&", string.Empty);
            this.labelNoFill.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Gui", "colorpicker_nofill").Replace("&", "");
            this.labelMoreColors.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Gui", "colorpicker_morecolors").Replace("&", "");
        }

        /// <summary>
        /// Loads the more-colors icon into imageMoreColors through StiReportWpfImages. The
        /// constructor calls it right after InitializeComponent, because the image element must
        /// already exist.
        /// </summary>
        private void DoScale()
        {
            Stimulsoft.Report.Wpf.Images.StiReportWpfImages.InitImage(this.imageMoreColors, Stimulsoft.Report.Wpf.Images.StiReportWpfImages.ColorButton.MoreColors(), false);
        }

        /// <summary>
        /// Copies the theme's colours into the 70 swatch buttons: a header row of 10, ten columns
        /// of 5, and a footer row of 10. HeaderColors and FooterColors need at least 10 entries,
        /// and each ColumnNColors array needs at least 5, or indexing throws. ButtonColor_Click
        /// later casts these Backgrounds to SolidColorBrush, so ToWpfBrush must yield one or a
        /// click will throw InvalidCastException.
        /// </summary>
        private void AppleTheme(StiRibbonTheme theme)
        {
            // Header array index k goes to buttonHeaderColor(k+1), so HeaderColors[0] paints
            // buttonHeaderColor1 and HeaderColors[9] paints buttonHeaderColor10.
            this.buttonHeaderColor1.Background = theme.HeaderColors[0].ToWpfBrush();
            this.buttonHeaderColor2.Background = theme.HeaderColors[1].ToWpfBrush();
            this.buttonHeaderColor3.Background = theme.HeaderColors[2].ToWpfBrush();
            this.buttonHeaderColor4.Background = theme.HeaderColors[3].ToWpfBrush();
            this.buttonHeaderColor5.Background = theme.HeaderColors[4].ToWpfBrush();
            this.buttonHeaderColor6.Background = theme.HeaderColors[5].ToWpfBrush();
            this.buttonHeaderColor7.Background = theme.HeaderColors[6].ToWpfBrush();
            this.buttonHeaderColor8.Background = theme.HeaderColors[7].ToWpfBrush();
            this.buttonHeaderColor9.Background = theme.HeaderColors[8].ToWpfBrush();
            this.buttonHeaderColor10.Background = theme.HeaderColors[9].ToWpfBrush();

            // Each column array maps index k to the button numbered k+1 in that column, for
            // example Column3Colors[4] paints buttonColumn3Color5. The column number in the button
            // name always matches the ColumnN array.
            this.buttonColumn1Color1.Background = theme.Column1Colors[0].ToWpfBrush();
            this.buttonColumn1Color2.Background = theme.Column1Colors[1].ToWpfBrush();
            this.buttonColumn1Color3.Background = theme.Column1Colors[2].ToWpfBrush();
            this.buttonColumn1Color4.Background = theme.Column1Colors[3].ToWpfBrush();
            this.buttonColumn1Color5.Background = theme.Column1Colors[4].ToWpfBrush();

            this.buttonColumn2Color1.Background = theme.Column2Colors[0].ToWpfBrush();
            this.buttonColumn2Color2.Background = theme.Column2Colors[1].ToWpfBrush();
            this.buttonColumn2Color3.Background = theme.Column2Colors[2].ToWpfBrush();
            this.buttonColumn2Color4.Background = theme.Column2Colors[3].ToWpfBrush();
            this.buttonColumn2Color5.Background = theme.Column2Colors[4].ToWpfBrush();

            this.buttonColumn3Color1.Background = theme.Column3Colors[0].ToWpfBrush();
            this.buttonColumn3Color2.Background = theme.Column3Colors[1].ToWpfBrush();
            this.buttonColumn3Color3.Background = theme.Column3Colors[2].ToWpfBrush();
            this.buttonColumn3Color4.Background = theme.Column3Colors[3].ToWpfBrush();
            this.buttonColumn3Color5.Background = theme.Column3Colors[4].ToWpfBrush();

            this.buttonColumn4Color1.Background = theme.Column4Colors[0].ToWpfBrush();
            this.buttonColumn4Color2.Background = theme.Column4Colors[1].ToWpfBrush();
            this.buttonColumn4Color3.Background = theme.Column4Colors[2].ToWpfBrush();
            this.buttonColumn4Color4.Background = theme.Column4Colors[3].ToWpfBrush();
            this.buttonColumn4Color5.Background = theme.Column4Colors[4].ToWpfBrush();

            this.buttonColumn5Color1.Background = theme.Column5Colors[0].ToWpfBrush();
            this.buttonColumn5Color2.Background = theme.Column5Colors[1].ToWpfBrush();
            this.buttonColumn5Color3.Background = theme.Column5Colors[2].ToWpfBrush();
            this.buttonColumn5Color4.Background = theme.Column5Colors[3].ToWpfBrush();
            this.buttonColumn5Color5.Background = theme.Column5Colors[4].ToWpfBrush();

            this.buttonColumn6Color1.Background = theme.Column6Colors[0].ToWpfBrush();
            this.buttonColumn6Color2.Background = theme.Column6Colors[1].ToWpfBrush();
            this.buttonColumn6Color3.Background = theme.Column6Colors[2].ToWpfBrush();
            this.buttonColumn6Color4.Background = theme.Column6Colors[3].ToWpfBrush();
            this.buttonColumn6Color5.Background = theme.Column6Colors[4].ToWpfBrush();

            this.buttonColumn7Color1.Background = theme.Column7Colors[0].ToWpfBrush();
            this.buttonColumn7Color2.Background = theme.Column7Colors[1].ToWpfBrush();
            this.buttonColumn7Color3.Background = theme.Column7Colors[2].ToWpfBrush();
            this.buttonColumn7Color4.Background = theme.Column7Colors[3].ToWpfBrush();
            this.buttonColumn7Color5.Background = theme.Column7Colors[4].ToWpfBrush();

            this.buttonColumn8Color1.Background = theme.Column8Colors[0].ToWpfBrush();
            this.buttonColumn8Color2.Background = theme.Column8Colors[1].ToWpfBrush();
            this.buttonColumn8Color3.Background = theme.Column8Colors[2].ToWpfBrush();
            this.buttonColumn8Color4.Background = theme.Column8Colors[3].ToWpfBrush();
            this.buttonColumn8Color5.Background = theme.Column8Colors[4].ToWpfBrush();

            this.buttonColumn9Color1.Background = theme.Column9Colors[0].ToWpfBrush();
            this.buttonColumn9Color2.Background = theme.Column9Colors[1].ToWpfBrush();
            this.buttonColumn9Color3.Background = theme.Column9Colors[2].ToWpfBrush();
            this.buttonColumn9Color4.Background = theme.Column9Colors[3].ToWpfBrush();
            this.buttonColumn9Color5.Background = theme.Column9Colors[4].ToWpfBrush();

            this.buttonColumn10Color1.Background = theme.Column10Colors[0].ToWpfBrush();
            this.buttonColumn10Color2.Background = theme.Column10Colors[1].ToWpfBrush();
            this.buttonColumn10Color3.Background = theme.Column10Colors[2].ToWpfBrush();
            this.buttonColumn10Color4.Background = theme.Column10Colors[3].ToWpfBrush();
            this.buttonColumn10Color5.Background = theme.Column10Colors[4].ToWpfBrush();

            // The footer row follows the same index-plus-one mapping as the header row, using
            // FooterColors[0] through FooterColors[9].
            this.buttonFooterColor1.Background = theme.FooterColors[0].ToWpfBrush();
            this.buttonFooterColor2.Background = theme.FooterColors[1].ToWpfBrush();
            this.buttonFooterColor3.Background = theme.FooterColors[2].ToWpfBrush();
            this.buttonFooterColor4.Background = theme.FooterColors[3].ToWpfBrush();
            this.buttonFooterColor5.Background = theme.FooterColors[4].ToWpfBrush();
            this.buttonFooterColor6.Background = theme.FooterColors[5].ToWpfBrush();
            this.buttonFooterColor7.Background = theme.FooterColors[6].ToWpfBrush();
            this.buttonFooterColor8.Background = theme.FooterColors[7].ToWpfBrush();
            this.buttonFooterColor9.Background = theme.FooterColors[8].ToWpfBrush();
            this.buttonFooterColor10.Background = theme.FooterColors[9].ToWpfBrush();
        }

        /// <summary>
        /// Takes the cached theme list, applies element 0, and then subscribes the click handlers.
        /// An empty list makes themes[0] throw before any handler is attached. Calling this a
        /// second time adds a second subscription to every button, so each click would then call
        /// SetNewColor twice.
        /// </summary>
        private void InitTheme()
        {
            this.themes = StiRibbonThemeCache.Get();
            AppleTheme(this.themes[0]);

            // All 70 swatches share one handler. It tells them apart only by the sender's
            // Background, so changing a button's colour after this point changes the colour that
            // button sends.
            this.buttonHeaderColor1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonHeaderColor2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonHeaderColor3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonHeaderColor4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonHeaderColor5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonHeaderColor6.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonHeaderColor7.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonHeaderColor8.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonHeaderColor9.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonHeaderColor10.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn1Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn1Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn1Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn1Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn1Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn2Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn2Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn2Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn2Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn2Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn3Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn3Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn3Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn3Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn3Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn4Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn4Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn4Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn4Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn4Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn5Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn5Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn5Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn5Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn5Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn6Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn6Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn6Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn6Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn6Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn7Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn7Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn7Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn7Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn7Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn8Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn8Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn8Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn8Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn8Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn9Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn9Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn9Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn9Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn9Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonColumn10Color1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn10Color2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn10Color3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn10Color4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonColumn10Color5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            this.buttonFooterColor1.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonFooterColor2.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonFooterColor3.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonFooterColor4.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonFooterColor5.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonFooterColor6.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonFooterColor7.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonFooterColor8.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonFooterColor9.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);
            this.buttonFooterColor10.Click += new System.Windows.RoutedEventHandler(this.ButtonColor_Click);

            // The transparent and more-colors buttons have their own handlers, because their
            // Background is not the colour they produce.
            this.buttonTransparent.Click += new System.Windows.RoutedEventHandler(this.ButtonTransparent_Click);
            this.buttonMoreColors.Click += new System.Windows.RoutedEventHandler(this.ButtonMoreColors_Click);
        }

        /// <summary>
        /// Collapses both the button and its separator. Collapsed elements take no layout space, so
        /// no gap or stray separator is left in the popup.
        /// </summary>
        internal void HideTransparentButton()
        {
            this.separatorTransparent.Visibility = System.Windows.Visibility.Collapsed;
            this.buttonTransparent.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Hides the more-colors entry in the same way, separator included. The entry stays wired,
        /// so InvokeMoreColors can still be called directly.
        /// </summary>
        internal void HideMoreColors()
        {
            this.separatorMoreColors.Visibility = System.Windows.Visibility.Collapsed;
            this.buttonMoreColors.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Closes the popup, then opens a modal StiColorPickerWindow owned by the active
        /// application window when one can be found. The colour is applied only when the dialog
        /// returns true. A cancelled or closed dialog leaves the current colour unchanged.
        /// </summary>
        internal void InvokeMoreColors()
        {
            // The popup is closed before the modal dialog opens, so it is already gone whichever
            // way the dialog ends.
            this.colorButton.ClosePopup();
            
            // A new picker window is created for each call, so no selection carries over from an
            // earlier dialog.
            var colorPickerWindow = new StiColorPickerWindow();
            // Application.Current is null when no WPF Application object exists, for example when
            // the control is hosted inside another UI framework. In that case the dialog is shown
            // without an owner.
            if (System.Windows.Application.Current != null && System.Windows.Application.Current.Windows != null)
            {
                // Reverse starts the search at the end of the Windows collection, so if more than
                // one window reports IsActive, the later one wins. FirstOrDefault returns null
                // when none is active, and the Owner is then left unset.
                var window = System.Windows.Application.Current.Windows.Cast<System.Windows.Window>().Reverse().Where(x => x.IsActive).FirstOrDefault();
                if (window != null)
                    colorPickerWindow.Owner = window;
            }

            // ShowDialog returns bool?, and comparing it with true makes both false and null skip
            // the update.
            if (colorPickerWindow.ShowDialog() == true)
                this.colorButton.SetNewColor(colorPickerWindow.SelectedColor);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Sends the clicked swatch's brush colour to colorButton. For example, a button painted
        /// from HeaderColors[2] sends exactly that colour.
        /// </summary>
        private void ButtonColor_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marking the routed event handled stops the Click from bubbling on to ancestor
            // elements.
            e.Handled = true;
            // The direct cast assumes the handler is attached only to Button instances, which
            // holds for every subscription made in InitTheme.
            var button = (System.Windows.Controls.Button)sender;
            var color = ((System.Windows.Media.SolidColorBrush)button.Background).Color;
            this.colorButton.SetNewColor(color);
        }

        /// <summary>
        /// Sends Colors.Transparent, whose value is #00FFFFFF (zero alpha), instead of reading a
        /// brush.
        /// </summary>
        private void ButtonTransparent_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.colorButton.SetNewColor(System.Windows.Media.Colors.Transparent);
        }

        /// <summary>
        /// Marks the click handled and delegates to InvokeMoreColors, which also closes the popup.
        /// </summary>
        private void ButtonMoreColors_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            InvokeMoreColors();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The order matters. InitializeComponent creates the named elements that every later step
        /// touches. colorButton is stored next. DoScale and Localize fill images and texts, and
        /// InitTheme runs last to paint the swatches and attach the handlers that use colorButton.
        /// </summary>
        public StiRibbonColorsControl(IStiColorButton colorButton)
        {
            InitializeComponent();
            this.colorButton = colorButton;
            DoScale();
            Localize();
            InitTheme();
        }
        #endregion
    }
}
