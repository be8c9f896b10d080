using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Toggle button that opens the colour palette (StiColorsControl) in the popup of its template
    /// and shows the colour picked; its sealed subclasses give only the style identifier.
    /// </summary>
    [DesignTimeVisible(false)]
    public abstract class StiColorButtonBase : ToggleButton, IStiWpfV3Control, IStiColorButton
    {
        #region Fields
        private StiColorsControl colorsControl;
        private bool lockChanged;
        #endregion

        #region IStiWpfV3Control
        public abstract StiWpfV3ControlID GetV3ID();
        #endregion

        #region Properties
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            "DropDownContent", typeof(object), typeof(StiColorButtonBase));

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register(
            "SelectedBrush", typeof(Brush), typeof(StiColorButtonBase), new FrameworkPropertyMetadata(Brushes.Black));

        public Brush SelectedBrush
        {
            get { return (Brush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }

        public static readonly DependencyProperty IsTransparentProperty = DependencyProperty.Register(
            "IsTransparent", typeof(bool), typeof(StiColorButtonBase));

        public bool IsTransparent
        {
            get { return (bool)GetValue(IsTransparentProperty); }
            set { SetValue(IsTransparentProperty, value); }
        }

        public static readonly DependencyProperty ShowTransparentButtonProperty = DependencyProperty.Register(
            "ShowTransparentButton", typeof(bool), typeof(StiColorButtonBase), new PropertyMetadata(true));

        public bool ShowTransparentButton
        {
            get { return (bool)GetValue(ShowTransparentButtonProperty); }
            set { SetValue(ShowTransparentButtonProperty, value); }
        }

        private Color selectedColor = Colors.Black;
        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                if (this.lockChanged)
                    return;

                selectedColor = value;
                SetValue(SelectedBrushProperty, new SolidColorBrush(value));
                SetValue(IsTransparentProperty, value.A == 0);

                this.lockChanged = true;
                RaiseEvent(new RoutedEventArgs(SelectedColorChangedEvent));
                this.lockChanged = false;
            }
        }
        #endregion

        #region Events
        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiColorButtonBase));

        public event RoutedEventHandler SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }
        #endregion

        #region IStiColorButton
        public Color GetCurrentColor()
        {
            return this.SelectedColor;
        }

        public void SetNewColor(Color color)
        {
            this.SelectedColor = color;
            this.IsChecked = false;
        }

        public void ClosePopup()
        {
            this.IsChecked = false;
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var popup = GetTemplateChild("Popup") as Popup;
            if (popup != null)
                popup.Opened += Popup_Opened;
        }

        private void Popup_Opened(object sender, System.EventArgs e)
        {
            ((Popup)sender).Opened -= Popup_Opened;

            this.colorsControl = new StiColorsControl(this);
            if (!ShowTransparentButton)
                this.colorsControl.HideTransparentButton();

            SetValue(DropDownContentProperty, this.colorsControl);
        }

        public void Localize()
        {
            this.colorsControl?.Localize();
        }
        #endregion

        protected StiColorButtonBase()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
