/*
 * Wraps a hyperlink string in routed event arguments, with a Processed flag that stays false until
 * a handler sets it.
 */
using System.Windows;


namespace Stimulsoft.Report.Viewer
{
    #region HyperlinkProcessingEventArgs
    public sealed class HyperlinkProcessingEventArgs : RoutedEventArgs
    {
        #region Properties.Event
        public bool Processed { get; set; }
        #endregion

        #region Properties
        public string Hyperlink { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The event and source go straight to RoutedEventArgs.
        /// </summary>
        public HyperlinkProcessingEventArgs(RoutedEvent routedEvent, object source, string hyperlink) : base(routedEvent, source)
        {
            this.Hyperlink = hyperlink;
        }
        #endregion
    }
    #endregion
}
