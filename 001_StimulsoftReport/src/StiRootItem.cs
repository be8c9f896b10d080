namespace Stimulsoft.Report
{
    /// <summary>
    /// The tag of the root node of the reports browser's tree ("isRoot" in Reports.xml).
    /// </summary>
    public class StiRootItem
    {
    }
}
