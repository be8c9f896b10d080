namespace Stimulsoft.Report.EditingCommands
{
    /// <summary>
    /// Where the style that a style command names comes from: the styles the program offers
    /// (matched by the name of their class) or the styles of the report (matched by name).
    /// </summary>
    public enum StiSlyleType
    {
        ReportStyle,
        CustomStyle
    }
}
