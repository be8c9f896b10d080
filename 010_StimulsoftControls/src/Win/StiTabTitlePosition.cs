namespace Stimulsoft.Controls.Win
{
    /// <summary>
    /// Where a StiCloudTabulator places its page titles.
    /// </summary>
    public enum StiTabTitlePosition
    {
        Top = 0,
        Left = 1
    }
}
