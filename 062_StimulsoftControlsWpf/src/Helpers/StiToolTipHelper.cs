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
        public static ToolTip Get(string text)
        {
            return new StiToolTip
            {
                Content = text
            };
        }

        /// <summary>
        /// A tooltip placed with its vertical offset from the place (a negative offset moves it up).
        /// </summary>
        public static ToolTip Get(string text, double offset, PlacementMode placement)
        {
            return new StiToolTip
            {
                Content = text,
                Placement = placement,
                VerticalOffset = offset
            };
        }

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
