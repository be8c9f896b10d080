/*
 * Presents a property-grid colour popup whose swatch buttons, no-colour button and full
 * colour-picker dialog send the chosen colour to the PropertyGridColorButton given to the
 * constructor. The expression button does not touch that button; it only raises an event for the
 * host to handle. Labels are localized once at construction, except in the designer, where the
 * button reference stays unset.
 */
namespace ObtaFen.PropertyGrid
{
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Wpf.ControlsV2;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    #region RibbonSelectColorsControl

    /// <summary>
    /// Interaction logic for RibbonSelectColorsControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class RibbonSelectColorsControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Stays null when the control is built in design mode.
        /// </summary>
        private PropertyGridColorButton colorButton = null;
        #endregion

        #region Constructor
        public RibbonSelectColorsControl(PropertyGridColorButton colorButton)
        {
            this.InitializeComponent();

            // Returning here skips storing the button and localizing, so the designer never calls
            // StiLocalization.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.colorButton = colorButton;
            this.Localize();
        }
        #endregion

        #region Methods
        #region Localize
        private void Localize()
        {
            this.labelThemeColors.Text = StiLocalization.Get("Gui", "colorpicker_themecolorslabel");
            this.labelStandardColors.Text = StiLocalization.Get("Gui", "colorpicker_standardcolorslabel");
            this.labelNoColor.Text = StiLocalization.Get("FormColorBoxPopup", "NoColor");
            // Every "&" is stripped from the localized text.
            this.labelMoreColors.Text = StiLocalization.Get("Gui", "colorpicker_morecolors").Replace("&", string.Empty);

            this.labelExpressionHeader.Text = StiLocalization.Get("PropertyMain", "Expression");
            this.buttonEditExpression.Content = StiLocalization.Get("FormRichTextEditor", "Insert");
        }
        #endregion

        #region InvokeSelectedColor
        private void InvokeSelectedColor(System.Windows.Media.Color color)
        {
            this.colorButton?.InvokeSelectedColor(color);
        }
        #endregion
        #endregion

        #region Handlers
        #region ColorButton_Click
        private void ColorButton_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops it routing further up the tree.
            e.Handled = true;

            var button = (System.Windows.Controls.Button)sender;

            // The swatch colour comes from its Background, so each swatch must use a
            // SolidColorBrush or this cast throws.
            this.InvokeSelectedColor(((System.Windows.Media.SolidColorBrush)button.Background).Color);
        }
        #endregion

        #region ButtonNoColor_Click
        private void ButtonNoColor_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Transparent is the value used for "no colour".
            this.InvokeSelectedColor(System.Windows.Media.Colors.Transparent);
        }
        #endregion

        #region SelectColorItem_Click
        private void SelectColorItem_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var color = this.colorButton.SelectedBrush.Color;

            // The current colour is read first, then the button is unchecked before the modal
            // dialog opens.
            this.colorButton.IsChecked = false;

            var colorPickerWindow = new StiColorPickerWindow();
            colorPickerWindow.SelectedColor = color;
            colorPickerWindow.ShowDialog();

            // DialogResult is a nullable bool, so a cancelled or closed dialog leaves the colour
            // unchanged.
            if (colorPickerWindow.DialogResult == true)
            {
                this.InvokeSelectedColor(colorPickerWindow.SelectedColor);
            }
        }
        #endregion

        #region ButtonEditExpression_Click
        /// <summary>
        /// Raised with empty arguments; subscribers decide what editing an expression means.
        /// </summary>
        public event EventHandler ExpressionButtonClick;

        private void ButtonEditExpression_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ExpressionButtonClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion
        #endregion
    }

    #endregion
}
