/*
 * A themed ListBoxItem for one recent-document entry that holds its display data (icon, text,
 * path, modified date) and pin images and visibility as dependency properties. Its style is set
 * explicitly from the resources the theme helper returns, on top of a default style key for the
 * type. After the template is applied, a click on the template's pin button is swallowed and
 * turned into a PinChanged event. Any change of pin state is left to the subscriber.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22RecentDocumentListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region Fields
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon),       typeof(object),     typeof(Ribbon22RecentDocumentListBoxItem));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text),       typeof(string),     typeof(Ribbon22RecentDocumentListBoxItem));
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register(nameof(Path),       typeof(string),     typeof(Ribbon22RecentDocumentListBoxItem));
        public static readonly DependencyProperty DateModifiedProperty = DependencyProperty.Register(nameof(DateModified),  typeof(string), typeof(Ribbon22RecentDocumentListBoxItem));
        public static readonly DependencyProperty PinImageNormalProperty = DependencyProperty.Register(nameof(PinImageNormal),   typeof(object), typeof(Ribbon22RecentDocumentListBoxItem));
        public static readonly DependencyProperty PinImageSelectedProperty = DependencyProperty.Register(nameof(PinImageSelected), typeof(object), typeof(Ribbon22RecentDocumentListBoxItem));
        /// <summary>
        /// ShowPin starts Collapsed, and every other property here has no metadata and starts as
        /// null. DateModified is a string, so callers format the date before assigning it.
        /// </summary>
        public static readonly DependencyProperty ShowPinProperty = DependencyProperty.Register(nameof(ShowPin),   typeof(Visibility),   typeof(Ribbon22RecentDocumentListBoxItem), new PropertyMetadata(Visibility.Collapsed));
        #endregion

        #region Events
        /// <summary>
        /// Raised with EventArgs.Empty, so a handler learns which item was clicked only from the
        /// sender.
        /// </summary>
        public event EventHandler PinChanged;
        #endregion

        #region Constructors
        static Ribbon22RecentDocumentListBoxItem()
        {
            // Points the default style lookup at this type's own key instead of ListBoxItem's, so
            // a theme style keyed by this type can apply even where no local Style is set.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Ribbon22RecentDocumentListBoxItem), new FrameworkPropertyMetadata(typeof(Ribbon22RecentDocumentListBoxItem)));
        }

        public Ribbon22RecentDocumentListBoxItem()
        {
            var resources = StiWpfV3ThemeHelper.LoadControlTheme(this);

            // A locally assigned Style takes precedence over the default style found through the
            // key above. If the returned resources hold no Style under this type key, the as cast
            // assigns null and the default-style lookup is what remains.
            Style = resources[typeof(Ribbon22RecentDocumentListBoxItem)] as Style;
        }
        #endregion

        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22RecentDocumentListBoxItem;
        }
        #endregion

        #region Properties
        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        public string Path
        {
            get => (string)GetValue(PathProperty);
            set => SetValue(PathProperty, value);
        }
        public string DateModified
        {
            get => (string)GetValue(DateModifiedProperty);
            set => SetValue(DateModifiedProperty, value);
        }
        public object PinImageNormal
        {
            get => GetValue(PinImageNormalProperty);
            set => SetValue(PinImageNormalProperty, value);
        }
        public object PinImageSelected
        {
            get => GetValue(PinImageSelectedProperty);
            set => SetValue(PinImageSelectedProperty, value);
        }
        public Visibility ShowPin
        {
            get => (Visibility)GetValue(ShowPinProperty);
            set => SetValue(ShowPinProperty, value);
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template part name is the text of the shared part-name enum value. If no Button
            // with that name exists, pin clicks raise nothing.
            if (GetTemplateChild(StiWpfV3ControlName.PART_ButtonPin.ToString()) is Button pinButton)
            {
                pinButton.Click += ButtonPin_Click;
            }
        }
        #endregion

        #region Handlers
        private void ButtonPin_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops the bubbling Click from reaching ancestor handlers,
            // so the pin click is reported only through PinChanged.
            e.Handled = true;
            PinChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
