namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Horizontal alignment of an element's text.
    /// </summary>
    public enum StiTextAlignment
    {
        Left,

        Center,

        Right
    }
}
