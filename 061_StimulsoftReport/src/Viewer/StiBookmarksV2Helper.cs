using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Builds the bookmark tree of the viewer from the bookmarks of a report rendered by the engine
    /// V2: an item for each bookmark, its text as the header and the bookmark as the tag (the viewer
    /// goes to the component of its guid).
    /// </summary>
    internal static class StiBookmarksV2Helper
    {
        public static StiTreeViewItem GetTreeNodeFromBookmarks(StiBookmark bookmark)
        {
            var root = new StiTreeViewItem
            {
                Header = bookmark?.Text,
                Tag = bookmark
            };
            FillTreeNodeFromBookmarks(bookmark, root);
            return root;
        }

        private static void FillTreeNodeFromBookmarks(StiBookmark parentBookmark, StiTreeViewItem parentNode)
        {
            if (parentBookmark?.Bookmarks == null)
                return;

            foreach (StiBookmark bookmark in parentBookmark.Bookmarks)
            {
                var node = new StiTreeViewItem
                {
                    Header = bookmark.Text,
                    Tag = bookmark
                };
                parentNode.Items.Add(node);
                FillTreeNodeFromBookmarks(bookmark, node);
            }
        }
    }
}
