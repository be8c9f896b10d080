using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the two-digit supplement of the EAN and UPC codes, drawn alone.
    /// </summary>
    public class StiUpcSup2BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "UPC-Sup2";

        public override string DefaultCodeValue => "12";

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
            if (digits.Length != 2)
                throw new ArgumentException("UPC-Sup2 code must have 2 digits.");

            return new StiBarCodeData(StiUpcSup5BarCodeType.EncodeSupplement(digits), digits);
        }
        #endregion
    }
}
