/*
 * Sets where a quick button sits and when it is shown.
 */
namespace Stimulsoft.Report.QuickButtons;

public enum StiQuickButtonAlignment
{
    Left,
    Right
}

public enum StiQuickButtonVisibility
{
    None,
    HideSmallSize,
    Always
}
