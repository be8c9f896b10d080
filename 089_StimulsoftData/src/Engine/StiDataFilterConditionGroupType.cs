namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The kind of the filter rules of one column, as the sort and filter menu of a table shows them
    /// as ticked values: none (All), only equal values, only excluded values, or others (Unknown).
    /// </summary>
    public enum StiDataFilterConditionGroupType
    {
        All,
        Equals,
        NotEquals,
        Unknown
    }
}
