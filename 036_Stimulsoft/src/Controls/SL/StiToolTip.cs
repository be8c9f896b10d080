using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// The tip of one element: made for the element (and set as its tool tip when asked), Dispose takes it off again.
    /// </summary>
    public class StiToolTip : ToolTip, IDisposable
    {
        public StiToolTip(FrameworkElement owner, bool attach)
        {
            this.PlacementTarget = owner;
            if (attach && owner != null) owner.ToolTip = this;
        }

        public void Dispose()
        {
            var owner = this.PlacementTarget as FrameworkElement;
            if (owner != null && owner.ToolTip == this) owner.ToolTip = null;
            this.PlacementTarget = null;
            this.Content = null;
        }
    }
}
