namespace Stimulsoft.Report.Viewer.Avalonia.MessageBox
{
    /// <summary>
    /// The button a message box was closed with.
    /// </summary>
    public enum StiMessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
