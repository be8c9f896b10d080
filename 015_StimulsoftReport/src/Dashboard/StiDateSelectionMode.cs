using Newtonsoft.Json;

namespace Stimulsoft.Report.Dashboard;

/// <summary>
/// Implicit values 0, 1 and 2 follow declaration order.
/// </summary>
public enum StiDateSelectionMode
{
    Single,
    Range,
    AutoRange,
    /// <summary>Another version's names: one date set by the property (Single), a list of the dates of the data (AutoRange).</summary>
    Property = Single,
    DateList = AutoRange,
    /// <summary>Another version's names: one date (Single), a range of dates (Range).</summary>
    SingleDate = Single,
    RangeContinuous = Range,
    /// <summary>The WPF painter's name of AutoRange.</summary>
    AutomaticRange = AutoRange
}
