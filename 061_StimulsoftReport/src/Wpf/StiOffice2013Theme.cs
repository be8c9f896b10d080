namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// The colour scheme of the Office 2013 look (the designer options' GUI page). Stored by number in the
    /// settings, so the order is kept.
    /// </summary>
    public enum StiOffice2013Theme
    {
        White,
        LightGray,
        DarkGray,
        VeryDarkGray
    }
}
