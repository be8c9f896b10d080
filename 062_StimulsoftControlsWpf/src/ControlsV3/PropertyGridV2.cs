/*
 * An internal, sealed ContentControl that only applies the control theme in its constructor and
 * reports the PropertyGridV2 id through GetV3ID.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    internal sealed class PropertyGridV2 : ContentControl, IStiWpfV3Control
    {
        public PropertyGridV2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridV2;
        }
    }
}
