/*
 * Draws a progress bar whose fill width animates from the previous value to the new one. A change
 * to BarValueDesired stores the old value in BarValueSet, and that setter starts the animation.
 * Resizing the track also starts the animation. The animation runs only after both a value change
 * and a track width change have happened. The fill width is the track width scaled by value
 * divided by BarMaximum.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class ProgressBarControl : System.Windows.Controls.Control, IStiAccountV2Control
    {
        /// <summary>
        /// Registered under the name "BarValueDesired". Its callback captures the previous value so
        /// that AnimateWidth has a start point.
        /// </summary>
        public static readonly DependencyProperty BarValueProperty =
            DependencyProperty.Register("BarValueDesired", typeof(double), typeof(ProgressBarControl), new UIPropertyMetadata(0.0, BarValueDesired_PropertyChanged));

        public static readonly DependencyProperty BarMaximumProperty =
            DependencyProperty.Register("BarMaximum", typeof(double), typeof(ProgressBarControl), new UIPropertyMetadata(100.0));

        /// <summary>
        /// Last measured ActualWidth of TrackBorder. It stays 0 until the first width notification
        /// arrives.
        /// </summary>
        private double trackWidth;
        /// <summary>
        /// isAnimate is set by a value change and isRefresh by a width change. AnimateWidth does
        /// nothing until both are true.
        /// </summary>
        private bool isAnimate;
        private bool isRefresh;

        private Border TrackBorder;
        private Border BarFill;

        public event PropertyChangedEventHandler BarValueChanged;

        /// <summary>
        /// In the designer no theme is loaded.
        /// </summary>
        public ProgressBarControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.ProgressBarControl;
        }

        /// <summary>
        /// Holds the value the bar animates from, that is, the value BarValueDesired had before its
        /// latest change.
        /// </summary>
        private double barValueSet;

        public double BarValueSet
        {
            get
            {
                return this.barValueSet;
            }
            set
            {
                // BarValueChanged is raised with the name "BarValueSet" before the animation
                // starts.
                this.barValueSet = value;
                OnPropertyChanged("BarValueSet");

                isAnimate = true;
                AnimateWidth();
            }
        }

        public double BarValueDesired
        {
            get
            { return (double)GetValue(BarValueProperty); }
            set
            { SetValue(BarValueProperty, value); }
        }

        /// <summary>
        /// When this runs, BarValueDesired already holds e.NewValue. Storing e.OldValue therefore
        /// gives AnimateWidth both ends of the transition.
        /// </summary>
        public static void BarValueDesired_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ProgressBarControl)d).BarValueSet = (double)e.OldValue;
        }

        public double BarMaximum
        {
            get
            { return (double)GetValue(BarMaximumProperty); }
            set
            { SetValue(BarMaximumProperty, value); }
        }

        /// <summary>
        /// A resize replays the transition from BarValueSet to BarValueDesired using the new track
        /// width.
        /// </summary>
        private void ActualWidth_ValueChanged(object a_sender, EventArgs a_e)
        {
            trackWidth = TrackBorder.ActualWidth;
            isRefresh = true;
            AnimateWidth();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            TrackBorder = GetTemplateChild("TrackBorder") as Border;
            BarFill = GetTemplateChild("BarFill") as Border;

            // Subscribes to ActualWidth changes on the template's TrackBorder. Width animation
            // needs the real track width.
            var dependencyPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(Border.ActualWidthProperty, typeof(Border));
            if (dependencyPropertyDescriptor != null)
            {
                dependencyPropertyDescriptor.AddValueChanged(TrackBorder, ActualWidth_ValueChanged);
            }
        }

        public void AnimateWidth()
        {
            if (isAnimate && isRefresh)
            {
                double oldPart = BarValueSet / BarMaximum;
                double oldWidth = trackWidth * oldPart;

                double newPart = BarValueDesired / BarMaximum;
                double newWidth = trackWidth * newPart;

                // The duration is proportional to the fraction gained. For example, with a maximum
                // of 100 going from 20 to 50 on a 300-pixel track, the fill grows from 60 to 150
                // over 450 ms. A decrease gives a negative value, which is raised to 100 ms.
                double duration = (1500 * (newPart - oldPart));
                if (duration < 100)
                    duration = 100;

                var barFillAnimation = new DoubleAnimation(oldWidth, newWidth, TimeSpan.FromMilliseconds(duration));
                // The explicit start width makes each run begin at the old value, whatever width a
                // running animation has reached.
                BarFill.BeginAnimation(FrameworkElement.WidthProperty, barFillAnimation);
            }
        }

        protected void OnPropertyChanged(string name)
        {
            var handler = BarValueChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
