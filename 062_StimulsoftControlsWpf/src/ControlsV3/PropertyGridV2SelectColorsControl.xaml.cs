/*
 * Provides the drop-down palette shown by a PropertyGridV2ColorButton, which it receives in its
 * constructor and keeps as its only link to the outside. The constructor builds the XAML elements,
 * localizes the captions, paints the 70 theme swatches and wires them to one shared click handler.
 * A swatch click reads the color back from that swatch's background and hands it to the color
 * button's InvokeSelectedColor. The transparent button hands over Colors.Transparent, and the
 * more-colors button does the same with the result of a modal picker. The expression insert button
 * raises ExpressionButtonClick instead of choosing a color, so outer code can react to it.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    #region Using

    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    #endregion

    /// <summary>
    /// Логика взаимодействия для PropertyGridV2SelectColorsControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class PropertyGridV2SelectColorsControl
    {
        #region Initialize

        /// <summary>
        /// Owning button that receives every chosen color; assigned once in the constructor and
        /// read by the click handlers and InvokeMoreColors without a null check.
        /// </summary>
        private PropertyGridV2ColorButton colorButton;
        /// <summary>
        /// Theme list returned by StiRibbonThemeCache.Get; the constructor paints the swatches from
        /// its first entry.
        /// </summary>
        private List<StiRibbonTheme> themes;

        /// <summary>
        /// Fills the captions from localization tables; it must run after InitializeComponent,
        /// because the named labels and buttons are null before that.
        /// </summary>
        private void Localize()
        {
            // Every ampersand is stripped from the four color-picker captions so none shows as a
            // literal character; the expression header and insert captions are used unchanged.
            this.labelThemeColors.Text = StiLocalization.Get("Gui", "colorpicker_themecolorslabel").Replace("&", string.Empty);
            this.labelStandardColors.Text = StiLocalization.Get("Gui", "colorpicker_standardcolorslabel").Replace("&", string.Empty);
            this.buttonTransparent.Content = StiLocalization.Get("Gui", "colorpicker_nofill").Replace("&", "");
            this.buttonMoreColors.Content = StiLocalization.Get("Gui", "colorpicker_morecolors").Replace("&", "");
            this.labelExpressionHeader.Content = StiLocalization.Get("PropertyMain", "Expression");
            this.buttonEditExpression.Content = StiLocalization.Get("FormRichTextEditor", "Insert");
        }

        /// <summary>
        /// Copies one theme onto the swatch grid: a row of 10 header swatches, 10 columns of 5
        /// swatches each, and a row of 10 footer swatches, 70 in all. HeaderColors and FooterColors
        /// need at least 10 entries and each ColumnNColors at least 5, or indexing throws. The
        /// resulting brushes must be SolidColorBrush, since buttonColor_Click casts Background to
        /// that type to recover the color.
        /// </summary>
        private void AppleTheme(StiRibbonTheme theme)
        {
            //Header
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

            //Column 1
            this.buttonColumn1Color1.Background = theme.Column1Colors[0].ToWpfBrush();
            this.buttonColumn1Color2.Background = theme.Column1Colors[1].ToWpfBrush();
            this.buttonColumn1Color3.Background = theme.Column1Colors[2].ToWpfBrush();
            this.buttonColumn1Color4.Background = theme.Column1Colors[3].ToWpfBrush();
            this.buttonColumn1Color5.Background = theme.Column1Colors[4].ToWpfBrush();

            //Column 2
            this.buttonColumn2Color1.Background = theme.Column2Colors[0].ToWpfBrush();
            this.buttonColumn2Color2.Background = theme.Column2Colors[1].ToWpfBrush();
            this.buttonColumn2Color3.Background = theme.Column2Colors[2].ToWpfBrush();
            this.buttonColumn2Color4.Background = theme.Column2Colors[3].ToWpfBrush();
            this.buttonColumn2Color5.Background = theme.Column2Colors[4].ToWpfBrush();

            //Column 3
            this.buttonColumn3Color1.Background = theme.Column3Colors[0].ToWpfBrush();
            this.buttonColumn3Color2.Background = theme.Column3Colors[1].ToWpfBrush();
            this.buttonColumn3Color3.Background = theme.Column3Colors[2].ToWpfBrush();
            this.buttonColumn3Color4.Background = theme.Column3Colors[3].ToWpfBrush();
            this.buttonColumn3Color5.Background = theme.Column3Colors[4].ToWpfBrush();

            //Column 4
            this.buttonColumn4Color1.Background = theme.Column4Colors[0].ToWpfBrush();
            this.buttonColumn4Color2.Background = theme.Column4Colors[1].ToWpfBrush();
            this.buttonColumn4Color3.Background = theme.Column4Colors[2].ToWpfBrush();
            this.buttonColumn4Color4.Background = theme.Column4Colors[3].ToWpfBrush();
            this.buttonColumn4Color5.Background = theme.Column4Colors[4].ToWpfBrush();

            //Column 5
            this.buttonColumn5Color1.Background = theme.Column5Colors[0].ToWpfBrush();
            this.buttonColumn5Color2.Background = theme.Column5Colors[1].ToWpfBrush();
            this.buttonColumn5Color3.Background = theme.Column5Colors[2].ToWpfBrush();
            this.buttonColumn5Color4.Background = theme.Column5Colors[3].ToWpfBrush();
            this.buttonColumn5Color5.Background = theme.Column5Colors[4].ToWpfBrush();

            //Column 6
            this.buttonColumn6Color1.Background = theme.Column6Colors[0].ToWpfBrush();
            this.buttonColumn6Color2.Background = theme.Column6Colors[1].ToWpfBrush();
            this.buttonColumn6Color3.Background = theme.Column6Colors[2].ToWpfBrush();
            this.buttonColumn6Color4.Background = theme.Column6Colors[3].ToWpfBrush();
            this.buttonColumn6Color5.Background = theme.Column6Colors[4].ToWpfBrush();

            //Column 7
            this.buttonColumn7Color1.Background = theme.Column7Colors[0].ToWpfBrush();
            this.buttonColumn7Color2.Background = theme.Column7Colors[1].ToWpfBrush();
            this.buttonColumn7Color3.Background = theme.Column7Colors[2].ToWpfBrush();
            this.buttonColumn7Color4.Background = theme.Column7Colors[3].ToWpfBrush();
            this.buttonColumn7Color5.Background = theme.Column7Colors[4].ToWpfBrush();

            //Column 8
            this.buttonColumn8Color1.Background = theme.Column8Colors[0].ToWpfBrush();
            this.buttonColumn8Color2.Background = theme.Column8Colors[1].ToWpfBrush();
            this.buttonColumn8Color3.Background = theme.Column8Colors[2].ToWpfBrush();
            this.buttonColumn8Color4.Background = theme.Column8Colors[3].ToWpfBrush();
            this.buttonColumn8Color5.Background = theme.Column8Colors[4].ToWpfBrush();

            //Column 9
            this.buttonColumn9Color1.Background = theme.Column9Colors[0].ToWpfBrush();
            this.buttonColumn9Color2.Background = theme.Column9Colors[1].ToWpfBrush();
            this.buttonColumn9Color3.Background = theme.Column9Colors[2].ToWpfBrush();
            this.buttonColumn9Color4.Background = theme.Column9Colors[3].ToWpfBrush();
            this.buttonColumn9Color5.Background = theme.Column9Colors[4].ToWpfBrush();

            //Column 10
            this.buttonColumn10Color1.Background = theme.Column10Colors[0].ToWpfBrush();
            this.buttonColumn10Color2.Background = theme.Column10Colors[1].ToWpfBrush();
            this.buttonColumn10Color3.Background = theme.Column10Colors[2].ToWpfBrush();
            this.buttonColumn10Color4.Background = theme.Column10Colors[3].ToWpfBrush();
            this.buttonColumn10Color5.Background = theme.Column10Colors[4].ToWpfBrush();

            //Footer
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
        /// Loads the themes, paints the default palette and attaches the handlers. Each call adds
        /// the handlers again, so a second call would make one click fire buttonColor_Click twice;
        /// the constructor calls it once.
        /// </summary>
        private void InitTheme()
        {
            // The palette is filled before any handler is attached, so no swatch can be clicked
            // while it still lacks its theme color.
            this.themes = StiRibbonThemeCache.Get();
            // The first theme is the default, so the cache must return at least one theme or this
            // indexing throws.
            this.AppleTheme(this.themes[0]); // default value

            //Header
            this.buttonHeaderColor1.Click += buttonColor_Click;
            // All 70 swatches share one handler, which tells them apart only through sender and
            // its Background. For that reason a new swatch added to the XAML needs both a paint
            // line in AppleTheme and a subscription here.
            this.buttonHeaderColor2.Click += buttonColor_Click;
            this.buttonHeaderColor3.Click += buttonColor_Click;
            this.buttonHeaderColor4.Click += buttonColor_Click;
            this.buttonHeaderColor5.Click += buttonColor_Click;
            this.buttonHeaderColor6.Click += buttonColor_Click;
            this.buttonHeaderColor7.Click += buttonColor_Click;
            this.buttonHeaderColor8.Click += buttonColor_Click;
            this.buttonHeaderColor9.Click += buttonColor_Click;
            this.buttonHeaderColor10.Click += buttonColor_Click;

            //Column 1
            this.buttonColumn1Color1.Click += buttonColor_Click;
            this.buttonColumn1Color2.Click += buttonColor_Click;
            this.buttonColumn1Color3.Click += buttonColor_Click;
            this.buttonColumn1Color4.Click += buttonColor_Click;
            this.buttonColumn1Color5.Click += buttonColor_Click;

            //Column 2
            this.buttonColumn2Color1.Click += buttonColor_Click;
            this.buttonColumn2Color2.Click += buttonColor_Click;
            this.buttonColumn2Color3.Click += buttonColor_Click;
            this.buttonColumn2Color4.Click += buttonColor_Click;
            this.buttonColumn2Color5.Click += buttonColor_Click;

            //Column 3
            this.buttonColumn3Color1.Click += buttonColor_Click;
            this.buttonColumn3Color2.Click += buttonColor_Click;
            this.buttonColumn3Color3.Click += buttonColor_Click;
            this.buttonColumn3Color4.Click += buttonColor_Click;
            this.buttonColumn3Color5.Click += buttonColor_Click;

            //Column 4
            this.buttonColumn4Color1.Click += buttonColor_Click;
            this.buttonColumn4Color2.Click += buttonColor_Click;
            this.buttonColumn4Color3.Click += buttonColor_Click;
            this.buttonColumn4Color4.Click += buttonColor_Click;
            this.buttonColumn4Color5.Click += buttonColor_Click;

            //Column 5
            this.buttonColumn5Color1.Click += buttonColor_Click;
            this.buttonColumn5Color2.Click += buttonColor_Click;
            this.buttonColumn5Color3.Click += buttonColor_Click;
            this.buttonColumn5Color4.Click += buttonColor_Click;
            this.buttonColumn5Color5.Click += buttonColor_Click;

            //Column 6
            this.buttonColumn6Color1.Click += buttonColor_Click;
            this.buttonColumn6Color2.Click += buttonColor_Click;
            this.buttonColumn6Color3.Click += buttonColor_Click;
            this.buttonColumn6Color4.Click += buttonColor_Click;
            this.buttonColumn6Color5.Click += buttonColor_Click;

            //Column 7
            this.buttonColumn7Color1.Click += buttonColor_Click;
            this.buttonColumn7Color2.Click += buttonColor_Click;
            this.buttonColumn7Color3.Click += buttonColor_Click;
            this.buttonColumn7Color4.Click += buttonColor_Click;
            this.buttonColumn7Color5.Click += buttonColor_Click;

            //Column 8
            this.buttonColumn8Color1.Click += buttonColor_Click;
            this.buttonColumn8Color2.Click += buttonColor_Click;
            this.buttonColumn8Color3.Click += buttonColor_Click;
            this.buttonColumn8Color4.Click += buttonColor_Click;
            this.buttonColumn8Color5.Click += buttonColor_Click;

            //Column 9
            this.buttonColumn9Color1.Click += buttonColor_Click;
            this.buttonColumn9Color2.Click += buttonColor_Click;
            this.buttonColumn9Color3.Click += buttonColor_Click;
            this.buttonColumn9Color4.Click += buttonColor_Click;
            this.buttonColumn9Color5.Click += buttonColor_Click;

            //Column 10
            this.buttonColumn10Color1.Click += buttonColor_Click;
            this.buttonColumn10Color2.Click += buttonColor_Click;
            this.buttonColumn10Color3.Click += buttonColor_Click;
            this.buttonColumn10Color4.Click += buttonColor_Click;
            this.buttonColumn10Color5.Click += buttonColor_Click;

            //Footer
            this.buttonFooterColor1.Click += buttonColor_Click;
            this.buttonFooterColor2.Click += buttonColor_Click;
            this.buttonFooterColor3.Click += buttonColor_Click;
            this.buttonFooterColor4.Click += buttonColor_Click;
            this.buttonFooterColor5.Click += buttonColor_Click;
            this.buttonFooterColor6.Click += buttonColor_Click;
            this.buttonFooterColor7.Click += buttonColor_Click;
            this.buttonFooterColor8.Click += buttonColor_Click;
            this.buttonFooterColor9.Click += buttonColor_Click;
            this.buttonFooterColor10.Click += buttonColor_Click;

            //Transparent
            this.buttonTransparent.Click += buttonTransparent_Click;

            //MoreColors
            this.buttonMoreColors.Click += buttonMoreColors_Click;
        }

        /// <summary>
        /// The separator is collapsed along with the button so no stray divider is left. Collapsed,
        /// unlike Hidden, also frees the space the two elements took in the layout.
        /// </summary>
        internal void HideTransparentButton()
        {
            this.separatorTransparent.Visibility = System.Windows.Visibility.Collapsed;
            this.buttonTransparent.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Same pattern as HideTransparentButton: the separator and the more-colors button are
        /// collapsed together so the panel closes up around them.
        /// </summary>
        internal void HideMoreColors()
        {
            this.separatorMoreColors.Visibility = System.Windows.Visibility.Collapsed;
            this.buttonMoreColors.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Opens the full color picker as a modal dialog and passes its result on to the owning
        /// button, but only when the user confirms.
        /// </summary>
        internal void InvokeMoreColors()
        {
            // The owning button is unchecked before the dialog is shown, so its checked state is
            // already cleared while the picker is open.
            this.colorButton.IsChecked = false;

            // The picker is seeded with the button's current color so it opens showing the present
            // value.
            var pickerForm = new StiColorPickerWindow(this.colorButton.SelectedColor);

            // Application.Current is null when WPF hosts no Application object, for example inside
            // another UI framework; the dialog then opens without an owner.
            if (System.Windows.Application.Current != null && System.Windows.Application.Current.Windows != null)
            {
                // The window list is reversed and the first active window is taken, so if several
                // were reported active the last one in the collection wins. If none is active the
                // owner stays unset.
                var window = System.Windows.Application.Current.Windows.Cast<System.Windows.Window>()
                    .Reverse()
                    .Where(x => x.IsActive)
                    .FirstOrDefault();

                // Giving the dialog an owner ties it to that window, so it stays above it and
                // closes with it.
                if (window != null)
                    pickerForm.Owner = window;
            }

            // ShowDialog returns a nullable bool; only true applies the color. Cancel, closing the
            // window, or false or null leave the current color as it is.
            if (pickerForm.ShowDialog() == true)
            {
                this.colorButton.InvokeSelectedColor(pickerForm.SelectedColor);
            }
        }

        /// <summary>
        /// Forwards a color to the owning button and silently does nothing when no button is set,
        /// unlike the click handlers, which dereference colorButton directly.
        /// </summary>
        private void InvokeSelectedColor(System.Windows.Media.Color color)
        {
            this.colorButton?.InvokeSelectedColor(color);
        }

        /// <summary>
        /// Raised by the expression insert button with this control as sender and EventArgs.Empty;
        /// with no subscribers, the click has no effect.
        /// </summary>
        public event EventHandler ExpressionButtonClick;

        #endregion

        #region Methods
        /// <summary>
        /// The colorButton argument is stored before the palette is built, so every handler
        /// attached in InitTheme already has a target by the time a click can occur.
        /// </summary>
        public PropertyGridV2SelectColorsControl(PropertyGridV2ColorButton colorButton)
        {
            // InitializeComponent must come first: it creates the named elements that Localize and
            // InitTheme assign to.
            this.InitializeComponent();
            this.colorButton = colorButton;
            this.Localize();
            this.InitTheme();
        }


        /// <summary>
        /// Shared handler for all 70 swatches. For example, a click on buttonColumn3Color3 reads
        /// the brush painted from theme.Column3Colors[2] and passes that exact color on.
        /// </summary>
        private void buttonColor_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marking the routed Click as handled stops it from bubbling on to the ancestor
            // elements of this control.
            e.Handled = true;
            var button = (System.Windows.Controls.Button)sender;
            // The cast throws InvalidCastException if a swatch background is anything other than a
            // SolidColorBrush, so swatch backgrounds must only ever be set as solid brushes.
            var color = ((System.Windows.Media.SolidColorBrush)button.Background).Color;
            this.colorButton.InvokeSelectedColor(color);
        }

        /// <summary>
        /// Handles the no-fill option by choosing a color instead of clearing the value.
        /// </summary>
        private void buttonTransparent_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            // Colors.Transparent is ARGB #00FFFFFF, fully transparent white, so no-fill reaches
            // the owning button as an ordinary color with alpha zero.
            this.colorButton.InvokeSelectedColor(System.Windows.Media.Colors.Transparent);
        }

        /// <summary>
        /// The click is marked handled before the dialog opens, so the routed event stops at this
        /// control and the picker's result is all the owning button receives.
        /// </summary>
        private void buttonMoreColors_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.InvokeMoreColors();
        }

        /// <summary>
        /// Does not pick a color itself; it only notifies outer code, which decides what the
        /// expression insert action does.
        /// </summary>
        private void buttonEditExpression_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            // The null-conditional call keeps the click harmless when no handler is subscribed to
            // ExpressionButtonClick.
            this.ExpressionButtonClick?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
