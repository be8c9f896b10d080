/*
 * Provides double helpers used by table layout: comparison within a fixed tolerance, a NaN test
 * that reads the raw IEEE 754 bits, and rounding of layout values.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Table.Helpers
{
    internal static class StiDoubleUtil
    {
        /// <summary>
        /// The equality check comes first so equal infinities count as close; their difference is
        /// NaN, and both comparisons with NaN are false. Example: 1.0 and 1.000001 differ by 1e-6,
        /// which is under 1.53e-6, so the result is true.
        /// </summary>
        public static bool AreClose(double value1, double value2)
        {
            if (value1 == value2)
            {
                return true;
            }
            double num = value1 - value2;
            return num < 1.53E-06 && num > -1.53E-06;
        }

        /// <summary>
        /// A value is NaN when all exponent bits are set and the mantissa is nonzero. The first
        /// mask also covers the sign bit, so both signs are matched. Infinity has a zero mantissa
        /// and returns false.
        /// </summary>
        public static bool IsNaN(double value)
        {
            NanUnion union = new NanUnion();
            union.DoubleValue = value;
            ulong num1 = union.UintValue & 0xfff0000000000000;
            ulong num2 = union.UintValue & 0x000fffffffffffff;
            return (num1 == 0x7ff0000000000000 || num1 == 0xfff0000000000000) && (num2 != 0x0);
        }

        public static double RoundLayoutValue(double value)
        {
            // With dpi fixed at 1.0, AreClose returns true, so the result is Math.Round(value).
            // That call rounds midpoints to even, so 2.5 gives 2 and 3.5 gives 4.
            double dpi = 1.0;
            double res;
            if (!AreClose(dpi, 1.0))
            {
                res = Math.Round(value * dpi) / dpi;
                if (IsNaN(res) || double.IsInfinity(res) || AreClose(res, double.MaxValue))
                    res = value;
            }
            else
            {
                res = Math.Round(value);
            }
            return res;
        }

        /// <summary>
        /// Both fields sit at offset 0, so writing DoubleValue and then reading UintValue yields
        /// the double's raw 64 bits without any conversion.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct NanUnion
        {
            [FieldOffset(0)]
            internal double DoubleValue;
            [FieldOffset(0)]
            internal ulong UintValue;
        }

    }
}
