namespace Stimulsoft.Report.Publish
{
    using Stimulsoft.Base;

    /// <summary>
    /// Has no members, so it provides no connection handling.
    /// </summary>
    public class StiConnectionsHelper
    {
    }
}
