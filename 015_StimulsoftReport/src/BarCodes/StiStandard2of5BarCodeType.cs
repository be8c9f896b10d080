using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Standard (Industrial) 2 of 5 bar code: each digit in five bars, two of them wide, with narrow spaces.
    /// </summary>
    public class StiStandard2of5BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Standard 2 of 5";

        public override string DefaultCodeValue => "1234567890";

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
        [DefaultValue(StiCheckSum.No)]
        [Description("Gets or sets the mode of the checksum.")]
        public StiCheckSum CheckSum { get; set; } = StiCheckSum.No;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var digits = Digits(code);
            if (digits.Length == 0)
                throw new ArgumentException("Standard 2 of 5 code must have digits.");
            if (CheckSum == StiCheckSum.Yes)
                digits += GetMod10CheckDigit(digits);

            // A wide bar is three modules, a narrow one and each space one.
            var sb = new System.Text.StringBuilder("1110111010");
            foreach (var digit in digits)
            {
                foreach (var wide in Patterns[digit - '0'])
                    sb.Append(wide == '1' ? "1110" : "10");
            }
            sb.Append("111010111");

            var bars = new bool[sb.Length];
            for (var index = 0; index < sb.Length; index++)
                bars[index] = sb[index] == '1';
            return new StiBarCodeData(bars, digits);
        }

        /// <summary>
        /// The wide (1) and narrow bars of each digit.
        /// </summary>
        internal static readonly string[] Patterns = { "00110", "10001", "01001", "11000", "00101", "10100", "01100", "00011", "10010", "01010" };
        #endregion
    }
}
