using System.Windows.Forms;

namespace Stimulsoft.Controls
{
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
