/*
 * Carries a report bookmark and its text through a WPF routed event, with a settable Processed
 * flag for handlers; the event and source go straight to RoutedEventArgs.
 */
using System.Windows;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.Viewer
{
    #region BookmarkProcessingEventArgs
    public sealed class BookmarkProcessingEventArgs : RoutedEventArgs
    {
        #region Properties.Event
        /// <summary>
        /// Starts false, because the constructor never assigns it.
        /// </summary>
        public bool Processed { get; set; }
        #endregion

        #region Properties
        public StiBookmark Bookmark { get; set; }

        public string BookmarkText { get; set; }
        #endregion

        #region Methods
        public BookmarkProcessingEventArgs(RoutedEvent routedEvent, object source, StiBookmark bookmark, string bookmarkText)
            : base(routedEvent, source)
        {
            this.Bookmark = bookmark;
            this.BookmarkText = bookmarkText;
        }
        #endregion
    }
    #endregion
}
