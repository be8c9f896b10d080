using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the POSTNET bar code of the US Postal Service: digits and the check digit in tall and short bars between two frame bars.
    /// </summary>
    public class StiPostnetBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Postnet";

        public override string DefaultCodeValue => "12345";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(20d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 20;

        /// <summary>
        /// Gets or sets the height factor of the bar code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets height factor of the bar code.")]
        public override double Height { get; set; } = 1;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var digits = Digits(code);
            if (digits.Length == 0)
                throw new ArgumentException("Postnet code must have digits.");

            var sum = 0;
            foreach (var digit in digits)
                sum += digit - '0';
            digits += (10 - sum % 10) % 10;

            var tall = new List<bool> { true };
            foreach (var digit in digits)
            {
                foreach (var bar in Patterns[digit - '0'])
                    tall.Add(bar == '1');
            }
            tall.Add(true);

            // Each bar is a module followed by a space of a module; a short bar takes the lower two fifths.
            var data = new StiBarCodeData(new bool[tall.Count * 2 - 1], code, 4);
            data.BarTops = new float[data.Bars.Length];
            data.BarBottoms = new float[data.Bars.Length];
            for (var index = 0; index < tall.Count; index++)
            {
                data.Bars[index * 2] = true;
                data.BarTops[index * 2] = tall[index] ? 0 : 0.6f;
                data.BarBottoms[index * 2] = 1;
            }
            return data;
        }

        /// <summary>
        /// The tall (1) and short bars of each digit.
        /// </summary>
        private static readonly string[] Patterns = { "11000", "00011", "00101", "00110", "01001", "01010", "01100", "10001", "10010", "10100" };
        #endregion
    }
}
