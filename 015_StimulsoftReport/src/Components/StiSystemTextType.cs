namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the kind of the content of a system text: what its expression shows.
    /// </summary>
    public enum StiSystemTextType
    {
        None,
        Expression,
        DataColumn,
        SystemVariables,
        Totals
    }
}
