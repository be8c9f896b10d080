/*
 * Image that shows at full opacity while enabled and at 30% opacity while disabled, updated on
 * each IsEnabled change.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
	[DesignTimeVisible(false)]
	public class DisabledImage : Image
	{
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == IsEnabledProperty)
            {
                // An enabled image gets 1 and a disabled one 0.3. Opacity is written only when it
                // differs from that value.
                double desiredOpacity = ((bool)e.NewValue) ? 1 : 0.3;
                if (desiredOpacity != this.Opacity)
                    this.Opacity = desiredOpacity;
            }
        }
    }
}
