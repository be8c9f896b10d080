namespace Stimulsoft.Report.SL.MessageBox
{
    /// <summary>
    /// The sign that the SL message box shows before its text.
    /// </summary>
    public enum StiMessageBoxImage
    {
        None,
        Error,
        Warning,
        Information,
        Question
    }
}
