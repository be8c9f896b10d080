using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the MSI (modified Plessey) bar code: digits with up to two check digits.
    /// </summary>
    public class StiMsiBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "MSI";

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
        [DefaultValue(StiPlesseyCheckSum.Modulo10)]
        [Description("Gets or sets the mode of the first checksum.")]
        public StiPlesseyCheckSum CheckSum1 { get; set; } = StiPlesseyCheckSum.Modulo10;

        [StiSerializable]
        [DefaultValue(StiPlesseyCheckSum.None)]
        [Description("Gets or sets the mode of the second checksum.")]
        public StiPlesseyCheckSum CheckSum2 { get; set; } = StiPlesseyCheckSum.None;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var digits = Digits(code);
            if (digits.Length == 0)
                throw new ArgumentException("MSI code must have digits.");

            digits = AddChecks(digits, CheckSum1, CheckSum2);
            return new StiBarCodeData(StiZXingEncoder.EncodeLinear(digits, BarcodeFormat.MSI), digits);
        }

        /// <summary>
        /// Adds the check digits of the modes: modulo 10 (Luhn) or modulo 11 (weights 2 to 7 from the right).
        /// </summary>
        internal static string AddChecks(string digits, params StiPlesseyCheckSum[] modes)
        {
            foreach (var mode in modes)
            {
                if (mode == StiPlesseyCheckSum.Modulo10)
                {
                    var sum = 0;
                    for (var index = 0; index < digits.Length; index++)
                    {
                        var digit = digits[digits.Length - 1 - index] - '0';
                        if (index % 2 == 0) digit = digit * 2 > 9 ? digit * 2 - 9 : digit * 2;
                        sum += digit;
                    }
                    digits += (10 - sum % 10) % 10;
                }
                else if (mode == StiPlesseyCheckSum.Modulo11)
                {
                    var sum = 0;
                    for (var index = 0; index < digits.Length; index++)
                        sum += (digits[digits.Length - 1 - index] - '0') * (index % 6 + 2);
                    digits += (11 - sum % 11) % 11 % 10;
                }
            }
            return digits;
        }
        #endregion
    }
}
