/*
 * A toggle button that shows a color picker in a popup and keeps its checked state and the popup's
 * open state matched in both directions. The popup is the template part named "popupWindow", found
 * once in OnApplyTemplate. On the first opening the popup's content is created if none is set, and
 * its expression panel is filled from the Expression* properties. Those labels are refreshed after
 * each forwarded expression-button click. InvokeSelectedColor stores the chosen color, unchecks
 * the button, which closes the popup, and raises SelectedColorChanged.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2ColorButton : System.Windows.Controls.Primitives.ToggleButton, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridV2ColorButton;
        }
        #endregion

        /// <summary>
        /// Identifies the SelectedBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register("SelectedBrush",
            typeof(SolidColorBrush), 
            typeof(PropertyGridV2ColorButton), 
            new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register("PopupContent",
            typeof(PropertyGridV2SelectColorsControl),
            typeof(PropertyGridV2ColorButton),
            new System.Windows.PropertyMetadata(null));

        public PropertyGridV2ColorButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public Color SelectedColor
        {
            get
            {
                // Reads through the brush, so it reports whatever SolidColorBrush was last set,
                // including one bound or assigned from outside.
                return this.SelectedBrush.Color;
            }
        }

        public System.Windows.Controls.Primitives.PlacementMode PopupPlacementMode { get; set; } = PlacementMode.Bottom;

        /// <summary>
        /// Gets or sets the SelectedBrush property. This dependency property 
        /// indicates selected color.
        /// </summary>
        public SolidColorBrush SelectedBrush
        {
            get
            {
                return (SolidColorBrush)this.GetValue(SelectedBrushProperty);
            }
            set
            {
                this.SetValue(SelectedBrushProperty, value);
            }
        }

        public PropertyGridV2SelectColorsControl PopupContent
        {
            get
            {
                return (PropertyGridV2SelectColorsControl)GetValue(PopupContentProperty);
            }
            set
            {
                SetValue(PopupContentProperty, value);
            }
        }

        private System.Windows.Controls.Primitives.Popup popupWindow;

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            // popupWindow stays null until a template with a "popupWindow" part is applied, so
            // checking before that does nothing.
            if (this.popupWindow != null && !this.popupWindow.IsOpen)
            {
                this.popupWindow.IsOpen = true;
            }
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            if (this.popupWindow != null && this.popupWindow.IsOpen)
            {
                this.popupWindow.IsOpen = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // After a popup has been found, later template applications return here. This keeps
            // the first popup and stops its events from being attached twice.
            if (this.popupWindow != null)
            {
                return;
            }

            this.popupWindow = this.GetTemplateChild("popupWindow") as System.Windows.Controls.Primitives.Popup;
            if (this.popupWindow != null)
            {
                this.popupWindow.Opened += this.PopupWindow_Opened;
                this.popupWindow.Closed += PopupWindow_Closed;
            }
        }

        private void PopupWindow_Closed(object sender, EventArgs e)
        {
            // Keeps the toggle in step when the popup closes without the button being unchecked.
            // Setting false runs OnUnchecked, which finds the popup already closed, so the two
            // handlers do not loop.
            if (this.IsChecked.GetValueOrDefault())
            {
                this.IsChecked = false;
            }
        }

        private void PopupWindow_Opened(object sender, EventArgs e)
        {
            // The handler removes itself, so the content is created and the expression fields are
            // copied only on the first opening. Later openings show the content as it was last
            // set.
            popupWindow.Opened -= PopupWindow_Opened;

            if (PopupContent == null)
            {
                PopupContent = new PropertyGridV2SelectColorsControl(this);
                PopupContent.ExpressionButtonClick += PopupContent_ExpressionButtonClick;
            }

            PopupContent.panelExpression.Visibility = ShowExpressionPanel;
            PopupContent.labelExpressionHeader.Content = ExpressionText;
            PopupContent.labelExpression.Text = ExpressionValue;
            PopupContent.labelExpression.Visibility = ShowExpressionValue.ToVisibility();
            PopupContent.buttonEditExpression.Content = ExpressionButtonText;
        }

        private void PopupContent_ExpressionButtonClick(object sender, System.EventArgs e)
        {
            // Listeners run first so they can change the Expression* properties, which are then
            // read back into the labels below.
            this.ExpressionButtonClick?.Invoke(this, System.EventArgs.Empty);

            PopupContent.labelExpressionHeader.Content = ExpressionText;
            PopupContent.labelExpression.Text = ExpressionValue;
            PopupContent.labelExpression.Visibility = ShowExpressionValue.ToVisibility();
            PopupContent.buttonEditExpression.Content = ExpressionButtonText;
        }

        public event System.EventHandler ExpressionButtonClick;

        /// <summary>
        /// Collapsed by default, so the expression panel stays hidden unless a caller sets this
        /// before the first opening.
        /// </summary>
        public System.Windows.Visibility ShowExpressionPanel { get; set; } = Visibility.Collapsed;

        public string ExpressionText { get; set; }

        public string ExpressionButtonText { get; set; }

        public string ExpressionValue { get; set; }

        public bool ShowExpressionValue { get; set; } 

        public event StiColorChangedEventHandler SelectedColorChanged;

        internal void InvokeSelectedColor(System.Windows.Media.Color color)
        {
            // A new brush is assigned rather than changing the existing one. Setting IsChecked to
            // false then closes the popup through OnUnchecked before listeners are told of the
            // color.
            this.SelectedBrush = new SolidColorBrush(color);
            this.IsChecked = false;

            this.SelectedColorChanged?.Invoke(this, new StiColorChangedEventArgs(color));
        }
    }
}
