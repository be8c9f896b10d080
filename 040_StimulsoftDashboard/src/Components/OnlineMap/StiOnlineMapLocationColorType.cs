namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    /// <summary>
    /// What colors the locations of an online map: one color, a group of them or their value.
    /// </summary>
    public enum StiOnlineMapLocationColorType
    {
        Single = 0,

        Group = 1,

        Value = 2
    }
}
