namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Specifies the way to place the footer if the Table component doesn't display all rows.
    /// </summary>
    public enum StiEmptySizeMode
    {
        /// <summary>
        /// Size of last ShapeRectangle is increasing.
        /// </summary>
        IncreaseLastRow = 0,

        /// <summary>
        /// Size of last ShapeRectangle is decreasing.
        /// </summary>
        DecreaseLastRow = 1,

        /// <summary>
        /// Footer is aligned to bottom
        /// </summary>
        AlignFooterToBottom = 2,

        /// <summary>
        /// Footer is aligned to top
        /// </summary>
        AlignFooterToTop = 3
    }
}
