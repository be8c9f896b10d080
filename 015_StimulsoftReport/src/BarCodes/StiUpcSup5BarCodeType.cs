using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the five-digit supplement of the EAN and UPC codes, drawn alone.
    /// </summary>
    public class StiUpcSup5BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "UPC-Sup5";

        public override string DefaultCodeValue => "12345";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(13d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 13;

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
            if (digits.Length != 5)
                throw new ArgumentException("UPC-Sup5 code must have 5 digits.");

            return new StiBarCodeData(EncodeSupplement(digits), digits);
        }

        private static readonly string[] LCodes = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };

        private static readonly string[] GCodes = { "0100111", "0110011", "0011011", "0100001", "0011101", "0111001", "0000101", "0010001", "0001001", "0010111" };

        /// <summary>
        /// The parities (G for 1) of the five digits for each check value of the five-digit supplement.
        /// </summary>
        private static readonly string[] Parities5 = { "11000", "10100", "10010", "10001", "01100", "00110", "00011", "01010", "01001", "00101" };

        /// <summary>
        /// Encodes a two- or five-digit supplement: the start guard, then the digits in the L or G codes that
        /// the parity gives, separated by 01.
        /// </summary>
        internal static bool[] EncodeSupplement(string digits)
        {
            string parity;
            if (digits.Length == 2)
            {
                var value = int.Parse(digits) % 4;
                parity = value == 0 ? "00" : value == 1 ? "01" : value == 2 ? "10" : "11";
            }
            else
            {
                var check = (3 * (digits[0] + digits[2] + digits[4] - 3 * '0') + 9 * (digits[1] + digits[3] - 2 * '0')) % 10;
                parity = Parities5[check];
            }

            var sb = new System.Text.StringBuilder("1011");
            for (var index = 0; index < digits.Length; index++)
            {
                if (index > 0) sb.Append("01");
                sb.Append(parity[index] == '1' ? GCodes[digits[index] - '0'] : LCodes[digits[index] - '0']);
            }

            var bars = new bool[sb.Length];
            for (var index = 0; index < sb.Length; index++)
                bars[index] = sb[index] == '1';
            return bars;
        }

        /// <summary>
        /// Adds the supplement of the kind to the bars of an EAN or UPC code, nine modules after them.
        /// </summary>
        internal static StiBarCodeData AddSupplement(StiBarCodeData data, StiEanSupplementType type, string code)
        {
            if (type == StiEanSupplementType.None) return data;

            var digits = Digits(code).PadLeft(type == StiEanSupplementType.TwoDigit ? 2 : 5, '0');
            var supplement = EncodeSupplement(digits.Substring(digits.Length - (type == StiEanSupplementType.TwoDigit ? 2 : 5)));

            var bars = new bool[data.Bars.Length + 9 + supplement.Length];
            data.Bars.CopyTo(bars, 0);
            supplement.CopyTo(bars, data.Bars.Length + 9);
            return new StiBarCodeData(bars, data.Text + " " + digits, data.QuietZone);
        }
        #endregion
    }
}
