namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The window mode of a Flash component on the page.
    /// </summary>
    public enum StiWMode
    {
        Window,
        Opaque,
        Transparent
    }
}
