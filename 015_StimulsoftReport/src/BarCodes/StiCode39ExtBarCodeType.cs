using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the extended Code 39 bar code: all the ASCII characters, written as pairs of the basic set.
    /// </summary>
    public class StiCode39ExtBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Code39 Extended";

        public override string DefaultCodeValue => "Abc123";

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
        [DefaultValue(StiCheckSum.Yes)]
        [Description("Gets or sets the mode of the checksum.")]
        public StiCheckSum CheckSum { get; set; } = StiCheckSum.Yes;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var data = new System.Text.StringBuilder();
            foreach (var c in code)
            {
                if (c > 127)
                    throw new ArgumentException($"Code39 Extended can not encode the character '{c}'.");
                data.Append(Extended[c]);
            }
            return new StiBarCodeData(StiZXingEncoder.EncodeLinear(StiCode39BarCodeType.AddCheck(data.ToString(), CheckSum), BarcodeFormat.CODE_39), "*" + code + "*");
        }

        /// <summary>
        /// The characters of the basic set that stand for each ASCII character.
        /// </summary>
        private static readonly string[] Extended = BuildExtended();

        private static string[] BuildExtended()
        {
            var table = new string[128];
            for (var c = 0; c < 128; c++)
            {
                if (c == 0) table[c] = "%U";
                else if (c < 27) table[c] = "$" + (char)('A' + c - 1);
                else if (c < 32) table[c] = "%" + (char)('A' + c - 27);
                else if (c == ' ' || c == '-' || c == '.' || c >= '0' && c <= '9' || c >= 'A' && c <= 'Z') table[c] = ((char)c).ToString();
                else if (c == '*') table[c] = "/J";
                else if (c == '/') table[c] = "/O";
                else if (c == ':') table[c] = "/Z";
                else if (c < 48) table[c] = "/" + (char)('A' + c - 33);
                else if (c < 64) table[c] = "%" + (char)('F' + c - 59);
                else if (c == '@') table[c] = "%V";
                else if (c < 96) table[c] = "%" + (char)('K' + c - 91);
                else if (c == '`') table[c] = "%W";
                else if (c < 123) table[c] = "+" + (char)('A' + c - 97);
                else table[c] = "%" + (char)('P' + c - 123);
            }
            return table;
        }
        #endregion
    }
}
