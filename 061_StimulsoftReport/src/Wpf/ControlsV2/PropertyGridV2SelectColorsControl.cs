/*
 * The XAML-backed popup body of PropertyGridV2ColorButton. Its click handlers turn a swatch click,
 * the "no color" button or a color-picker dialog result into a call to the owning button's
 * InvokeSelectedColor. The constructor first builds the XAML elements, then localizes the labels
 * and loads the images. A click on the expression edit button is re-raised as
 * ExpressionButtonClick, which the color button relays to its own subscribers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class PropertyGridV2SelectColorsControl : UserControl
    {
        #region Fields
        /// <summary>
        /// This field stays null in design mode, because the constructor returns before assigning
        /// it.
        /// </summary>
        private PropertyGridV2ColorButton colorButton;
        #endregion

        #region Constructor
        public PropertyGridV2SelectColorsControl(PropertyGridV2ColorButton colorButton)
        {
            // This call must come first, because Localize and DoScale write to named elements that
            // it creates.
            InitializeComponent();

            // In design mode the layout still exists, but it has no localized text, no images and
            // no owning button.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.colorButton = colorButton;

            Localize();
            DoScale();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.labelThemeColors.Text = StiLocalization.Get("Gui", "colorpicker_themecolorslabel");
            this.labelStandardColors.Text = StiLocalization.Get("Gui", "colorpicker_standardcolorslabel");
            this.labelNoColor.Text = StiLocalization.Get("FormColorBoxPopup", "NoColor");
            // Any "&" accelerator marker is removed from the localized text, because a TextBlock
            // would otherwise show it literally.
            this.labelMoreColors.Text = StiLocalization.Get("Gui", "colorpicker_morecolors").Replace("&", string.Empty);

            this.labelExpressionHeader.Text = StiLocalization.Get("PropertyMain", "Expression");
            // When this control is created by the color button, that button overwrites this
            // caption and the expression header on first opening with its ExpressionButtonText and
            // ExpressionText.
            this.buttonEditExpression.Content = StiLocalization.Get("FormRichTextEditor", "Insert");
        }

        private void DoScale()
        {
            StiReportWpfImages.InitImage(this.imageMoreColors, StiReportWpfImages.ColorButton.MoreColors(), false);

            StiReportWpfImages.InitImage(this.imageNoColor, StiReportWpfImages.ColorButton.NoColor(), false);
        }

        private void InvokeSelectedColor(Color color)
        {
            colorButton?.InvokeSelectedColor(color);
        }
        #endregion

        #region Events
        public event EventHandler ExpressionButtonClick;
        #endregion

        #region Event Handlers
        /// <summary>
        /// The color is read from the clicked swatch's Background. The cast requires each swatch to
        /// have a solid brush. Marking the event handled stops it from routing further up.
        /// </summary>
        private void ColorButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var button = (Button)sender;
            SolidColorBrush colorBrush = (SolidColorBrush)button.Background;

            InvokeSelectedColor(colorBrush.Color);
        }

        private void ButtonNoColor_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // "No color" is passed on as Colors.Transparent, not as null.
            InvokeSelectedColor(Colors.Transparent);
        }

        private void SelectColorItem_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The current color is read before unchecking. Unchecking closes the popup before the
            // modal dialog appears.
            Color selectedColor = colorButton.SelectedBrush.Color;
            colorButton.IsChecked = false;

            // The dialog starts with the current color. Only a true DialogResult applies the
            // choice, so cancelling leaves the button's color unchanged.
            var window = new StiColorPickerWindow()
            {
                SelectedColor = selectedColor,
            };

            window.ShowDialog();
            if (window.DialogResult == true)
                InvokeSelectedColor(window.SelectedColor);
        }

        private void ButtonEditExpression_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ExpressionButtonClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
