namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The look a V2 control asks for: the default one or the Windows 11 one.
    /// </summary>
    public enum StiWpfV2ThemeMode
    {
        Default,
        Win11
    }
}
