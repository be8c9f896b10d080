using Newtonsoft.Json;

namespace Stimulsoft.Report.Dashboard;

/// <summary>
/// Implicit values 0 to 5 follow declaration order, so reordering changes them.
/// </summary>
public enum StiDateCondition
{
    EqualTo,
    NotEqualTo,
    GreaterThan,
    GreaterThanOrEqualTo,
    LessThan,
    LessThanOrEqualTo,
    /// <summary>The date lies within the range that the date picker gives (both ends included).</summary>
    Contained
}
