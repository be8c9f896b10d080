using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Report.SLDesign.ImageCache;

namespace Stimulsoft.Report.SLDesign.Helpers
{
    /// <summary>
    /// The header of a row of the designer's trees (the dictionary, the data pickers): the row's image, then its
    /// text; with text before or after, the middle part is bold (a column's or relation's name in its title).
    /// </summary>
    public static class StiHeaderHelper
    {
        #region Methods
        public static StackPanel GetNodeContent(string text, StiDictionaryImageId imageId)
        {
            return GetNodeContent(null, text, null, StiSLDictionaryImageCache.GetImage(imageId));
        }

        public static StackPanel GetNodeContent(string text, Image image)
        {
            return GetNodeContent(null, text, null, image);
        }

        public static StackPanel GetNodeContent(string textBefore, string textBold, string textAfter, Image image)
        {
            var stackPanel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };
            if (image != null)
                stackPanel.Children.Add(image);

            var textBlock = new TextBlock
            {
                Margin = new Thickness(2, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            if (string.IsNullOrEmpty(textBefore) && string.IsNullOrEmpty(textAfter))
            {
                textBlock.Text = textBold;
            }
            else
            {
                textBlock.Inlines.Add(new Run(textBefore ?? string.Empty));
                textBlock.Inlines.Add(new Bold(new Run(textBold ?? string.Empty)));
                textBlock.Inlines.Add(new Run(textAfter ?? string.Empty));
            }
            stackPanel.Children.Add(textBlock);

            return stackPanel;
        }

        /// <summary>
        /// The text of a tree row whose header GetNodeContent made (its last part, the text); empty for other rows.
        /// </summary>
        public static string GetTextFromNode(this object node)
        {
            var panel = (node as HeaderedItemsControl)?.Header as StackPanel;
            if (panel == null || panel.Children.Count == 0) return string.Empty;
            return (panel.Children[panel.Children.Count - 1] as TextBlock)?.Text ?? string.Empty;
        }
        #endregion
    }
}
