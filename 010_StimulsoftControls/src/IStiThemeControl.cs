namespace Stimulsoft.Controls
{
    /// <summary>
    /// Implemented by the UX controls that take their colours from the current StiUX theme.
    /// </summary>
    public interface IStiThemeControl
    {
        void RefreshThemeColors();
    }
}
