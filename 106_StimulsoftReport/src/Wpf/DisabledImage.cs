/*
 * Fades the image to 30% opacity when it is disabled and back to full opacity when it is enabled,
 * over half a second. Each fade starts from the current opacity.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf
{
    public class DisabledImage : Image
    {
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property != IsEnabledProperty) return;

            var to = this.Opacity;
            if ((bool)e.NewValue) to = 1; else to = 0.3;
            // The opacity getter returns the animated value, so a fade interrupted partway
            // continues from where it stopped. No animation starts when the target already
            // matches.
            if (to != this.Opacity)
            {
                System.Windows.Media.Animation.DoubleAnimation da = new System.Windows.Media.Animation.DoubleAnimation();
                da.Duration = TimeSpan.FromSeconds(0.5);
                da.From = this.Opacity;
                da.To = to;
                this.BeginAnimation(DisabledImage.OpacityProperty, da);
            }
        }
    }
}
