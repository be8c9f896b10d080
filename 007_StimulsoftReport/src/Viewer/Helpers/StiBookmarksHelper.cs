/*
 * Builds and refreshes the headers of bookmark tree items: a horizontal panel with an icon chosen
 * by StiBookmarksImage, then a text label. UpdateTreeViewImage depends on that layout, since it
 * casts the header to StackPanel and swaps only its first child.
 */
using Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml;
using Stimulsoft.Controls.SL;
using System.Windows.Controls;
using System.Windows;

namespace Stimulsoft.Report.Viewer.Helpers
{
    internal static class StiBookmarksHelper
    {
        #region Methods
        public static StackPanel GetTreeViewContent(string text, StiBookmarksImage bookmarksImage)
        {
            StackPanel content = new StackPanel();
            // Hit testing is off, so the header panel and its children never receive pointer input
            // themselves.
            content.IsHitTestVisible = false;
            content.Orientation = Orientation.Horizontal;

            // A value that matches no case adds no icon, which leaves the label as the panel's
            // first child.
            switch (bookmarksImage)
            {
                case StiBookmarksImage.Item:
                    content.Children.Add(new Item());
                    break;

                case StiBookmarksImage.Items:
                    content.Children.Add(new Items());
                    break;

                case StiBookmarksImage.Report:
                    content.Children.Add(new Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml.Report());
                    break;
            }

            var label = new TextBlock();
            label.VerticalAlignment = VerticalAlignment.Center;
            label.Margin = new Thickness(3, 0, 3, 0);
            label.Text = text;
            content.Children.Add(label);
            return content;
        }

        public static void UpdateTreeViewImage(StiTreeViewItem item, StiBookmarksImage bookmarksImage)
        {
            // Index 0 is taken as the icon slot; a value that matches no case leaves the header
            // unchanged.
            switch (bookmarksImage)
            {
                case StiBookmarksImage.Item:
                    ((StackPanel)item.Header).Children[0] = new Item();
                    break;

                case StiBookmarksImage.Items:
                    ((StackPanel)item.Header).Children[0] = new Items();
                    break;

                case StiBookmarksImage.Report:
                    ((StackPanel)item.Header).Children[0] = new Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml.Report();
                    break;
            }
        }
        #endregion
    }
}
