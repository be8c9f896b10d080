using Newtonsoft.Json;

namespace Stimulsoft.Report.Dashboard;

/// <summary>
/// Implicit values 0, 1 and 2 follow declaration order.
/// </summary>
public enum StiDateSelectionMode
{
    Single,
    Range,
    AutoRange
}
