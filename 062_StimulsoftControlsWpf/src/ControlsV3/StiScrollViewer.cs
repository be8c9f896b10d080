/*
 * A themed ScrollViewer that adds HorzOffset and VertOffset dependency properties, because
 * ScrollViewer's own offsets are read-only and cannot be animated. The property-changed callbacks
 * pass each new value to ScrollToHorizontalOffset or ScrollToVerticalOffset. The CLR wrappers
 * instead read the live offsets and scroll directly without touching the dependency properties.
 * AnimateTo starts a DoubleAnimation on one or both properties, or jumps straight to the target
 * when the duration is zero.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

#pragma warning disable 1591

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiScrollViewer : ScrollViewer, IStiWpfV3Control
    {
        public StiScrollViewer()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiScrollViewer;
        }

        /// <summary>
        /// The default of 0.0 means a first animation to 0 raises no change. AnimateTo avoids that
        /// case by comparing with the live offset.
        /// </summary>
        public static readonly DependencyProperty HorzOffsetProperty = DependencyProperty.Register("HorzOffset",
           typeof(double), typeof(StiScrollViewer), new PropertyMetadata(0.0, HorzOffset_Changed));

        public double HorzOffset
        {
            get
            {
                // This reads ScrollViewer's live offset rather than the dependency property, so
                // the two can differ after manual scrolling.
                return HorizontalOffset;
            }
            set
            {
                this.ScrollToHorizontalOffset(value);
            }
        }

        /// <summary>
        /// Called on every animation tick, which turns the animated value into actual scrolling.
        /// </summary>
        private static void HorzOffset_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sv = (StiScrollViewer)d;
            sv.ScrollToHorizontalOffset((double)e.NewValue);
        }

        public static readonly DependencyProperty VertOffsetProperty = DependencyProperty.Register("VertOffset",
            typeof(double), typeof(StiScrollViewer), new PropertyMetadata(0.0, VertOffset_Changed));

        public double VertOffset
        {
            get
            {
                return VerticalOffset;
            }
            set
            {
                this.ScrollToVerticalOffset(value);
            }
        }

        private static void VertOffset_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sv = (StiScrollViewer)d;
            sv.ScrollToVerticalOffset((double)e.NewValue);
        }

        public void AnimateTo(double offsetX, double offsetY, TimeSpan duration, TimeSpan delay)
        {
            // A zero duration scrolls at once on both axes and ignores the delay.
            if (duration == TimeSpan.Zero)
            {
                this.ScrollToHorizontalOffset(offsetX);
                this.ScrollToVerticalOffset(offsetY);
                return;
            }

            // An axis is skipped when it is already at the target or when the target is NaN. For
            // example, passing NaN for offsetX animates only the vertical axis.
            if (offsetX != this.HorizontalOffset && !double.IsNaN(offsetX))
            {
                DoubleAnimation animH = new DoubleAnimation()
                {
                    From = HorizontalOffset,
                    To = offsetX,
                    Duration = duration,
                    BeginTime = delay,
                };
                // BeginAnimation replaces any animation still running on this property, so a new
                // call redirects the scroll from its current position.
                this.BeginAnimation(HorzOffsetProperty, animH);
            }

            if (offsetY != this.VerticalOffset && !double.IsNaN(offsetY))
            {
                DoubleAnimation animV = new DoubleAnimation()
                {
                    From = VerticalOffset,
                    To = offsetY,
                    Duration = duration,
                    BeginTime = delay
                };
                this.BeginAnimation(VertOffsetProperty, animV);
            }
        }

        /// <summary>
        /// Sends one wheel step to ScrollInfo: up when scrolled below the top, down when at the
        /// top.
        /// </summary>
        public void Update()
        {
            if (this.ScrollInfo != null)
            {
                if (this.VerticalOffset > 0)
                {
                    this.ScrollInfo.MouseWheelUp();
                }
                else
                {
                    this.ScrollInfo.MouseWheelDown();
                }
            }
        }
    }
}
