using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Interleaved 2 of 5 bar code: pairs of digits, one in the bars and one in the spaces, with an optional check digit.
    /// </summary>
    public class StiInterleaved2of5BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Interleaved 2 of 5";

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
                throw new ArgumentException("Interleaved 2 of 5 code must have digits.");

            if (CheckSum == StiCheckSum.Yes)
            {
                if (digits.Length % 2 == 0) digits = "0" + digits;
                digits += GetMod10CheckDigit(digits);
            }
            else if (digits.Length % 2 == 1)
                digits = "0" + digits;

            return new StiBarCodeData(StiZXingEncoder.EncodeLinear(digits, BarcodeFormat.ITF), digits);
        }
        #endregion
    }
}
