namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the quality with which a text is measured and drawn.
    /// </summary>
    public enum StiTextQuality
    {
        /// <summary>
        /// The standard GDI+ text output.
        /// </summary>
        Standard,

        /// <summary>
        /// The typographic text output: no padding is added around the text.
        /// </summary>
        Typographic,

        /// <summary>
        /// The text is measured and drawn so that it looks the same on the screen and in the print.
        /// </summary>
        Wysiwyg
    }
}
