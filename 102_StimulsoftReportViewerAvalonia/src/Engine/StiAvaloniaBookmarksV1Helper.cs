using System.Collections.ObjectModel;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.Engine
{
	/// <summary>
	/// Provides methods to convert bookmarks to tree nodes for V1.
	/// </summary>
	public static class StiAvaloniaBookmarksV1Helper
	{
		/// <summary>
		/// Gets tree node from bookmarks.
		/// </summary>
		public static StiViewerBookmarkNode GetTreeNode(StiBookmark bookmark)
		{
			// Only the root node gets the root icon. Child nodes choose their icon from their own
			// child count.
			var node = new StiViewerBookmarkNode(bookmark, StiReportViewerImages.Viewer.BookmarkRoot());
			AddBookmarks(bookmark, node);
			return node;
		}

		/// <summary>
		/// Adds bookmarks to tree node.
		/// </summary>
		public static void AddBookmarks(StiBookmark bookmark, StiViewerBookmarkNode treeNode)
		{
			// A leaf keeps Items null rather than an empty list, so views must handle null.
			if (bookmark.Bookmarks == null || bookmark.Bookmarks.Count == 0) return;

			treeNode.Items = new ObservableCollection<StiViewerBookmarkNode>();

			foreach (StiBookmark bookmarkChild in bookmark.Bookmarks)
			{
				var treeNodeChild = new StiViewerBookmarkNode(treeNode, bookmarkChild);
				treeNode.Items.Add(treeNodeChild);

				// Recurses depth-first, so deeply nested bookmarks grow the call stack one frame
				// per level.
				AddBookmarks(bookmarkChild, treeNodeChild);
			}
		}
	}
}
