namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// The window mode of the Flash viewer's object (its "wmode" parameter, in lower case).
    /// </summary>
    public enum StiFlashWMode
    {
        Window,
        Opaque,
        Transparent
    }
}
