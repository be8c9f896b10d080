namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// The hosting model of a Blazor application.
    /// </summary>
    public enum StiBlazorFrameworkType
    {
        Server,
        WebAssembly
    }
}
