namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The condition of a filter rule; Between and NotBetween take Value and Value2 as their ends.
    /// Equals is the name the table's menus give EqualTo. The text conditions (Contains, BeginsWith…)
    /// read the cell as text; IsEmpty is an empty text, IsBlank an empty, blank or missing value.
    /// </summary>
    public enum StiDataFilterCondition
    {
        EqualTo,
        GreaterThan,
        GreaterThanOrEqualTo,
        LessThan,
        Between,
        NotEquals,
        LessThanOrEqualTo,
        NotBetween,
        Contains,
        NotContains,
        BeginsWith,
        EndsWith,
        IsNull,
        IsNotNull,
        IsEmpty,
        IsNotEmpty,
        IsBlank,
        IsNotBlank,
        IsAlwaysFalse,
        Equals = EqualTo
    }
}
