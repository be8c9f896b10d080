namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The place of a content in its rectangle: one of nine, from top left to bottom right.
    /// </summary>
    public enum StiContentAlignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
