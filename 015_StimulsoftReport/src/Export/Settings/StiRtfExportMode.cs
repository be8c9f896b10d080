namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// How the RTF export lays a page out: as a table of the edges of its components, or each
    /// component in a frame at its place.
    /// </summary>
    public enum StiRtfExportMode
    {
        Table = 1,
        Frame = 2
    }
}
