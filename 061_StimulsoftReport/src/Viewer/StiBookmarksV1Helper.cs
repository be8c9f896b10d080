using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Builds the bookmark tree of the viewer from the bookmarks of a report rendered by the engine
    /// V1, whose bookmarks name no component: the items are found by their text (the viewer looks
    /// for the component whose bookmark value is the text).
    /// </summary>
    internal static class StiBookmarksV1Helper
    {
        public static StiTreeViewItem GetTreeNode(StiBookmark bookmark)
        {
            var node = new StiTreeViewItem
            {
                Header = bookmark?.Text,
                Tag = bookmark
            };

            if (bookmark?.Bookmarks != null)
            {
                foreach (StiBookmark child in bookmark.Bookmarks)
                    node.Items.Add(GetTreeNode(child));
            }
            return node;
        }
    }
}
