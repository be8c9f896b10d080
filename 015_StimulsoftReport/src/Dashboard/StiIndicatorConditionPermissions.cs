namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Parts of an indicator element that an indicator condition may change.
    /// </summary>
    [System.Flags]
    public enum StiIndicatorConditionPermissions
    {
        None = 0,

        Font = 1,

        TextColor = 2,

        BackColor = 4,

        Icon = 8,

        TargetIcon = 16,

        All = Font | TextColor | BackColor | Icon | TargetIcon
    }
}
