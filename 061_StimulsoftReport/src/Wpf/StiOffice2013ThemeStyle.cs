namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// The accent colour of the Office 2013 look; the options window's style list holds them in this order
    /// (its index is the value).
    /// </summary>
    public enum StiOffice2013ThemeStyle
    {
        Blue,
        Violet,
        Carmine,
        Teal,
        Green,
        Orange,
        Purple
    }
}
