namespace Stimulsoft.Report.Viewer.Avalonia.MessageBox
{
    /// <summary>
    /// The buttons a message box shows.
    /// </summary>
    public enum StiMessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }
}
