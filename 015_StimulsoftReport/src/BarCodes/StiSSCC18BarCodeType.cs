using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the SSCC-18 bar code: the serial shipping container code, GS1-128 with the identifier (00), 17 digits and the check digit.
    /// </summary>
    public class StiSSCC18BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "SSCC-18";

        public override string DefaultCodeValue => "01234567890123456";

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
            if (digits.Length == 18) digits = digits.Substring(0, 17);
            if (digits.Length != 17)
                throw new ArgumentException("SSCC-18 code must have 17 digits.");

            return StiCode128AutoBarCodeType.EncodeCode128("(00)" + digits + GetMod10CheckDigit(digits), null, true);
        }
        #endregion
    }
}
