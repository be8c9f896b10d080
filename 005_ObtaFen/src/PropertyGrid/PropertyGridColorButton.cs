/*
 * A toggle button that drives a color-picker popup taken from its template. Checking the button
 * opens the popup and unchecking closes it, while the popup closing unchecks the button, so the
 * two stay in step. On the popup's first opening a selection control is created lazily and filled
 * from the expression properties. The expression button click is forwarded outward, and the labels
 * are then refreshed from those properties. InvokeSelectedColor, which is internal, stores a new
 * brush, unchecks the button and raises SelectedColorChanged.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridColorButton : ToggleButton
	{
        #region Fields
        private Popup popupWindow;
        #endregion

        #region Properties
        /// <summary>
        /// Read straight from SelectedBrush, so it needs a non-null brush; until a color is set
        /// that is the registered default, Brushes.White.
        /// </summary>
        public System.Windows.Media.Color SelectedColor
        {
            get { return this.SelectedBrush.Color; }
        }

        /// <summary>
        /// The expression properties are plain CLR properties, not dependency properties, so
        /// changing them does not refresh an open popup. They are copied into the popup only on its
        /// first opening and after each expression button click.
        /// </summary>
        public string ExpressionText { get; set; }

        public string ExpressionButtonText { get; set; }

        public string ExpressionValue { get; set; }

        public bool ShowExpressionValue { get; set; }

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


        /// <summary>
        /// Null by default, because the registration passes no metadata. PopupWindow_Opened creates
        /// it only if nothing was assigned, and only that self-created instance gets the expression
        /// click handler.
        /// </summary>
        public RibbonSelectColorsControl PopupContent
        {
            get
            {
                return (RibbonSelectColorsControl)this.GetValue(PopupContentProperty);
            }
            set
            {
                this.SetValue(PopupContentProperty, value);
            }
        }

        public PlacementMode PopupPlacementMode { get; set; } = PlacementMode.Bottom;

        public System.Windows.Visibility ShowExpressionPanel { get; set; } = System.Windows.Visibility.Collapsed; 
        #endregion

        #region Methods
        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            // If the template has no Popup named popupWindow, checking only changes the button
            // state.
            if (this.popupWindow != null)
            {
                if (!this.popupWindow.IsOpen)
                    this.popupWindow.IsOpen = true;
            }
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);

            if (this.popupWindow != null)
            {
                if (this.popupWindow.IsOpen)
                    this.popupWindow.IsOpen = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Later template applications keep the first popup found, which also stops the Opened
            // and Closed handlers from being attached twice.
            if (this.popupWindow != null) return;

            this.popupWindow = this.GetTemplateChild("popupWindow") as Popup;

            if (this.popupWindow != null)
            {
                this.popupWindow.Opened += PopupWindow_Opened;
                this.popupWindow.Closed += PopupWindow_Closed;
            }
        }

        private void PopupWindow_Closed(object sender, EventArgs e)
        {
            // However the popup closes, the check is cleared, so the next click opens it again
            // instead of only unchecking.
            if (this.IsChecked == true)
                this.IsChecked = false;
        }

        private void PopupWindow_Opened(object sender, EventArgs e)
        {
            // The handler removes itself, so the setup below runs once per button; later text
            // changes arrive only through PopupContent_ExpressionButtonClick.
            this.popupWindow.Opened -= PopupWindow_Opened;

            if (this.PopupContent == null)
            {
                this.PopupContent = new RibbonSelectColorsControl(this);
                this.PopupContent.ExpressionButtonClick += PopupContent_ExpressionButtonClick;
            }

            this.PopupContent.panelExpression.Visibility = this.ShowExpressionPanel;

            this.PopupContent.labelExpressionHeader.Text = this.ExpressionText;
            this.PopupContent.labelExpression.Text = this.ExpressionValue;
            this.PopupContent.labelExpression.Visibility = this.ShowExpressionValue.ToVisibility();
            this.PopupContent.buttonEditExpression.Content = this.ExpressionButtonText;
        }

        private void PopupContent_ExpressionButtonClick(object sender, EventArgs e)
        {
            // Outside handlers run first so they can change ExpressionValue and the other texts;
            // the lines below then push those new values into the open popup.
            this.ExpressionButtonClick?.Invoke(this, EventArgs.Empty);

            this.PopupContent.labelExpressionHeader.Text = this.ExpressionText;
            this.PopupContent.labelExpression.Text = this.ExpressionValue;
            this.PopupContent.labelExpression.Visibility = this.ShowExpressionValue.ToVisibility();
            this.PopupContent.buttonEditExpression.Content = this.ExpressionButtonText;
        }

        #endregion

        #region Dependency Properties
        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register(
            "SelectedBrush",
            typeof(SolidColorBrush),
            typeof(PropertyGridColorButton),
            new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
            "PopupContent",
            typeof(RibbonSelectColorsControl),
            typeof(PropertyGridColorButton),
            null);
        #endregion

        #region Events
        public event EventHandler ExpressionButtonClick;

        public event StiColorChangedEventHandler SelectedColorChanged;

        internal void InvokeSelectedColor(System.Windows.Media.Color color)
        {
            // A new brush is created for each pick rather than changing the old one, which may be
            // the shared default. Clearing IsChecked closes the popup through OnUnchecked before
            // SelectedColorChanged is raised.
            this.SelectedBrush = new SolidColorBrush(color);
            this.IsChecked = false;


            SelectedColorChanged?.Invoke(this, new StiColorChangedEventArgs(color));
        }
        #endregion
    }

    [DesignTimeVisible(false)]
    public sealed class PropertyGridMoreColorsButton : Button
    {
        public PropertyGridMoreColorsButton()
        {
        }
    }

    [DesignTimeVisible(false)]
    public sealed class PropertyGridMoreColorsToggleButton : ToggleButton
    {
        public PropertyGridMoreColorsToggleButton()
        {
        }
    }

    [DesignTimeVisible(false)]
    public sealed class PropertySmallColorButton : Button
    {
        public PropertySmallColorButton()
        {
        }
    }
}
