namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// The file of the project that the dialog shows: the page, the code or the script.
    /// </summary>
    public enum StiCodeType
    {
        Html,
        Code,
        Script
    }
}
