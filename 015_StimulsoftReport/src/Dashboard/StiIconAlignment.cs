namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Position of the icon relative to the text of an element; None shows no icon.
    /// </summary>
    public enum StiIconAlignment
    {
        None,

        Left,

        Center,

        Right,

        Top,

        Bottom
    }
}
