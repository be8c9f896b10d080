namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// The alignment of the MVC mobile viewer's toolbar and pages: Default follows the text direction.
    /// </summary>
    public enum StiContentAlignment
    {
        Default,
        Left,
        Center,
        Right
    }
}
