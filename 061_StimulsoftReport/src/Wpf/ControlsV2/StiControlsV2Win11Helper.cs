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
        #endregion
    }
}
