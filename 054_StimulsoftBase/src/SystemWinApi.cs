/*
 * Reads the desktop's pixel metrics through Win32, turns them into a scale relative to 96 and
 * keeps the result in static fields, so the native calls run only the first time. GetWindowsScale
 * feeds the reciprocal, the rounded step scale and the image-suffix name. GetSystemScaleID reads
 * the metrics on its own and sorts the larger axis into x1, x2 or x3.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Base
{
	public static class SystemWinApi
	{
        #region Structs & Enums
		public struct WINDOWSSCALE
		{
			public double ScaleX;
			public double ScaleY;
            public double Scale;

            /// <summary>
            /// Scale copies ScaleX only, so ScaleY does not affect the methods below that read
            /// Scale.
            /// </summary>
            public WINDOWSSCALE(double scaleX, double scaleY)
			{
				this.ScaleX = scaleX;
				this.ScaleY = scaleY;
                this.Scale = this.ScaleX;
			}

			public override string ToString()
			{
				return string.Format("ScaleX={0}, ScaleY={1}", this.ScaleX, this.ScaleY);
			}
		}
        #endregion

        #region Fields
        /// <summary>
        /// Both caches start as null and nothing here clears them, so the first values read are
        /// kept for the rest of the process.
        /// </summary>
        private static WINDOWSSCALE? currentScale = null;
        private static SystemScaleID? currentSystemScale = null;
        #endregion

        #region IMPORT
        [DllImport("User32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("User32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("Gdi32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        #endregion

        #region Methods
        public static WINDOWSSCALE GetWindowsScale()
		{
            if (currentScale == null)
            {
                var logPixelX = 0;
                var logPixelY = 0;

                // A zero window handle asks for the whole screen's DC, which is released right
                // after the two reads. If no DC is returned, 96 is assumed, which gives a scale of
                // 1.0.
                var desktop = GetDC(IntPtr.Zero);

                if (desktop != IntPtr.Zero)
                {
                    logPixelX = GetDeviceCaps(desktop, 0x58);
                    logPixelY = GetDeviceCaps(desktop, 0x5A);
                    ReleaseDC(IntPtr.Zero, desktop);
                }
                else
                {
                    logPixelX = 96;
                    logPixelY = 96;
                }

                // For example, 144 on both axes gives ScaleX and ScaleY of 1.5.
                currentScale = new WINDOWSSCALE((double)logPixelX / 96.0, (double)logPixelY / 96.0);
            }

            return (WINDOWSSCALE)currentScale;
		}

        public static double GetSystemScale()
        {
            // For example, a Scale of 1.5 returns about 0.667.
            return 1.0 / GetWindowsScale().Scale;
        }

        public static double GetWindowsStepScale()
        {
            var scale = GetWindowsScale().Scale;

            // Rounds down to a supported step: 1.25 gives 1.0, 1.75 gives 1.5 and 2.5 gives 2.0.
            if (scale < 1.5) 
                return 1.0;

            else if (scale < 2.0) 
                return 1.5;

            return 2.0;
        }

        public static string GetWindowsStepScaleName(bool isBigImage = false)
        {
            var scale = GetWindowsStepScale();

            // Doubling turns the steps into 2.0, 3.0 or 4.0, so the x3 and x4 suffixes come only
            // from this path. Exact equality holds because the inputs are fixed constants.
            if (isBigImage) scale *= 2;

            if (scale == 1.5)
                return "_x1_5";

            else if (scale == 2.0)
                return "_x2";

            else if (scale == 3.0)
                return "_x3";

            else if (scale == 4.0)
                return "_x4";

            return "";
        }

        public static SystemScaleID GetSystemScaleID()
        {
            if (currentSystemScale != null)
                return (SystemScaleID)currentSystemScale;

            var logPixelX = 0;
            var logPixelY = 0;

            var desktop = GetDC(IntPtr.Zero);

            if (desktop != IntPtr.Zero)
            {
                logPixelX = GetDeviceCaps(desktop, 0x58);
                logPixelY = GetDeviceCaps(desktop, 0x5A);
                ReleaseDC(IntPtr.Zero, desktop);
            }
            else
            {
                logPixelX = 96;
                logPixelY = 96;
            }

            // The larger axis decides the bucket: 120 gives x2 because it is above 96 and at most
            // 192, while 288 gives x3.
            var scale = Math.Max(logPixelX, logPixelY);
            if (scale <= 96)
                currentSystemScale = SystemScaleID.x1;

            else if (scale <= 192)
                currentSystemScale = SystemScaleID.x2;

            else 
                currentSystemScale = SystemScaleID.x3;

            return (SystemScaleID)currentSystemScale;
        }
        #endregion
    }
}
