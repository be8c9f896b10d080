namespace Stimulsoft.Report.Markdown.Rendering
{
    /// <summary>
    /// One contiguous run of styled text inside a paragraph (or table cell).
    /// </summary>
    public sealed class StiInlineRun
    {
        /// <summary>Visible text.</summary>
        public string Text { get; set; }

        /// <summary>
        /// Styling kind of this run. Href and Title describe a link, so they matter only when the
        /// run is a link.
        /// </summary>
        public StiInlineKind Kind { get; set; }

        /// <summary>For links — the URL.</summary>
        public string Href { get; set; }

        /// <summary>For links — optional tooltip title.</summary>
        public string Title { get; set; }
    }
}
