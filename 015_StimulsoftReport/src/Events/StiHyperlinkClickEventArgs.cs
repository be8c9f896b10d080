using System;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// The hyperlink that the user clicked in a viewer; a handler that opens it itself sets Handled.
    /// </summary>
    public class StiHyperlinkClickEventArgs : EventArgs
    {
        public string Hyperlink { get; }

        public bool Handled { get; set; }

        public StiHyperlinkClickEventArgs(string hyperlink)
        {
            this.Hyperlink = hyperlink;
        }
    }
}
