using System;
using System.Drawing;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Scales sizes given in 96-dpi units to the scale of the screen. The scale is read once from
    /// the screen DPI; IsNoScaling keeps every size as given.
    /// </summary>
    public static class StiScale
    {
        #region Fields
        private static double systemX = -1;
        private static double systemY = -1;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value which, when true, turns scaling off so that Factor is 1.
        /// </summary>
        public static bool IsNoScaling { get; set; }

        /// <summary>
        /// Gets the horizontal scale of the screen: its DPI divided by 96.
        /// </summary>
        public static double System
        {
            get
            {
                ReadSystemScale();
                return systemX;
            }
        }

        /// <summary>
        /// Gets the scale used for sizes: the screen scale, or 1 when scaling is off.
        /// </summary>
        public static double Factor => IsNoScaling ? 1d : System;

        public static double X => Factor;

        public static double Y
        {
            get
            {
                if (IsNoScaling) return 1d;

                ReadSystemScale();
                return systemY;
            }
        }

        /// <summary>
        /// Gets the width of a line of one screen pixel in 96-dpi units.
        /// </summary>
        public static double ScaleThickness => 1d / Factor;

        /// <summary>
        /// Gets the whole-number scale (1x to 4x) nearest to Factor.
        /// </summary>
        public static SystemScaleID Id
        {
            get
            {
                var index = (int)Math.Round(Factor) - 1;
                return (SystemScaleID)Math.Max(0, Math.Min(index, (int)SystemScaleID.x4));
            }
        }

        /// <summary>
        /// Gets the icon scale, in steps of 25 percent from 100 to 400, nearest to Factor.
        /// </summary>
        public static SystemScaleIconID IconId
        {
            get
            {
                var index = (int)Math.Round((Factor - 1d) * 4d);
                return (SystemScaleIconID)Math.Max(0, Math.Min(index, (int)SystemScaleIconID.x400));
            }
        }

        /// <summary>
        /// Gets the scale of IconId as a number: 1, 1.25, 1.5 and so on.
        /// </summary>
        public static double Step => 1d + (int)IconId * 0.25d;

        /// <summary>
        /// Gets the name of IconId, the suffix of the icon files drawn for it.
        /// </summary>
        public static string StepName => ToIconName(IconId);

        public static int I1 => I(1);

        public static int I2 => I(2);

        public static int I3 => I(3);

        public static int I4 => I(4);

        public static int I5 => I(5);

        public static int I6 => I(6);

        public static int I7 => I(7);

        public static int I8 => I(8);

        public static int I9 => I(9);

        public static int I10 => I(10);

        public static int I11 => I(11);

        public static int I12 => I(12);

        public static int I13 => I(13);

        public static int I14 => I(14);

        public static int I15 => I(15);

        public static int I16 => I(16);

        public static int I17 => I(17);

        public static int I18 => I(18);

        public static int I19 => I(19);

        public static int I20 => I(20);

        public static int I23 => I(23);

        public static int I56 => I(56);
        #endregion

        #region Methods
        public static string ToIconName(SystemScaleIconID id)
        {
            return id.ToString();
        }

        public static int I(int value)
        {
            return (int)Math.Round(value * Factor);
        }

        public static int I(double value)
        {
            return (int)Math.Round(value * Factor);
        }

        public static Size I(Size size)
        {
            return new Size(I(size.Width), I(size.Height));
        }

        public static int XXI(int value)
        {
            return (int)Math.Round(value * X);
        }

        public static int XXI(double value)
        {
            return (int)Math.Round(value * X);
        }

        public static int YYI(int value)
        {
            return (int)Math.Round(value * Y);
        }

        public static int YYI(double value)
        {
            return (int)Math.Round(value * Y);
        }

        public static double XX(double value)
        {
            return value * X;
        }

        public static double YY(double value)
        {
            return value * Y;
        }

        private static void ReadSystemScale()
        {
            if (systemX > 0) return;

            try
            {
                using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    systemY = graphics.DpiY > 0 ? graphics.DpiY / 96d : 1d;
                    systemX = graphics.DpiX > 0 ? graphics.DpiX / 96d : 1d;
                }
            }
            catch
            {
                systemY = 1d;
                systemX = 1d;
            }
        }
        #endregion
    }
}
