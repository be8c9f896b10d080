/*
 * Event data carrying a bookmark plus a Processed flag that handlers can set. BookmarkText reads
 * the bookmark's text on each access.
 */
using System;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
	public sealed class BookmarkProcessingEventArgs : EventArgs
	{
		public bool Processed { get; set; }
		public StiBookmark Bookmark { get; }

		public string BookmarkText => Bookmark.Text;
		
		public BookmarkProcessingEventArgs(
			StiBookmark bookmark)
		{
			Bookmark = bookmark;
		}
	}
}
