namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The condition of a filter rule; Between and NotBetween take Value and Value2 as their ends.
    /// Equals is the name the table's menus give EqualTo. The text conditions (Contains, BeginsWith…)
    /// read the cell as text; IsEmpty is an empty text, IsBlank an empty, blank or missing value;
    /// MapEqualTo, the rule of a map's selected region, checks as EqualTo. The members up to IsNotNull
    /// have the values of the report's StiFilterCondition, which the filter forms convert by value.
    /// </summary>
    public enum StiDataFilterCondition
    {
        EqualTo = 0,
        NotEquals = 1,
        GreaterThan = 2,
        GreaterThanOrEqualTo = 3,
        LessThan = 4,
        LessThanOrEqualTo = 5,
        Between = 6,
        NotBetween = 7,
        Contains = 8,
        NotContains = 9,
        BeginsWith = 10,
        EndsWith = 11,
        IsNull = 12,
        IsNotNull = 13,
        IsEmpty = 15,
        IsNotEmpty,
        IsBlank,
        IsNotBlank,
        IsAlwaysFalse,
        MapEqualTo,
        /// <summary>A condition given as an expression of its own (the filter panels offer no row for it).</summary>
        Custom,
        /// <summary>The rule that names the element that filters (its ElementKey), with no condition of its own.</summary>
        Is_FilterElement,
        // A pair of columns, each equal to its value (Path = Value and Path2 = Value2): the point of a chart with an argument and a series.
        PairEqualTo,
        Equals = EqualTo,
        NotEqualTo = NotEquals,
        // The names other versions give to the filter that lets no row through (a control where nothing is picked).
        IsFalse = IsAlwaysFalse,
        Nothing = IsAlwaysFalse,
        Empty = IsAlwaysFalse,
        // The name another version gives to a rule that lets every row through; this engine makes no such rule.
        True = -1,
        // The name the region map's viewer gives to the rule of a region it picks.
        Include = MapEqualTo
    }
}
