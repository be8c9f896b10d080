using System;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The page of the rendered pages that is asked for while they are in cache mode, with its index: the handler of
    /// StiPagesCollection.LoadPageFromCache fills the page from where the pages are kept.
    /// </summary>
    public class StiSaveLoadPageEventArgs : EventArgs
    {
        public StiPage Page { get; }

        public int PageIndex { get; }

        public StiSaveLoadPageEventArgs(StiPage page, int pageIndex)
        {
            Page = page;
            PageIndex = pageIndex;
        }
    }
}
