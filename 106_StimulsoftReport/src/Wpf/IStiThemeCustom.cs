namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// A control that applies the current theme itself (the viewer) rather than taking it from the
    /// theme dictionaries; StiThemesHelper asks it to.
    /// </summary>
    public interface IStiThemeCustom
    {
        void ApplyCurrentTheme();
    }
}
