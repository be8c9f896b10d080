/*
 * Builds header content for tree nodes as a horizontal StackPanel that holds an optional icon
 * followed by one text block. The bold overloads can split the text into a plain part, a bold part
 * and a plain part. GetNodeContent produces a plain header with different margins.
 */
using ObtaFen.Images;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ObtaFen.Helpers
{
    public static class StiCloudTreeViewContentCreator
    {
        #region Methods

        public static StackPanel GetNodeBoldContent(string text, Image image)
        {
            // With both surrounding parts null, the call takes the branch that sets the text
            // directly.
            return GetNodeBoldContent(null, text, null, image);
        }

        public static StackPanel GetNodeBoldContent(string textBefore, string textBold, string textAfter, Image image)
        {
            // When hit testing is off, the panel and its children ignore mouse input, so clicks
            // reach the tree item that hosts this header.
            var mainPanel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };

            if (image != null)
            {
                mainPanel.Children.Add(image);
            }

            // The text is set as a whole only when both surrounding parts are null. If either part
            // is given, three runs are built, and only the middle run is bold.
            if (textBefore == null && textAfter == null)
            {
                var textBlock = new TextBlock()
                {
                    Margin = new Thickness(4, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = textBold
                };
                mainPanel.Children.Add(textBlock);
            }
            else
            {
                var textBlock = new TextBlock
                {
                    Margin = new Thickness(4, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center
                };
                // The runs are added in display order: the text before, then the bold text, then
                // the text after.
                textBlock.Inlines.Add(new Run(textBefore));
                textBlock.Inlines.Add(new Bold(new Run(textBold)));
                textBlock.Inlines.Add(new Run(textAfter));
                mainPanel.Children.Add(textBlock);
            }

            return mainPanel;
        }

        public static StackPanel GetNodeContent(string text, Image image)
        {
            var mainPanel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };

            mainPanel.Children.Add(image);
            
            // This margin is 2 on the left, top and bottom, while the bold variant uses 4 on the
            // left only. Plain nodes therefore sit slightly closer to their icon and get a little
            // vertical padding.
            var textBlock = new TextBlock()
            {
                Margin = new Thickness(2, 2, 0, 2),
                VerticalAlignment = VerticalAlignment.Center,
                Text = text
            };
            mainPanel.Children.Add(textBlock);

            return mainPanel;
        }

        #endregion
    }
}
