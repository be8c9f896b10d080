using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Plessey bar code: hexadecimal digits with up to two check digits and the cyclic check of the code.
    /// </summary>
    public class StiPlesseyBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Plessey";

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
                throw new ArgumentException("Plessey code must have digits.");

            digits = StiMsiBarCodeType.AddChecks(digits, CheckSum1, CheckSum2);
            return new StiBarCodeData(StiZXingEncoder.EncodeLinear(digits, BarcodeFormat.PLESSEY), digits);
        }
        #endregion
    }
}
