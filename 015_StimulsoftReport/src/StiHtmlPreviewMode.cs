#region Using directives


#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Numbering starts at one, so zero is not a named mode and a default-initialized value matches
    /// neither member.
    /// </summary>
    public enum StiHtmlPreviewMode
    {
        /// <summary>
        /// Text elements will be placed to the same lines.
        /// Text block should have the zero padding and margins.
        /// 
        /// Standard mode. 
        /// </summary>
        Div = 1,

        /// <summary>
        /// The lines of text are on the same line, depending on the location and size of the elements.
        /// </summary>
        Table = 2
    }
}
