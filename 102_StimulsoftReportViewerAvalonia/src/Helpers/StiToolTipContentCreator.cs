using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// The content of the help tool tips of the setup windows: a bold header over a wrapped body.
    /// </summary>
    internal static class StiToolTipContentCreator
    {
        #region Methods
        public static Control Get(string header, string body, double maxWidth)
        {
            var panel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                MaxWidth = maxWidth
            };

            if (!string.IsNullOrEmpty(header))
                panel.Children.Add(new TextBlock
                {
                    Text = header,
                    FontWeight = FontWeight.Bold,
                    TextWrapping = TextWrapping.Wrap
                });

            if (!string.IsNullOrEmpty(body))
                panel.Children.Add(new TextBlock
                {
                    Text = body,
                    TextWrapping = TextWrapping.Wrap,
                    Margin = new global::Avalonia.Thickness(0, string.IsNullOrEmpty(header) ? 0 : 4, 0, 0)
                });

            return panel;
        }
        #endregion
    }
}
