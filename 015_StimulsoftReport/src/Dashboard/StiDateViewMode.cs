namespace Stimulsoft.Report.Dashboard;

/// <summary>
/// Starts at 1, so default(StiDateViewMode) is 0, which names no member.
/// </summary>
public enum StiDateViewMode
{
    DatePicker = 1,
    Slider = 2,
    /// <summary>Another version's names of the date picker: a button that drops the calendar down.</summary>
    Button = DatePicker,
    Calendar = DatePicker,
    /// <summary>The WPF painter's name of the date picker.</summary>
    Picker = DatePicker
}
