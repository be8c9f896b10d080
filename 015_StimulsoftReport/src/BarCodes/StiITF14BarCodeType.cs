using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the ITF-14 bar code: the 13 digits of a trade item and the check digit in Interleaved 2 of 5.
    /// </summary>
    public class StiITF14BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "ITF-14";

        public override string DefaultCodeValue => "1540014128876";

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
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var digits = Digits(code);
            if (digits.Length == 14) digits = digits.Substring(0, 13);
            if (digits.Length != 13)
                throw new ArgumentException("ITF-14 code must have 13 digits.");

            digits += GetMod10CheckDigit(digits);
            return new StiBarCodeData(StiZXingEncoder.EncodeLinear(digits, BarcodeFormat.ITF), digits);
        }
        #endregion
    }
}
