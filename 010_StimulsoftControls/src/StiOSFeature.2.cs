/*
 * Checks once, in the static constructor, whether the OS reports layered windows and visual
 * themes; each flag is true when OSFeature returns a version for that feature.
 */
using System.Windows.Forms;
using System.Security;

namespace Stimulsoft.Controls
{
    [SuppressUnmanagedCodeSecurity]
    public sealed class StiOSFeature
    {
        #region Fields
        public static bool IsLayeredWindows { get; }

        public static bool IsThemes { get; }
        #endregion

        #region Methods
        static StiOSFeature()
        {
            IsLayeredWindows = (OSFeature.Feature.GetVersionPresent(OSFeature.LayeredWindows) != null);
            IsThemes = OSFeature.Feature.GetVersionPresent(OSFeature.Themes) != null;
        }
        #endregion
    }
}
