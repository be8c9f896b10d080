namespace Stimulsoft.Base;

/// <summary>
/// TrueAndHidden is a separate state, distinct from both True and False.
/// </summary>
public enum StiTableColumnVisibility
{
    True,
    False,
    TrueAndHidden,
    Expression,

    /// <summary>
    /// The designer's name of True: the column is shown in the dashboard and in the designer.
    /// </summary>
    VisibleInDashboardAndDesigner = True,

    /// <summary>
    /// The column is shown in the dashboard but not in the designer (the designer's column menu sets it).
    /// </summary>
    VisibleInDashboard = 4
}
