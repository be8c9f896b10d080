namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Kind of report element that a check refers to.
    /// </summary>
    public enum StiCheckObjectType
    {
        Report,
        Page,
        Component,
        Database,
        DataSource,
        Relation,
        Variable,
        UserFunction
    }
}
