namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// Picks between the default look and the Windows 11 look.
    /// </summary>
    public enum StiAccountV2ThemeMode
    {
        /// <summary>
        /// Default theme.
        /// </summary>
        Default,

        /// <summary>
        /// Windows 11 theme.
        /// </summary>
        Win11
    }
}
