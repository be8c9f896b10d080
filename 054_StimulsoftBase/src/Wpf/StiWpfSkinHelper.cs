using System;
using Stimulsoft.Base.Theme;

namespace Stimulsoft.Base.Wpf
{
    /// <summary>
    /// The current skin of the WPF controls (its foreground and background colours); the controls reload their
    /// themes when it changes.
    /// </summary>
    public static class StiWpfSkinHelper
    {
        #region Properties
        public static StiSkinForeground CurrentForeground { get; private set; } = StiSkinForeground.Blue;

        public static StiSkinBackground CurrentBackground { get; private set; } = StiSkinBackground.White;

        /// <summary>
        /// True when the controls are hosted by a WinForms program (set by StiUXTheme.IsWinFormsMode).
        /// </summary>
        public static bool IsWinFormsMode => StiUXTheme.IsWinFormsMode;
        #endregion

        #region Events
        public static event EventHandler SkinChanged;
        #endregion
    }
}
