using System;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Clamps integers, or strings parsed as integers, into an inclusive range, and steps a value
    /// up or down by one within that range.
    /// </summary>
    public static class MathUtil
    {
        /// <summary>
        /// Increment stops at maxVal and decrement stops at minValue. For example, "12" with max 12 stays
        /// 12.
        /// </summary>
        public static int IncrementDecrementNumber(string num, int minValue, int maxVal, bool increment)
        {
            var newNum = ValidateNumber(num, minValue, maxVal);

            if (increment)
            {
                newNum = Math.Min(newNum + 1, maxVal);
            }
            else
            {
                newNum = Math.Max(newNum - 1, minValue);
            }
            return newNum;
        }

        public static int ValidateNumber(string newNum, int minValue, int maxValue)
        {
            int n;

            // Text that does not parse returns 0 at once, without clamping, so a range of 1 to 12
            // can still return 0.
            if (!Int32.TryParse(newNum, out n))
                return 0;

            return ValidateNumber(n, minValue, maxValue);
        }

        public static int ValidateNumber(int newNum, int minValue, int maxValue)
        {
            // The minimum is applied before the maximum, so if minValue is greater than maxValue
            // the result is maxValue.
            newNum = Math.Max(newNum, minValue);
            newNum = Math.Min(newNum, maxValue);
            return newNum;
        }
    }
}
