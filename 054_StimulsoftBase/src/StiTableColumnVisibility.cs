namespace Stimulsoft.Base;

/// <summary>
/// TrueAndHidden is a separate state, distinct from both True and False.
/// </summary>
public enum StiTableColumnVisibility
{
    True,
    False,
    TrueAndHidden,
    Expression
}
