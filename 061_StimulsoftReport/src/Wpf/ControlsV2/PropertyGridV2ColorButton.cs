/*
 * A toggle button that opens a color-selection popup. Checking it opens the template's
 * "popupWindow", and unchecking it or closing the popup keeps IsChecked and IsOpen in step. On the
 * first opening, it creates a PropertyGridV2SelectColorsControl that points back to this button
 * and copies the expression settings into it. A color picked in that control comes back through
 * InvokeSelectedColor, which stores the brush, unchecks the button and raises
 * SelectedColorChanged. Expression clicks are re-raised as ExpressionButtonClick, and the popup
 * labels are then refreshed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2ColorButton : ToggleButton, IStiWpfV2Control
    {
        #region Fields
        private Popup popupWindow;
        /// <summary>
        /// The field initializer runs before the constructor body, so the theme is loaded as Win11.
        /// Changing this field after construction does not reload the theme.
        /// </summary>
        public StiWpfV2ThemeMode ThemeMode = StiWpfV2ThemeMode.Win11;

        public PlacementMode PopupPlacementMode { get; set; } = PlacementMode.Bottom;

        /// <summary>
        /// A plain CLR property, not a dependency property. Its value is copied into the popup only
        /// when the popup first opens.
        /// </summary>
        public Visibility ShowExpressionPanel { get; set; } = Visibility.Collapsed;
        #endregion

        #region Constructors
        public PropertyGridV2ColorButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }
        #endregion

        #region IStiWpfV2Control.override
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2ColorButton;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Derived from SelectedBrush, whose default is White, so this is White until a color is
        /// picked.
        /// </summary>
        public Color SelectedColor => SelectedBrush.Color;

        /// <summary>
        /// These expression properties are plain values. They reach the popup on the first opening
        /// and again after each expression button click.
        /// </summary>
        public string ExpressionText { get; set; }

        public string ExpressionButtonText { get; set; }

        public string ExpressionValue { get; set; }

        public bool ShowExpressionValue { get; set; }

        public SolidColorBrush SelectedBrush
        {
            get { return (SolidColorBrush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }

        public PropertyGridV2SelectColorsControl PopupContent
        {
            get { return (PropertyGridV2SelectColorsControl)GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }
        #endregion

        #region Methods.Override
        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            // Before the template is applied, popupWindow is null and checking only toggles the
            // button. The IsOpen test avoids setting a value that is already set.
            if (popupWindow != null && popupWindow.IsOpen == false)
                popupWindow.IsOpen = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);

            // Also runs when InvokeSelectedColor unchecks the button, which is how choosing a
            // color closes the popup.
            if (popupWindow != null && popupWindow.IsOpen)
                popupWindow.IsOpen = false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The popup is looked up only once. A later template application keeps the first popup
            // and does not attach its handlers again.
            if (popupWindow != null)
                return;

            popupWindow = GetTemplateChild("popupWindow") as Popup;
            if (popupWindow != null)
            {
                popupWindow.Opened += PopupWindow_Opened;
                popupWindow.Closed += PopupWindow_Closed;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Keeps the toggle in step when the popup closes by itself, so the next click opens it
        /// again. The closed popup makes the later OnUnchecked do nothing.
        /// </summary>
        private void PopupWindow_Closed(object sender, EventArgs e)
        {
            if (IsChecked == true)
                IsChecked = false;
        }

        private void PopupWindow_Opened(object sender, EventArgs e)
        {
            // The handler detaches itself, so the content is created and filled only on the first
            // opening.
            popupWindow.Opened -= PopupWindow_Opened;

            // If PopupContent was already assigned from outside, no ExpressionButtonClick
            // subscription is added here.
            if (PopupContent == null)
            {
                PopupContent = new PropertyGridV2SelectColorsControl(this);
                PopupContent.ExpressionButtonClick += PopupContent_ExpressionButtonClick;
            }

            PopupContent.panelExpression.Visibility = ShowExpressionPanel;
            PopupContent.labelExpressionHeader.Text = ExpressionText;
            PopupContent.labelExpression.Text = ExpressionValue;
            // ToVisibility comes from the statically imported Stimulsoft.Controls.Wpf.Extensions
            // and turns the bool into a Visibility.
            PopupContent.labelExpression.Visibility = ShowExpressionValue.ToVisibility();
            ((ContentControl)PopupContent.buttonEditExpression).Content = ExpressionButtonText;
        }

        private void PopupContent_ExpressionButtonClick(object sender, EventArgs e)
        {
            // The event is raised before the labels are refreshed, so handlers can change
            // ExpressionText, ExpressionValue and the other properties and have the popup show the
            // new values.
            ExpressionButtonClick?.Invoke(this, EventArgs.Empty);

            PopupContent.labelExpressionHeader.Text = ExpressionText;
            PopupContent.labelExpression.Text = ExpressionValue;
            PopupContent.labelExpression.Visibility = ShowExpressionValue.ToVisibility();
            ((ContentControl)PopupContent.buttonEditExpression).Content = ExpressionButtonText;
        }
        #endregion

        #region Events
        public event EventHandler ExpressionButtonClick;
        public event StiColorChangedEventHandler SelectedColorChanged;

        /// <summary>
        /// Called by the popup content for a swatch, "no color" or a dialog choice. Setting
        /// IsChecked to false runs OnUnchecked, which closes the popup. The event is raised last,
        /// after SelectedBrush already holds the new color. For example, "no color" yields a
        /// Transparent brush.
        /// </summary>
        internal void InvokeSelectedColor(Color color)
        {
            SelectedBrush = new SolidColorBrush(color);
            IsChecked = false;

            SelectedColorChanged?.Invoke(this, new StiColorChangedEventArgs(color));
        }
        #endregion

        #region DependencyProperty
        /// <summary>
        /// Defaults to the shared White brush, so SelectedColor starts as White.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register(
            nameof(SelectedBrush),
            typeof(SolidColorBrush),
            typeof(PropertyGridV2ColorButton),
            new PropertyMetadata(Brushes.White));

        /// <summary>
        /// Has no default; it stays null until the first opening creates the content or a caller
        /// assigns it.
        /// </summary>
        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
            nameof(PopupContent),
            typeof(PropertyGridV2SelectColorsControl),
            typeof(PropertyGridV2ColorButton));
        #endregion
    }
}
