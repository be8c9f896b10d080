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

        /// <summary>
        /// A tooltip placed with its vertical and horizontal offsets from the place, its text wrapped at the width.
        /// </summary>
        public static ToolTip Get(string text, double offset, PlacementMode placement, double horizontalOffset, double maxWidth)
        {
            return new StiToolTip
            {
                Content = new TextBlock { Text = text, TextWrapping = System.Windows.TextWrapping.Wrap },
                Placement = placement,
                VerticalOffset = offset,
                HorizontalOffset = horizontalOffset,
                MaxWidth = maxWidth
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
