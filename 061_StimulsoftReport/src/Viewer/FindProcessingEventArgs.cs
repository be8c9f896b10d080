/*
 * Packages a text search request for a routed event: the text, the match-case and whole-word
 * options, and the direction, plus a settable Processed flag.
 */
using System.Windows;


namespace Stimulsoft.Report.Viewer
{
    #region FindProcessingEventArgs
    public sealed class FindProcessingEventArgs : RoutedEventArgs
    {
        #region Properties.Event
        /// <summary>
        /// Not set by the constructor, so it stays false until a handler assigns it.
        /// </summary>
        public bool Processed { get; set; }
        #endregion

        #region Properties
        public string Text { get; set; }

        public bool MatchCase { get; set; }

        public bool MatchWholeWord { get; set; }

        public bool Forward { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The isFindMatchCase and isFindMatchWholeWord arguments are stored in MatchCase and
        /// MatchWholeWord.
        /// </summary>
        public FindProcessingEventArgs(RoutedEvent routedEvent, object source, string text, bool isFindMatchCase, bool isFindMatchWholeWord, bool forward) : base(routedEvent, source)
        {
            this.Text = text;
            this.MatchCase = isFindMatchCase;
            this.MatchWholeWord = isFindMatchWholeWord;
            this.Forward = forward;
        }
        #endregion
    }
    #endregion
}
