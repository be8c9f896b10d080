namespace Stimulsoft.Report.SL.MessageBox
{
    /// <summary>
    /// The buttons that the SL message box shows.
    /// </summary>
    public enum StiMessageBoxButton
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel
    }
}
