/*
 * View-model node for the bookmark tree, holding its bookmark, text, parent link, child list and
 * icon. The root constructor takes the icon directly and leaves ParentNode null. The child
 * constructor picks an icon based on whether the bookmark has children.
 */
using System.Collections.ObjectModel;
using Avalonia.Media.Imaging;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.Engine
{
	public sealed class StiViewerBookmarkNode
	{
		#region Properties
		public StiViewerBookmarkNode? ParentNode { get; }

		public string Text { get; }

		private Bitmap? image;
		private StiAvaloniaScaleImage scaleImage;
		/// <summary>
		/// The image is converted to a bitmap on first read and cached in the field, so later reads
		/// reuse it once a non-null result is stored.
		/// </summary>
		public Bitmap Image => image ??= StiScaleImagesHelper.ToBitmapImage(scaleImage);
		
		public StiBookmark Bookmark { get; }

		public ObservableCollection<StiViewerBookmarkNode>? Items { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor for root node.
		/// </summary>
		public StiViewerBookmarkNode(StiBookmark bookmark, StiAvaloniaScaleImage scaleImage)
		{
			this.Bookmark = bookmark;
			this.Text = bookmark.Text;

			this.scaleImage = scaleImage;
		}
		
		/// <summary>
		/// Constructor for children node.
		/// </summary>
		public StiViewerBookmarkNode(StiViewerBookmarkNode parentNode, StiBookmark bookmark)
		{
			this.ParentNode = parentNode;
			this.Bookmark = bookmark;
			this.Text = bookmark.Text;

			// Reads Bookmarks.Count directly, so any child bookmark passed here needs a non-null
			// Bookmarks collection.
			this.scaleImage = bookmark.Bookmarks.Count > 0
				? StiReportViewerImages.Viewer.BookmarkItems()
				: StiReportViewerImages.Viewer.BookmarkItem();
		}
		#endregion
	}
}
