/*
 * Scroll viewer for previews whose offsets can be animated. HorizontalOffset and VerticalOffset
 * are read-only, so the class adds HorzOffset and VertOffset dependency properties. AnimateTo
 * animates those properties, and OnPropertyChanged turns each new animated value into a real
 * scroll call. The theme mode comes from the virtual ThemeMode, which the constructor reads, so
 * subclasses can pick a different theme.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiPreviewScrollViewer : ScrollViewer, IStiWpfV2Control
    {
        public StiPreviewScrollViewer()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // The constructor calls the virtual ThemeMode, so a subclass override, such as Default
            // in StiPreviewScrollViewerV2, decides the theme loaded here.
            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiPreviewScrollViewer;
        }

        public virtual StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Win11;
            }
        }

        #region Properties

        /// <summary>
        /// Exists to be animated. Its value flows to the real offset in OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty HorzOffsetProperty = DependencyProperty.Register(
            "HorzOffset", typeof(double), typeof(StiPreviewScrollViewer), new PropertyMetadata(0.0));

        /// <summary>
        /// The CLR wrapper skips the dependency property. It reads the live HorizontalOffset and
        /// scrolls directly, so it can differ from the stored HorzOffsetProperty value.
        /// </summary>
        public double HorzOffset
        {
            get
            {
                return this.HorizontalOffset;
            }
            set
            {
                base.ScrollToHorizontalOffset(value);
            }
        }

        public static readonly DependencyProperty VertOffsetProperty = DependencyProperty.Register(
            "VertOffset", typeof(double), typeof(StiPreviewScrollViewer), new PropertyMetadata(0.0));

        /// <summary>
        /// Like HorzOffset, it reads and writes the real vertical offset, not VertOffsetProperty.
        /// </summary>
        public double VertOffset
        {
            get => this.VerticalOffset;
            set => base.ScrollToVerticalOffset(value);
        }

        #endregion

        #region Methods
        /// <summary>
        /// An axis is animated only when its target is not NaN and differs from the current offset.
        /// Pass NaN to leave an axis alone. Both animations share the duration and the start delay.
        /// AccelerationRatio 0.5 and DecelerationRatio 0.1 speed up over the first half and slow
        /// down over the last tenth.
        /// </summary>
        public void AnimateTo(double offsetX, double offsetY, TimeSpan duration, TimeSpan delay)
        {
            if (!(offsetX == HorizontalOffset) && !double.IsNaN(offsetX))
            {
                DoubleAnimation verticalAnimation = new DoubleAnimation
                {
                    From = HorizontalOffset,
                    To = offsetX,
                    Duration = duration,
                    BeginTime = delay,
                    AccelerationRatio = 0.5,
                    DecelerationRatio = 0.1
                };

                // Animating the dependency property raises OnPropertyChanged on each frame, and
                // that moves the real scroll position.
                this.BeginAnimation(HorzOffsetProperty, verticalAnimation);
            }

            if (!(offsetY == VerticalOffset) && !double.IsNaN(offsetY))
            {
                DoubleAnimation horizontalAnimation = new DoubleAnimation
                {
                    From = VerticalOffset,
                    To = offsetY,
                    Duration = duration,
                    BeginTime = delay,
                    AccelerationRatio = 0.5,
                    DecelerationRatio = 0.1
                };

                this.BeginAnimation(VertOffsetProperty, horizontalAnimation);
            }
        }

        /// <summary>
        /// Does nothing without a ScrollInfo. Otherwise it moves one wheel step: up when the view
        /// is scrolled down from the top, and down when it is at offset 0.
        /// </summary>
        public void Update()
        {
            if (this.ScrollInfo != null)
            {
                if (VerticalOffset > 0d)
                {
                    this.ScrollInfo.MouseWheelUp();
                }

                else
                {
                    this.ScrollInfo.MouseWheelDown();
                }
            }
        }

        #endregion

        #region Overrides

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Routes animated or set values of the helper properties to the real scroll offsets.
            if (e.Property == HorzOffsetProperty)
            {
                this.ScrollToHorizontalOffset((double)e.NewValue);
            }

            if (e.Property == VertOffsetProperty)
            {
                this.ScrollToVerticalOffset((double)e.NewValue);
            }
        }

        #endregion
    }
}
