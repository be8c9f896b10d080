namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// What an element does when the user clicks its values.
    /// </summary>
    public enum StiInteractionOnClick
    {
        None,

        ShowDashboard,

        OpenHyperlink,

        ApplyFilter,

        DrillDown,

        JumpToDrillDownPage = DrillDown
    }
}
