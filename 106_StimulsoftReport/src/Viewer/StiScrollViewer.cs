/*
 * Lets the viewer's scroll position be animated. ScrollViewer's own HorizontalOffset and
 * VerticalOffset are read-only, so two added dependency properties, HorzOffset and VertOffset,
 * take the animated values. OnPropertyChanged turns each new value into a ScrollToHorizontalOffset
 * or ScrollToVerticalOffset call, and AnimateTo starts those animations from the current offsets.
 */
#region Using

using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Threading;
#endregion

namespace Stimulsoft.Report.Viewer
{
    public class StiScrollViewer : ScrollViewer
    {
        #region Fields

        public static readonly DependencyProperty HorzOffsetProperty;
        public static readonly DependencyProperty VertOffsetProperty;

        /// <summary>
        /// The wrapper bypasses the dependency property: reading gives the real scroll offset and
        /// writing scrolls at once. Values set on HorzOffsetProperty itself, as by an animation,
        /// reach the scroll position through OnPropertyChanged.
        /// </summary>
        public double HorzOffset
        {
            get
            {
                return (double)HorizontalOffset;
            }
            set
            {
                ScrollToHorizontalOffset(value);                
            }
        }
        public double VertOffset
        {
            get
            {
                return (double)VerticalOffset;
            }
            set
            {
                ScrollToVerticalOffset(value);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Each axis is animated only when its target differs from the current offset and is not
        /// NaN, so passing NaN for one axis moves only the other. Speed rises over the first half
        /// of the duration and falls over the last tenth, and delay holds the start back.
        /// </summary>
        public void AnimateTo(double offsetX, double offsetY, TimeSpan duration, TimeSpan delay)
        {
            if (offsetX != HorizontalOffset && !Double.IsNaN(offsetX))
            {
                DoubleAnimation horzAnimation = new DoubleAnimation();
                horzAnimation.From = HorizontalOffset;
                horzAnimation.To = offsetX;
                horzAnimation.Duration = duration;
                horzAnimation.BeginTime = delay;
                horzAnimation.AccelerationRatio = 0.5;
                horzAnimation.DecelerationRatio = 0.1;
                BeginAnimation(HorzOffsetProperty, horzAnimation);                
            }
            if (offsetY != VerticalOffset && !Double.IsNaN(offsetY))
            {
                DoubleAnimation vertAnimation = new DoubleAnimation();
                vertAnimation.From = VerticalOffset;
                vertAnimation.To = offsetY;
                vertAnimation.Duration = duration;
                vertAnimation.BeginTime = delay;
                vertAnimation.AccelerationRatio = 0.5;
                vertAnimation.DecelerationRatio = 0.1;
                BeginAnimation(VertOffsetProperty, vertAnimation);
            }
        }
        #endregion

        #region override
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // An animation changes the property value on every frame, so each frame scrolls the
            // view.
            if (e.Property == HorzOffsetProperty)
                this.ScrollToHorizontalOffset((double)e.NewValue);
            if (e.Property == VertOffsetProperty)
                this.ScrollToVerticalOffset((double)e.NewValue);
        }
        #endregion

        #region Constructors
        static StiScrollViewer()
        {
            FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata();
            metadata.AffectsRender = true;
            // A default of 0 matches an unscrolled view.
            metadata.DefaultValue = (Double)0;
            metadata.Inherits = true;
            metadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            HorzOffsetProperty = DependencyProperty.Register("HorzOffset", typeof(Double), typeof(StiScrollViewer), metadata);
            FrameworkPropertyMetadata metadata2 = new FrameworkPropertyMetadata();
            metadata2.AffectsRender = true;
            metadata2.DefaultValue = (Double)0;
            metadata2.Inherits = true;
            metadata2.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            VertOffsetProperty = DependencyProperty.Register("VertOffset", typeof(Double), typeof(StiScrollViewer), metadata2);            
        }
        #endregion
    }
}
