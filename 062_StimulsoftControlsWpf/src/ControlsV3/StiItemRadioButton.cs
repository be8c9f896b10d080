using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A radio button drawn as a tile (the chart, gauge and label types of the designer's cloud
    /// windows); differs from StiRadioButton only in the theme style it requests.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiItemRadioButton : StiRadioButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiItemRadioButton;
        }
    }
}
