using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Makes the tooltips of the V2 controls: a plain text, or a bold header above a wrapped text.
    /// </summary>
    internal static class StiToolTipHelper
    {
        #region Methods
        public static ToolTip Get(string text, PlacementMode placement)
        {
            return Stimulsoft.Controls.Wpf.Helpers.StiToolTipHelper.Get(text, placement);
        }

        public static ToolTip Get(string header, string body, double maxWidth)
        {
            var panel = new StackPanel { MaxWidth = maxWidth };
            panel.Children.Add(new TextBlock { Text = header, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap });
            if (!string.IsNullOrEmpty(body))
                panel.Children.Add(new TextBlock { Text = body, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 4, 0, 0) });

            return new ToolTip { Content = panel };
        }
        #endregion
    }
}
