using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    /// <summary>
    /// Makes the themed tooltip of a button or list item.
    /// </summary>
    public static class StiToolTipHelper
    {
        #region Methods
        public static ToolTip Get(string text, PlacementMode placement)
        {
            return new StiToolTip
            {
                Content = text,
                Placement = placement
            };
        }
        #endregion
    }
}
