namespace Stimulsoft.Report.Mobile
{
    /// <summary>
    /// The alignment of the mobile viewer's toolbar and of the report's pages: Default follows the text direction.
    /// </summary>
    public enum StiContentAlignment
    {
        Default,
        Left,
        Center,
        Right
    }
}
