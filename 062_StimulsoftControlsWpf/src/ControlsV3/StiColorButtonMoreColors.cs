using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A palette button of the colour drop-down; requests its own theme style.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiColorButtonMoreColors : StiButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiColorButtonMoreColors;
        }
    }
}
