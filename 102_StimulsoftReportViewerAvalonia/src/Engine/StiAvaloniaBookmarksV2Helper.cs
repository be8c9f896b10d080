/*
 * Builds a viewer tree that mirrors a report's bookmark hierarchy. GetTreeNodeFromBookmarks
 * creates a root node with the root icon. FillTreeNodeFromBookmarks then recurses depth-first,
 * giving a node a child list only when its bookmark has children.
 */
using System.Collections.ObjectModel;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.Engine
{
	/// <summary>
	/// Provides methods to convert bookmarks to tree nodes for V2.
	/// </summary>
	public static class StiAvaloniaBookmarksV2Helper
	{
		#region Methods
		private static void FillTreeNodeFromBookmarks(StiBookmark parentBookmark, StiViewerBookmarkNode parentNode)
		{
			// Leaf nodes keep Items as null, so a null Items means the node has no children rather
			// than an empty list.
			if (parentBookmark.Bookmarks == null || parentBookmark.Bookmarks.Count == 0)
				return;

			parentNode.Items = new ObservableCollection<StiViewerBookmarkNode>();

			foreach (StiBookmark bookmark in parentBookmark.Bookmarks)
			{
				var node = new StiViewerBookmarkNode(parentNode, bookmark);
				parentNode.Items.Add(node);

				FillTreeNodeFromBookmarks(bookmark, node);
			}
		}
		
		/// <summary>
		/// Gets tree node from bookmarks.
		/// </summary>
		public static StiViewerBookmarkNode GetTreeNodeFromBookmarks(StiBookmark bookmark)
		{
			var root = new StiViewerBookmarkNode(
				bookmark,
				StiReportViewerImages.Viewer.BookmarkRoot());

			FillTreeNodeFromBookmarks(bookmark, root);
			return root;
		}
		#endregion
	}
}
