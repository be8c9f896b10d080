/*
 * Splits a progress span, given as fractions between 0 and 1, into consecutive sub-ranges. Each
 * method defaults a missing minimum to 0 and a missing maximum to 1. Every bound passes through
 * the clamping setters, so every range stays within 0 to 1.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiProgressRange
    {
        private float minimum = 0;
        /// <summary>
        /// The setter clamps to 0 first and then to 1, so -0.5 is stored as 0 and 1.5 as 1.
        /// </summary>
        public float Minimum { get { return minimum; } set { minimum = Math.Max(0, value); minimum = Math.Min(1, minimum); } }

        private float maximum = 1;
        public float Maximum { get { return maximum; } set { maximum = Math.Max(0, value); maximum = Math.Min(1, maximum); } }

        /// <summary>
        /// Splits at a fraction of the span. With min 0.2, max 0.6 and proportion 0.5, len is 0.4
        /// and the ranges are 0.2–0.4 and 0.4–0.6.
        /// </summary>
        public static List<StiProgressRange> CalculateTwo(float? minimum, float? maximum, float proportion)
        {
            var min = minimum.GetValueOrDefault();
            var max = maximum.GetValueOrDefault(1);
            var len = max - min;
            var list = new List<StiProgressRange>
            {
                new StiProgressRange {Minimum = min, Maximum = min + proportion*len},
                new StiProgressRange {Minimum = min + proportion*len, Maximum = max}
            };
            return list;
        }

        /// <summary>
        /// Both proportions are measured from min, not from the end of the previous range. With min
        /// 0.2, max 0.6 and proportions 0.25 and 0.75, the ranges are 0.2–0.3, 0.3–0.5 and 0.5–0.6.
        /// </summary>
        public static List<StiProgressRange> CalculateThree(float? minimum, float? maximum, float proportion1, float proportion2)
        {
            var min = minimum.GetValueOrDefault();
            var max = maximum.GetValueOrDefault(1);
            var len = max - min;
            var list = new List<StiProgressRange>
            {
                new StiProgressRange {Minimum = min, Maximum = min + proportion1*len},
                new StiProgressRange {Minimum = min + proportion1*len, Maximum = min + proportion2*len},
                new StiProgressRange {Minimum = min + proportion2*len, Maximum = max}
            };
            return list;
        }

        /// <summary>
        /// Counts the true flags and splits evenly into that many parts. With flags 1 and 3 set,
        /// count is 2, giving 0–0.5 and 0.5–1 for the default bounds.
        /// </summary>
        public static List<StiProgressRange> Calculate(float? minimum, float? maximum, bool isFlag1 = false, bool isFlag2 = false,
            bool isFlag3 = false, bool isFlag4 = false, bool isFlag5 = false)
        {
            var count = 0;
            if (isFlag1) count++;
            if (isFlag2) count++;
            if (isFlag3) count++;
            if (isFlag4) count++;
            if (isFlag5) count++;

            return Calculate(minimum, maximum, count);
        }

        /// <summary>
        /// Equal split into count parts. For min 0, max 1 and count 3, len is about 0.333, giving
        /// 0–0.333, 0.333–0.667 and 0.667–1. When count is 0 the float division does not throw, the
        /// loop never runs, and an empty list is returned.
        /// </summary>
        public static List<StiProgressRange> Calculate(float? minimum, float? maximum, int count)
        {
            var min = minimum.GetValueOrDefault();
            var max = maximum.GetValueOrDefault(1);

            var list = new List<StiProgressRange>();
            var len = (max - min) / count;
            var start = min;

            while (count > 0)
            {
                var m1 = start;
                // Caps the upper bound at 1 so that accumulated float error cannot push the last
                // range past the top.
                var m2 = Math.Min(1, start + len);

                list.Add(new StiProgressRange { Minimum = m1, Maximum = m2 });
                count--;
                start += len;
            }

            return list;
        }
    }
}
