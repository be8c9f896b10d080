namespace Stimulsoft.Server
{
    /// <summary>
    /// Marks the assembly that holds the e-mail templates and styles: callers read them through
    /// typeof(EmailResourceAccess).Assembly.
    /// </summary>
    internal class EmailResourceAccess
    {
    }
}
