using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The map gallery's radio button: a resource radio button (icon over text) in the map button's theme style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class MapRadioButton : ResourceRadioButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.MapRadioButton;
        }
    }
}
