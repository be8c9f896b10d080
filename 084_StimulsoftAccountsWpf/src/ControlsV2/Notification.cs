/*
 * A notification card control that keeps its title, message, icon, action text, date content and
 * state flags as dependency properties, and turns clicks in its template into two bubbling routed
 * events. When the template is applied, the parts named buttonClose and hyperlinkAction are hooked
 * up to raise DeleteButtonClick and ActionClick. A one-shot Loaded handler then fades
 * RootElementBrush, but only when IsNew is set. AnimationProgress drives a collapse or expand
 * effect: each change is clamped to 0–1, the natural content height is measured again, and Height
 * is set to that height times the progress. Outside design mode the constructor loads the Default
 * theme.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    
    /// <summary>
    /// Represents a WPF Account Notification control.
    /// </summary>
    [DesignTimeVisible(false)]
    public class Notification : ContentControl, IStiAccountV2Control
    {
        /// <summary>
        /// In a designer the theme is not loaded; at run time the control passes itself and the
        /// Default mode to StiAccountV2ThemeHelper.LoadControlTheme.
        /// </summary>
        public Notification()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        #region IStiControl
        /// <summary>
        /// Returns the fixed Notification value, which identifies this control type through the
        /// IStiAccountV2Control interface.
        /// </summary>
        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.Notification;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Registered with no metadata, so Progress defaults to 0.0 and has no callbacks or
        /// clamping in this class, unlike AnimationProgress.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty =
                   DependencyProperty.Register(
                       "Progress",
                       typeof(double),
                       typeof(Notification));

        /// <summary>
        /// Defaults to 1.0. Like Progress, it is stored as given, with no range check in this
        /// class.
        /// </summary>
        public static readonly DependencyProperty ToProgressProperty =
            DependencyProperty.Register(
                "ToProgress",
                typeof(double),
                typeof(Notification),
                new FrameworkPropertyMetadata(1.0));

        /// <summary>
        /// The default of 1.0 means fully expanded. Each new value goes through
        /// OnCoerceAnimationProgress first, so the change callback only ever sees values clamped to
        /// 0–1. AffectsMeasure also marks layout for a new measure on every change.
        /// </summary>
        public static readonly DependencyProperty AnimationProgressProperty =
            DependencyProperty.Register(
                "AnimationProgress",
                typeof(double),
                typeof(Notification),
                new FrameworkPropertyMetadata(
                    1.0,
                    FrameworkPropertyMetadataOptions.AffectsMeasure,
                    new PropertyChangedCallback(OnAnimationProgressChanged),
                    new CoerceValueCallback(OnCoerceAnimationProgress)));

        /// <summary>
        /// Typed as BitmapImage, so only BitmapImage instances or null are valid values, not other
        /// ImageSource kinds.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(
                "Icon",
                typeof(BitmapImage),
                typeof(Notification));                

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                "Title",
                typeof(string),
                typeof(Notification));

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
                "Message",
                typeof(string),
                typeof(Notification));

        public static readonly DependencyProperty ActionTextProperty =
            DependencyProperty.Register(
                "ActionText",
                typeof(string),
                typeof(Notification));

        /// <summary>
        /// Typed as object, so the date can be any content and not only text.
        /// </summary>
        public static readonly DependencyProperty DateContentProperty =
            DependencyProperty.Register(
                "DateContent",
                typeof(object),
                typeof(Notification));

        /// <summary>
        /// Defaults to true, as IsMessageExpanded does; the other bool properties here default to
        /// false.
        /// </summary>
        public static readonly DependencyProperty DeleteButtonEnabledProperty =
            DependencyProperty.Register(
                "DeleteButtonEnabled",
                typeof(bool),
                typeof(Notification),
                new PropertyMetadata(true));

        public static readonly DependencyProperty ShowProgressProperty =
            DependencyProperty.Register(
                "ShowProgress",
                typeof(bool),
                typeof(Notification));

        public static readonly DependencyProperty IsMessageExpandedProperty =
            DependencyProperty.Register(
                "IsMessageExpanded",
                typeof(bool),
                typeof(Notification),
                new PropertyMetadata(true));

        public static readonly DependencyProperty IsLastProperty =
            DependencyProperty.Register(
                "IsLast",
                typeof(bool),
                typeof(Notification));

        public static readonly DependencyProperty AnimationIconProperty =
            DependencyProperty.Register(
                "AnimationIcon",
                typeof(bool),
                typeof(Notification));

        /// <summary>
        /// Read once, in this_Loaded, to decide whether the highlight animation runs; changing it
        /// after Loaded has no effect in this class.
        /// </summary>
        public static readonly DependencyProperty IsNewProperty =
            DependencyProperty.Register(
                "IsNew",
                typeof(bool),
                typeof(Notification));

        /// <summary>
        /// Each CLR wrapper here only forwards to GetValue/SetValue, so bindings and styles that
        /// set the dependency property directly never pass through it.
        /// </summary>
        public double Progress
        {
            get
            {
                return (double)GetValue(ProgressProperty);
            }
            set
            {
                SetValue(ProgressProperty, value);
            }
        }

        public double ToProgress
        {
            get
            {
                return (double)GetValue(ToProgressProperty);
            }
            set
            {
                SetValue(ToProgressProperty, value);
            }
        }

        /// <summary>
        /// Setting this runs coercion and then OnAnimationProgressChanged, which rewrites Height;
        /// assigning 0 collapses the control to zero height.
        /// </summary>
        public double AnimationProgress
        {
            get
            {
                return (double)GetValue(AnimationProgressProperty);
            }
            set
            {
                SetValue(AnimationProgressProperty, value);
            }
        }

        public BitmapImage Icon
        {
            get
            {
                return (BitmapImage)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }

        public string ActionText
        {
            get
            {
                return (string)GetValue(ActionTextProperty);
            }
            set
            {
                SetValue(ActionTextProperty, value);
            }
        }

        public object DateContent
        {
            get
            {
                return GetValue(DateContentProperty);
            }
            set
            {
                SetValue(DateContentProperty, value);
            }
        }

        public bool DeleteButtonEnabled
        {
            get
            {
                return (bool)GetValue(DeleteButtonEnabledProperty);
            }
            set
            {
                SetValue(DeleteButtonEnabledProperty, value);
            }
        }

        public bool ShowProgress
        {
            get
            {
                return (bool)GetValue(ShowProgressProperty);
            }
            set
            {
                SetValue(ShowProgressProperty, value);
            }
        }

        public bool IsMessageExpanded
        {
            get
            {
                return (bool)GetValue(IsMessageExpandedProperty);
            }
            set
            {
                SetValue(IsMessageExpandedProperty, value);
            }
        }

        public bool IsLast
        {
            get
            {
                return (bool)GetValue(IsLastProperty);
            }
            set
            {
                SetValue(IsLastProperty, value);
            }
        }

        public bool AnimationIcon
        {
            get
            {
                return (bool)GetValue(AnimationIconProperty);
            }
            set
            {
                SetValue(AnimationIconProperty, value);
            }
        }

        public bool IsNew
        {
            get
            {
                return (bool)GetValue(IsNewProperty);
            }
            set
            {
                SetValue(IsNewProperty, value);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Bubbling routed event raised when the template's buttonClose is clicked. The handler
        /// type is EventHandler, so listeners receive the sender and the RoutedEventArgs typed as
        /// EventArgs.
        /// </summary>
        public static readonly RoutedEvent DeleteButtonClickEvent =
                    EventManager.RegisterRoutedEvent(
                        "DeleteButtonClick",
                        RoutingStrategy.Bubble,
                        typeof(EventHandler),
                        typeof(Notification));

        /// <summary>
        /// Same shape as DeleteButtonClickEvent, but raised from the template's hyperlinkAction
        /// link.
        /// </summary>
        public static readonly RoutedEvent ActionClickEvent =
                    EventManager.RegisterRoutedEvent(
                        "ActionClick",
                        RoutingStrategy.Bubble,
                        typeof(EventHandler),
                        typeof(Notification));

        /// <summary>
        /// The accessors go through AddHandler/RemoveHandler, so handlers attach to the routed
        /// event rather than to a delegate field.
        /// </summary>
        public event EventHandler DeleteButtonClick
        {
            add
            {
                AddHandler(DeleteButtonClickEvent, value);
            }
            remove
            {
                RemoveHandler(DeleteButtonClickEvent, value);
            }
        }

        public event EventHandler ActionClick
        {
            add
            {
                AddHandler(ActionClickEvent, value);
            }
            remove
            {
                RemoveHandler(ActionClickEvent, value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Example: with Height currently 20 and content that needs 80 at the current ActualWidth,
        /// Height is reset to NaN and 80 is returned. Later scaling therefore starts from the full
        /// height, not the shrunken one.
        /// </summary>
        private static double GetActualHeight(Notification notification)
        {
            // Calling Measure forces the visual tree to be rebuilt. This is
            // required in case we access the visuals before Measure or
            // Arrange has been called. The Height set by earlier frames is cleared first, since
            // Measure takes it into account.
            notification.Height = double.NaN;
            notification.Measure(new Size(notification.ActualWidth, double.PositiveInfinity));
            return notification.DesiredSize.Height;
        }

        /// <summary>
        /// Template parts are optional: if buttonClose is not a Button, or hyperlinkAction is not a
        /// Hyperlink, the matching event is simply never raised.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("buttonClose") is Button buttonClose)
            {
                buttonClose.Click += (b, e) => RaiseEvent(new RoutedEventArgs(DeleteButtonClickEvent));
            }

            if (GetTemplateChild("hyperlinkAction") is Hyperlink hyperlinkAction)
            {
                hyperlinkAction.Click += (b, e) => RaiseEvent(new RoutedEventArgs(ActionClickEvent));
            }

            // Subscribed here rather than in the constructor, so the highlight check runs only
            // once a template exists; the handler removes itself on its first run.
            Loaded += this_Loaded;
        }

        private void this_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes the highlight one-shot, so a later Loaded, such as after
            // the control is moved in the visual tree, does not replay it.
            Loaded -= this_Loaded;

            var notification = sender as Notification;
            // Both conditions are needed: IsNew must be set, and the template must supply a
            // SolidColorBrush named RootElementBrush. Otherwise nothing animates.
            if (notification.IsNew && GetTemplateChild("RootElementBrush") is SolidColorBrush rootElementBrush)
            {
                // Fades the brush from the given ARGB color to Transparent over two seconds.
                var animation = new ColorAnimation
                {
                    From = Color.FromArgb(70, 216, 99, 68),
                    To = Colors.Transparent,
                    Duration = TimeSpan.FromSeconds(2),
                };
                // BeginAnimation replaces any animation already running on the brush's Color.
                rootElementBrush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
            }
        }

        private static void OnAnimationProgressChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var notification = sender as Notification;
            // Example: a natural height of 80 with AnimationProgress 0.25 gives Height 20. A later
            // value of 0.5 gives 40, not 10, because GetActualHeight measures again from an unset
            // Height.
            notification.Height = GetActualHeight(notification) * notification.AnimationProgress;
        }

        private static object OnCoerceAnimationProgress(DependencyObject d, object baseValue)
        {
            var progress = (double)baseValue;
            // Examples: -0.3 becomes 0.0, 1.7 becomes 1.0, and 0.6 comes back unchanged as the
            // original boxed value.
            if (progress < 0)
            {
                return 0.0;
            }
            else if (progress > 1)
            {
                return 1.0;
            }
            return baseValue;
        }
        #endregion
    }
}
