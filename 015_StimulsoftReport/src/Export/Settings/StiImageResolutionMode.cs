namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The resolution of the images of an export: exactly that of the settings, at most that of
    /// the settings (less when the image that a component shows has less), or that of the image
    /// that a component shows.
    /// </summary>
    public enum StiImageResolutionMode
    {
        Exactly = 1,
        NoMoreThan = 2,
        Auto = 3
    }
}
