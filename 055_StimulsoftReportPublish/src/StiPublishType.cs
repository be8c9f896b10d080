namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// What the publish dialog saves: the source of a project, or a standalone application.
    /// </summary>
    public enum StiPublishType
    {
        Code,
        StandaloneApplication
    }
}
