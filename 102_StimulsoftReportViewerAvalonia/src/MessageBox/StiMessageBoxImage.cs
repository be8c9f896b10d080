namespace Stimulsoft.Report.Viewer.Avalonia.MessageBox
{
    /// <summary>
    /// The icon a message box shows.
    /// </summary>
    public enum StiMessageBoxImage
    {
        None = 0,
        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64
    }
}
