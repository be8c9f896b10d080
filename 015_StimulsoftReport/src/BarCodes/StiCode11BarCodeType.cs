using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Code 11 bar code: digits and the dash, with one or two check characters.
    /// </summary>
    public class StiCode11BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Code11";

        public override string DefaultCodeValue => "0123-4567";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(10d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 10;

        /// <summary>
        /// Gets or sets the height factor of the bar code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets height factor of the bar code.")]
        public override double Height { get; set; } = 1;

        [StiSerializable]
        [DefaultValue(StiCode11CheckSum.Auto)]
        [Description("Gets or sets the mode of the checksum.")]
        public StiCode11CheckSum CheckSum { get; set; } = StiCode11CheckSum.Auto;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var values = new List<int>();
            foreach (var c in code)
            {
                var value = Alphabet.IndexOf(c);
                if (value < 0)
                    throw new ArgumentException($"Code11 can not encode the character '{c}'.");
                values.Add(value);
            }

            var checks = CheckSum == StiCode11CheckSum.Auto ? (values.Count >= 10 ? 2 : 1) :
                CheckSum == StiCode11CheckSum.TwoDigits ? 2 : CheckSum == StiCode11CheckSum.OneDigit ? 1 : 0;
            for (var check = 0; check < checks; check++)
            {
                // The C check weighs the characters 1 to 10 from the right, the K check (over the C check too) 1 to 9.
                var sum = 0;
                for (var index = 0; index < values.Count; index++)
                    sum += values[values.Count - 1 - index] * (index % (check == 0 ? 10 : 9) + 1);
                values.Add(sum % 11);
            }

            // A wide element is three modules, a narrow one one module; each character is followed by a narrow space.
            var sb = new System.Text.StringBuilder();
            Append(sb, "00110");
            foreach (var value in values)
                Append(sb, Patterns[value]);
            Append(sb, "00110");

            var bars = new bool[sb.Length - 1];
            for (var index = 0; index < bars.Length; index++)
                bars[index] = sb[index] == '1';
            return new StiBarCodeData(bars, code);
        }

        private static void Append(System.Text.StringBuilder sb, string pattern)
        {
            for (var index = 0; index < pattern.Length; index++)
                sb.Append(index % 2 == 0 ? '1' : '0', pattern[index] == '1' ? 3 : 1);
            sb.Append('0');
        }

        private const string Alphabet = "0123456789-";

        /// <summary>
        /// The wide (1) and narrow elements (bar, space, bar, space, bar) of each character.
        /// </summary>
        private static readonly string[] Patterns = { "00001", "10001", "01001", "11000", "00101", "10100", "01100", "00011", "10010", "10000", "00100" };
        #endregion
    }
}
