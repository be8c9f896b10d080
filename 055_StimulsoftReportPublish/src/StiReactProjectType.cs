namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// The kind of the React project.
    /// </summary>
    public enum StiReactProjectType
    {
        Create,
        TypeScript
    }
}
