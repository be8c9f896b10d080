namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Helpers of the painters of the text in cells.
    /// </summary>
    public static class StiTextInCellsHelper
    {
        /// <summary>
        /// Returns the line without the white space at its end, so the trailing spaces of a line take
        /// no cells.
        /// </summary>
        public static string TrimEndWhiteSpace(string text)
        {
            return text == null ? string.Empty : text.TrimEnd();
        }
    }
}
