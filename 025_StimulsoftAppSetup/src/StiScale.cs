using System;
using System.Windows;

namespace Stimulsoft.App.Setup
{
    /// <summary>
    /// The scale of the screen the setup runs on: its factor (1 at 96 DPI), the icon scale it picks and the thickness of
    /// a line one device pixel wide.
    /// </summary>
    public static class StiScale
    {
        #region Properties
        private static double? factor;
        /// <summary>
        /// The screen's DPI over 96, read once from the screen's device context.
        /// </summary>
        public static double Factor
        {
            get
            {
                if (factor == null)
                {
                    try
                    {
                        var screenDC = ScaleHelper.GetDC(IntPtr.Zero);
                        var dpi = screenDC != IntPtr.Zero ? Math.Max(ScaleHelper.GetDeviceCaps(screenDC, 88), ScaleHelper.GetDeviceCaps(screenDC, 90)) : 96;
                        if (screenDC != IntPtr.Zero) ScaleHelper.ReleaseDC(IntPtr.Zero, screenDC);
                        factor = dpi / 96d;
                    }
                    catch (DllNotFoundException)
                    {
                        factor = 1;
                    }
                }
                return factor.Value;
            }
        }

        /// <summary>
        /// The icon scale of the factor, rounded down to a step of 25% from 100% to 400%.
        /// </summary>
        public static SystemScaleIconID IconId
        {
            get
            {
                var step = (int)Math.Floor((Factor * 100 - 100) / 25);
                return (SystemScaleIconID)Math.Max(0, Math.Min(step, (int)SystemScaleIconID.x400));
            }
        }

        public static double ScaleThickness => 1 / Factor;
        #endregion
    }
}
