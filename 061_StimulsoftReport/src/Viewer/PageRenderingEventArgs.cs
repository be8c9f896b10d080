/*
 * Carries a page, its index and its visual through a routed event; all three are read-only and
 * fixed at construction.
 */
using System.Windows;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    public sealed class PageRenderingEventArgs : RoutedEventArgs
    {
        #region Properties
        public StiPage Page { get; }

        public int PageIndex { get; }
        public StiPageVisual PageVisual { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Passes no source to the base constructor, and takes the visual before the page in its
        /// parameter order.
        /// </summary>
        public PageRenderingEventArgs(
            RoutedEvent routedEvent, 
            StiPageVisual pageVisual, 
            StiPage page, 
            int pageIndex
            )
            : base(routedEvent)
        {
            this.Page = page;
            this.PageIndex = pageIndex;
            this.PageVisual = pageVisual;
        }
        #endregion
    }
}
