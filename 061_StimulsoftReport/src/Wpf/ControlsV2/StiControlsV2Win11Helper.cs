using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The frame thicknesses of the V2 controls' Windows 11 look.
    /// </summary>
    internal static class StiControlsV2Win11Helper
    {
        #region Fields
        public static readonly Thickness Thickness1111 = new Thickness(1, 1, 1, 1);

        public static readonly Thickness Thickness0001 = new Thickness(0, 0, 0, 1);

        /// <summary>The rounded corners of a Windows 11 window (the V3 helper's radius).</summary>
        public static readonly CornerRadius WindowsCornerRadius = new CornerRadius(9);

        /// <summary>Only the right corners are rounded.</summary>
        public static readonly CornerRadius WindowsRightPanelCornerRadius = new CornerRadius(0, 9, 9, 0);
        #endregion
    }
}
