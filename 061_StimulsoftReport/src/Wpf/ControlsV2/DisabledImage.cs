/*
 * An Image that fades its opacity over half a second whenever its enabled state changes: to full
 * when enabled, to 0.3 when disabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class DisabledImage : Image
    {
        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == UIElement.IsEnabledProperty)
            {
                double opacityTo = this.Opacity;
                if ((bool)(e.NewValue)) opacityTo = 1;
                else opacityTo = 0.3;

                // No animation starts when opacity is already at the target, e.g. an image that
                // starts enabled at opacity 1.
                if (opacityTo != Opacity)
                {
                    DoubleAnimation animation = new DoubleAnimation
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = this.Opacity,
                        To = opacityTo
                    };

                    // The animation starts from the current, possibly mid-fade value. It holds its
                    // end value, so Opacity reads the target afterwards.
                    this.BeginAnimation(OpacityProperty, animation);
                }
            }
        }
    }
}
