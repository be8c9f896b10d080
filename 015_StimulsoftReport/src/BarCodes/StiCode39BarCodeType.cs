using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Code 39 bar code: digits, capital letters and - . $ / + % and space, with an optional modulo 43 check character.
    /// </summary>
    public class StiCode39BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Code39";

        public override string DefaultCodeValue => "ABC123";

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
            var data = code.ToUpperInvariant();
            foreach (var c in data)
            {
                if (Alphabet.IndexOf(c) < 0)
                    throw new ArgumentException($"Code39 can not encode the character '{c}'.");
            }
            return new StiBarCodeData(StiZXingEncoder.EncodeLinear(AddCheck(data, CheckSum), BarcodeFormat.CODE_39), "*" + data + "*");
        }

        internal const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        /// <summary>
        /// Adds the modulo 43 check character to the characters of the basic set.
        /// </summary>
        internal static string AddCheck(string data, StiCheckSum checkSum)
        {
            if (checkSum == StiCheckSum.No) return data;

            var sum = 0;
            foreach (var c in data)
                sum += Alphabet.IndexOf(c);
            return data + Alphabet[sum % 43];
        }
        #endregion
    }
}
