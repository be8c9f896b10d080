namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The form in which a variable holds its base type: a value, a nullable value, a list, a range, an array or a table.
    /// </summary>
    public enum StiTypeMode
    {
        Value,
        NullableValue,
        List,
        Range,
        Array,
        Table
    }
}
