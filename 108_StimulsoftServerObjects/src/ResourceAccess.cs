namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Marks the assembly that holds the server's embedded resources (localizations, time zones, scheduler reports,
    /// the rich text converter's styles): callers read them through typeof(ResourceAccess).Assembly.
    /// </summary>
    internal class ResourceAccess
    {
    }
}
