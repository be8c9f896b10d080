using System.Windows;

namespace Stimulsoft.Controls.SL
{
    /// <summary>The tip of the Mac look, shown above its element.</summary>
    public class StiMacTopToolTip : StiToolTip
    {
        public StiMacTopToolTip(FrameworkElement owner) : base(owner, true)
        {
            this.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
        }
    }
}
