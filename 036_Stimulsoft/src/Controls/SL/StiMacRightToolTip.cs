using System.Windows;

namespace Stimulsoft.Controls.SL
{
    /// <summary>The tip of the Mac look, shown at the right of its element.</summary>
    public class StiMacRightToolTip : StiToolTip
    {
        public StiMacRightToolTip(FrameworkElement owner) : base(owner, true)
        {
            this.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
        }
    }
}
