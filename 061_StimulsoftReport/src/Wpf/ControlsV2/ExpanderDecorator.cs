/*
 * A decorator that shows or hides its child by animating its own Height. Setting IsExpanded calls
 * UpdateHeight, which animates from the current ActualHeight either to the content's measured
 * height or to 0, over AnimationTime. After expanding, it clears Height back to auto (NaN); after
 * shrinking, it collapses Visibility. Changes made before the Loaded event are ignored, and Loaded
 * then applies the current state once without animation.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class ExpanderDecorator : Decorator
    {
        #region DependencyProperty
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded",
            typeof(bool),
            typeof(ExpanderDecorator),
            new FrameworkPropertyMetadata(false, OnIsExpandedChanged));
		#endregion

        #region Fields
        /// <summary>
        /// Public, static and shared by every instance, so changing it alters the duration of all
        /// later animations; the default is 0.4 seconds.
        /// </summary>
        public static TimeSpan AnimationTime = TimeSpan.FromSeconds(0.4);

        /// <summary>
        /// Set once in the Loaded handler; until then UpdateHeight returns at once.
        /// </summary>
        private bool isLoaded = false;
        #endregion

        #region Properties
        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// When allowAnimation is false, the final state is applied immediately and the method
        /// returns before any storyboard is built.
        /// </summary>
        internal void UpdateHeight(bool allowAnimation = true)
        {
            if (this.isLoaded == false)
                return;

            DoubleAnimation animation = null;

            if (IsExpanded)
            {
                // The decorator is made visible first so the growing height can be seen while the
                // animation runs.
                this.Visibility = Visibility.Visible;
                if (allowAnimation)
                {
                    animation = new DoubleAnimation
                    {
                        EasingFunction = new CircleEase { EasingMode = EasingMode.EaseInOut },
                        Duration = AnimationTime,
                        From = this.ActualHeight,
                        To = GetActualHeight(),
                        DecelerationRatio = 1,
                    };

                    // Removing the animation releases HeightProperty, and NaN brings back
                    // auto-sizing, so later content changes can resize the decorator.
                    animation.Completed += (c, d) =>
                    {
                        this.BeginAnimation(FrameworkElement.HeightProperty, null);
                        this.Height = double.NaN;
                    };
                }
                else
                {
                    this.Height = double.NaN;
                    return;
                }
            }
            else
            {
                if (allowAnimation)
                {
                    animation = new DoubleAnimation
                    {
                        EasingFunction = new CircleEase { EasingMode = EasingMode.EaseInOut },
                        Duration = AnimationTime,
                        From = this.ActualHeight,
                        To = 0,
                        AccelerationRatio = 1
                    };

                    // The finished animation keeps holding Height at 0; this handler only changes
                    // Visibility.
                    animation.Completed += (c, d) =>
                    {
                        this.Visibility = Visibility.Collapsed;
                    };
                }
                else
                {
                    this.Height = 0;
                    this.Visibility = Visibility.Collapsed;
                    return;
                }
            }

            Storyboard.SetTarget(animation, this);
            Storyboard.SetTargetProperty(animation, new PropertyPath(FrameworkElement.HeightProperty));

            var storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            storyboard.Begin();
        }

        private static void OnIsExpandedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var control = (ExpanderDecorator)sender;
            control.UpdateHeight(true);
        }

        /// <summary>
        /// Measures the content against a 9999 by 9999 bound, so its desired height is effectively
        /// unconstrained. It returns 0 when the child is not a ContentPresenter holding a
        /// FrameworkElement; in that case an expand animates to 0 and then Height switches to auto.
        /// </summary>
        private double GetActualHeight()
        {
            if (Child is ContentPresenter presenter && presenter.Content is FrameworkElement fe)
            {
                fe.InvalidateMeasure();
                fe.Measure(new Size(9999, 9999));
                return fe.DesiredSize.Height;
            }

            return 0;
        }
        #endregion

        public ExpanderDecorator()
        {
            // isLoaded is set before the update so UpdateHeight actually runs, and passing false
            // makes the initial state appear without a transition.
            this.Loaded += (c, d) =>
            {
                isLoaded = true;
                UpdateHeight(false);
            };
        }
    }
}
