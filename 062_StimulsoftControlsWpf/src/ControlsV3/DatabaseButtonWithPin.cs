/*
 * Reuses the favorite button unchanged and differs only in the control ID it reports, here
 * DatabaseButtonWithPin.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class DatabaseButtonWithPin : DatabaseButtonWithFavorite
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DatabaseButtonWithPin;
        }
    }
}
