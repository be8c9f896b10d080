namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The kind of a message beside a control (ErrorProviderHelper): an error or an information.
    /// </summary>
    public enum MessageControlType
    {
        Error,
        Information
    }
}
