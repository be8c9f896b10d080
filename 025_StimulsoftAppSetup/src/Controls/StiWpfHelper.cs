/*
 * Static sizes shared by the controls: a separator thickness passed through from
 * StiScale.ScaleThickness, and a corner radius of 2 on Windows 11 or 0 otherwise.
 */
namespace Stimulsoft.App.Setup.Controls
{
    public static class StiWpfHelper
    {
        #region Properties

        public static double SeparatorLine
        {
            get
            {
                return StiScale.ScaleThickness;
            }
        }

        public static double Radius
        {
            get
            {
                return StiOSVersion.IsWindows11() ? 2 : 0.0;
            }
        }
        #endregion
    }
}
