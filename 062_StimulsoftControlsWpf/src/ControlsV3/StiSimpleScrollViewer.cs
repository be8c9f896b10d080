/*
 * A themed ScrollViewer with HorzOffset and VertOffset dependency properties that AnimateTo can
 * animate with easing. Unlike a callback-based design, the forwarding to ScrollToHorizontalOffset
 * and ScrollToVerticalOffset happens in OnPropertyChanged, which inspects every property change on
 * the control. The CLR wrappers read the live offsets and scroll directly, bypassing the
 * dependency properties. AnimateTo has no zero-duration shortcut and always builds animations for
 * each axis that has to move.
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
    public sealed class StiSimpleScrollViewer : ScrollViewer, IStiWpfV3Control
    {
        public StiSimpleScrollViewer()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region Properties
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiSimpleScrollViewer;
        }

        /// <summary>
        /// The property is registered without a callback. OnPropertyChanged below turns its changes
        /// into scrolling.
        /// </summary>
        public static readonly DependencyProperty HorzOffsetProperty = DependencyProperty.Register("HorzOffset",
           typeof(double), typeof(StiSimpleScrollViewer), new PropertyMetadata(0.0));

        public double HorzOffset
        {
            get
            {
                // This reads the live ScrollViewer offset, not the animated dependency property
                // value.
                return HorizontalOffset;
            }
            set
            {
                this.ScrollToHorizontalOffset(value);
            }
        }

        public static readonly DependencyProperty VertOffsetProperty = DependencyProperty.Register("VertOffset",
            typeof(double), typeof(StiSimpleScrollViewer), new PropertyMetadata(0.0));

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
        #endregion

        public void AnimateTo(double offsetX, double offsetY, TimeSpan duration, TimeSpan delay)
        {
            // An axis already at the target, or given NaN, is left alone, so NaN can be used to
            // animate one axis only.
            if (offsetX != this.HorizontalOffset && !double.IsNaN(offsetX))
            {
                // The motion accelerates over the first half of the duration and decelerates over
                // the last tenth.
                DoubleAnimation animH = new DoubleAnimation()
                {
                    From = HorizontalOffset,
                    To = offsetX,
                    Duration = duration,
                    BeginTime = delay,
                    AccelerationRatio = 0.5,
                    DecelerationRatio = 0.1,
                };
                this.BeginAnimation(HorzOffsetProperty, animH);
            }

            if (offsetY != this.VerticalOffset && !double.IsNaN(offsetY))
            {
                DoubleAnimation animV = new DoubleAnimation()
                {
                    From = VerticalOffset,
                    To = offsetY,
                    Duration = duration,
                    BeginTime = delay,
                    AccelerationRatio = 0.5,
                    DecelerationRatio = 0.1,
                };
                // Starting a new animation replaces the one still running on the same property.
                this.BeginAnimation(VertOffsetProperty, animV);
            }
        }

        /// <summary>
        /// Nudges ScrollInfo one wheel step: up when the vertical offset is above zero, otherwise
        /// down.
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

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base runs first, so normal dependency property handling happens before the
            // scroll is applied.
            base.OnPropertyChanged(e);

            // Each tick of an animation on these properties arrives here and moves the viewport.
            if (e.Property == HorzOffsetProperty)
            {
                this.ScrollToHorizontalOffset((double)e.NewValue);
            }
            if (e.Property == VertOffsetProperty)
            {
                this.ScrollToVerticalOffset((double)e.NewValue);
            }
        }
    }
}
