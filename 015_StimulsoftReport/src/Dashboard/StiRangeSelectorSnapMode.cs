namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How the range selector snaps its bounds.
    /// </summary>
    public enum StiRangeSelectorSnapMode
    {
        None,

        Auto,

        Step,

        Manual
    }
}
