using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Exposes OS display-feature checks as static flags, read once when the type is first used.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    public sealed class StiOSFeature
    {
        #region Properties
        /// <summary>
        /// Both flags are read once, when the class initializes, and never refreshed.
        /// </summary>
        public static bool IsLayeredWindows { get; } = OSFeature.Feature.GetVersionPresent(OSFeature.LayeredWindows) != null;
        public static bool IsThemes { get; } = OSFeature.Feature.GetVersionPresent(OSFeature.Themes) != null;
        #endregion
    }
}
