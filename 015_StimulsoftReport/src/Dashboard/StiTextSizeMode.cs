namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How the text of an element is fitted to its size.
    /// </summary>
    public enum StiTextSizeMode
    {
        Wrap,

        AutoHeight,

        AutoWidth,

        FitHorizontal,

        FitBoth,

        Scale,

        EllipsisText,

        /// <summary>The text at its size, wrapped, shrunk where it does not fit.</summary>
        ActualSizeWarp
    }
}
