namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The condition of a filter rule; Between takes Value and Value2 as its ends.
    /// </summary>
    public enum StiDataFilterCondition
    {
        EqualTo,
        GreaterThan,
        GreaterThanOrEqualTo,
        LessThan,
        Between
    }
}
