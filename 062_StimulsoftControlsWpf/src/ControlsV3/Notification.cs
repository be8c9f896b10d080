/*
 * Defines a themed notification card whose title, message, icon, progress and flags are dependency
 * properties for its template to bind. Clicks on the template's close button and action hyperlink
 * are raised again as the bubbling DeleteButtonClick and ActionClick routed events.
 * AnimationProgress is clamped into 0..1 and drives the card's height: each change measures the
 * card at full height and sets Height to that height times the progress. On its first load, a
 * notification marked IsNew fades a brush from its template to transparent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class Notification : ContentControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Notification;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Registered without metadata, so it defaults to 0.0 and a change triggers no layout or
        /// callback in this class.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(double), typeof(Notification));

        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        /// <summary>
        /// Defaults to 1.0; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty ToProgressProperty =
            DependencyProperty.Register("ToProgress", typeof(double), typeof(Notification), new FrameworkPropertyMetadata { DefaultValue = 1.0 });

        public double ToProgress
        {
            get { return (double)GetValue(ToProgressProperty); }
            set { SetValue(ToProgressProperty, value); }
        }

        /// <summary>
        /// The coerce callback clamps the value before the changed callback resizes the card. The
        /// changed callback runs only on an actual change, so at the default 1.0 Height stays unset
        /// and the card sizes itself automatically.
        /// </summary>
        public static readonly DependencyProperty AnimationProgressProperty =
            DependencyProperty.Register("AnimationProgress", typeof(double), typeof(Notification), new FrameworkPropertyMetadata
            {
                AffectsMeasure = true,
                DefaultValue = 1.0,
                PropertyChangedCallback = OnAnimationProgressChanged,
                CoerceValueCallback = OnCoerceAnimationProgress
            });
        public double AnimationProgress
        {
            get { return (double)GetValue(AnimationProgressProperty); }
            set { SetValue(AnimationProgressProperty, value); }
        }

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(Notification));

        public BitmapImage Icon
        {
            get { return (BitmapImage)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(Notification));

        public string Title
        {
            get { return GetValue(TitleProperty) as string; }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(Notification));

        public string Message
        {
            get { return GetValue(MessageProperty) as string; }
            set { SetValue(MessageProperty, value); }
        }

        public static readonly DependencyProperty ActionTextProperty =
            DependencyProperty.Register("ActionText", typeof(string), typeof(Notification));

        public string ActionText
        {
            get { return GetValue(ActionTextProperty) as string; }
            set { SetValue(ActionTextProperty, value); }
        }

        /// <summary>
        /// Typed as object, so it accepts any content the template can present.
        /// </summary>
        public static readonly DependencyProperty DateContentProperty =
            DependencyProperty.Register("DateContent", typeof(object), typeof(Notification));

        public object DateContent
        {
            get { return GetValue(DateContentProperty); }
            set { SetValue(DateContentProperty, value); }
        }

        /// <summary>
        /// Defaults to true.
        /// </summary>
        public static readonly DependencyProperty DeleteButtonEnabledProperty =
            DependencyProperty.Register("DeleteButtonEnabled", typeof(bool), typeof(Notification), new PropertyMetadata(true));
        public bool DeleteButtonEnabled
        {
            get { return (bool)GetValue(DeleteButtonEnabledProperty); }
            set { SetValue(DeleteButtonEnabledProperty, value); }
        }

        public static readonly DependencyProperty ShowProgressProperty =
            DependencyProperty.Register("ShowProgress", typeof(bool), typeof(Notification));

        public bool ShowProgress
        {
            get { return (bool)GetValue(ShowProgressProperty); }
            set { SetValue(ShowProgressProperty, value); }
        }

        /// <summary>
        /// Defaults to true, unlike the other flags here, which default to false.
        /// </summary>
        public static readonly DependencyProperty IsMessageExpandedProperty =
            DependencyProperty.Register("IsMessageExpanded", typeof(bool), typeof(Notification), new PropertyMetadata(true));

        public bool IsMessageExpanded
        {
            get { return (bool)GetValue(IsMessageExpandedProperty); }
            set { SetValue(IsMessageExpandedProperty, value); }
        }

        public static readonly DependencyProperty IsLastProperty =
            DependencyProperty.Register("IsLast", typeof(bool), typeof(Notification));

        public bool IsLast
        {
            get { return (bool)GetValue(IsLastProperty); }
            set { SetValue(IsLastProperty, value); }
        }

        public static readonly DependencyProperty AnimationIconProperty =
            DependencyProperty.Register("AnimationIcon", typeof(bool), typeof(Notification));

        public bool AnimationIcon
        {
            get { return (bool)GetValue(AnimationIconProperty); }
            set { SetValue(AnimationIconProperty, value); }
        }

        /// <summary>
        /// Read once, in the first Loaded handler after the template is applied; setting it later
        /// starts no highlight.
        /// </summary>
        public static readonly DependencyProperty IsNewProperty =
            DependencyProperty.Register("IsNew", typeof(bool), typeof(Notification));

        public bool IsNew
        {
            get { return (bool)GetValue(IsNewProperty); }
            set { SetValue(IsNewProperty, value); }
        }
        #endregion

        #region Events
        /// <summary>
        /// Bubbles, so a containing list can handle deletes for all its cards with a single
        /// handler.
        /// </summary>
        public static readonly RoutedEvent DeleteButtonClickEvent = EventManager.RegisterRoutedEvent(
            "DeleteButtonClick", RoutingStrategy.Bubble, typeof(EventHandler), typeof(Notification));

        public event EventHandler DeleteButtonClick
        {
            add { AddHandler(DeleteButtonClickEvent, value); }
            remove { RemoveHandler(DeleteButtonClickEvent, value); }
        }

        public static readonly RoutedEvent ActionClickEvent = EventManager.RegisterRoutedEvent(
            "ActionClick", RoutingStrategy.Bubble, typeof(EventHandler), typeof(Notification));

        public event EventHandler ActionClick
        {
            add { AddHandler(ActionClickEvent, value); }
            remove { RemoveHandler(ActionClickEvent, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the card's full natural height at its current width, whatever the current
        /// animation step.
        /// </summary>
        private static double GetActualHeight(Notification notification)
        {
            // Measure takes the explicit Height into account, so the Height set by earlier frames
            // is cleared before measuring.
            notification.Height = double.NaN;
            notification.Measure(new Size(notification.ActualWidth, double.PositiveInfinity));
            return notification.DesiredSize.Height;
        }
        #endregion

        #region Base
        /// <summary>
        /// Each template part is optional; a missing part, or one of another type, is skipped
        /// without error.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (GetTemplateChild("buttonClose") is Button buttonClose)
            {
                buttonClose.Click += (d, e) => RaiseEvent(new RoutedEventArgs(DeleteButtonClickEvent));
            }

            if (GetTemplateChild("hyperlinkAction") is Hyperlink hyperlinkAction)
            {
                hyperlinkAction.Click += (d, e) => RaiseEvent(new RoutedEventArgs(ActionClickEvent));
            }

            // Attached after the template is applied, so the Loaded handler can find the brush
            // through GetTemplateChild.
            Loaded += This_Loaded;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching on the first run makes the highlight play once, even if the card is loaded
            // again later.
            Loaded -= This_Loaded;

            var notification = sender as Notification;

            if (notification.IsNew)
            {
                // The brush must be a SolidColorBrush named in the template; otherwise no
                // highlight plays.
                if (GetTemplateChild("RootElementBrush") is SolidColorBrush brush)
                {
                    // The color goes from the given tint to transparent over two seconds.
                    ColorAnimation animation = new ColorAnimation
                    {
                        From = Color.FromArgb(70, 216, 99, 68),
                        To = Colors.Transparent,
                        Duration = new Duration(TimeSpan.FromSeconds(2))
                    };

                    brush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
                }
            }
        }
        #endregion

        #region Handlers
        private static void OnAnimationProgressChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var notification = sender as Notification;
            // For example, a card that measures 80 at full height with AnimationProgress 0.25 gets
            // Height 20, and at 1.0 it gets its full 80.
            notification.Height = (double)GetActualHeight(notification) * notification.AnimationProgress;
        }

        /// <summary>
        /// Clamps into 0..1. For example, -0.2 becomes 0.0 and 1.5 becomes 1.0. An in-range value
        /// is returned as the same boxed object. NaN fails both tests and is kept, which makes
        /// Height NaN, that is, automatic.
        /// </summary>
        private static object OnCoerceAnimationProgress(DependencyObject d, object baseValue)
        {
            double val = (double)baseValue;

            if (val < 0.0)
                return 0.0;

            if (val > 1.0)
                return 1.0;

            return baseValue;
        }
        #endregion

        #region Ctor
        public Notification()
        {
            // Loads the theme in the constructor, so its resources are in place before the
            // template is applied.
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
