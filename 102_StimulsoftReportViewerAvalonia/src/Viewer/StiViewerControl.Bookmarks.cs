using System.Linq;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Engine;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    /// <summary>
    /// The bookmarks panel: the tree of the report's bookmarks; choosing one goes to its component and marks it.
    /// </summary>
    public partial class StiViewerControl
    {
        #region Methods
        private void BuildBookmarks()
        {
            var report = CurrentReport;
            if (report?.Bookmark == null)
                return;

            var root = report.EngineVersion == Stimulsoft.Report.Engine.StiEngineVersion.EngineV2
                ? StiAvaloniaBookmarksV2Helper.GetTreeNodeFromBookmarks(report.Bookmark)
                : StiAvaloniaBookmarksV1Helper.GetTreeNode(report.Bookmark);

            lockBookmarksSelectedItem = true;
            treeViewBookmarks.ItemsSource = new[] { root };
            lockBookmarksSelectedItem = false;

            // The panel opens by itself when the report has bookmarks.
            if (!report.IsInteractionRendering)
                IsBookmarksActivated = root.Items != null && root.Items.Count > 0;
        }

        /// <summary>
        /// Goes to the component and marks it on its page.
        /// </summary>
        private void ShowBookmark(StiComponent comp)
        {
            RemoveBookmark();
            if (comp == null || CurrentReport == null)
                return;

            var page = comp as StiPage ?? comp.Page;
            var pageInfo = allPagesInfo.FirstOrDefault(x => x.Page == page);
            if (pageInfo == null)
                return;

            bookmarkComponent = comp;
            ScrollToComponent(comp);
            pageInfo.ShowBookmark(comp);
        }

        private void RemoveBookmark()
        {
            if (bookmarkComponent == null)
                return;

            foreach (var pageInfo in allPagesInfo)
                pageInfo.RemoveBookmark();

            bookmarkComponent = null;
        }

        private StiComponent FindComponentOfBookmark(StiBookmark bookmark)
        {
            if (!string.IsNullOrEmpty(bookmark.ComponentGuid))
            {
                var comp = FindComponentByGuid(bookmark.ComponentGuid);
                if (comp != null)
                    return comp;
            }
            return FindComponentByBookmark(bookmark.Text);
        }
        #endregion

        #region Handlers
        private void ButtonBookmarksSwitch_Click(object sender, RoutedEventArgs e)
        {
            IsBookmarksActivated = !IsBookmarksActivated;
            UpdateControlsState();
        }

        private void TreeViewBookmarks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lockBookmarksSelectedItem || treeViewBookmarks.SelectedItem is not StiViewerBookmarkNode node || node.Bookmark == null)
                return;

            if (InvokeBookmarkProcessing(node.Bookmark))
                return;

            ShowBookmark(FindComponentOfBookmark(node.Bookmark));
        }

        private void TreeViewBookmarks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && treeViewBookmarks.SelectedItem is StiViewerBookmarkNode node && node.Bookmark != null)
            {
                ShowBookmark(FindComponentOfBookmark(node.Bookmark));
                e.Handled = true;
            }
        }
        #endregion
    }
}
