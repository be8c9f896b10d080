/*
 * Builds horizontal StackPanels used as tree node headers, each an image followed by a text block.
 * GetNodeBoldContent makes the image optional and, when text surrounds the main string, splits the
 * block into plain, bold and plain runs; GetNodeContent always takes an image and uses different
 * margins.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.ControlsV3;

using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;

namespace ObtaFen.Helpers
{
    public static class StiTreeViewContentCreator
    {
        public static StackPanel GetNodeBoldContent(string text, Image image)
        {
            return GetNodeBoldContent(null, text, null, image);
        }

        public static StackPanel GetNodeBoldContent(string textBefore, string textBold, string textAfter, Image image)
        {
            // With hit testing off, mouse clicks pass through the panel and its children to the
            // element underneath, such as the tree item.
            var stackPanel = new StackPanel { IsHitTestVisible = false, Orientation = System.Windows.Controls.Orientation.Horizontal };
            if (image != null)
                stackPanel.Children.Add(image);

            // When both surrounding strings are null, the main string is set as the block's whole
            // Text.
            if (textBefore == null && textAfter == null)
            {
                var textBlock = new TextBlock
                {
                    Margin = new Thickness(4, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = textBold
                };
                stackPanel.Children.Add(textBlock);
            }
            else
            {
                var textBlock = new TextBlock
                {
                    Margin = new Thickness(4, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                };

                textBlock.Inlines.Add(new Run(textBefore));
                textBlock.Inlines.Add(new Bold(new Run(textBold)));
                textBlock.Inlines.Add(new Run(textAfter));

                stackPanel.Children.Add(textBlock);
            }

            return stackPanel;
        }

        public static StackPanel GetNodeContent(string text, Image image)
        {
            var stackPanel = new StackPanel { IsHitTestVisible = false, Orientation = System.Windows.Controls.Orientation.Horizontal };
            // There is no null check here, unlike the bold variant; and because a WPF element has
            // a single parent, each call needs its own Image instance.
            stackPanel.Children.Add(image);

            var textBlock = new TextBlock { Margin = new Thickness(2, 2, 0, 2), VerticalAlignment = VerticalAlignment.Center, Text = text };
            stackPanel.Children.Add(textBlock);

            return stackPanel;
        }
    }
}
